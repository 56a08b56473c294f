using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System.Collections;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Cmdlet for creating new VM snapshot.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "Snapshot", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class NewSnapshot : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region cmdlet parameters

      /// <summary>
      /// <para type="description">
      /// Virtual machine.
      /// </para>
      /// </summary>
      #region parameter attributes
      [ProviderContext(SearchUp = false, AcceptableType = typeof(VirtualMachine))]
      [ObnArgumentTransformation(new[] { typeof(VirtualMachine) })]
      [Obsolete("This parameter no longer accepts multiple values.")]
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      #endregion
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set
         {
            // Passing more than one VM still works but raises an obsolete-usage warning; null and
            // single values pass silently.
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(
                  string.Format(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_PassingMultipleValues_Obsolete, "VM", "New-Snapshot"), true);
            }

            _vm = value;
         }
      }
      /// <summary>
      /// Defaults to a placeholder array so a VM can be taken from the provider context when none
      /// is given.
      /// </summary>
      private VirtualMachine[] _vm = DefaultVmValue.ArrayInstance;

      /// <summary>
      /// <para type="description">
      /// Name of the snapshot.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = true, Position = 1)]
      #endregion
      [ValidateNotNull]
      public String Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string _name;

      /// <summary>
      /// <para type="description">
      /// Snapshot Description.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter]
      #endregion
      [ValidateNotNull]
      public String Description
      {
         get { return _description; }
         set { _description = value; }
      }
      private string _description;

      /// <summary>
      /// <para type="description">
      /// Snapshot includes virtual machine memory.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter]
      #endregion
      public SwitchParameter Memory
      {
         get { return _memory; }
         set { _memory = value; }
      }

      /// <summary>
      /// <para type="description">
      /// Indicates whether or not the virtual machine should be quiesced prior snapshot (requires VMTools).
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter]
      #endregion
      public SwitchParameter Quiesce
      {
         get { return _quiesce; }
         set { _quiesce = value; }
      }

      private bool _memory;
      private bool _quiesce;

      /// <summary>
      /// <para type="description">
      /// Specifies the vCenter Servers on which you want to run the cmdlet. If no value is given to this parameter, the command runs on the default servers. 
      /// For more information about default servers, see the description of Connect-VIServer. 
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      #endregion
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      /// <summary>
      /// <para type="description">
      /// Indicates whether the command should be run asynchronously. 
      /// If this parameter is specified, the command does not wait for the operation to complete. Instead, the command returns VIMObject of type Task
      /// that you can use to monitor the progress, or cancel the operation. 
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter]
      #endregion
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      private bool _runAsync;
      #endregion

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Null VM yields a null list, leaving the base class to report the missing mandatory
         // parameter.
         moList = _vm != null ? MoHelper.ConvertToVersion<VirtualMachineInterop>(_vm).ToArray() : null;
         parameterName = "VM";
         isServerParameterObnOnly = true;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The snapshot name must fit the inventory item name length limit.
         SharedParameterHelper.TryValidateInventoryItemNameLength(_name);
         return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new Type[] { typeof(Snapshot)}; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> taskList = new List<TaskInterop>();

         foreach (VirtualMachineInterop currentVm in moList)
         {
            // The confirmation message includes name, description and both switch states so the
            // user sees exactly what will be captured.
            string actionMsg = string.Format(
               ResourceHelper.ResourceService.GetString("Core_NewSnapshot_DoWork_ActionMessage"), Name, Description, Memory, Quiesce);

            // Confirmation is asked per VM, so declining one does not skip the rest.
            if (ShouldProcess(currentVm.Id, actionMsg))
            {
               try
               {
                  // With RunAsync the returned task is not awaited; otherwise the base class waits
                  // on collected tasks.
                  taskList.Add(client.VmService.CreateSnapshot(currentVm, Name, Description, Memory, Quiesce, ShouldRunAsync));
               }
               catch (VimException exc)
               {
                  _messageHelper.WriteNonTerminatingError(exc);
               }
               catch (Exception exc)
               {
                  MessageHelper.WriteNonTerminatingError(exc, client.ConnectionId);
               }
            }
         }

         return taskList;
      }
   }
}
