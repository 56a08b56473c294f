/*
 * Creates, clones and answers questions for virtual machines over the connection held in _client,
 * which is the only state the methods share. GetVMQuestion reads the pending question of one VM or
 * of all VMs and filters the results by wildcard. SetVMQuestion calls GetVMQuestion again to
 * confirm the question is still pending before it sends the answer. CloneVm and NewVM follow the
 * same steps: reload the container by id, resolve its compute resource and target resource pool,
 * check the folder and the name, read the ConfigTarget, build a server spec and start a server
 * task. A datastore cluster target goes through a storage DRS recommendation instead of the direct
 * task call, and the task reference is then wrapped as a TaskInterop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service.Vm;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;

using VirtualMachine = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using VirtualDiskStorageFormat = EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.VirtualDiskStorageFormat;
using VirtualMachineConfigSpec = EvteTo.Vim.VirtualMachineConfigSpec;
using Datastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    using VirtualDevice = EvteTo.Vim.VirtualDevice;
    public partial class VmServiceImpl : VmService
    {
        /// <summary>
        /// Connection whose services (MoService, ConnectivityService, ErrorService, TaskService,
        /// ComputeResourceService) every method here uses; it is assigned once in the constructor.
        /// </summary>
        private readonly VimClient _client;

        public VmServiceImpl(VimClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Each access builds a new VmRelocationHelper bound to the same client, so no helper
        /// instance is kept between calls; DebuggerStepThrough keeps the debugger from stepping
        /// into this getter.
        /// </summary>
        private VmRelocationHelper VmRelocationHelper
        {
            [DebuggerStepThrough]
            get { return new VmRelocationHelper(_client); }
        }

        #region Question

        /// <summary>
        /// Passes the VM's Uid to the string overload; a null machine becomes a null uid, which
        /// that overload treats as a request for every VM.
        /// </summary>
        public VMQuestionInterop[] GetVMQuestion(VirtualMachineInterop machine, string questionText, string questionId)
        {
            return GetVMQuestion(machine == null ? null : machine.Uid, questionText, questionId);
        }

        /// <summary>
        /// A null or empty vmUid queries all VMs, and any other value builds a view of that one VM
        /// only; the property list is just runtime.question, so no other view data is loaded. Both
        /// filters are optional and a null pattern skips its filter. If no VM has a pending
        /// question, the result is an empty array.
        /// </summary>
        public VMQuestionInterop[] GetVMQuestion(string vmUid, string questionText, string questionId)
        {
            var client = _client.ConnectivityService.ViNetClient;
            var vms = new List<EvteTo.Vim.VirtualMachine>();
            try
            {
                if (string.IsNullOrEmpty(vmUid))
                {
                    // FindEntityViews is called with no begin entity and no filter, and its list
                    // is downcast to VMs, replacing the empty list created above.
                    vms = CommonUtil.DowncastList<EntityViewBase, EvteTo.Vim.VirtualMachine>(
                                client.FindEntityViews(typeof(EvteTo.Vim.VirtualMachine), null, null, new string[] { "runtime.question" }));
                }
                else
                {
                    // The uid is turned into a managed object reference with no existence check;
                    // an unknown VM shows up as a failure in the UpdateViewData call that follows.
                    var vm = new EvteTo.Vim.VirtualMachine(client, InteropHelper.ConvertUidToMoRef(vmUid));
                    vm.UpdateViewData(new string[] { "runtime.question" });

                    vms.Add(vm);
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the views, such as a bad uid or a server error, is
                // rethrown as the client's error type under this resource key.
                throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_GetVMQuestion_ViError", ex);
            }

            //Filter questions
            List<VMQuestionInterop> qs = new List<VMQuestionInterop>();
            // The wildcard filters below only look at this list; the server is not queried again.
            foreach (var vm in vms)
            {
                // A VM with no pending question has a null Runtime.Question and is skipped, so the
                // list holds at most one question per VM.
                if (vm.Runtime != null && vm.Runtime.Question != null)
                {

                    // The VM's string id is stored on the question, which lets SetVMQuestion find
                    // the VM again through VMId.
                    qs.Add(new EvteTo.VimAutomation.ViCore.Impl.V1.VM.VMQuestionImpl(_client,
                                                                                     InteropHelper.ConvertToStringId(vm.MoRef),
                                                                                     vm.Runtime.Question));
                }
            }

            if (questionText != null)
            {
                // Matching ignores case and culture; for example, the pattern "*disk*" keeps a
                // question whose text is "Insufficient Disk space".
                var pattern = new WildcardPattern(questionText, WildcardOptions.CultureInvariant | WildcardOptions.IgnoreCase);
                // The loop walks backwards so that RemoveAt does not shift the items still waiting
                // to be checked.
                for (int i = qs.Count - 1; i >= 0; i--)
                {
                    if (!pattern.IsMatch(qs[i].Text))
                    {
                        qs.RemoveAt(i);
                    }
                }
            }

            // This filter runs after the text filter, so a question is returned only if it matches
            // both patterns.
            if (questionId != null)
            {
                var pattern = new WildcardPattern(questionId, WildcardOptions.CultureInvariant | WildcardOptions.IgnoreCase);
                for (int i = qs.Count - 1; i >= 0; i--)
                {
                    if (!pattern.IsMatch(qs[i].QuestionId))
                    {
                        qs.RemoveAt(i);
                    }
                }
            }

            return qs.ToArray();
        }

        /// <summary>
        /// Both arguments are required. The VM must still be in the inventory and the question must
        /// still be pending; otherwise ManagedObjectNotFound is raised.
        /// </summary>
        public void SetVMQuestion(VMQuestionInterop question, VMQuestionOptionInterop option)
        {
            if (question == null)
            {
                throw new ArgumentNullException("question");
            }

            if (option == null)
            {
                throw new ArgumentNullException("option");
            }

            // The VM is looked up by the id stored on the question; null means it is no longer in
            // the inventory.
            VirtualMachineInterop vm = _client.MoService.GetMoById<VirtualMachineInterop>(question.VMId);
            if (vm == null)
            {
                throw new ManagedObjectNotFound("Client20_VmServiceImpl_SetVMQuestion_Vm_Not_Found",
                                                ErrorCategory.ObjectNotFound,
                                                Strings.Client20_VmServiceImpl_SetVMQuestion_Vm_Not_Found,
                                                VimExceptionSeverity.Error,
                                                null, null, null,
                                                _client.ConnectionId, question.VMId,
                                                null, null, null, null);
            }
            // The catch below also covers the question-not-found throw inside this block, so that
            // exception is also passed through ConvertRawServerException.
            try
            {
                //Verify it exists
                var questions = GetVMQuestion(vm, question.Text, question.QuestionId);
                // The question's own text and id are used as the patterns. An empty result means
                // the question was already answered or has gone.
                if (questions.Length < 1)
                {
                    throw new ManagedObjectNotFound(
                        "Client20_VmServiceImpl_SetVMQuestion_Question_Not_Found",
                        ErrorCategory.ObjectNotFound,
                        Strings.Client20_VmServiceImpl_SetVMQuestion_Question_Not_Found,
                        VimExceptionSeverity.Error,
                        null, null, null,
                        _client.ConnectionId,
                        question.QuestionId,
                        null, null, null, null);
                }

                // Answer VM.
                EvteTo.Vim.VirtualMachine vim25Vm =
                    new EvteTo.Vim.VirtualMachine(_client.ConnectivityService.ViNetClient,
                                                  InteropHelper.ConvertToMoRef(vm.Id));

                // The answer is sent as the question id plus the chosen option id; the option is
                // not checked against the question's choices on the client side.
                vim25Vm.AnswerVM(question.QuestionId, option.OptionId);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VmServiceImpl_SetVMQuestion_AnswerVM_Error", ex);
            }
        }

        #endregion

        #region CloneVm

        /// <summary>
        /// Clones vm into the location folder under resourceContainer and returns the task built by
        /// GetCloneVmResult. The container is reloaded and resolved to a compute resource. The
        /// target pool, ConfigTarget and clone spec are derived from it, and the datastore cluster
        /// case goes through storage DRS.
        /// </summary>
        public TaskInterop CloneVm(string name,
            string description,
            VMHostInterop vmHost,
            VIContainerInterop resourceContainer,
            FolderInterop location,
            StorageResourceInterop storage,
            VirtualDiskStorageFormat? diskStorageFormat,
            OSCustomizationSpecInterop spec,
            bool runAsync,
            VirtualMachineInterop vm,
            AdvancedOption[] options,
            bool linkedClone,
            Snapshot referenceSnapshot)
        {
            if (resourceContainer == null)
            {
                throw new ArgumentNullException("resourceContainer");
            }

            // The container is reloaded by id, so the type checks below see the inventory object
            // as it is now on the server.
            resourceContainer = (VIContainerInterop)_client.MoService.GetMoById(resourceContainer.Id);

            // When the container is itself a host, a separate vmHost would name two target hosts,
            // so that combination is rejected.
            if (vmHost != null && resourceContainer is VMHostInterop)
            {
                //disallow two different hosts
                throw ExceptionHelper.NewInvalidArgument("ViCore_VmServiceImpl_CloneVm_TwoHostsPassedAsArguments", "vmHost");
            }
            // The target host is the explicit vmHost, or else the container when the container is
            // a host; for pools, vApps and clusters it stays null.
            VMHostInterop targetVMHost = vmHost ?? resourceContainer as VMHostInterop;

            //Get necessary objects
            AdjustLocation(ref location, (InventoryItemImpl)resourceContainer);

            // The uniqueness check runs only for a given name and uses the location as adjusted by
            // AdjustLocation.
            if (!string.IsNullOrEmpty(name))
            {
                //If name is string.Empty or null generated name is used and consequently its validity is verified
                TryValidateUniqieVmName(name, location);
            }

            var targetComputeResource = ResolveToComputeResource(resourceContainer);
            //Resolve target container
            string targetContainerMoRefString;
            // A resource pool or vApp is used directly as the target pool. A host or cluster uses
            // the root resource pool of its compute resource.
            if (resourceContainer is ResourcePoolInterop || resourceContainer is VAppInterop)
            {
                targetContainerMoRefString = resourceContainer.Id;
            }
            else
            {
                //get RP of <container>
                var rootResourcePool = _client.ComputeResourceService.GetRootResourcePool(targetComputeResource);
                targetContainerMoRefString = rootResourcePool.Id;
            }
            // The ConfigTarget describes what the compute resource can offer, narrowed to
            // targetVMHost when that is not null. It feeds the datastore check and the clone spec.
            ConfigTarget configTarget = _client.ComputeResourceService.TryGetConfigTarget(targetComputeResource, targetVMHost);

            CustomizationSpecItem specItem = GetSpecItem(spec);

            // Only a plain datastore is checked for accessibility here; a datastore cluster is
            // handled by the storage DRS branch below. Errors name the target host if there is
            // one, or else the container.
            if (storage != null && storage is Datastore)
            {
                var containerForTarget = targetVMHost ?? resourceContainer;
                var targetContainerFriendlyName = GetTargetContainerFriendlyName(containerForTarget);
                AssertDatastoreIsAccessibleFromConfigTarget(storage.Id, configTarget, targetContainerFriendlyName,
                                                            _client);
            }

            VirtualMachineCloneSpec cloneSpec = GetCloneSpec(targetVMHost, targetContainerMoRefString, specItem,
                diskStorageFormat, storage, configTarget, description, linkedClone, referenceSnapshot);

            ManagedObjectReference taskMoRef;
            EvteTo.Vim.VirtualMachine vim25Vm = new EvteTo.Vim.VirtualMachine(_client.ConnectivityService.ViNetClient,
                                                                              InteropHelper.ConvertToMoRef(vm.Id));
            // The source VM's Config is loaded before either branch and is passed to the storage
            // DRS path.
            vim25Vm.UpdateViewData(new[] { "Config" });
            // For a datastore cluster, storage DRS must be enabled; the recommendation is then
            // generated and applied to produce the task. Otherwise CloneVM_Task runs directly into
            // the location folder.
            if (storage is DatastoreCluster)
            {
                AssertStorageDrsEnabled((DatastoreCluster) storage);
                taskMoRef = GenerateAndApplySdrsRecommendation(location, name, cloneSpec, storage, vm.Id, vim25Vm, options);
            }
            else
            {
                taskMoRef = vim25Vm.CloneVM_Task(InteropHelper.ConvertToMoRef(location.Id), name, cloneSpec);
            }
            // The raw server task reference is turned into the TaskInterop returned to the caller.
            var task = GetCloneVmResult(taskMoRef);
            return task;
        }

        /// <summary>
        /// Maps a pool, vApp or host to its nearest ancestor that is a compute resource or cluster.
        /// A cluster maps to itself, and any other container type is rejected as an invalid
        /// argument.
        /// </summary>
        private ComputeResourceImpl ResolveToComputeResource(VIContainerInterop container)
        {
            ComputeResourceImpl targetComputeResource;
            if (container is ResourcePoolInterop || container is VAppInterop || container is VMHostInterop)
            {
                // The parent chain is walked upward until it reaches an object of either listed
                // type.
                targetComputeResource = ((InventoryItemImpl)container).GetNearestParentOfType<ComputeResourceImpl>(
                        ComputeResourceImpl.ClassInfo.TypeName,
                        ClusterImpl.ClassInfo.TypeName);
            }
            else
            {
                var computeResourceMatch = container as ClusterImpl;
                if (computeResourceMatch != null)
                {
                    targetComputeResource = computeResourceMatch;
                }
                else
                {
                    throw ExceptionHelper.NewInvalidArgument(
                        "VICore_VmServiceImpl_ResolveToComputeResource", "container");
                }
            }
            return targetComputeResource;
        }
        #endregion

        #region New-VM

        /// <summary>
        /// Creates a new VM. Inputs are checked in a set order: container, connection, memory,
        /// storage DRS options, folder, name and CPU count against the ConfigTarget. Next comes the
        /// device list and the config spec, and then the creation task starts under the vApp, the
        /// folder or storage DRS. The result is a client-side task that also covers optional guest
        /// customization and the HA/DRS settings applied afterward.
        /// </summary>
        public TaskInterop NewVM(VMHostInterop vmHost,
                                 string name,
                                 VIContainerInterop resourceContainer,
                                 FolderInterop location,
                                 StorageResourceInterop datastore,
                                 long[] diskSizes,
                                 string[] diskPaths,
                                 VirtualDiskStorageFormat? diskStorageFormat,
                                 long memorySize,
                                 int cpuCount,
                                 bool hasFloppy,
                                 bool hasCD,
                                 string guestId,
                                 string alternateGuestName,
                                 string[] networks,
                                 OSCustomizationSpecInterop customization,
                                 bool allowNested,
                                 bool isRequestedAsync,
                                 string description,
                                 HARestartPriority? haRestartPriority,
                                 HAIsolationResponse? haIsolationResponse,
                                 DrsAutomationLevel? drsAutomationLevel,
                                 VMSwapfilePolicy? vmSwapfilePolicy,
                                 VMVersion? vmVersion,
                                 AdvancedOption[] options)
        {
            if (resourceContainer == null)
            {
                throw new ArgumentNullException("resourceContainer");
            }

            // The container is reloaded by id so that the type checks below use the current
            // inventory type.
            resourceContainer = (VIContainerInterop)_client.MoService.GetMoById(resourceContainer.Id);

            if (vmHost != null && resourceContainer is VMHostInterop)
            {
                //disallow two different hosts
                throw ExceptionHelper.NewInvalidArgument(
                            "ViCore_VmServiceImpl_CloneVm_TwoHostsPassedAsArguments", "vmHost");
            }

            // The connection is checked before the validations that query the server.
            _client.ConnectivityService.TryVerifyIsConnected();

            // Memory is checked before any server lookup, so a bad size fails without a round
            // trip.
            TryValidateVmMemorySize(memorySize);

            var targetComputeResource = ResolveToComputeResource(resourceContainer);

            string rootResourcePoolMoRefString;
            // Same rule as in CloneVm: a pool or vApp is the target pool itself, and a host or
            // cluster uses its root resource pool.
            if (resourceContainer is ResourcePoolInterop || resourceContainer is VAppInterop)
            {
                // target-container is a resource-pool or a vApp.
                rootResourcePoolMoRefString = resourceContainer.Id;
            }
            else
            {
                // target-container is a standlone-host or a Cluster.
                var rootResourcePool = _client.ComputeResourceService.GetRootResourcePool(targetComputeResource);
                rootResourcePoolMoRefString = rootResourcePool.Id;
            }

            var targetVMHost = vmHost ?? resourceContainer as VMHostInterop;

            // Storage DRS options are checked against the datastore before the folder, name and
            // config lookups.
            ValidateStorageDrsParameters(options, datastore);

            // Validate destination folder, given the destination container.
            AdjustLocation(ref location, (InventoryItemImpl)resourceContainer);

            if (!string.IsNullOrEmpty(name))
            {
                // If name is string.Empty or null, the generated name will be used
                // and consequently its validity will be verified.
                TryValidateUniqieVmName(name, location);
            }

            // The config target is read for the compute resource, or for the single host when
            // targetVMHost is set; its NumCpus sets the limit for the CPU count check that
            // follows.
            ConfigTarget configTarget = _client.ComputeResourceService.TryGetConfigTarget(
                targetComputeResource, targetVMHost);

            // Validate CPU count against config target settings.
            EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper.TryValidateVmCpuCount(cpuCount, configTarget.NumCpus);

            // The result is an empty string for a datastore cluster or when no accessible
            // datastore is found; otherwise it is the formatted volume name.
            var datastoreVolumeName = GetDatastoreVolumeName(configTarget, datastore);
            VirtualMachineConfigOption virtualMachineCfgOption = _client.ComputeResourceService.TryGetVirtualMachineConfigOption(
                targetComputeResource, targetVMHost);
            // The default devices are searched for an IDE controller with fewer than two attached
            // devices, meaning it has a free slot. For example, a controller with one attached
            // disk qualifies. The first match hosts the CD drive, and the result stays null if
            // there is none.
            VirtualDevice idleDevForCD = null;
            if (virtualMachineCfgOption != null)
            {
                foreach (VirtualDevice device in virtualMachineCfgOption.DefaultDevice)
                {
                    if (device is VirtualIDEController)
                    {
                        var controller = (VirtualIDEController)device;
                        // A null Device array means nothing is attached yet, which counts as
                        // having free slots.
                        if (controller.Device == null || controller.Device.Length < 2)
                        {
                            idleDevForCD = device;
                            break;
                        }
                    }
                }
            }
            else
            {
                Debug.Assert(false, "Asking for the virtual machine config option didn't return a valid config object.");
            }
            GuestOsDescriptor guestOSDescriptor = null;
            // The guest id and the alternate name are checked against the guest OS descriptors
            // offered by the config option.
            TryValidateGuestId(guestId, alternateGuestName, virtualMachineCfgOption.GuestOSDescriptor);

            // An empty or null guest id falls back to the winXPProGuest identifier.
            guestId = string.IsNullOrEmpty(guestId)
                          ? VirtualMachineGuestOsIdentifier.winXPProGuest.ToString()
                          : guestId;

            // Descriptor ids are compared without regard to case. If none matches,
            // guestOSDescriptor stays null and is passed on as null.
            foreach (GuestOsDescriptor descriptor in virtualMachineCfgOption.GuestOSDescriptor)
            {
                if (descriptor.Id.Equals(guestId, StringComparison.OrdinalIgnoreCase))
                {
                    guestOSDescriptor = descriptor;
                    break;
                }
            }

            // Only one SCSI controller gets added by default
            const int numOfScsiControllers = 1;
            // The datastore browser reference is needed for the device specs; if the environment
            // browser has none, the method throws ResourceUnavailable.
            string datastoreBrowserMoRef = TryGetDatastoreBrowser(targetComputeResource);

            List<VirtualDeviceConfigSpec> deviceConfigSpecs = GenerateDeviceConfigSpecs(configTarget,
                                                                                        datastoreBrowserMoRef,
                                                                                        datastoreVolumeName,
                                                                                        guestOSDescriptor,
                                                                                        numOfScsiControllers,
                                                                                        hasFloppy,
                                                                                        hasCD,
                                                                                        idleDevForCD,
                                                                                        diskSizes,
                                                                                        diskStorageFormat,
                                                                                        diskPaths,
                                                                                        networks);

            VirtualMachineFileInfo fileInfo = new VirtualMachineFileInfo();
            // The VM path is the volume name from above, which is an empty string when no
            // datastore was resolved.
            fileInfo.VmPathName = datastoreVolumeName;

            VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec();
            // The name is encoded with EncodeViName before it goes into the spec.
            spec.Name = MoServiceImpl.EncodeViName(name);
            spec.Annotation = description;
            spec.MemoryMB = memorySize;
            spec.NumCPUs = cpuCount;
            spec.GuestId = guestId;
            spec.AlternateGuestName = alternateGuestName;
            spec.Files = fileInfo;
            spec.DeviceChange = deviceConfigSpecs.ToArray();

            // The hardware version is set only when one is requested, and is converted to the API
            // value.
            if (vmVersion != null)
            {
                spec.Version = VMVersionToApiType((VMVersion)vmVersion);
            }

            // Nested virtualization is turned on with the single extra config entry
            // vmx.allowNested set to true.
            if (allowNested)
            {
                spec.ExtraConfig = new OptionValue[1];
                spec.ExtraConfig[0] = new OptionValue();
                spec.ExtraConfig[0].Key = "vmx.allowNested";
                spec.ExtraConfig[0].Value = "true";
            }

            // Swap file placement is set only when a policy is given, converted by the compute
            // resource service helper.
            if (vmSwapfilePolicy != null)
            {
                spec.SwapPlacement = ComputeResourceServiceImpl.VMSwapfilePolicyToApiType((VMSwapfilePolicy)vmSwapfilePolicy);
            }

            EvteTo.Vim.Folder targetFolder;
            var vim25Client = _client.ConnectivityService.ViNetClient;
            // A vApp target creates the VM through the vApp, so no folder is needed; every other
            // container creates it in the location folder.
            targetFolder = resourceContainer is VAppInterop
                               ? null
                               : new EvteTo.Vim.Folder(vim25Client, InteropHelper.ConvertToMoRef(location.Id));

            // pool holds the target host's reference, or null when no host was resolved, and is
            // passed as the host argument of the create calls.
            var pool = targetVMHost != null
                                       ? InteropHelper.ConvertToMoRef(targetVMHost.Id)
                                       : null;

            ManagedObjectReference moRef;
            try
            {
                // A datastore cluster goes through the storage DRS recommendation, which receives
                // the folder and the root pool string instead of calling a create task directly.
                if (datastore is DatastoreCluster)
                {
                    moRef = GenerateAndApplySdrsRecommendation(options, datastore, targetVMHost, name,
                        spec, vim25Client, targetFolder, rootResourcePoolMoRefString);
                }
                else
                {
                    if (resourceContainer is VAppInterop)
                    {
                        var targetVApp = resourceContainer as VAppInterop;
                        var vmInVApp = new EvteTo.Vim.VirtualApp(vim25Client, InteropHelper.ConvertToMoRef(targetVApp.Id));

                        // The vApp is cast to ResourcePool so CreateChildVM_Task places the new VM
                        // inside the vApp.
                        moRef = ((EvteTo.Vim.ResourcePool)vmInVApp).CreateChildVM_Task(spec, pool);
                    }
                    else
                    {
                        // The VM is created in the target folder under the resolved pool, pinned
                        // to the host only when pool is not null.
                        moRef = targetFolder.CreateVM_Task(spec, InteropHelper.ConvertToMoRef(rootResourcePoolMoRefString), pool);
                    }
                }
            }
            catch (Exception ex)
            {
                // Server failures from any create path are rethrown under the NewVM error key.
                throw _client.ErrorService.ConvertRawServerException("Client20_VmServiceImpl_NewVM_ViError", ex);
            }
            // The task id is a distinguished name made from the connection id plus a "Task" RDN
            // holding the task reference string.
            var taskId =
                   DistinguishedName.AppendRdn(_client.ConnectionId, "Task",
                                               InteropHelper.ConvertToStringId(moRef));

            // This provider labels the task as NEW_VM and carries the caller's async flag.
            var cmdletTaskInfoProvider = new CmdletTaskInfoProvider(
                            (EvteTo.VimAutomation.Sdk.Types.V1.Task a) =>
                            new CmdletTaskInfoImpl(CmdletTaskNameListViCore.NEW_VM, isRequestedAsync));

            //Start task
            TaskInterop task;
            // Without customization, the task is the server creation task itself.
            if (customization == null)
            {
                task = _client.TaskService.GetTaskById(taskId, cmdletTaskInfoProvider);
            }
            else
            {
                // With customization, the server task is labelled NEW_VM_CUSTOMIZATION and wrapped
                // in a client-side task whose completion callback runs VmCustomizationCallback on
                // it.
                var cmdletTaskInfoProviderForTaskMonitor = new CmdletTaskInfoProvider(
                        (EvteTo.VimAutomation.Sdk.Types.V1.Task a) =>
                        new CmdletTaskInfoImpl(CmdletTaskNameListViCore.NEW_VM_CUSTOMIZATION, isRequestedAsync));

                var vmTask = _client.TaskService.GetTaskById(taskId, cmdletTaskInfoProviderForTaskMonitor);
                task = ClientSideTaskImpl.Run(null, null, new TaskCompletedCallback((a, b) => VmCustomizationCallback(vmTask, customization, isRequestedAsync)));
            }

            // An outer client-side task wraps either case; when it completes, NewVmPostCustomize
            // receives the task instance, its result and the HA restart priority, isolation
            // response and DRS automation level.
            return (TaskInterop) ClientSideTaskImpl.Run(null, task, default(double?), new TaskCompletedCallback((taskInstance, taskResult) => NewVmPostCustomize(taskResult, haRestartPriority, haIsolationResponse, drsAutomationLevel, taskInstance)));
        }

        #endregion


        #region Helpers

        /// <summary>
        /// Reads the datastoreBrowser property from the compute resource's environment browser and
        /// returns it as a string id.
        /// </summary>
        private string TryGetDatastoreBrowser(ComputeResourceImpl targetComputeResource)
        {
            string datastoreBrowserMoRef;
            var envBrowser = new EvteTo.Vim.EnvironmentBrowser(_client.ConnectivityService.ViNetClient,
                                                               (ManagedObjectReference) targetComputeResource.EnvironmentBrowserMoRef);
            envBrowser.UpdateViewData(new string[] { "datastoreBrowser" });
            datastoreBrowserMoRef = InteropHelper.ConvertToStringId(envBrowser.DatastoreBrowser);
            // A missing browser gives a null or empty id, which is raised as a ResourceUnavailable
            // error naming the compute resource.
            if (string.IsNullOrEmpty(datastoreBrowserMoRef))
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "viCore_ServiceImpl_TryGetDatastoreBrowser_DatastoreBrowserNotPresent",
                    ErrorCategory.ResourceUnavailable,
                    targetComputeResource.Id,
                    null, typeof (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                    ResourceHelper.ResourceService,
                    _client.ConnectionId,
                    targetComputeResource.Name);
            }
            return datastoreBrowserMoRef;
        }

        /// <summary>
        /// Helper function for extracting the datastore volume name.
        /// </summary>
        /// <param name="configTarget">The virtual machine configuration target.</param>
        /// <param name="datastore">The selected datastore (null if we need to find an accessible datastore).</param>
        /// <returns>Datastore volume name for the given inputs.</returns>
        private string GetDatastoreVolumeName(ConfigTarget configTarget, StorageResourceInterop datastore)
        {
            // The name starts empty and stays empty when the datastore is a cluster or when no
            // accessible datastore is found.
            var datastoreVolumeName = "";
            if (datastore != null) // datastore was specified
            {
                // Datastore volume name should be specified only when the selected "storage resource" is of type DATASTORE
                // Will be null if selected datastore volume is of type 'DatastoreCluster'
                if (datastore is Datastore)
                {
                    // The ConfigTarget entry with the same id is found; null means the datastore
                    // is not visible from this target.
                    VirtualMachineDatastoreInfo info = Array.Find(configTarget.Datastore,
                        info0 => InteropHelper.ConvertToStringId(info0.Datastore.Datastore) == datastore.Id);

                    if (info == null)
                    {
                        throw ExceptionHelper.NewInvalidArgument(
                            "ViCore_VmServiceImpl_GetDatastoreVolumeName_InvalidDatastore", "datastore", datastore.Name);
                    }
                    // The datastore must be writable, or the helper raises an error before the
                    // name is used.
                    EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper.AssertDatastoreIsWritable(info, _client);
                    // The datastore's own name is encoded before being turned into a volume name
                    // below.
                    datastoreVolumeName = StorageServiceImpl.EncodeDatastoreName(datastore.Name);
                }
            }
            else
            {
                //Not all hosts have datastores - more likely if the configTarget is of a cluster
                var accessibleDatastore = GetAccessibleDatastoreFromConfigTarget(configTarget);
                // If no datastore is accessible, the name stays empty instead of causing an error
                // here.
                if (accessibleDatastore != null)
                {
                    datastoreVolumeName = accessibleDatastore.Name;
                }
            }

            // Only a non-empty name is passed to GetVolumeName, so the empty string comes back
            // unchanged.
            if (!string.IsNullOrEmpty(datastoreVolumeName))
            {
                datastoreVolumeName = FormattingHelper.GetVolumeName(datastoreVolumeName);
            }

            return datastoreVolumeName;
        }

        #endregion
    }
}
