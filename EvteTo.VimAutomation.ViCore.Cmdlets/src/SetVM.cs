/*
 * Implements the Set-VM PowerShell cmdlet, which changes virtual machine settings, reverts VMs to
 * a snapshot, or converts them to a template. Setters for value-type parameters also raise a
 * paired flag, so later code can tell a value the user gave from one left at its default. The
 * overrides feed the base cmdlet. GetMoListFromCmdletParameter supplies the VMs, and the
 * validation override rejects bad names, mixed memory units and a customization spec on another
 * connection. DoWork loops over the VMs with ErrorCallback active, asks ShouldProcess for each,
 * and collects one task per updated VM.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using ComponentServices = System.ComponentModel;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Configures VMs.</para>
   /// <para type="description">The Set-VM cmdlets modifies VirtualMachine configuration parameters.</para>
   /// </summary>
   /// <example>
   ///   <code>C:\PS>Set-VM -VM SourceHostVM -Version v6</code>
   ///   <para>This example converts the VM "SourceHostVM" to EvteTo virtual machine version 6.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Set,
      "VM",
      SupportsShouldProcess = true,
      DefaultParameterSetName = "DefaultSet",
      ConfirmImpact = ConfirmImpact.High)]
   public class SetVM : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region constants

      /// <summary>
      /// Parameter set that holds ToTemplate plus the set-free parameters VM, Name, Server and
      /// RunAsync. In it Snapshot stays null, so DoWork takes the plain update path with ToTemplate
      /// true and every other flag false.
      /// </summary>
      private const string TEMPLATE_PARAMETER_SET = "TemplateParameterSet";

      #endregion

      #region parameters
      /// <summary>
      /// <para type="description">The VMs that the cmdlet operates on.</para>
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [ProviderContext(SearchUp = false)]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }
      /// <summary>
      /// Starts as DefaultVmValue.ArrayInstance rather than null. Both GetMoListFromCmdletParameter
      /// and the customization-spec check read this array.
      /// </summary>
      private VirtualMachine[] _vm = DefaultVmValue.ArrayInstance;

      /// <summary>
      /// <para type="description">The name for the new VM.</para>
      /// </summary>
      [ValidateNotNull]
      [Parameter]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string _name;

      /// <summary>
      /// <para type="description">The new onfiguration version of the VM.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      [ValidateNotNull]
      public VMVersion Version
      {
         get { return _version;}
         set
         {
            _version = value;
            // DoWork passes Version only when this flag is set, and null otherwise, because the
            // field alone cannot tell an unset value from its default.
            _versionSpecified = true;
         }
      }
      private VMVersion _version;
      private bool _versionSpecified;

      /// <summary>
      /// <para type="description">The new memory size of the VM in megabytes.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      public long MemoryMB
      {
         get { return _memoryMB; }
         set
         {
            _memoryMB = value;
            // Paired with _memoryGBSpecified. Memory counts as given if either flag is set.
            _memoryMBSpecified = true;
         }
      }
      private long _memoryMB;
      private bool _memoryMBSpecified;

      /// <summary>
      /// <para type="description">The new memory size of the VM in gigabytes.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      public decimal MemoryGB
      {
         get
         {
            // Computed from the MB field on every read, so MemoryGB and MemoryMB always describe
            // the same stored value.
            return UnitConverter.ConvertMBToGB(MemoryMB);
         }
         set
         {
            // GB input is converted and kept only in the MB field. The flag records which unit was
            // used, so validation can reject giving both units.
            _memoryGBSpecified = true;
            _memoryMB = UnitConverter.ConvertGBToMB(value);
         }
      }
      private bool _memoryGBSpecified;

      /// <summary>
      /// <para type="description">The new number of Cpus for the VM.</para>
      /// </summary>
      [ValidateRange(1, 2147483647)]
      [Parameter(ParameterSetName = "DefaultSet")]
      public int NumCpu
      {
         get { return _numCPU; }
         set
         {
            _numCPU = value;
            // ValidateRange already forces at least 1. The flag keeps an unset 0 from being sent
            // to the service.
            _numCPUSpecified = true;
         }
      }
      private int _numCPU;
      private bool _numCPUSpecified;

      /// <summary>
      /// <para type="description">The identifier of the VM type.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      public string GuestId
      {
         get { return _guestId; }
         set { _guestId = value; }
      }
      private string _guestId;

      /// <summary>
      /// <para type="description">The alternate guest name.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      [ValidateLength(0, 255)]
      public string AlternateGuestName
      {
         get { return _alternateGuestName; }
         set { _alternateGuestName = value; }
      }
      private string _alternateGuestName;

      /// <summary>
      /// <para type="description">The snapshot object.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(Snapshot),
                                 Critical = true,
                                 ContextPrincipalName = "VM")]
      [Parameter(ParameterSetName = "SnapshotSet",
         ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public Snapshot Snapshot
      {
         get { return _snapshot; }
         set { _snapshot = value; }
      }
      /// <summary>
      /// Non-null only in SnapshotSet. When set, DoWork reverts every VM in the run instead of
      /// updating its settings.
      /// </summary>
      private Snapshot _snapshot;

      private readonly bool _allowNested;

      /// <summary>
      /// <para type="description">The new OS Customization Specification for the VM.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(OSCustomizationSpec))]
      [Parameter(ParameterSetName = "SnapshotSet")]
      [Parameter(ParameterSetName = "DefaultSet")]
      public OSCustomizationSpec OSCustomizationSpec
      {
         get { return _osCustomizationSpec; }
         set { _osCustomizationSpec = value; }
      }
      private OSCustomizationSpec _osCustomizationSpec;

      /// <summary>
      /// <para type="description">The new HA Restart Priority level for the VM.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = "DefaultSet")]
      [Parameter(ParameterSetName = "SnapshotSet")]
      public HARestartPriority HARestartPriority
      {
         get { return _haRestartPriority; }
         set
         {
            _haRestartPriority = value;
            // Like the isolation-response, DRS and swap-file flags, this turns the value into a
            // nullable argument in DoWork, which is null when the parameter was not given.
            _haRestartPrioritySpecified = true;
         }
      }
      private HARestartPriority _haRestartPriority;
      private bool _haRestartPrioritySpecified;

      /// <summary>
      /// <para type="description">The new HA Isolation Response level for the VM.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = "SnapshotSet")]
      public HAIsolationResponse HAIsolationResponse
      {
         get { return _haIsolationResponse; }
         set
         {
            _haIsolationResponse = value;
            _haIsolationResponseSpecified = true;
         }
      }
      private HAIsolationResponse _haIsolationResponse;
      private bool _haIsolationResponseSpecified;

      /// <summary>
      /// <para type="description">The new DRS automation level for the VM.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = "DefaultSet")]
      [Parameter(ParameterSetName = "SnapshotSet")]
      public DrsAutomationLevel DrsAutomationLevel
      {
         get { return _drsAutomationLevel; }
         set
         {
            _drsAutomationLevel = value;
            _drsAutomationLevelSpecified = true;
         }
      }
      private DrsAutomationLevel _drsAutomationLevel;
      private bool _drsAutomationLevelSpecified;

      /// <summary>
      /// <para type="description">Specifies whether the VM is to be converted to a template.</para>
      /// </summary>
      [Parameter(ParameterSetName = TEMPLATE_PARAMETER_SET)]
      public SwitchParameter ToTemplate
      {
         get { return _toTemplate;}
         set { _toTemplate = value;}
      }
      /// <summary>
      /// Passed straight to UpdateVM as a bool with no separate flag, since an absent switch and
      /// false are treated alike.
      /// </summary>
      private bool _toTemplate;

      /// <summary>
      /// <para type="description">The new swap file policy for the VM.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      [Parameter(ParameterSetName = "SnapshotSet")]
      [ValidateNotNullOrEmpty]
      public VMSwapfilePolicy VMSwapFilePolicy
      {
         get { return _vmSwapfilePolicy; }
         set
         {
            _vmSwapfilePolicy = value;
            _vmSwapfilePolicySpecified = true;
         }
      }
      private VMSwapfilePolicy _vmSwapfilePolicy;
      private bool _vmSwapfilePolicySpecified;

      /// <summary>
      /// <para type="description">The new description for the VM.</para>
      /// </summary>
      [Parameter(ParameterSetName = "DefaultSet")]
      [ValidateNotNull]
      [Alias("Description")]
      public string Notes
      {
         get { return _description; }
         set { _description = value; }
      }
      /// <summary>
      /// Null when Notes or its alias Description is not given. ValidateNotNull stops an explicit
      /// null, so only a supplied string reaches UpdateVM.
      /// </summary>
      private string _description;

      /// <summary>
      /// <para type="description">The Virtual Infrastructure Server on which to operate.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      /// <summary>
      /// <para type="description">Runs the cmdlet in an asynchronous mode.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync;}
         set { _runAsync = value;}
      }
      /// <summary>
      /// Exposes the RunAsync switch to the base class, and DoWork passes it as the async argument
      /// of both UpdateVM calls.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }
      private bool _runAsync;
      #endregion

      public SetVM() : base()
      {
         // Lists exactly the eight parameters whose setters raise a Specified flag, handed to the
         // base class's parameter backup helper as properties to skip.
         _parameterBackupHelper.SetPropertySkipList(new[]
         {

            "Version", "MemoryMB","MemoryGB","NumCpu", "HARestartPriority", "HAIsolationResponse", "DrsAutomationLevel", "VMSwapFilePolicy"
         });
      }

      #region BaseCmdlet implementation

      /// <summary>
      /// Registered through ErrorCallbackScope in DoWork. NotInClusterException errors are written
      /// as non-terminating errors, and any other VimException reported here is rethrown as a
      /// terminating error.
      /// </summary>
      private bool ErrorCallback(VimException error)
      {
         if (error is EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotInClusterException)
         {
            // HA and DRS related error. Write non terminating error.
            _messageHelper.WriteNonTerminatingError(error);
         }
         else
         {
            // Any other error routed through this callback ends the whole command, not just the
            // current VM.
            throw ExceptionHelper.MakeDistributedTerminatingError(error);
         }

         // Prevent further error handling
         return true;
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Converts every VM in the VM parameter to its interop form and names VM as the parameter
         // the objects came from.
         moList = MoHelper.ConvertToVersion<VirtualMachineInterop>(VM).ToArray();
         parameterName = "VM";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // VirtualMachine is the only type this cmdlet reports as changed.
            return new Type[] { typeof(VirtualMachine) };
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> setVmResults = new List<TaskInterop>();

         // The callback applies to the whole loop. The using block disposes the scope even when a
         // terminating error leaves the loop early.
         using (ErrorCallbackScope scope = new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback))) 
         {
            foreach (VirtualMachineInterop vmResult in moList)
            {
               try
               {
                  // The same branch is taken for every VM in a run, because Snapshot is a command
                  // parameter and not a per-VM value.
                  if (Snapshot != null)
                  {
                     SnapshotInterop snapshotResult =
                        Snapshot.ConvertToVersion<SnapshotInterop>();

                     var actionMessage = String.Format(Strings.Core_SetVm_DoWork_ActionMessage_RevertToSnapshot,
                                                       vmResult.Name, _snapshot.Name);

                     if (ShouldProcess(actionMessage, actionMessage, Strings.Core_SetVm_DoWork_ActionCaption))
                     {
                        // A snapshot may only revert the VM it belongs to. For example, VM A
                        // paired with a snapshot whose VMId is VM B's id fails for A and does
                        // nothing to B.
                        if (snapshotResult.VMId == vmResult.Id)
                        {
                           setVmResults.Add(
                              client.VmService.UpdateVM(
                                 snapshotResult,ShouldRunAsync));
                        }
                        else
                        {
                           // The exception falls to the catch clauses below like any other failure
                           // in this VM's iteration.
                           throw ExceptionHelper.CreateClientSideException(
                              "Core_SetVm_DoWork_WrongSnapshotSource",
                              VimErrorCategory.InvalidArgument,
                              null,
                              null,
                              typeof(ViError),
                              ResourceHelper.ResourceService,
                              null);
                        }
                     }
                  }
                  else
                  {
                     // The confirmation text lists the new name, memory, CPU count, guest id and
                     // swap policy that will be applied.
                     var actionMessage = FormatShouldProcessMessage(vmResult);
                     if (ShouldProcess(actionMessage, actionMessage, ResourceHelper.ResourceService.GetString("Core_SetVm_DoWork_ActionCaption")))
                     {
                        // Each optional setting is null unless its flag is set. Memory is sent in
                        // MB whichever unit the user chose. The customization spec, guest id and
                        // alternate guest name are passed as they stand.
                        setVmResults.Add(
                           client.VmService.UpdateVM(vmResult, Name, Notes,
                                                     _memoryMBSpecified || _memoryGBSpecified ? (long?)MemoryMB : null,
                                                     _numCPUSpecified ? (int?)NumCpu : null,
                                                     GuestId,
                                                     _alternateGuestName,
                                                     OSCustomizationSpec.ConvertToVersion<OSCustomizationSpecInterop>(),
                                                     _allowNested,
                                                     ShouldRunAsync,
                                                     _haRestartPrioritySpecified ? (HARestartPriority?)HARestartPriority : null,
                                                     _haIsolationResponseSpecified ? (HAIsolationResponse?)HAIsolationResponse : null,
                                                     _drsAutomationLevelSpecified ? (DrsAutomationLevel?)DrsAutomationLevel : null,
                                                     ToTemplate, _vmSwapfilePolicySpecified ? (VMSwapfilePolicy?)_vmSwapfilePolicy : null,
                                                     _versionSpecified ? (VMVersion?)_version : null)
                              );
                     }
                  }

               }
               catch (EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotInClusterException nicex)
               {
                  // Reported for this VM only, so the remaining VMs are still processed.
                  _messageHelper.WriteNonTerminatingError(nicex);
               }
               catch (VimException ex)
               {
                  // Matched by error id string. Only this CPU-count failure stops the whole run.
                  if (ex.ErrorId == "Common_SharedParameterHelper_TryValidateVmCpuCount_InvalidCpuCount")
                  {
                        // If the validation of the NumCpus fails for one VM
                        // (e.g a change from MemoryMB 32 to NumCPUs 33 for a VM with 4GMemoryMB)
                        // this cmdlet is not processed for any other VM also in the same execution, because
                        // the HardwareVersion parameter might be changed within the same execution.
                     throw ExceptionHelper.MakeDistributedTerminatingError(ex);
                  }

                  // Any other VimException is reported for this VM, and the loop moves on.
                  _messageHelper.WriteNonTerminatingError(ex);
               }
               catch (Exception ex)
               {
                  // Failures other than VimException are written with the client's connection id,
                  // and processing continues with the next VM.
                  _messageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
               }
            }
         }

         // Holds one task for each VM that was confirmed and updated without error. It is empty if
         // every VM was declined or failed.
         return setVmResults;
      }

      private string FormatShouldProcessMessage(VirtualMachine vm)
      {
         // Turns the flags into nullable values the same way DoWork does, so the message matches
         // what will be sent. For example, MemoryGB alone still shows up as MB.
         return FormatShouldProcessMessage(vm.Name, this.Name, (_memoryMBSpecified || _memoryGBSpecified ) ? (long?)this.MemoryMB : null, this._numCPUSpecified ? (int?)this.NumCpu : null, this.GuestId, this._vmSwapfilePolicySpecified ? (VMSwapfilePolicy?)this._vmSwapfilePolicy : null);
      }

      /// <summary>
      /// Starts from the localized per-VM message and appends one tab-and-newline line per change
      /// to show. For example, vm "web01" with name "web02" and cpuCount 4 yields the base text,
      /// then "New Name: web02", then "New NumCpu: 4".
      /// </summary>
      private static string FormatShouldProcessMessage(string vmName, string name, long? memorySize, int? cpuCount, string guestId, VMSwapfilePolicy? vmSwapfilePolicy)
      {
         var shouldProcessMessageBuilder = new StringBuilder(string.Format(ResourceHelper.ResourceService.GetString("Core_SetVm_ShouldProcessMessage"), vmName));
         if (!string.IsNullOrEmpty(name))
         {
            shouldProcessMessageBuilder.AppendFormat("\t\nNew Name: {0}", name);
         }
         // A memory size of 0 is left out even when specified, because only positive sizes are
         // shown. The CPU count check below works the same way.
         if ((memorySize.HasValue && memorySize > 0))
         {
            shouldProcessMessageBuilder.AppendFormat("\t\nNew MemoryMB: {0}MB", memorySize);
         }
         if ((cpuCount.HasValue && cpuCount > 0))
         {
            shouldProcessMessageBuilder.AppendFormat("\t\nNew NumCpu: {0}", cpuCount);
         }
         if (!string.IsNullOrEmpty(guestId))
         {
            shouldProcessMessageBuilder.AppendFormat("\t\nNew GuestId: {0}", guestId);
         }
         // Version, notes, HA, DRS, template and customization changes never appear in this
         // message.
         if (vmSwapfilePolicy != null)
         {
            shouldProcessMessageBuilder.AppendFormat(
               "\t\nNew VMSwapFilePolicy: {0}", vmSwapfilePolicy);
         }
         return shouldProcessMessageBuilder.ToString();
      }

      /// <summary>
      /// Runs before any VM is changed. Every check reports failure by throwing, never by returning
      /// false.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Check if only one memory unit is specified.
         SharedParameterHelper.TryValidateUnits(
            _memoryMBSpecified, "MemoryMB", _memoryGBSpecified, "MemoryGB");

         // Null when Name was not given. ValidateNotNull stops an explicit null, so only supplied
         // names are checked.
         if (_name != null)
         {
            //Check that the name is < 80 chars because we need to append _vCheckAction-<ID> to
            //the name we give when doing a version conversion and on our web services the names
            //can be at most 98 chars, and the uuids are 18 chars.
            if (_name.Length > 80)
            {
               // A name of exactly 80 characters passes, and 81 is rejected.
               throw ExceptionHelper.CreateClientSideException(
               "Core_SetVm_TryValidateParameterList_InvalidNameLength", VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null);
            }
         }

         // Only runs when a spec was given. Its connection is compared with each VM's connection.
         if (_osCustomizationSpec != null)
         {
            /// The customization spec should have the same client as the VM.
            string customizationSpecDn = DistinguishedName.GetConnectionDn(_osCustomizationSpec.Uid);
            foreach (var vm in _vm)
            {
               // The check is skipped when the spec's connection part is the local root or the
               // spec has no name. Otherwise any VM on a different connection fails.
               if (customizationSpecDn != DistinguishedName.LocalRootDn &&
                   !string.IsNullOrEmpty(_osCustomizationSpec.Name) &&
                   DistinguishedName.GetConnectionDn(vm.Uid) != customizationSpecDn)
               {
                  // The first mismatching VM stops the whole command before any VM is changed.
                  throw ExceptionHelper.MakeDistributedTerminatingError(
                     ExceptionHelper.CreateClientSideException(
                        "Core_SetVm_TryValidateParameterList_ClientMismatch", VimErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null));
               }
            }
         }
         // Reached only when no check threw.
         return true;
      }
      #endregion
   }
}
