/*
 * Moves virtual machines to a new container, a new storage resource, or both, as a cmdlet built on
 * a task-based base class. Parameters are checked in two stages. At begin, advanced options are
 * filtered down to SDRS anti-affinity rules and checked against a datastore that is already an
 * object. Per record, a destination or a datastore must be present, and a datastore that has
 * resolved must be a cluster when options are given. DoWork asks the SdrsRuleHelper built at begin
 * for options for each VM, passes them to the VM service and collects the returned tasks.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;

   using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
   using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

   [Cmdlet(VerbsCommon.Move, "VM", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   public class MoveVM : VMTaskBaseCmdlet
   {
      #region Constructors

      public MoveVM()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_MoveVm_Ctor_OperationName");

         // avoid attempt to backup / restore the DiskStorageFormat parameter.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "DiskStorageFormat" });
      }

      #endregion

      #region Properties

      [Parameter]
      public AdvancedOption[] AdvancedOption { get; set; }

      [ValidateNotNullOrEmpty]
      [Alias("Location")]
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ObnArgumentTransformation(
         typeof(Folder),
         typeof(Datacenter),
         typeof(Cluster),
         typeof(VMHost),
         typeof(ResourcePool),
         typeof(VApp),
         Critical = true)]
      public VIContainer Destination
      {
         get { return _destination; }
         set
         {
            // Only a host destination gets a check at binding time: it must be in the Connected
            // state before it is stored, while the other container types are stored without a
            // check.
            if (value is VMHost)
            {
               SharedParameterHelper.VerifyVmHostState(MoHelper.ConvertToVersion<VMHostInterop>(value), VMHostState.Connected);
            }
            _destination = value;
         }
      }

      [ObnArgumentTransformation(
         typeof(Datastore),
         typeof(DatastoreCluster))]
      [Parameter]
      [ValidateNotNullOrEmpty]
      public StorageResource Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public VirtualDiskStorageFormat DiskStorageFormat
      {
         get { return _diskStorageFormat; }
         // An enum value cannot be null, so the setter also raises a flag. DoWork passes null as
         // the format unless this setter actually ran.
         set
         {
            _diskStorageFormat = value;
            _diskStorageFormatSpecified = true;
         }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// Feeds the RunAsync switch to the base class and, in DoWork, to the MoveVM service call.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }
      #endregion

      #region Protected members

      protected override void BeginProcessingErrorHandled()
      {
         base.BeginProcessingErrorHandled();
         // The helper is built once per invocation from AdvancedOption as it stands at this point.
         // DoWork calls it for every VM, so it must exist before any record is processed.
         _sdrsRuleHelper = new SdrsRuleHelper(AdvancedOption);
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         base.TryValidateParameterListEx_OnProcessRecord();

         if (_destination != null)
         {
            // The destination's connection is verified on every record, before the argument checks
            // below.
            MoHelper.ConvertToVersion<VIContainerInterop>(_destination).Client.ConnectivityService.TryVerifyIsConnected();
         }

         // With neither a destination nor a datastore there is nowhere to move to, so the record
         // is rejected with an InvalidArgument error.
         if ((_destination == null) && (_datastore == null))
         {
            throw new InvalidArgument("Core_MoveVm_TryValidateParameterList_InvalidArgument", ErrorCategory.InvalidArgument, Strings.Core_MoveVm_TryValidateParameterList_InvalidArgument, VimExceptionSeverity.Error);
         }

         // A datastore name given beside piped VMs is known only now: the begin check runs on what it resolves to.
         if (AdvancedOption != null && AdvancedOption.Length > 0 && _datastore != null && !(_datastore is DatastoreCluster))
         {
            throw ExceptionHelper.NewInvalidArgument("ViCore_MoveVm_TryValidateParameterList_OnBeginProcessing_AdvancedOptionsOnlyAcceptableWithDatastoreCluster", "AdvancedOption");
         }

         return true;
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         base.TryValidateParameterList_OnBeginProcessing();

         if (AdvancedOption != null)
         {
            // Move options are supported only when relocating to datastore cluster (a name given beside piped VMs is looked up with each record).
            if (AdvancedOption.Length > 0 && Datastore is VIObjectCoreInterop && !(Datastore is DatastoreCluster))
            {
               throw ExceptionHelper.NewInvalidArgument("ViCore_MoveVm_TryValidateParameterList_OnBeginProcessing_AdvancedOptionsOnlyAcceptableWithDatastoreCluster", "AdvancedOption");
            }

            // A naive approach for type detection. Only rule options are suported by Move-VM cmdlet at present.
            List<AdvancedOption> allowedOptions = new List<AdvancedOption>();
            // Each entry is kept, skipped or reported. For example, the options [VM rule, null,
            // disk rule, other option] become [VM rule, disk rule], with one non-terminating error
            // for the other option, so the valid rules still apply.
            foreach (var option in AdvancedOption)
            {
               if (option != null)
               {
                  if (option is SdrsVMAntiAffinityRule || option is SdrsVMDiskAntiAffinityRule)
                  {
                     allowedOptions.Add(option);
                  }
                  else
                  {
                     // Process non-terminating invalid object type error.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        ExceptionHelper.NewInvalidArgument(
                            "ViCore_MoveVm_TryValidateParameterList_OnBeginProcessing_InvalidAdvancedOption", "AdvancedOption", option.GetType().Name));
                  }
               }
            }

            // Save processed list on public property, so backup/restore/reporter functionality to work as expected.
            // The only flaw here is that single null option is trimmed.
            AdvancedOption = allowedOptions.ToArray();
         }
      }

      /// <summary>
      /// Only VirtualMachine objects are declared as affected by this cmdlet.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return new Type[] { typeof(VirtualMachine) }; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var virtualMachines = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualMachineInterop>(CommonUtil.NullToDefault(moList));

         var ret = new List<TaskInterop>();

         // For each element in the list
         var operationName = MyInvocation.MyCommand.Name;
         foreach (var vm in virtualMachines)
         {
            // Ask confirmation for the specific VM instance.
            var actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_MoveVm_DoWork_ActionMessage"), vm.Name);

            // Confirmation is asked per VM. A declined VM is skipped silently and adds no task to
            // the result.
            if (ShouldProcess(actionMessage, operationName))
            {
               try
               {
                  // The options passed are computed for this particular VM. The returned task is
                  // collected whether or not it ran asynchronously.
                  ret.Add(client.VmService.MoveVM(
                     vm,
                     MoHelper.ConvertToVersion<VIContainerInterop>(Destination),
                     MoHelper.ConvertToVersion<StorageResourceInterop>(Datastore),
                     _diskStorageFormatSpecified ? (VirtualDiskStorageFormat?)DiskStorageFormat : null,
                     _sdrsRuleHelper.SuggestOptionsForVmRelocation(vm).ToArray(),
                     ShouldRunAsync));
               }
               // Document specify exceptions that can be thrown by the cmdlet.
               catch (SdrsDisabledOnDatastoreClusterException)
               {
                  // This one exception is rethrown and ends the loop, so VMs later in the list are
                  // not moved. Every other failure below is reported as non-terminating and the
                  // loop goes on to the next VM.
                  throw;
               }
               catch (AlienDiskInSdrsRuleException ex)
               {
                  _messageHelper.WriteNonTerminatingError(ex);
               }
               catch (VimException vimEx)
               {
                  _messageHelper.WriteNonTerminatingError(vimEx);
               }
               catch (Exception ex)
               {
                  // Exceptions outside the Vim hierarchy are reported with the connection id of
                  // the VM's own client.
                  MessageHelper.WriteNonTerminatingError(ex, vm.Client.ConnectionId);
               }
            }
         }

         // Holds one task per VM that was confirmed and whose call did not throw; the list is
         // empty when there were none.
         return ret;
      }
      #endregion

      #region Private members

      private VIContainer _destination;
      private StorageResource _datastore;

      private VirtualDiskStorageFormat _diskStorageFormat;
      /// <summary>
      /// Set only by the DiskStorageFormat setter; it decides whether a format is passed or null.
      /// </summary>
      private bool _diskStorageFormatSpecified;
      private SdrsRuleHelper _sdrsRuleHelper;
      private bool _runAsync;

      #endregion
   }
}
