using System;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10;
using VMCmdlets = EvteTo.VimAutomation.ViCore.Cmdlets.Commands;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Deletes a virtual machine route from the system.</para>
   /// <para type="description">The Remove-VMHostRoute cmdlet deletes a virtual machine route from the system, which is a host-level setting. 
   /// The specified route is deleted from all network components on the system, but you must manually refresh each component 
   /// before changes become effective.</para>
   /// </summary>
   /// 
   /// <example>
	///   <code>
   ///     PS C:\&gt; $VMHostRoute = Get-VMHostRoute '&lt;host_IP_address&gt;' | where {$_.Destination -eq '225.0.0.0/8'}
   ///     PS C:\&gt; Remove-VmHostRoute -VMHostRoute $VMHostRoute -Confirm:$false
	///   </code>
	///   <para>Deletes the virtual machine route and the gateway information of the specified VM host.</para>
   /// </example>
   /// 
   [Cmdlet("Remove", "VMHostRoute", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVMHostRoute : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region PS Parameters

      /// <summary>
      /// <para type="description">Specifies the virtual machine route to remove. You can retrieve VMHostRoute objects using the Get-VMHostRoute cmdlet. Virtual machine routes are expressed using the destination IP address and prefix length to uniquely identify the virtual machine route entry in the host's static route table.</para>
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      [Alias("Route")]
      public VMHostRoute[] VMHostRoute
      {
         get { return _vmHostRoute; }
         set { _vmHostRoute = value; }
      }
      private VMHostRoute[] _vmHostRoute;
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
         // The routes themselves are the managed objects; each one carries the host it belongs to.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vmHostRoute);
         parameterName = "VMHostRoute";
         isServerParameterObnOnly = true;
      }
      #endregion

      #region ADAPTER Methods

      protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
      {
         string shouldProcessCaption = Strings.Core_SetVMHostRoute_DoWork_ActionCaption;

         foreach (VMHostRouteInterop vmHostRoute in moList)
         {
            // The confirmation text names the owning host ID, so several routes on one host show
            // the same target.
            string target = string.Format(Strings.Core_RemoveVMHostRoute_DoWork_ActionMessage, vmHostRoute.VMHostId);
            if (ShouldProcess(target, target, shouldProcessCaption))
            {
               try
               {
                  // Nothing is written to the pipeline on success; only failures are reported.
                  client.SystemManagementService.RemoveVMHostRoute(vmHostRoute);
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
               {
                  // A failed removal is written as non-terminating, so the remaining routes in the
                  // input are still tried.
                  _messageHelper.WriteNonTerminatingError(e);
               }
            }
         }

         // Removal creates no tasks, so an empty list is returned.
         return new System.Collections.Generic.List<TaskInterop>();
      }
      #endregion

   }
}
