/*
 * Creates a port group with a given name and VLAN ID on a single virtual switch, using the
 * client's virtual network service. GetMoListFromCmdletParameter wraps the -VirtualSwitch value as
 * a one-element managed-object list, and DoWork casts element 0 back to a switch interop object.
 * The port group is created only after ShouldProcess confirms, and whatever the service returns is
 * written to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.New, "VirtualPortGroup", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class NewVirtualPortGroup : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Cmdlet Parameters

      private VirtualSwitch _virtualSwithch;
      private string _name;
      /// <summary>
      /// Defaults to 0 when -VLanId is not given, and that value is passed to the service
      /// unchanged.
      /// </summary>
      private int _vLanId;
      private VIServer[] _server;

      [Parameter(Position = 0, Mandatory = true), ValidateNotNullOrEmpty]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      [Parameter(Position = 1, ValueFromPipeline = true), ViParameter(Mandatory = true), ObnArgumentTransformation(typeof(VirtualSwitch)), ValidateNotNullOrEmpty]
      public VirtualSwitch VirtualSwitch
      {
         get
         {
            return _virtualSwithch;
         }
         set
         {
            _virtualSwithch = value;
         }
      }

      [Parameter]
      public int VLanId
      {
         get
         {
            return _vLanId;
         }
         set
         {
            _vLanId = value;
         }
      }

      [Parameter, ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      public NewVirtualPortGroup()
      {
         // The operation name is looked up by resource key here and then used in DoWork's
         // confirmation message.
         _opName = ResourceHelper.ResourceService.GetString("Core_NewVirtualPortGroup_Ctor_OperationName");
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // A one-element array, so DoWork can read the switch at index 0.
         moList = new[] { EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(VirtualSwitch) };
         parameterName = "VirtualSwitch";
         isServerParameterObnOnly = false;
      }

      public override List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Connections come from the -Server parameter, which may be null when it is omitted.
            return GetConnectionListFromParameter(Server);
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The action message is formatted with the operation name looked up in the constructor.
         string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_NewCustomizationSpec_DoWork_ActionMessage"), _opName);

         if (ShouldProcess(actionMessage, actionMessage, ResourceHelper.ResourceService.GetString("Core_NewVirtualPortGroup_DoWork_ActionCaption")))
         {
            // moList[0] must be a VirtualSwitchInterop, or the cast throws InvalidCastException.
            // Passing true to WriteObject enumerates a returned collection, so each element goes
            // to the pipeline separately.
            WriteObject(client.VirtualNetworkService.NewVirtualPortGroup((VirtualSwitchInterop)moList[0], Name, VLanId), true);
         }

         return new List<TaskInterop>();
      }
   }
}
