namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using Strings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
   using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

   /// <summary>
   /// <para type="synopsis">Removes a VirtualSwitch object from a VMHost object</para>
   /// </summary>
   /// 
   /// <para type="description">The Remove-VirtualSwitch cmdlet removes the specified VirtualSwitch object from a 
   /// VMHost object. You must specify a VirtualSwitch object for this cmdlet.</para>
   /// 
   /// <para type="link">Get-VirtualSwitch</para>
   /// <para type="link">New-VirtualSwitch</para>
   /// 
   /// <example>
   /// <para type="Description">Removes a virtual switch</para>
   /// <code>
   /// PS C:\> Get-VirtualSwitch -Name "vSwitch0" |
   ///    Remove-VirtualSwitch
   /// </code>
   /// <para>This command removes the virtual switch "vSwitch0".</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "VirtualSwitch", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVirtualSwitch : BaseCmdlet
   {
      private VirtualSwitch[] _virtualSwitch;

      #region Cmdlet parameters

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(VirtualSwitch))]
      public VirtualSwitch[] VirtualSwitch
      { 
         get { return _virtualSwitch; }
         set { _virtualSwitch = value; }
      }

      /// <summary>
      /// <para type="description">The server on which to perform the operation. Default server will be used if omitted.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server { get; set; }

      #endregion

      /// <summary>
      /// Constructs a new RemoveVirtualSwitch instance.
      /// </summary>
      public RemoveVirtualSwitch()
      {
         this._opName = Strings.Core_RemoveVirtualSwitch_OperationName;
      }

      /// <summary>
      /// Affected object types
      /// </summary>
      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            // Declared as VMHost because removing a switch changes the host that owns it.
            return new System.Type[] { typeof(VMHost) };
         }
      }

      /// <summary>
      /// Implements the GetMoListFromCmdletParameter method of the base class.
      /// </summary>
      /// <param name="moList">List of MO objects created from the VirtualSwitch parameter.</param>
      /// <param name="parameterName">Name of the parameter which was transformed into MO.</param>
      /// <param name="isServerParameterObnOnly">Specifies whether only OBNs, relying on the -Server parameter, cannot be transformed into MO.</param>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // One entry per switch, in the order given. Names are resolved against the connections
         // from the Server parameter.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_virtualSwitch);
         parameterName = "VirtualSwitch";
         isServerParameterObnOnly = false;
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Limits where switch names are resolved to the servers the caller named. If Server is
            // omitted, the default connection is used.
            return GetConnectionListFromParameter(Server);
         }
      }

      /// <summary>
      /// <see cref="BaseCmdlet.DoWork"/>
      /// </summary>
      /// <param name="client"><see cref="BaseCmdlet.DoWork"/></param>
      /// <param name="moList"><see cref="BaseCmdlet.DoWork"/></param>
      /// <returns><see cref="BaseCmdlet.DoWork"/></returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_RemoveVirtualSwitch_DoWork_ActionCaption;
         string actionMessageFormat = Strings.Core_RemoveVirtualSwitch_DoWork_ActionMessage_VirtualSwitch;

         // A null moList becomes an empty list, so nothing is prompted or removed.
         List<VirtualSwitchInterop> virtualSwitchList = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualSwitchInterop>(CommonUtil.NullToDefault(moList));


         // Each switch is confirmed and removed on its own, so one refusal or failure leaves the
         // other switches untouched.
         foreach (VirtualSwitchInterop vswitch in virtualSwitchList)
         {
            string actionMessage = string.Format(actionMessageFormat, this._opName, vswitch.Name);

            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  // If this throws, the switch stays in place. The error becomes non-terminating
                  // so that later switches are still tried.
                  client.VirtualNetworkService.RemoveVirtualSwitch(vswitch);
               }
               catch (VimException exc)
               {
                  // continue processing the next moref if any
                  _messageHelper.WriteNonTerminatingError(exc);
               }
               catch (Exception e)
               {
                  // continue processing the next object if any
                  this.MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
               }
            }
         }

         // Removal happens synchronously inside the call, so no tasks are returned.
         return new List<TaskInterop>();
      }
   }
}
