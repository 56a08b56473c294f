/*
 * Adds a hard disk to each virtual machine passed to the cmdlet. It either creates a new disk on a
 * datastore or datastore cluster, or attaches an existing disk file given by path. Property
 * setters normalize and check single values as they bind, and
 * TryValidateParameterListEx_OnProcessRecord then checks how parameters combine. After one
 * ShouldProcess confirmation, DoWork calls the virtual device service once per VM: new-disk calls
 * yield tasks that are collected and returned, while existing-disk calls yield disks written
 * straight to the pipeline. Errors raised inside DoWork go through ErrorCallback, which decides
 * whether to stop, warn, or report a non-terminating error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SdkExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using VimErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
    /// <summary>
    /// CreateNew is the default set. DiskPath exists only in UseExisting, where it is mandatory, so
    /// supplying it is what selects that set. Persistence and Controller belong to no set and bind
    /// in both.
    /// </summary>
    [Cmdlet(VerbsCommon.New,"HardDisk",
         SupportsShouldProcess = true,
         ConfirmImpact = ConfirmImpact.Medium,
         DefaultParameterSetName = PARAMSET_CREATENEW)]
    public class NewHardDisk : VirtualDeviceCreator
    {
        #region constants

        private const string PARAMSET_CREATENEW = "CreateNew";
        private const string PARAMSET_USE_EXISTING = "UseExisting";

        #endregion

        private StorageResource _storage;
        /// <summary>
        /// Holds the capacity in KB whichever unit the caller used, because the CapacityGB setter
        /// converts into this same field.
        /// </summary>
        private long _capacityKB = default(long);
        /// <summary>
        /// These two flags record which capacity unit was bound. Validation uses them to require or
        /// forbid a capacity, and DoWork uses them to choose between CapacityKB and the literal 1.
        /// </summary>
        private bool _capacityKBSpecified;
        private bool _capacityGBSpecified;
        /// <summary>
        /// Kept nullable so validation can tell an explicit StorageFormat from none. The public
        /// getter hides this by reporting Thick when the field is null.
        /// </summary>
        private VirtualDiskStorageFormat? _storageFormat = null;
        private PersistencePolicy _persistence = default(PersistencePolicy);
        /// <summary>
        /// Needed because _persistence always has a value; only an explicit Persistence triggers
        /// the RawPhysical check and the deprecation warning.
        /// </summary>
        private bool _persistenceSpecified = false;
        private SwitchParameter _split = false;
        private SwitchParameter _thinProvisioned = false;
        /// <summary>
        /// These enum names are both the set that input is matched against and the list shown in
        /// the binding error.
        /// </summary>
        private readonly string[] _persistenceAllowedValues = Enum.GetNames(typeof(PersistencePolicy));
        private string _deviceName;
        private DiskType _diskType = DiskType.Flat;
        private string _diskPath;
        private ScsiController _controller;
        private AdvancedOption[] _advancedOption;

        #region Parameter Controller

        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        public AdvancedOption[] AdvancedOption
        {
            get { return _advancedOption; }
            set { _advancedOption = value; }
        }
        [ValidateNotNull]
        [Parameter(Position = 1)]
        public string Persistence
        {
            get { return _persistence.ToString(); }
            set
            {
                // A null result means the input matched no enum name, so binding fails and lists
                // every allowed value.
                var pv = CommonUtil.GetMatchingString(_persistenceAllowedValues, value);
                if (pv != null)
                {
                    _persistence = (PersistencePolicy) Enum.Parse(typeof (PersistencePolicy), pv);
                    _persistenceSpecified = true;
                    return;
                }
                throw new ParameterBindingException(
                    string.Format(ResourceHelper.ResourceService.GetString("Core_NewHardDisk_Persistence_Set_InvalidValue"),
                                  string.Join(", ", _persistenceAllowedValues)));
            }
        }

        [ObnArgumentTransformation(typeof(ScsiController), Critical = true, ContextPrincipalName = "VM")]
        [Parameter]
        public ScsiController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }
        [ValidateNotNull]
        [Parameter(Position = 2, ParameterSetName = PARAMSET_CREATENEW)]
        public DiskType DiskType
        {
            get { return _diskType; }
            set { _diskType = value; }
        }

        [Alias("SizeKB")]
        [ValidateNotNull]
        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        public long CapacityKB
        {
            get { return _capacityKB; }
            set
            {
                // SetCapacityKB throws on a non-positive value before this line runs, so the flag
                // is only set for an accepted value.
                SetCapacityKB(value, "SizeKB");
                _capacityKBSpecified = true;
            }
        }

        [Alias("SizeGB")]
        [ValidateNotNull]
        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        public decimal CapacityGB
        {
            get
            {
                // Derived from the stored KB value, so it reflects capacity given in either unit.
                return UnitConverter.ConvertKBToGB(CapacityKB);
            }
            set
            {
                _capacityGBSpecified = true;
                // The GB value is converted to KB and validated like a KB value; the alias
                // "SizeGB" is passed only so the error message names it.
                SetCapacityKB(UnitConverter.ConvertGBToKB(value), "SizeGB");
            }
        }

        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        public SwitchParameter Split
        {
            get { return _split; }
            set
            {
                _split = value;
                // The switch still takes effect: when StorageFormat is absent, DoWork derives the
                // format from Split and ThinProvisioned.
                RegisterObsoleteWarning(
                    Resources.Strings.Core_NewHardDisk_Split_Obsolete,
                    true);
            }
        }

        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        public SwitchParameter ThinProvisioned
        {
            get { return _thinProvisioned; }
            set
            {
                _thinProvisioned = value;
                RegisterObsoleteWarning(
                    Resources.Strings.Core_NewHardDisk_ThinProvisioned_Obsolete,
                    true);
            }
        }

        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        [ValidateNotNull]
        public VirtualDiskStorageFormat StorageFormat
        {
            // Only the getter defaults to Thick; the field stays null so validation and DoWork can
            // still see that no format was given.
            get { return _storageFormat ?? VirtualDiskStorageFormat.Thick; }
            set
            {
                _storageFormat = value;
            }
        }

        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        [ValidateNotNull]
        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                // Rejects names not matching IsValidDeviceName, e.g. "sda" without a leading
                // slash.
                if (!IsValidDeviceName(value))
                {
                    throw new ParameterBindingException(
                        string.Format(ResourceHelper.ResourceService.GetString("Core_NewHardDisk_DeviceName_Set_InvalidValue")));
                }
                _deviceName = value;
            }
        }

        [ObnArgumentTransformation(typeof (Datastore), typeof (DatastoreCluster), Critical = true)]
        [Parameter(ParameterSetName = PARAMSET_CREATENEW)]
        [ValidateNotNull]
        public StorageResource Datastore
        {
            get { return _storage; }
            set { _storage = value; }
        }

        [Parameter(ParameterSetName = PARAMSET_USE_EXISTING, Mandatory = true)]
        [ValidateNotNull]
        public string DiskPath
        {
            get { return _diskPath; }
            set { _diskPath = value; }
        }

        #endregion

        #region Protected Methods

        protected override string CmdletName { get { return "New-HardDisk"; }}

        public NewHardDisk()
        {
            // This operation name is inserted into the ShouldProcess message built in DoWork.
            _opName = ResourceHelper.ResourceService.GetString("Core_NewHardDisk_Ctor_OperationName");

            // Both capacity parameters are put on the parameter backup helper's skip list.
            _parameterBackupHelper.SetPropertySkipList(new string[]{ 
                "CapacityKB", 
                "CapacityGB",
            });
        }

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // Passes both capacity flags with their parameter names to the shared unit check
            // before any set-specific rules run.
            SharedParameterHelper.TryValidateUnits(
                _capacityKBSpecified, "CapacityKB",
                _capacityGBSpecified, "CapacityGB");

            if (ParameterSetName == PARAMSET_CREATENEW)
            {
                ValidateStorageDrsParameters();

                // The legacy switches and StorageFormat describe the same setting, so giving a
                // switch together with StorageFormat is rejected; this is also why DoWork can let
                // StorageFormat win outright.
                if (Split.IsPresent || ThinProvisioned.IsPresent)
                {
                    if(_storageFormat != null)
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_InvalidStorageFormat", "StorageFormat"));
                }

                // For any type other than Flat, capacity is forbidden, the legacy switches are
                // forbidden, and StorageFormat may not be Thin, Thin2GB, EagerZeroedThick or
                // Thick2GB, which leaves Thick and any other format.
                if (DiskType != DiskType.Flat)
                {
                    if (_capacityKBSpecified || _capacityGBSpecified)
                    {
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_InvalidCapacity", "CapacityKB"));
                    }

                    // Example: DiskType RawPhysical with -Persistence Persistent fails here.
                    // RawPhysical with no Persistence passes, because only an explicit value is
                    // checked.
                    if (_persistenceSpecified && 
                        DiskType == DiskType.RawPhysical && 
                        _persistence != PersistencePolicy.IndependentNonPersistent)
                    {
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_InvalidPersistencePolicy", "PersistencePolicy"));
                    }

                    if (Split)
                    {
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_InvalidParameterSplit", "Split"));
                    }

                    if (ThinProvisioned)
                    {
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_InvalidParameterThinProvisioned", "ThinProvisioned"));
                    }

                    if (_storageFormat != null &&
                        (_storageFormat == VirtualDiskStorageFormat.Thin ||
                         _storageFormat == VirtualDiskStorageFormat.Thin2GB ||
                         _storageFormat == VirtualDiskStorageFormat.EagerZeroedThick ||
                         _storageFormat == VirtualDiskStorageFormat.Thick2GB))
                    {
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_InvalidArgumentStorageFormat", "StorageFormat", 
                            Enum.GetName(typeof(VirtualDiskStorageFormat), _storageFormat.Value)));
                    }
                }
                else
                {
                    // A Flat disk must have a capacity in one of the two units.
                    if (!_capacityKBSpecified && !_capacityGBSpecified)
                    {
                        throw SdkExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                            ExceptionHelper.NewInvalidArgument("Core_NewHardDisk_DoWork_RequiredCapacity", "CapacityKB"));
                    }
                }
            }
            return true;
        }

        private void ValidateStorageDrsParameters()
        {
            // The option checks run only when options were given.
            if (!CommonUtil.IsEmpty(_advancedOption))
            {
                // An anti-affinity rule is accepted only when Datastore holds a DatastoreCluster,
                // not a single datastore.
                if (Array.Exists(_advancedOption, delegate (AdvancedOption option) { return option is SdrsVMDiskAntiAffinityRule; })
                    && !(_storage is DatastoreCluster))
                {
                    throw new InvalidArgument("Core_NewHardDisk_TryValidateParameterList_OnProcessRecord_DatastoreClusterNotSpecified",
                        VimErrorCategory.InvalidArgument, EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_NewHardDisk_TryValidateParameterList_OnProcessRecord_DatastoreClusterNotSpecified);
                }

                // Any option that is not an SdrsVMDiskAntiAffinityRule is rejected, so after both
                // checks every option is such a rule and a cluster was given.
                if (Array.Exists(_advancedOption, delegate (AdvancedOption option) { return !(option is SdrsVMDiskAntiAffinityRule); }))
                {
                    throw new InvalidArgument("Core_NewHardDisk_TryValidateParameterList_OnProcessRecord_InvalidOptionType",
                        VimErrorCategory.InvalidArgument, EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_NewHardDisk_TryValidateParameterList_OnProcessRecord_InvalidOptionType);
                }
            }
        }

        protected override List<TaskInterop> DoWork(
            VIAutomation client,
            List<VIObjectCoreInterop> moList
            )
        {
            var tasks = new List<TaskInterop>();

            // ErrorCallback is installed for the duration of this block, which covers the service
            // calls below.
            using (new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
            {
                // NullToDefault lets a null input list go through the casts. The upcast copy is
                // used only to list VM names in the confirmation message.
                var vmInteropList = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualMachineInterop>(
                    CommonUtil.NullToDefault(moList));
                var vms = CommonUtil.UpcastList<VirtualMachineInterop, NamedObject>(
                    CommonUtil.NullToDefault(vmInteropList));

                var actionCaption = ResourceHelper.ResourceService.GetString("Core_NewHardDisk_DoWork_ActionCaption");
                var actionMessage = string.Format(
                    ResourceHelper.ResourceService.GetString("Core_NewHardDisk_DoWork_ActionMessage"),
                    _opName, FormattingHelper.NamesToString(vms));

                // One confirmation covers all VMs together. If it is declined, no service call is
                // made and the empty task list is returned.
                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    // The controller is converted once and reused for every VM.
                    var controllerInterop = Controller != null ? 
                        MoHelper.ConvertToVersion<ScsiControllerInterop>(Controller) : null;

                    if (ParameterSetName == PARAMSET_CREATENEW)
                    {
                        // An explicit StorageFormat wins. Otherwise: ThinProvisioned with Split
                        // gives Thin2GB, ThinProvisioned alone gives Thin, Split alone gives
                        // Thick2GB, and neither gives Thick.
                        var storageFormat = _storageFormat != null ? _storageFormat :
                            (ThinProvisioned.IsPresent ? 
                                (Split.IsPresent ? VirtualDiskStorageFormat.Thin2GB : VirtualDiskStorageFormat.Thin) :
                                (Split.IsPresent? VirtualDiskStorageFormat.Thick2GB : VirtualDiskStorageFormat.Thick));
                      
                        foreach (var virtualMachineInterop in vmInteropList)
                        {
                            // When no capacity was given, the literal 1 is sent; validation allows
                            // that case only for non-Flat disk types.
                            var task = client.VirtualDeviceService.NewVirtualHardDisk(virtualMachineInterop,
                                                                   MoHelper.ConvertToVersion<StorageResourceInterop>(Datastore),
                                                                   (_capacityKBSpecified || _capacityGBSpecified) ? CapacityKB : 1L,
                                                                   _persistence,
                                                                   DiskType,
                                                                   storageFormat,
                                                                   DeviceName,
                                                                   controllerInterop,
                                                                   false,
                                                                   _advancedOption
                                                                   );
                            // Null results are skipped, so the returned list may hold fewer tasks
                            // than there are VMs.
                            if (task != null) tasks.Add(task);
                        }
                    }
                    else
                    {
                        foreach (var virtualMachineInterop in vmInteropList)
                        {
                            // Attaching an existing disk produces a disk object, not a task, so it
                            // is written directly and adds nothing to the returned list.
                            // _persistence is its default value unless Persistence was given.
                            var hardDisk = client.VirtualDeviceService.NewVirtualHardDisk(virtualMachineInterop, _diskPath, _persistence, controllerInterop, false);
                            if (hardDisk != null) WriteObject(hardDisk);
                        }
                    }
                }
            }

            return tasks;
        }

        private bool ErrorCallback(VimException error)
        {
            var shouldThrow = false;
            var writeWarning = false;
            if (error is ViServerConnectionException)
            {
                // A connection error stops the cmdlet only when its connection is the one the
                // Datastore came from. Errors on other connections are reported and processing
                // continues.
                shouldThrow |= Datastore != null && DistinguishedName.GetConnectionDn(Datastore.Uid) == error.ConnectionId;
            }

            if (error is EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidDatastore)
            {
                shouldThrow = true;
            }

            // This test comes last so it can clear shouldThrow set above: a persistence-policy
            // error never terminates. It becomes a warning unless it is the
            // unsupported-for-this-VM error, which is reported as a non-terminating error instead.
            if (error.TargetObject is PersistencePolicy)
            {
                shouldThrow = false;
                writeWarning = error.ErrorId != "Client20_VirtualDeviceServiceImpl_ValidatePersistencePolicySupportForVm_Unsupported";
            }

            if (shouldThrow)
            {
                throw SdkExceptionHelper.MakeDistributedTerminatingError(error);
            }

            if (writeWarning)
            {
                MessageHelper.WriteWarningMessage(error.Message);
            }
            else
            {
                _messageHelper.WriteNonTerminatingError(error);
            }

            return true;
        }

        protected override void BeginProcessingErrorHandled()
        {
            // Runs once before records are processed. Only an explicitly given Persistent or
            // IndependentPersistent triggers the warning; the statement after the blank line is
            // the body of the inner if.
            if (_persistenceSpecified)
            {
                if (_persistence == PersistencePolicy.Persistent ||
                    _persistence == PersistencePolicy.IndependentPersistent)

                    _messageHelper.WriteWarningMessage(
                           string.Format(
                               ResourceHelper.ResourceService.GetString(
                                   "Core_NewHardDisk_BeginProcessing_DeprecatedPersistencePolicy"),
                           Enum.GetName(typeof(PersistencePolicy), _persistence)));
            }
        }

        private static bool IsValidDeviceName(string deviceName)
        {
            // Requires one or more "/word" segments followed by at least one word character, dot
            // or colon. Example: "/dev/sda" matches as "/dev", "/sd", then "a"; "/dev/" fails
            // because nothing may follow the final slash.
            return Regex.IsMatch(deviceName, @"^(/\w+)+[\w\.\:]+$");
        }

        private void SetCapacityKB(long value, string parameter)
        {
            // Zero and negative sizes are rejected during binding. Example: -SizeKB 0 fails with a
            // message naming "SizeKB", and _capacityKB keeps its earlier value.
            if (value <= 0)
            {
                throw new ParameterBindingException(
                    string.Format(ResourceHelper.ResourceService.GetString("Core_NewHardDisk_Size_Set_InvalidValue"), parameter));
            }
            _capacityKB = value;
        }
        #endregion
    }
}
