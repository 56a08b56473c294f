using System;
using System.Management.Automation;
using System.Net;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VMCmdlets = EvteTo.VimAutomation.ViCore.Cmdlets.Commands;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Creates a virtual machine route in the system.</para>
   /// <para type="description">The New-VMHostRoute cmdlet creates a virtual machine route in the system, which is a host-level setting.
   /// The specified route is applied to all network components on the system, but you must manually refresh each component before the new route becomes effective.</para>
   /// </summary>
   /// 
   /// <example>
	///   <code>
   ///     PS C:\&gt; $VMHost = Get-VMHost '&lt;host_IP_address&gt;'
   ///     PS C:\&gt; New-VMHostRoute -VMHost $VMHost -Destination '&lt;225.0.0.0\8&gt;' -Gateway '&lt;loopback_IP_address&gt;' -Confirm:$false
	///   </code>
	///   <para>Creates a host route for the specified VMHost by using the specified network parameters.</para>
	/// </example>
   /// 
   [Cmdlet("New", "VMHostRoute", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class NewVMHostRoute : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region PS Parameters

      /// <summary>
      ///<para type="description">Specifies the host to which you want to add a route. You can retrieve a host object using the Get-VMHost cmdlet.</para>
      /// </summary>
      [ViParameter(Mandatory = true)]
      [VmHostContextParameter]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      [Obsolete("This parameter no longer accepts multiple values.")]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Alias("Host")]
      [ProviderContextAttribute(SearchUp = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         // The setter still stores every host passed in; more than one host only adds an obsolete
         // warning.
         set
         {
            // Obsolete attribute on a parameter does not support accepting collections yet, also cmdlets
            // are not designed to accept multiple values for scalar parameters.
            if (value != null && value.Length > 1)
            {
               // A per-value warning is registered because the Obsolete attribute cannot flag
               // multiple values by itself.
               RegisterObsoleteWarning(string.Format(Strings.Core_PassingMultipleValues_Obsolete, "VMHost", "New-VMHostRoute"), true);
            }
            _vmHost = value;
         }
      }
      /// <summary>
      /// Starts at the default host placeholder so the host can be resolved from context when it is
      /// not given.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;


      /// <summary>
      /// <para type="description">Specifies the destination address, for the new route. This address is expressed using an IPv4 IP address with the prefix length indicated separately.</para>
      /// </summary>
      [Parameter(Mandatory = true)]
      public IPAddress Destination
      {
         get { return _destination; }
         set { _destination = value; }
      }
      /// <summary>
      /// IPAddress binding in PowerShell rejects text that is not a valid address before this
      /// cmdlet runs.
      /// </summary>
      private IPAddress _destination;


      /// <summary>
      /// <para type="description">Specifies the gateway for the new route if the destination IP address is not directly attached to one of the host's network adapters. This parameter can be NULL if the destination is directly connected. The gateway IP must be either the IP address of the local loopback adapter with the value being "127.0.0.1", or the protocol base address of the VMkernel network adapter.</para>
      /// </summary>
      [Parameter(Mandatory = true)]
      public IPAddress Gateway
      {
         get { return _gateway; }
         set { _gateway = value; }
      }
      private IPAddress _gateway;


      /// <summary>
      /// <para type="description">Specifies the number of nonzero leading bits of the destination address that are used to match the destination. The values range from 0 through 32.Setting a 'prefixLength' to 0 indicates the default route.</para>
      /// </summary>
      [Parameter(Mandatory = true)]
      public int PrefixLength
      {
         get { return _prefixLength; }
         set { _prefixLength = value; }
      }
      /// <summary>
      /// The range is not checked here; an out-of-range value is left to the service call to
      /// reject.
      /// </summary>
      private int _prefixLength;


      /// <summary>
      /// <para type="description">Specifies one or more <c>VIServer</c> objects representing active connections to vCenter Server systems. If you do not specify this parameter, the cmdlet performs the operation on the default servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;
      #endregion

      #region IValidatingCmdlet implementation
      
      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         // Set to true so the base cmdlet resolves hosts from their object names only through the
         // Server parameter.
         isServerParameterObnOnly = true;
      }

      #endregion

		#region ADAPTER methods

		/// <summary>
		/// Each confirmed host gets the same destination, gateway and prefix; the new routes are
		/// written one item at a time.
		/// </summary>
		protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
		{
	            string shouldProcessCaption = Strings.Core_NewVMHostRoute_DoWork_ActionCaption;

	            foreach (VMHostInterop vmHost in moList)
	            {
	               string target = string.Format(Strings.Core_NewVMHostRoute_DoWork_ActionMessage, vmHost.Name);
	               if (ShouldProcess(target, target, shouldProcessCaption))
	               {
	                  try
	                  {
								WriteObject(client.SystemManagementService.NewVMHostRoute(vmHost, _destination, _gateway, _prefixLength), true);
	                  }
	                  catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
	                  {
	                     // A failure on one host is written as non-terminating, so the route is
	                     // still added on the other hosts.
	                     _messageHelper.WriteNonTerminatingError(e);
	                  }
	               }
	            }

	         // Routes are created at once, so an empty task list is returned to show there is
	         // nothing to wait on.
	         return new System.Collections.Generic.List<TaskInterop>();
	      }
		#endregion
	}
}
