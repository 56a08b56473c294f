/*
 * Creates a virtual machine in one of four ways: from a template, by registering an existing VM
 * file, by cloning one or more VMs, or from scratch with the given hardware. Parameter values are
 * kept in private fields. Enum-valued options also set a companion "Specified" flag, so DoWork can
 * pass null for options the user never set. TryValidateParameterListEx_OnProcessRecord checks
 * parameter combinations and rewrites _resourceContainer, _host and _vApp into one resolved
 * placement, and DoWork reads those fields; that rewriting only reaches DoWork if validation runs
 * first. DoWork then picks a branch, calls the matching VmService method and returns the resulting
 * tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;

using VMOSCustomization = EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using VMVM = EvteTo.VimAutomation.ViCore.Types.V1.VM;
using VmService = EvteTo.VimAutomation.ViCore.Interop.V1.Service.VmService;
using CoreError = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using CoreUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using CoreMo = EvteTo.VimAutomation.Sdk.Util10.MoHelper;
using CoreUtilErrHandling = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using CoreInterop = EvteTo.VimAutomation.Sdk.Interop;
using ObjectModel = EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// New-VM cmdlet with ShouldProcess support; the parameter set that binds decides which creation
   /// path DoWork takes.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "VM", DefaultParameterSetName = DEFAULT_PARAMETER_SET,
   SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class NewVM : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// Used when no set-specific parameter is bound: Template, VMFilePath and VM are mandatory in
      /// their own sets and pull binding away from this one.
      /// </summary>
      private const string DEFAULT_PARAMETER_SET = "DefaultParameterSet";
      private const string CLONEVM_PARAMETER_SET = "CloneVm";
      private const string TEMPLATE_PARAMETER_SET = "Template";
      private const string REGISTERVM_PARAMETER_SET = "RegisterVm";

      private AdvancedOption[] _advancedOption = null;
      /// <summary>
      /// Starts as the shared default instance rather than null, so validation's `_host != null`
      /// checks treat an unset VMHost as present.
      /// </summary>
      private VMHost _host = DefaultVmHostValue.Instance;
      private string _name = null;
      private StorageResource _storage = null;
      private VApp _vApp = DefaultVAppValue.Instance;
      private Folder _location = DefaultFolderValue.Instance;
      private Template _template = null;
      /// <summary>
      /// Null means the DiskMB getter decides the disk list (explicit sizes, none, or one default
      /// disk).
      /// </summary>
      private long[] _diskMB = null;
      private string[] _diskPath = null;
      /// <summary>
      /// Defaults used by the from-scratch branch when MemoryMB/MemoryGB and NumCpu are not given.
      /// </summary>
      private long _memoryMB = 256;
      private int _numCPU = 1;
      private bool _floppy = false;
      private VirtualDiskStorageFormat _diskStorageFormat = default(VirtualDiskStorageFormat);
      /// <summary>
      /// Value-typed options cannot be null, so each "Specified" flag records whether the setter
      /// ran; DoWork sends null instead of the enum's default when the flag is false.
      /// </summary>
      private bool _diskStorageFormatSpecified = false;
      private bool _cd = false;
      private string _guestId = null;
      private string[] _networkName = null;
      private bool _allowNested = false;
      private VMOSCustomization.OSCustomizationSpec _osCustomizationSpec = null;
      private string _description = null;
      /// <summary>
      /// Resolved by validation into the final placement container, possibly replaced by the VApp
      /// or the host.
      /// </summary>
      private VIContainer _resourceContainer = DefaultContainerValue.Instance;
      private string _alternateGuestName = null;
      private HARestartPriority _haRestartPriority = default(HARestartPriority);
      private bool _haRestartPrioritySpecified = false;
      private HAIsolationResponse _haIsolationResponse = default(HAIsolationResponse);
      private bool _haIsolationResponseSpecified = false;
      private DrsAutomationLevel _drsAutomationLevel = default(DrsAutomationLevel);
      private bool _drsAutomationLevelSpecified = false;
      private string _vmFilePath = null;
      private VirtualMachine[] _vm = null;
      private VMSwapfilePolicy _vmSwapfilePolicy;
      private bool _vmSwapfilePolicySpecified = false;
      private VMVM.VMVersion _version;
      private bool _versionSpecified = false;
      /// <summary>
      /// These four flags record which unit of each MB/GB pair was set, so validation can reject a
      /// pair given in both units.
      /// </summary>
      private bool _diskMBSpecified = false;
      private bool _diskGBSpecified = false;
      private bool _memoryMBSpecified = false;
      private bool _memoryGBSpecified = false;
      private VIServer[] _server = null;
      private bool _runAsync = false;

      public NewVM()
      {
         // Each listed property either has a getter that computes its value from another field or
         // a setter that also sets a Specified flag, so its stored state is more than the plain
         // property value.
         _parameterBackupHelper.SetPropertySkipList(new string[] {
            "DiskGB",
            "DiskMB",
            "MemoryMB",
            "MemoryGB",
            "DiskStorageFormat",
            "HARestartPriority",
            "HAIsolationResponse",
            "DrsAutomationLevel",
            "VMSwapfilePolicy",
            "Version"});
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [Parameter(ParameterSetName = TEMPLATE_PARAMETER_SET)]
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET)]
      public AdvancedOption[] AdvancedOption
      {
         get { return this._advancedOption; }
         set { this._advancedOption = value; }
      }

      /// <summary>
      /// Position 0 and pipeline-bound; it can also be consumed into the resource container during
      /// validation and then cleared.
      /// </summary>
      [Alias(new string[] { "Host" })]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ProviderContext(SearchUp = true)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = false),
      ObnArgumentTransformation(typeof(VMHost))]
      [VmHostContextParameter]
      public VMHost VMHost
      {
         get { return _host; }
         set { _host = value; }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public VMVM.VMVersion Version
      {
         get { return this._version; }
         // Only the from-scratch branch passes Version, and only when this flag is set.
         set
         {
            this._version = value;
            this._versionSpecified = true;
         }
      }

      /// <summary>
      /// Mandatory when creating from scratch or from a template; when cloning, a missing name
      /// falls back to each source VM's own name.
      /// </summary>
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, Mandatory = true)]
      [Parameter(ParameterSetName = TEMPLATE_PARAMETER_SET, Mandatory = true)]
      [Parameter(ParameterSetName = REGISTERVM_PARAMETER_SET, Mandatory = false)]
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET, Mandatory = false)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Accepts a resource pool, vApp, host or cluster; validation decides which of these becomes
      /// the placement and may move a host value into _host.
      /// </summary>
      [Alias(new string[] { "Pool" })]
      [Parameter(ValueFromPipeline = true)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = false),
      ObnArgumentTransformation(typeof(ResourcePool), typeof(VApp), typeof(VMHost), typeof(Cluster), Critical = true)]
      [ProviderContext(SearchUp = false)]
      public VIContainer ResourcePool
      {
         get { return _resourceContainer; }
         set { _resourceContainer = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [Parameter(ParameterSetName = TEMPLATE_PARAMETER_SET)]
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET)]
      [ProviderContext(SearchUp = false)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(typeof(Datastore), typeof(DatastoreCluster), Critical = true)]
      public StorageResource Datastore
      {
         get { return _storage; }
         set { _storage = value; }
      }

      [Obsolete("Use 'ResourcePool' instead.", false)]
      [Parameter(ValueFromPipeline = true)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = false)]
      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(VApp), Critical = true)]
      [ProviderContext(SearchUp = false)]
      public VApp VApp
      {
         get { return _vApp; }
         // Each assignment registers the obsolete-parameter warning in addition to storing the
         // value.
         set
         {
            _vApp = value;
            RegisterObsoleteWarning(Strings.Core_NewVM_VApp_Obsolete, true);
         }
      }

      [ProviderContext(SearchUp = false)]
      [Parameter]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(typeof(Folder))]
      public Folder Location
      {
         get { return _location; }
         set { _location = value; }
      }

      [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true, ParameterSetName = TEMPLATE_PARAMETER_SET)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true, ParameterSetName = TEMPLATE_PARAMETER_SET)]
      [ObnArgumentTransformation(typeof(Template), Critical = true)]
      [ValidateNotNull]
      public Template Template
      {
         get { return this._template; }
         set { _template = value; }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [ValidateRange(1, long.MaxValue)]
      public long[] DiskMB
      {
         // Example: with nothing set this returns {4096}; with DiskPath = {"a.vmdk"} and no sizes
         // it returns null, so only the existing disk is attached; with DiskMB = {1024, 2048}
         // those sizes win over any DiskPath.
         get
         {
            long[] result = null;

            if (_diskMB != null && _diskMB.Length > 0)
            {
               result = _diskMB;
            }
            else if (_diskPath != null && _diskPath.Length > 0)
            {
               result = null;
            }
            else
            {
               result = new long[1] { 4096 };
            }

            return result;
         }
         set
         {
            _diskMBSpecified = true;
            _diskMB = value;
         }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [ValidateRange(0, 9007199254740991)]
      public decimal[] DiskGB
      {
         // Derived from the DiskMB getter, so it reflects the 4096 MB default and returns null
         // whenever DiskMB does.
         get
         {
            decimal[] gb = null;
            if (DiskMB != null)
            {
               gb = new decimal[DiskMB.Length];
               for (int i = 0; i < DiskMB.Length; i++)
               {
                  gb[i] = UnitConverter.ConvertMBToGB(DiskMB[i]);
               }
            }
            return gb;
         }
         set
         {
            // Stores into the same _diskMB field as DiskMB but sets the GB flag, so a call giving
            // both units is caught by TryValidateUnits rather than silently keeping the last one.
            long[] result = null;
            if (value != null)
            {
               result = new long[value.Length];
               for (int i = 0; i < value.Length; i++)
               {
                  result[i] = UnitConverter.ConvertGBToMB(value[i]);
               }
            }
            this._diskGBSpecified = true;
            this._diskMB = result;
         }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public string[] DiskPath
      {
         get { return _diskPath; }
         set { _diskPath = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [Parameter(ParameterSetName = TEMPLATE_PARAMETER_SET)]
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET)]
      public VirtualDiskStorageFormat DiskStorageFormat
      {
         get { return _diskStorageFormat; }
         set
         {
            _diskStorageFormat = value;
            _diskStorageFormatSpecified = true;
         }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public long MemoryMB
      {
         // MemoryMB and MemoryGB share _memoryMB, so the last setter to run wins; the separate
         // flags let validation reject both being given.
         get { return _memoryMB; }
         set
         {
            this._memoryMBSpecified = true;
            _memoryMB = value;
         }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public decimal MemoryGB
      {
         // Reads through MemoryMB, so the 256 MB default is reported here in GB when neither is
         // set.
         get { return UnitConverter.ConvertMBToGB(MemoryMB); }
         set
         {
            this._memoryGBSpecified = true;
            _memoryMB = UnitConverter.ConvertGBToMB(value);
         }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [ValidateRange(1, int.MaxValue)]
      public int NumCpu
      {
         get { return _numCPU; }
         set { _numCPU = value; }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public SwitchParameter Floppy
      {
         get { return _floppy; }
         set { _floppy = value; }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public SwitchParameter CD
      {
         get { return _cd; }
         set { _cd = value; }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public string GuestId
      {
         get { return _guestId; }
         set
         {
            _guestId = value;
         }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public string AlternateGuestName
      {
         get { return _alternateGuestName; }
         set { _alternateGuestName = value; }
      }

      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public string[] NetworkName
      {
         get { return _networkName; }
         set { _networkName = value; }
      }

      /// <summary>
      /// Bindable only with a template or clone; in the from-scratch set it stays null but is still
      /// passed through.
      /// </summary>
      [ObnArgumentTransformation(typeof(VMOSCustomization.OSCustomizationSpec), Critical = true)]
      [Parameter(ParameterSetName = TEMPLATE_PARAMETER_SET)]
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET)]
      public VMOSCustomization.OSCustomizationSpec OSCustomizationSpec
      {
         get { return _osCustomizationSpec; }
         set { _osCustomizationSpec = value; }
      }

      /// <summary>
      /// The three HA/DRS options bind in every set; the template, register and from-scratch
      /// branches pass them, the clone branch does not.
      /// </summary>
      [Parameter]
      public HARestartPriority HARestartPriority
      {
         get { return this._haRestartPriority; }
         set
         {
            this._haRestartPriority = value;
            this._haRestartPrioritySpecified = true;
         }
      }

      [Parameter]
      public HAIsolationResponse HAIsolationResponse
      {
         get { return this._haIsolationResponse; }
         set
         {
            this._haIsolationResponse = value;
            this._haIsolationResponseSpecified = true;
         }
      }

      [Parameter]
      public DrsAutomationLevel DrsAutomationLevel
      {
         get { return this._drsAutomationLevel; }
         set
         {
            this._drsAutomationLevel = value;
            this._drsAutomationLevelSpecified = true;
         }
      }

      /// <summary>
      /// A non-empty value makes DoWork register this file instead of creating a VM, unless a
      /// Template is also set.
      /// </summary>
      [Parameter(ParameterSetName = REGISTERVM_PARAMETER_SET, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string VMFilePath
      {
         get { return _vmFilePath; }
         set { _vmFilePath = value; }
      }

      /// <summary>
      /// Passed only by the from-scratch branch and only when the flag is set.
      /// </summary>
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public VMSwapfilePolicy VMSwapfilePolicy
      {
         get { return _vmSwapfilePolicy; }
         set
         {
            _vmSwapfilePolicy = value;
            this._vmSwapfilePolicySpecified = true;
         }
      }

      /// <summary>
      /// Must be used together with ReferenceSnapshot; validation rejects either one without the
      /// other.
      /// </summary>
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET)]
      public SwitchParameter LinkedClone { get; set; }

      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(VMVM.Snapshot), Critical = true, ContextPrincipalName = "VM")]
      [Parameter(ParameterSetName = CLONEVM_PARAMETER_SET)]
      public VMVM.Snapshot ReferenceSnapshot { get; set; }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return this._server; }
         set { this._server = value; }
      }

      /// <summary>
      /// Connections come only from the Server parameter; GetMoListFromCmdletParameter supplies the
      /// objects used to find servers otherwise.
      /// </summary>
      public override List<ObjectModel.VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// Same value as RunAsync; the template, register and from-scratch branches pass this, the
      /// clone branch passes RunAsync directly.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      /// <summary>
      /// Also reachable as -Description; every branch passes it as the VM's description.
      /// </summary>
      [Alias(new string[] { "Description" })]
      [Parameter]
      public string Notes
      {
         get { return _description; }
         set { _description = value; }
      }

      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [Parameter(Mandatory = true, ValueFromPipeline = true, ParameterSetName = CLONEVM_PARAMETER_SET)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true)]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<CoreInterop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Example: ResourcePool = a cluster, VMHost = h, VM = {a, b} gives {cluster, a, b};
         // VMHost is added only when ResourcePool is null.
         List<ObjectModel.VIObject> objectList = new List<ObjectModel.VIObject>();
         if (ResourcePool != null)
            objectList.Add(ResourcePool);
         else
         {
            if (VMHost != null)
               objectList.Add(VMHost);
         }

         if (VM != null)
            objectList.AddRange(VM);

         // Converts the collected objects to interop form; the clone branch of DoWork later keeps
         // only its VirtualMachine entries.
         moList = CoreMo.ConvertToVersion<CoreInterop.V1.VIObjectCoreInterop>(objectList);
         // Reported as the governing parameter, and isServerParameterObnOnly is set for these
         // objects.
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Handle error exceptions that may be raised while executing the cmdlet.
      /// </summary>
      /// <param name="error">The error that was raised.</param>
      /// <returns>If false the exception will be re-thrown.</returns>
      private bool ErrorCallback(CoreError.VimException error)
      {
         // Duplicate names, hosts outside a cluster and missing managed objects are reported
         // without stopping the pipeline; any other error is thrown as a terminating error, so
         // true is only returned for the three listed types.
         if (error is ViCore.Types.V1.ErrorHandling.DuplicateName ||
             error is ViCore.Types.V1.ErrorHandling.NotInClusterException ||
             error is ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound)
         {
            _messageHelper.WriteNonTerminatingError(error);
         }
         else
         {
            throw CoreUtilErrHandling.ExceptionHelper.MakeDistributedTerminatingError(error);
         }
         return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Declares that the objects this cmdlet produces are virtual machines.
            return new Type[] { typeof(VirtualMachine) };
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var retVal = new List<TaskInterop>();

         // Reads the container as resolved by validation; if a VApp replaced a cluster, this cast
         // yields null and the host check is skipped.
         ClusterInterop cluster = _resourceContainer as ClusterInterop;

         // Fails before the confirmation prompt when the target cluster has no hosts to place the
         // VM on.
         if (cluster != null && !client.ComputeResourceService.ClusterContainsVmHosts(cluster))
         {
            throw ExceptionHelper.NewInvalidArgument("ViCore_NewVm_ClusterDoesNotContainAnyVmHosts",
               "ResourcePool", cluster.Name);
         }

         // Use a scoped error callback to handle the task failure errors that may be thrown.
         using (var scope = new CoreUtilErrHandling.ErrorCallbackScope(new CoreUtilErrHandling.CustomErrorCallback(ErrorCallback)))
         {
            // Prompt before proceeding
            if (ShouldProcess(ResourceHelper.ResourceService.GetString("Core_NewVm_DoWork_ActionMessage"),
                  this.FormatShouldProcessMessage(), ResourceHelper.ResourceService.GetString("Core_NewVm_DoWork_ActionCaption")))
            {
               try
               {
                  // Branch order matters: Template wins over VMFilePath, which wins over the clone
                  // set; anything else creates a VM from scratch.
                  if (Template != null)
                  {
                     // Each unset optional value is sent as null, so the service can leave that
                     // setting at its own default.
                     retVal.Add(client.VmService.NewVM((TemplateInterop)CoreMo.ConvertToVersion<TemplateInterop>(Template),
                        CoreMo.ConvertToVersion<VMHostInterop>(VMHost), Name, CoreMo.ConvertToVersion<VIContainerInterop>(_resourceContainer),
                        CoreMo.ConvertToVersion<FolderInterop>(Location), CoreMo.ConvertToVersion<StorageResourceInterop>(Datastore),
                        _diskStorageFormatSpecified ? (VirtualDiskStorageFormat?)DiskStorageFormat : null,
                        CoreMo.ConvertToVersion<OSCustomizationSpecInterop>(OSCustomizationSpec), _allowNested,
                        ShouldRunAsync, _description, _haRestartPrioritySpecified ? (HARestartPriority?)_haRestartPriority : null,
                        _haIsolationResponseSpecified ? (HAIsolationResponse?)_haIsolationResponse : null,
                        _drsAutomationLevelSpecified ? (DrsAutomationLevel?)_drsAutomationLevel : null, _advancedOption));
                  }
                  else if (!string.IsNullOrEmpty(_vmFilePath))
                  {
                     retVal.Add(client.VmService.RegisterVM(_vmFilePath, Name, _description, CoreMo.ConvertToVersion<FolderInterop>(Location),
                        CoreMo.ConvertToVersion<VIContainerInterop>(ResourcePool), CoreMo.ConvertToVersion<VMHostInterop>(VMHost),
                        _haRestartPrioritySpecified ? (HARestartPriority?)_haRestartPriority : null,
                        _haIsolationResponseSpecified ? (HAIsolationResponse?)_haIsolationResponse : null,
                        _drsAutomationLevelSpecified ? (DrsAutomationLevel?)_drsAutomationLevel : null, ShouldRunAsync));
                  }
                  else if (ParameterSetName == CLONEVM_PARAMETER_SET)
                  {
                     // Iterates the converted object list and skips entries that are not virtual
                     // machines, such as a container object if the list holds one.
                     foreach (VIObjectInterop vm in moList)
                     {
                        if (vm is VirtualMachine)
                        {
                           // Each clone has its own try, so a failure for one source VM is written
                           // as a non-terminating error and the remaining VMs are still cloned.
                           try
                           {
                              // With an explicit Name every clone receives that same name; without
                              // it each clone takes its source VM's name.
                              retVal.Add(client.VmService.CloneVm(Name ?? ((ObjectModel.VIObject)vm).Name, _description, CoreMo.ConvertToVersion<VMHostInterop>(VMHost),
                                 CoreMo.ConvertToVersion<VIContainerInterop>(ResourcePool), CoreMo.ConvertToVersion<FolderInterop>(Location),
                                 CoreMo.ConvertToVersion<StorageResourceInterop>(Datastore), _diskStorageFormatSpecified ? (VirtualDiskStorageFormat?)DiskStorageFormat : null,
                                 CoreMo.ConvertToVersion<OSCustomizationSpecInterop>(OSCustomizationSpec), RunAsync, (VirtualMachineInterop)vm, _advancedOption,
                                 LinkedClone, ReferenceSnapshot));
                           }
                           catch (CoreError.VimException error)
                           {
                              this._messageHelper.WriteNonTerminatingError(error);
                           }
                        }
                     }
                  }
                  else
                  {
                     // DiskMB here goes through its getter, so the default single 4096 MB disk is
                     // created when neither sizes nor paths were given.
                     retVal.Add(client.VmService.NewVM(CoreMo.ConvertToVersion<VMHostInterop>(VMHost), Name, CoreMo.ConvertToVersion<VIContainerInterop>(ResourcePool),
                        CoreMo.ConvertToVersion<FolderInterop>(Location), CoreMo.ConvertToVersion<StorageResourceInterop>(Datastore), DiskMB,
                        DiskPath, _diskStorageFormatSpecified ? (VirtualDiskStorageFormat?)DiskStorageFormat : null, MemoryMB, NumCpu, Floppy,
                        CD, GuestId, _alternateGuestName, NetworkName, CoreMo.ConvertToVersion<OSCustomizationSpecInterop>(OSCustomizationSpec), _allowNested,
                        ShouldRunAsync, _description, _haRestartPrioritySpecified ? (HARestartPriority?)_haRestartPriority : null,
                        _haIsolationResponseSpecified ? (HAIsolationResponse?)_haIsolationResponse : null,
                        _drsAutomationLevelSpecified ? (DrsAutomationLevel?)_drsAutomationLevel : null,
                        _vmSwapfilePolicySpecified ? (VMSwapfilePolicy?)_vmSwapfilePolicy : null,
                        _versionSpecified ? (VMVM.VMVersion?)_version : null,
                        _advancedOption));
                  }
               }
               catch (CoreError.VimException error)
               {
                  // Errors from the template, register and from-scratch calls are passed to the
                  // shared error service instead of escaping DoWork.
                  CoreInterop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
               }
            }
         }

         // Holds one task per successful call; empty when the user declines the prompt or every
         // call failed.
         return retVal;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Throws when a size was given in both MB and GB; each pair is checked independently.
         SharedParameterHelper.TryValidateUnits(_diskMBSpecified, "DiskMB", _diskGBSpecified, "DiskGB");
         SharedParameterHelper.TryValidateUnits(_memoryMBSpecified, "MemoryMB", _memoryGBSpecified, "MemoryGB");

         // Runs whenever _host is non-null, which includes its initial default instance, and
         // requires the host to be in the Connected state.
         if (_host != null)
         {
            SharedParameterHelper.VerifyVmHostState(CoreMo.ConvertToVersion<VMHostInterop>(_host),
                  VMHostState.Connected);
         }

         // Example: LinkedClone without ReferenceSnapshot, or a snapshot without LinkedClone, both
         // throw; both present or both absent pass.
         if ((LinkedClone && ReferenceSnapshot == null) ||
             (!LinkedClone && ReferenceSnapshot != null))
         {
            throw ExceptionHelper.NewInvalidArgument("ViCore_NewVM_RequiredReferenceSnapshot", "ReferenceSnapshot");
         }

         if (!CoreUtil.IsEmpty(_advancedOption))
         {
            // Storage DRS VM or disk anti-affinity rules need the Datastore parameter to be a
            // datastore cluster.
            if ((Array.Exists(_advancedOption, option => option is SdrsVMAntiAffinityRule) ||
                Array.Exists(_advancedOption, option => option is SdrsVMDiskAntiAffinityRule)) &&
                !(_storage is DatastoreCluster))
            {
               throw new ViCore.Types.V1.ErrorHandling.InvalidArgument("Core_NewVm_TryValidateParameterList_OnProcessRecord_InvalidSdrsArguments",
                  CoreError.ErrorCategory.InvalidArgument,
                  Strings.Core_NewHardDisk_TryValidateParameterList_OnProcessRecord_DatastoreClusterNotSpecified);
            }
         }

         // Resolves one placement container. Example: no ResourcePool, no VApp, VMHost = h gives
         // container h and clears _host so the host is not passed twice.
         if (_resourceContainer == null)
         {
            if(_vApp != null)
            {
               _resourceContainer = _vApp;
            }
            else if(_host != null)
            {
               _resourceContainer = _host;
               _host = null;
            }
         }
         else if (_resourceContainer is VMHost)
         {
            if (_host != null)
            {
               if (_host.Uid == _resourceContainer.Uid)
               {
                  _host = null;
               }
               else
               {
                  throw ExceptionHelper.NewInvalidArgument("ViCore_NewVM_TwoHostsPassedAsArguments", "VMHost");
               }
            }
            if (_vApp != null)
            {
               _host = _resourceContainer as VMHost;
               _resourceContainer = _vApp; // Create the VM with the VApp as a ResourcePool.
            }
         }
         else if (_resourceContainer is VApp)
         {
            if (_vApp != null)
            {
               if (_vApp.Uid == _resourceContainer.Uid)
               {
                  _vApp = null;
               }
               else
               {
                  throw ExceptionHelper.NewInvalidArgument("ViCore_NewVM_DoWork_BothRPAndVAppSpecified", "VApp");
               }
            }
         }
         else if (_resourceContainer is Cluster)
         {
            // With a cluster and a VApp, the VApp becomes the container and the cluster is
            // discarded.
            if (_vApp != null)
            {
               _resourceContainer = _vApp;
            }
         }
         else if (_resourceContainer is ResourcePool)
         {
            if (_vApp != null)
            {
               throw ExceptionHelper.NewInvalidArgument("ViCore_NewVM_DoWork_BothRPAndVAppSpecified", "VApp");
            }
         }
         else
         {
            // Any other container type is rejected here, before the null check below.
            throw ExceptionHelper.NewInvalidArgument("ViCore_NewVM_InvalidResourcePool", "ResourcePool");
         }
         // Reached when ResourcePool, VApp and VMHost are all null, leaving no container to place
         // the VM in.
         if (_resourceContainer == null)
         {
            throw ExceptionHelper.NewInvalidArgument("ViCore_NewVM_NoResourcePoolSpecified", "ResourcePool");
         }

         // Disk anti-affinity rules name disks by identifier, so each identifier must exist on the
         // disks being copied; from-scratch and register sets skip this check.
         if (!CoreUtil.IsEmpty(_advancedOption))
         {
            foreach (var option in _advancedOption)
            {
               var diskAntiAffinityRule = option as SdrsVMDiskAntiAffinityRule;
               if (diskAntiAffinityRule != null)
               {
                  if (ParameterSetName == CLONEVM_PARAMETER_SET)
                  {
                     // In the clone set VM is mandatory, and every source VM must contain every
                     // listed disk identifier.
                     foreach (var sourceVM in _vm)
                     {
                        foreach (string diskId in diskAntiAffinityRule.DiskIdentifier)
                        {
                           if (!Array.Exists(sourceVM.HardDisks, (d) => d.Id == diskId))
                           {
                              throw new ViCore.Types.V1.ErrorHandling.InvalidArgument(
                                 "ViCore_NewVM_TryValidateParameterList_OnProcessRecord_InvalidDiskId",
                                 CoreError.ErrorCategory.InvalidArgument,
                                 String.Format(Strings.ViCore_NewVM_TryValidateParameterList_OnProcessRecord_InvalidDiskId, diskId),
                                 targetObject: option);
                           }
                        }
                     }
                  }
                  else if (ParameterSetName == TEMPLATE_PARAMETER_SET)
                  {
                     // The template's disks are fetched through the template's own client,
                     // filtered only by the template's Uid.
                     var disks = new List<HardDiskInterop>(

                        CoreMo.ConvertToVersion<TemplateInterop>(Template).Client.VirtualDeviceService.GetVirtualHardDisk(
                                 new[] { Template.Uid }, null, null, null, null, null, null, null));
                     foreach (string diskId in diskAntiAffinityRule.DiskIdentifier)
                     {
                        if (!disks.Exists((d) => d.Id == diskId))
                        {
                           throw new ViCore.Types.V1.ErrorHandling.InvalidArgument(
                              "ViCore_NewVM_TryValidateParameterList_OnProcessRecord_InvalidDiskId",
                              CoreError.ErrorCategory.InvalidArgument,
                              String.Format(Strings.ViCore_NewVM_TryValidateParameterList_OnProcessRecord_InvalidDiskId, diskId),
                              targetObject: option);
                        }
                     }
                  }
               }
            }
         }

         // Every failed check throws, so reaching here means the parameters passed.
         return true;
      }

      private string FormatShouldProcessMessage()
      {
         // DiskMB, MemoryMB and NumCpu go through their getters, so the defaults (one 4096 MB
         // disk, 256 MB, 1 CPU) appear in the prompt in every parameter set.
         string description = FormatShouldProcessMessage(Name, DiskMB, DiskPath, MemoryMB, NumCpu, GuestId, NetworkName);
         return description;
      }

      private static string FormatShouldProcessMessage(string name, long[] diskSizes,
         string[] diskPaths, long memorySize, int cpuCount, string guestId, string[] networkNames)
      {
         // Starts from the localized prompt text and appends one tab-and-newline prefixed line for
         // each value present.
         StringBuilder sb = new StringBuilder(ResourceHelper.ResourceService.GetString("Core_NewVm_ShouldProcessMessage"));
         if (!string.IsNullOrEmpty(name))
         {
            sb.AppendFormat("\t\nName: {0}", name);
         }
         if (diskSizes != null && diskSizes.Length > 0)
         {
            // Example: sizes {1024, 2048} add a DiskMB line listing both sizes as formatted by
            // EnumerableToString.
            sb.AppendFormat("\t\nDiskMB: {0}", EvteTo.VimAutomation.Sdk.Util10.FormattingHelper.EnumerableToString(diskSizes));
         }
         if (diskPaths != null && diskPaths.Length > 0)
         {
            sb.AppendFormat("\t\nDiskPath: {0}", string.Join(", ", diskPaths));
         }
         // Zero or negative memory and CPU counts are left out of the message rather than shown.
         if (memorySize > 0)
         {
            sb.AppendFormat("\t\nMemoryMB: {0}MB", memorySize);
         }
         if (cpuCount > 0)
         {
            sb.AppendFormat("\t\nNumCPU: {0}", cpuCount);
         }
         if (!string.IsNullOrEmpty(guestId))
         {
            sb.AppendFormat("\t\nGuestId: {0}", guestId);
         }
         if (networkNames != null && networkNames.Length > 0)
         {
            sb.AppendFormat("\t\nNetworks: {0}", string.Join(", ", networkNames));
         }
         return sb.ToString();
      }
   }
}
