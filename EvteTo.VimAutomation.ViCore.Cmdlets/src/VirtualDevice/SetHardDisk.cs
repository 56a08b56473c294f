/*
 * Implements the Set-HardDisk cmdlet, which changes existing virtual machine hard disks. It can
 * change capacity, persistence, datastore and storage format, or controller; it can also inflate
 * or zero out a disk, or resize a guest partition. Parameter setters store values in private
 * fields, and "Specified" flags tell an unset value apart from its default. The validation
 * override turns bad parameter combinations into terminating errors. DoWork then calls
 * client.VirtualDeviceService.SetVirtualHardDisk once for each disk the user confirms, passing
 * every field and collecting the returned tasks. GetMoListFromCmdletParameter and
 * ConnectionListFromParameter hand the HardDisk and Server parameters to the base setter.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using System.Text;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using ErrorHandling = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
    #region SetHardDisk

    /// <summary>
    /// ConfirmImpact.High makes PowerShell ask for confirmation before each disk change under the
    /// default $ConfirmPreference, and calls with only HardDisk bind to the update set.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HardDisk", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High, DefaultParameterSetName = UPDATE_PARAMSET)]
    public class SetHardDisk : VirtualDeviceSetter
    {
        #region Constants

        /// <summary>
        /// Of the four sets, only the guest-resize set accepts host and guest credentials, a helper
        /// VM, a partition and the tools wait time. The zero-out set skips every check in the
        /// validation method.
        /// </summary>
        private const string UPDATE_PARAMSET = "UpdateHardDisk";
        private const string GUESTRESIZE_PARAMSET = "ResizeGuestPartition";
        private const string INFLATE_PARAMSET = "InflateHardDisk";
        private const string ZEROOUT_PARAMSET = "ZeroOutHardDisk";

        #endregion

        #region Private Members

        /// <summary>
        /// Enum names that Persistence input is matched against; they are also listed in the error
        /// shown when no name matches.
        /// </summary>
        private readonly string[] _persistenceAllowedValues = Enum.GetNames(typeof(PersistencePolicy));

        #endregion

        #region Constructor

        public SetHardDisk()
        {
            // Removes the capacity and storage format properties from the list kept by the
            // inherited parameter backup helper.
            _parameterBackupHelper.SetPropertySkipList(new[] { "CapacityKB", "CapacityGB", "StorageFormat" });
        }

        #endregion

        #region Parameters
        private HardDisk[] _hardDisk;
        private long _capacityKB;
        /// <summary>
        /// Needed because a long defaults to 0, so the value alone cannot show whether CapacityKB
        /// was given.
        /// </summary>
        private bool _capacityKBSpecified;
        private PersistencePolicy? _persistence;
        private Datastore _datastore;
        private VirtualDiskStorageFormat _storageFormat;
        /// <summary>
        /// Set only by the StorageFormat setter; DoWork passes null instead of the enum's default
        /// value when this is false.
        /// </summary>
        private bool _storageFormatSpecified;
        private bool _inflate;

        private PSCredential _hostCredential;
        private string _hostUser;
        private SecureString _hostPassword;

        private PSCredential _guestCredential;
        private string _guestUser;
        private SecureString _guestPassword;

        /// <summary>
        /// Default of 20 seconds, passed unchanged to SetVirtualHardDisk unless ToolsWaitSecs is
        /// given.
        /// </summary>
        private int _toolsWaitSecs = 20;

        private VirtualMachine _helperVM;
        private string _partition;

        private ScsiController _controller;

        private bool _zeroOut;
        private bool _resizeGuestPartition;

        /// <summary>
        /// Set only by the CapacityGB setter, which does not set the KB flag, so code that needs
        /// "any capacity given" checks both flags.
        /// </summary>
        private bool _capacityGBSpecified;

        private VIServer[] _server;

        /// <summary>
        /// Used as the context principal for the Controller transformation, so a controller given
        /// by name is resolved against the disks' own virtual machines.
        /// </summary>
        public string[] VMUid
        {
            get
            {
                // Holds one entry per disk, in input order; two disks on the same VM yield the
                // same entry twice.
                List<string> vmUids = new List<string>();
                foreach (HardDisk hdd in _hardDisk)
                {
                    vmUids.Add(DistinguishedName.GetParentDn(hdd.Uid, "VirtualMachine"));
                }
                return vmUids.ToArray();
            }
        }

        /// <summary>
        /// The hard disks to modify.
        /// </summary>
        [ValidateNotNull]
        [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
        [Alias(new[] { "Disk" })]
        public HardDisk[] HardDisk
        {
            get { return _hardDisk; }
            set { _hardDisk = value; }
        }

        /// <summary>
        /// The new harddisk capacity in KB.
        /// </summary>
        [ValidateNotNull]
        [Parameter(Position = 1, ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(Position = 1, ParameterSetName = GUESTRESIZE_PARAMSET)]
        [Alias(new[] { "SizeKB" })]
        public long CapacityKB
        {
            get { return _capacityKB; }
            // The setter raises the flag even when the value is 0, so validation can report a zero
            // capacity rather than treat it as absent.
            set
            {
                _capacityKB = value;
                _capacityKBSpecified = true;
            }
        }

        /// <summary>
        /// The new harddisk capacity in GB.
        /// </summary>
        [ValidateNotNull]
        [Parameter(ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        [Alias(new[] { "SizeGB" })]
        public decimal CapacityGB
        {
            // Derived from the stored KB value, so the GB view is correct whichever of the two
            // capacity parameters was bound.
            get { return UnitConverter.ConvertKBToGB(CapacityKB); }
            set
            {
                _capacityGBSpecified = true;
                // The GB value is stored only as its KB conversion; DoWork reads CapacityKB
                // whichever capacity parameter was used.
                _capacityKB = UnitConverter.ConvertGBToKB(value);
            }
        }

        /// <summary>
        /// The specification of disk's lifecycle.
        /// </summary>
        [ValidateNotNull]
        [Parameter(Position = 2, ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(Position = 2, ParameterSetName = GUESTRESIZE_PARAMSET)]
        public string Persistence
        {
            // When no policy is set, ToString on the empty nullable returns an empty string, which
            // JoinPassedParameters relies on to leave Persistence out.
            get { return _persistence.ToString(); }
            set
            {
                // An empty or null string clears the policy instead of failing binding.
                if (string.IsNullOrEmpty(value))
                {
                    _persistence = null;
                    return;
                }

                // The name returned from the allowed list, not the raw input, is what Enum.Parse
                // receives.
                string validValue = CommonUtil.GetMatchingString(_persistenceAllowedValues, value);
                if (validValue != null)
                {
                    _persistence = (PersistencePolicy)Enum.Parse(typeof(PersistencePolicy), validValue);
                }
                else
                {
                    // Thrown from the setter, so a bad value fails parameter binding and the
                    // message lists every allowed policy name.
                    throw new ParameterBindingException(string.Format(
                                              ResourceHelper.ResourceService.GetString("Core_SetHardDisk_Persistence_Set_InvalidValue"),
                                              string.Join(", ", _persistenceAllowedValues)));
                }
            }
        }

        /// <summary>
        /// <para type="description">Specifies the datastore where the hard disk will be moved.</para>
        /// </summary>
        [ObnArgumentTransformation(typeof (Datastore), Critical = true)]
        [Parameter(Position = 3, ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(Position = 3, ParameterSetName = GUESTRESIZE_PARAMSET)]
        [Obsolete("'Datastore' parameter is obsolete. To move hard disk to another datastore and change it's storage format, use 'Move-HardDisk' cmdlet instead.")]
        public Datastore Datastore
        {
            get { return _datastore; }
            set
            {
                // Every assignment registers the obsolete warning, even though the value is still
                // stored and used.
                RegisterObsoleteWarning(Resources.Strings.Core_SetHardDisk_Datastore_Obsolete, true);
                _datastore = value;
            }
        }

        /// <summary>
        /// Specifies the storage format for the virtual disk.
        /// </summary>
        [ValidateNotNull]
        [Parameter(ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        [Obsolete("'StorageFormat' parameter is obsolete. To move hard disk to another datastore and change it's storage format, use 'Move-HardDisk' cmdlet instead.")]
        public VirtualDiskStorageFormat StorageFormat
        {
            get { return _storageFormat; }
            set
            {
                // Same warning behavior as Datastore; the flag also lets validation demand a
                // Datastore alongside it.
                RegisterObsoleteWarning(Resources.Strings.Core_SetHardDisk_StorageFormat_Obsolete, true);
                _storageFormat = value;
                _storageFormatSpecified = true;
            }
        }

        /// <summary>
        /// Specifies whether to inflate the hard disk and fully inflate the virtual disk's allocation. Inflating a previously unclaimed space is time consuming.
        /// </summary>
        [Parameter(ParameterSetName=INFLATE_PARAMSET)]
        public SwitchParameter Inflate
        {
            get { return _inflate; }
            set { _inflate = value; }
        }

        /// <summary>
        /// <para type="description">The virtual controller to attach the virtual disk to. A controller can be specified either by name or by instance. If this parameter is not specified, the cmdlet keeps the current controller.</para>
        /// </summary>
        [ObnArgumentTransformation(typeof (ScsiController), ContextPrincipalName = "VMUid", Critical = true)]
        [Parameter(ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public ScsiController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        /// <summary>
        /// Specifies whether to overwrite each block of data with zeros.
        /// </summary>
        [Parameter(ParameterSetName = ZEROOUT_PARAMSET)]
        public SwitchParameter ZeroOut
        {
            get { return _zeroOut; }
            set { _zeroOut = value; }
        }

        [Parameter(ParameterSetName = UPDATE_PARAMSET)]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        [ObnArgumentTransformation(typeof (VIServer), Critical = true)]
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

        /// <summary>
        /// <para type="description">Specifies a PSCredential object containing host authentication data. If this parameter is specified Host User and Host Password are ignored.</para>
        /// </summary>
        [Alias("HC")]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public PSCredential HostCredential
        {
            get { return _hostCredential; }
            set { _hostCredential = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the user name of the host account for which this cmdlet connects to the server.</para>
        /// </summary>
        [Alias("HU")]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public string HostUser
        {
            get { return _hostUser; }
            set { _hostUser = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the password of the host account for which this cmdlet connects to the server. Can be either a string or a SecureString.</para>
        /// </summary>
        [Framework.DefaultValue.SecureStringArgumentTransformation]
        [Alias("HP")]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public SecureString HostPassword
        {
            get { return _hostPassword; }
            set { _hostPassword = value; }
        }

        /// <summary>
        /// <para type="description">Specifies a PSCredential object containing guest OS authentication data. If this parameter is specified Guest User and Guest Password are ignored.</para>
        /// </summary>
        [Alias("GC")]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public PSCredential GuestCredential
        {
            get { return _guestCredential; }
            set { _guestCredential = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the user name of the guest account for which this cmdlet connects to the server.</para>
        /// </summary>
        [Alias("GU")]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public string GuestUser
        {
            get { return _guestUser; }
            set { _guestUser = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the password of the guest account for which this cmdlet connects to the server. Can be either a string or a SecureString.</para>
        /// </summary>
        [Framework.DefaultValue.SecureStringArgumentTransformation]
        [Alias("GP")]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public SecureString GuestPassword
        {
            get { return _guestPassword; }
            set { _guestPassword = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the amount of time (in seconds) for which to wait for EvteTo Tools to start in the guest OS.</para>
        /// </summary>
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public int ToolsWaitSecs
        {
            get { return _toolsWaitSecs; }
            set { _toolsWaitSecs = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the helper virtual machine to be used to perform procedures.</para>
        /// </summary>
        [ObnArgumentTransformation(typeof (VirtualMachine))]
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public VirtualMachine HelperVM
        {
            get { return _helperVM; }
            set { _helperVM = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the partition in the guest OS that is based on the given virtual disk.</para>
        /// </summary>
        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public string Partition
        {
            get { return _partition; }
            set { _partition = value; }
        }

        [Parameter(ParameterSetName = GUESTRESIZE_PARAMSET)]
        public SwitchParameter ResizeGuestPartition
        {
            get { return _resizeGuestPartition; }
            set { _resizeGuestPartition = value; }
        }

        #endregion

        #region GetMoListFromCmdletParameter

        /// <summary>
        /// Hands the disks to the base setter as generic core objects, naming HardDisk as their
        /// source parameter; the Server parameter is not limited to object-by-name resolution.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                             out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(HardDisk);
            parameterName = "HardDisk";
            isServerParameterObnOnly = false;
        }

        #endregion

        #region ConnectionListFromParameter

        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                // The connection list comes from Server; the disks themselves do not add
                // connections here.
                return EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet.GetConnectionListFromParameter(Server);
            }
        }

        #endregion

        #region AffectedObjectType

        protected override Type[] AffectedObjectTypes
        {
            // Changing a disk changes its virtual machine, so VirtualMachine is the affected type.
            get { return new[] { typeof(VirtualMachine) }; }
        }

        #endregion

        #region TryValidateParameterList_OnProcessRecord

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // In the zero-out set none of these checks run and the method returns true at once.
            if (ParameterSetName != ZEROOUT_PARAMSET)
            {
                // Passes both capacity flags together so the KB and GB forms are checked against
                // each other.
                SharedParameterHelper.TryValidateUnits(_capacityKBSpecified, "CapacityKB", _capacityGBSpecified, "CapacityGB");
                if (_capacityKBSpecified || _capacityGBSpecified)
                {
                    // Zero and negative sizes are rejected. The error names the parameter and
                    // alias actually used: CapacityGB gives "CapacityGB"/"SizeGB", otherwise
                    // "CapacityKB"/"SizeKB".
                    if (_capacityKB <= 0)
                    {
                        string tempValue = _capacityGBSpecified ? "CapacityGB" : "CapacityKB";
                        string secondValue = _capacityGBSpecified ? "SizeGB" : "SizeKB";
                        throw ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(ExceptionHelper.NewInvalidArgument("Core_SetHardDisk_Size_Set_InvalidValue",
                                                         tempValue, secondValue));
                    }
                }

                if (_storageFormatSpecified && _datastore == null)
                {
                    // -StorageFormat has no sense without specifying -Datastore
                    throw ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(ExceptionHelper.NewInvalidArgument(
                        "Core_SetHardDisk_TryValidateParameterList_OnProcessRecord_StorageFormat_Without_Datastore_Specified",
                        "Datastore"));
                }

                // The datastore is checked through its own client's service, so its existence is
                // verified on the server it came from.
                if (_datastore != null)
                {
                    DatastoreInterop dsInterop = MoHelper.ConvertToVersion<DatastoreInterop>(_datastore);
                    Exception exception;
                    if (!dsInterop.Client.MoService.IsMoExisting(_datastore.Id, out exception))
                    {
                        // The lookup's exception and the datastore's connection id are wrapped
                        // into one terminating error.
                        throw ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<VimException>(ErrorHandling.ExceptionHelper.CreateServerWrapperException(
                                                                    "Core_SetHardDisk_BeginProcessing_InvalidDatastore",
                                                                    ErrorCategory.InvalidArgument, this._datastore,
                                                                    exception, typeof(VimException),
                                                                    ResourceHelper.ResourceService,
                                                                    dsInterop.Client.ConnectionId));
                    }
                }

                // Rejects a call that would change nothing. StorageFormat, guest-resize options
                // and ResizeGuestPartition do not count on their own; Inflate does, so the inflate
                // set passes this check.
                if (!_capacityKBSpecified && !_capacityGBSpecified && !_persistence.HasValue &&
                    _datastore == null && !_inflate && _controller == null)
                {
                    // Invalid syntax
                    throw ErrorHandling.ExceptionHelper.CreateClientSideException("Core_SetHardDisk_DoWork_InsufficientParameters",
                                            ErrorCategory.InvalidOperation, null, null,
                                            typeof(ViError), ResourceHelper.ResourceService, null);
                }

                // We shouldn't try to obtain Host and Guest credentials
                // if nothing else is specified
                if (_hostCredential != null || _hostUser != null)
                {
                    // The host UI is passed in, and user and password are updated through ref for
                    // later use by DoWork.
                    EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper.TryValidateCredential(_hostCredential, ref _hostUser,
                        ref _hostPassword, "host", true, this.Host.UI);
                }
                if (_persistence != null)
                {
                    // NonPersistent and Undoable only produce a warning naming the policy; the
                    // change still goes ahead.
                    if (_persistence.Value == PersistencePolicy.NonPersistent || _persistence.Value == PersistencePolicy.Undoable)
                    {
						_messageHelper.WriteWarningMessage(string.Format(ResourceHelper.ResourceService.GetString("Core_SetHardDisk_BeginProcessing_DeprecatedPersistencePolicy"), 
							Enum.GetName(typeof(PersistencePolicy), _persistence.Value)));
					}
                }
            }
            // Reached only when no check threw.
            return true;
        }
        #endregion

        #region DoWork

        /// <summary>
        /// Main processing method.
        /// </summary>
        protected override List<Task> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            List<Task> result = new List<Task>();

            // Guest credentials are resolved only when the ResizeGuestPartition switch is set; the
            // resolved user and password are written back into the fields.
            if (_resizeGuestPartition)
            {
                EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper.TryValidateGuestCredentials(client,
                                                                  _guestCredential, ref _guestUser,
                                                                  ref _guestPassword, this.Host.UI);
            }
            
            // A guest user alone also turns the guest-partition resize on. The field keeps this
            // value for any later DoWork call.
            _resizeGuestPartition = _resizeGuestPartition || _guestUser != null;

            // While this scope is open, errors routed through the callback are reported by
            // ErrorCallback.
            using (new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
            {
                // NullToDefault keeps a null list from reaching the downcast, so no disks simply
                // means no work.
                List<HardDiskInterop> hdList =
                    CommonUtil.DowncastList<VIObjectCoreInterop, HardDiskInterop>(
                    CommonUtil.NullToDefault(moList));

                // Built once for all disks. Outside the zero-out set it lists the changed
                // parameters, for example "CapacityGB: 10, Persistence: Persistent"; zero-out uses
                // a fixed message.
                string actionMessage = ParameterSetName != ZEROOUT_PARAMSET
                    ? string.Format(ResourceHelper.ResourceService.GetString("Core_SetHardDisk_DoWork_ActionMessage"), JoinPassedParameters(", "))
                    : ResourceHelper.ResourceService.GetString("Core_SetHardDisk_DoWork_ZeroOutMessage");

                foreach (HardDiskInterop hd in hdList)
                {
                    // Under -WhatIf or a declined prompt, the disk is skipped and adds no task.
                    if (ShouldProcess(hd.Name, actionMessage))
                    {
                        try
                        {
                            // Capacity and storage format become null when not given, so the
                            // service can leave those settings unchanged. Every other field is
                            // passed as stored, and the final argument is always false.
                            result.Add(client.VirtualDeviceService.SetVirtualHardDisk(
                                hd, (_capacityKBSpecified || _capacityGBSpecified) ? CapacityKB : (long?)null,
                                _persistence,
                                MoHelper.ConvertToVersion<VirtualMachineInterop>(_helperVM),
                                _partition,
                                _hostUser,
                                _hostPassword,
                                _guestUser,
                                _guestPassword,
                                _toolsWaitSecs,
                                _inflate,
                                MoHelper.ConvertToVersion<DatastoreInterop>(_datastore),
                                _storageFormatSpecified ? (VirtualDiskStorageFormat?)_storageFormat : null,
                                MoHelper.ConvertToVersion<ScsiControllerInterop>(_controller),
                                _zeroOut,
                                _resizeGuestPartition,
                                false));
                        }
                        catch (VimException ex)
                        {
                            // The error is reported and the loop moves on to the next disk without
                            // adding a task, so one failed disk does not stop the rest.
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                            if (ex.TargetObject is PersistencePolicy)
                            {
                                // Do not stop the execution because of this failure.
                                continue;
                            }
                        }
                    }
                }
            }

            // One task per disk that was processed without error; the list is empty when nothing
            // ran.
            return result;
        }

        /// <summary>
        /// Reports each error passed in by the error scope and returns true to it.
        /// </summary>
        private bool ErrorCallback(VimException error)
        {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Joins all parameters passed to cmdlet
        /// </summary>
        private string JoinPassedParameters(string separator)
        {
            // Only parameters that were given are added, each followed by the separator.
            StringBuilder sb = new StringBuilder();

            if (_capacityKBSpecified || _capacityGBSpecified)
            {
                // Capacity is always shown in GB, even when it was given as CapacityKB.
                sb.AppendFormat("CapacityGB: {0}{1}", CapacityGB, separator);
            }

            // Persistence is an empty string when no policy is set, so it is left out then.
            if (!String.IsNullOrEmpty(Persistence))
            {
                sb.AppendFormat("Persistence: {0}{1}", Persistence, separator);
            }

            if (_datastore != null)
            {
                sb.AppendFormat("Datastore: {0}{1}", _datastore.Name, separator);
            }

            if (Controller != null)
            {
                // The controller is described by its type and bus sharing mode, not by name.
                sb.AppendFormat("Controller: {0}, {1}{2}", Controller.Type, Controller.BusSharingMode, separator);
            }

            // Removes the trailing separator. With ", " the text "CapacityGB: 10, " becomes
            // "CapacityGB: 10"; if nothing was added, an empty string is returned.
            if (sb.Length > separator.Length)
            {
                sb.Remove(sb.Length - separator.Length, separator.Length);
            }
            return sb.ToString();
        }

        #endregion
    }

    #endregion
}
