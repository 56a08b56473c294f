/*
 * Move-VApp cmdlet. It gets VApp, Server and RunAsync binding from VAppCmdletBase and adds a
 * Destination container. Before each record is processed, it converts that container to its
 * interop form and passes it to SharedParameterHelper.TryValidateVAppParentContainer. It also
 * widens the affected object types from the base class's single VApp entry to six inventory types.
 */
using System;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Move, "VApp", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class MoveVApp : VAppCmdletBase
   {
      #region Parameter

      /// <summary>
      /// Accepts a Folder, ResourcePool, VApp, VMHost, Cluster or Datacenter, given either as an
      /// object or through name transformation; Critical is false here, whereas the Server
      /// parameter uses true.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VIContainer _destination;

      [ObnArgumentTransformation(
          typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder),
          typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool),
          typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp),
          typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost),
          typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster),
          typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Datacenter),
          Critical = false)]
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 1)]
      [ViParameter(Mandatory = true)]
      [Alias("Location")]
      public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VIContainer Destination
      {
         // Location is an alias, so -Location fills this same field.
         get { return _destination; }
         set { _destination = value; }
      }

      #endregion

      /// <summary>
      /// The operation name comes from resources and is stored in the base class's _opName.
      /// </summary>
      public MoveVApp()
         : base()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_MoveVApp_Ctor_OperationName");
      }


      /// <summary>
      /// Runs once for each pipeline record; Destination is mandatory, so _destination is expected
      /// to be set when this is called.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Any return value from the helper is ignored, and the method returns true regardless.
         SharedParameterHelper.TryValidateVAppParentContainer(_destination.ConvertToVersion<VIContainerInterop>());
         return true;
      }




      #region ImplementInterface

      /// <summary>
      /// Replaces VAppCmdletBase's one-entry list with six types that include VirtualMachine,
      /// VMHost, Cluster, Folder and ResourcePool.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[]
            {
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Cluster),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.ResourcePool),
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp)
            };
         }
      }

      #endregion
   }
}
