/*
 * Clones, registers, converts and renames templates through the server API, and turns each
 * returned server task reference into a task object the caller can wait on or run in the
 * background. Cloning and registering both first resolve a VM folder inside the host's datacenter
 * and check name uniqueness there, then build the server request. Cloning to a datastore cluster
 * is routed through storage placement recommendations instead of a direct clone call. Raw server
 * faults are converted through the client's error service. Template and VM caches are invalidated
 * after an object changes kind, so later lookups read fresh objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using Datastore = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VirtualMachine = EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VirtualMachineImpl;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VmServiceImpl : VmService
   {
      public TaskInterop CloneTemplate(
         string name,
         string description,
         VMHostInterop host,
         VIContainerInterop location,
         StorageResourceInterop datastore,
         VirtualDiskStorageFormat? diskStorageFormat,
         bool runAsync,
         TemplateInterop template)
      {
         // With no host given, the template's own host is used; that host then decides the
         // datacenter, the default folder and the config target used for datastore checks below.
         if (host == null)
         {
            host = _client.MoService.GetMoById<VMHostInterop>(template.HostId);
         }
         TaskInterop result;
         FolderInterop folder;

         // Target Folder
         if (location == null)
         {
            // Get folder under VM host datacenter
            DatacenterInterop datacenter =
               ((VMHostImpl)host).GetNearestParentOfType<DatacenterInterop>(DatacenterImpl.ClassInfo.TypeName);
            // The default destination is the VM folder of the datacenter that holds the host.
            folder = datacenter.GetVmFolder();
         }
         else
         {
            // The location must be a valid template parent and must sit in the same datacenter as
            // the template, or an exception is thrown before any server call.
            SharedParameterHelper.AssertTemplateParentContainer(location);
            AssertObjectsFromSameDatacenter(template, location);

            // In order to prevent client side duplicate name check from failing we must 
            // use adjusted move destination because the location provided by the user for cloning
            // might be a folder containing folders and not only VMs and Templates, in this case
            // we will get a VmFolder place corresponding to the folder provided by the user.
            VIContainerInterop parent = _client.InventoryService.GetAdjustedMoveDestination(typeof(VirtualMachineImpl),
                                                                                            template, location);
            // Both the name check and the clone call need a folder, so the adjusted container is
            // converted to a folder here.
            folder = parent.ConvertToVersion<FolderInterop>();
         }

         // Validate name uniqueness
         if (!string.IsNullOrEmpty(name))
         {
            // A null or empty name skips the uniqueness check only; the name is still encoded and
            // passed to the server unchanged.
            TryValidateUniqieVmName(name, folder);
         }

         // The relocate spec pins the clone to the chosen host; datastore, disk format and
         // template flag are layered on below.
         var spec = new VirtualMachineCloneSpec();
         spec.Location = new VirtualMachineRelocateSpec();
         spec.Location.Host = InteropHelper.ConvertToMoRef(host.Id);

         // The host's config target is read once and reused both for the default datastore lookup
         // and for the accessibility check of an explicit datastore.
         ConfigTarget hostConfigTarget = _client.ComputeResourceService.TryGetViNetHostConfigTarget(host.Id);

         // Create VM Cloning Disk Placement Spec
         if (diskStorageFormat.HasValue)
         {
            // Servers with API version 5 get per-disk backing settings built from the template's
            // own disks; older servers only get a whole-machine transform.
            if (_client.ConnectivityService.IsApiVersionSupported(5))
            {
               //common code needed for PushDist and SharedVDisk. We retrieve the template's HDDs                  
               List<VirtualDisk> virtualDisks = GetVirtualDisks(template);

               // Without an explicit datastore the disks go to the default accessible datastore.
               DatastoreSummary defaultSummary = datastore == null ? GetAccessibleDatastoreFromConfigTarget(hostConfigTarget) : null;
               // The disk target is the explicit datastore when given, otherwise the default
               // accessible datastore, otherwise null when the config target offers none.
               VirtualDeviceServiceImpl.CreateRelocateSpecWithBackingInfo(
                  datastore != null ? InteropHelper.ConvertToMoRef(datastore.Id) : (defaultSummary != null ? defaultSummary.Datastore : null),
                  diskStorageFormat,
                  spec.Location,
                  virtualDisks);
            }
            else
            {
               // Thin maps to sparse, while Thick and EagerZeroedThick both map to flat, so this
               // path cannot express eager zeroing; any other value is rejected as an invalid
               // argument.
               switch (diskStorageFormat.Value)
               {
                  case VirtualDiskStorageFormat.Thin:
                     spec.Location.Transform = VirtualMachineRelocateTransformation.sparse;
                     break;
                  case VirtualDiskStorageFormat.Thick:
                  case VirtualDiskStorageFormat.EagerZeroedThick:
                     spec.Location.Transform = VirtualMachineRelocateTransformation.flat;
                     break;
                  default :
                     throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("Client20_VMServiceImpl_CloneVm_IvalidStorageFormat", "diskStorageFormat");
               }
            }
         }

         // Create Datastore Placement Spec

         
         if (datastore == null)
         {
            // With no datastore given, the first accessible datastore from the config target is
            // used; when there is none, Location.Datastore stays unset.
            DatastoreSummary summary = GetAccessibleDatastoreFromConfigTarget(hostConfigTarget);

            if (summary != null)
            {
               spec.Location.Datastore = summary.Datastore;
            }
         }
         else if (datastore is Datastore)
         {
            // A plain datastore must be reachable from the target host; the host's friendly
            // container name and the client are passed to the assertion, which throws if it is
            // not.
            string targetContainerName = GetTargetContainerFriendlyName(host);
            AssertDatastoreIsAccessibleFromConfigTarget(datastore.Id,
                                                        hostConfigTarget, 
                                                        targetContainerName, _client);
            
            // A datastore cluster matches neither branch, so its placement is left to the storage
            // recommendation made further down.
            spec.Location.Datastore = InteropHelper.ConvertToMoRef(datastore.Id);
         }

         // The template flag makes the clone itself a template rather than a virtual machine.
         spec.Template = true;
         spec.Config = new VirtualMachineConfigSpec();
         spec.Config.Annotation = description;

         // A server-side view of the source template, used only for the direct clone call.
         var template2 =
            new EvteTo.Vim.VirtualMachine(_client.ConnectivityService.ViNetClient,
                                          InteropHelper.ConvertToMoRef(template.Id));
         try
         {
            ManagedObjectReference task;
            // For a datastore cluster the clone is performed by applying a storage recommendation,
            // which also yields a server task reference.
            if (datastore is DatastoreCluster)
            {
               task = GenerateAndApplySdrsCloneRecommendation(template.Id, datastore, MoServiceImpl.EncodeViName(name), spec, folder.Id, _client.ConnectivityService.ViNetClient);
            }
            else
            {
               task = template2.CloneVM_Task(
                  InteropHelper.ConvertToMoRef(folder.Id),
                  MoServiceImpl.EncodeViName(name), spec);
            }

            // The task id is the connection id with a "Task" component holding the task's string
            // id; the provider labels the task as a new-template task and carries the async flag.
            string taskId = DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(task));
            var taskResultProvider = new CmdletTaskInfoProvider(delegate
               {
                  return new CmdletTaskInfoImpl(CmdletTaskNameListViCore.NEW_TEMPLATE, runAsync);
               });
            result = _client.TaskService.GetTaskById(taskId, taskResultProvider);
         }
         catch (VimException viError)
         {
            // Only VimException is converted here; the recommendation path converts its own errors
            // before they reach this point.
            throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_CloneTemplate_ViError",
                                                                 viError.ErrorCategory, viError);
         }
         return result;
      }


      /// <summary>
      /// Reads only the template's device list from the server and keeps the virtual disks, which
      /// the relocate spec needs to set per-disk backing.
      /// </summary>
      private List<VirtualDisk> GetVirtualDisks(TemplateInterop template)
      {

         // get the disks for the template being cloned
         ObjectContent[] moProps =
            _client.MoService.GetMoPropertyList(
               InteropHelper.ConvertToMoRef(template.Id),
               VirtualMachine.ClassInfo.TypeName,
               new[] {"config.hardware.device"});

         // filter only disks
         var disks = VirtualDeviceServiceImpl.GetVirtualDisks(moProps);
         
         return disks;
      }

      /// <summary>
      /// Builds a clone placement request for the datastore cluster, asks the storage resource
      /// manager for recommendations and applies the first one; the returned task performs the
      /// clone itself.
      /// </summary>
      private ManagedObjectReference GenerateAndApplySdrsCloneRecommendation(string vmId, 
            StorageResourceInterop storage, string name, 
            VirtualMachineCloneSpec cloneSpec, 
            string folderId, EvteTo.Vim.VimClient client)
      {
         // The pod view is built on the connection's client, while the resource manager below uses
         // the client passed in by the caller.
         var pod = new EvteTo.Vim.StoragePod(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(storage.Id));
         pod.UpdateViewData(); // Load the summary for properties
         
         var podSelectionSpec = new StorageDrsPodSelectionSpec();
         podSelectionSpec.StoragePod = InteropHelper.ConvertToMoRef(storage.Id);
         
         var storagePlacementSpec = new StoragePlacementSpec();

         // The "clone" type tells the server that the clone spec, source VM, clone name and folder
         // describe a clone to be placed.
         storagePlacementSpec.Type = "clone";
         storagePlacementSpec.Vm = InteropHelper.ConvertToMoRef(vmId);
         storagePlacementSpec.CloneName = name;
         // The clone spec already carries the host, disk settings and template flag, so the
         // recommendation keeps them.
         storagePlacementSpec.CloneSpec = cloneSpec;
         storagePlacementSpec.Folder = InteropHelper.ConvertToMoRef(folderId);
         storagePlacementSpec.PodSelectionSpec = podSelectionSpec;

         var storageResourceManager = new
            EvteTo.Vim.StorageResourceManager(client,
                                              _client.ConnectivityService.ViNetClient.ServiceContent
                                                   .StorageResourceManager);

         try
         {
            var recommendation = storageResourceManager.RecommendDatastores(storagePlacementSpec);

            // When no recommendation comes back, a storage error is raised; because it is thrown
            // inside this try block, the catch below wraps it as well.
            if (CommonUtil.IsEmpty(recommendation.Recommendations))
            {
               ThrowStorageDrsException(recommendation);
            }

            // Only the first recommendation's key is applied, even when the server returns
            // several.
            var task = storageResourceManager.ApplyStorageDrsRecommendation_Task(new String[]{recommendation.Recommendations[0].Key});
            return task;
         }
         catch (Exception exception)
         {
            // Every exception from recommending or applying, including the no-recommendation error
            // above, is converted through the error service with the same error id.
            throw _client.ErrorService.ConvertRawServerException("Client20_VmServiceImpl_ApplySdrsRecommendation_ViError", exception);
         }
      }

      /// <summary>
      /// Registers an existing template file on a host into a folder and returns a task that yields
      /// the new template. The host is cast to VMHostImpl, so it must be non-null and of that type.
      /// </summary>
      public TaskInterop RegisterTemplate(string templateFilePath, string name, VIContainerInterop location, 
                                          VMHostInterop host, bool isRequestedAsync)
      {
         FolderInterop result;

         // Get folder under VM host datacenter
         DatacenterInterop datacenter = 
            ((VMHostImpl)host).GetNearestParentOfType<DatacenterInterop>(DatacenterImpl.ClassInfo.TypeName);

         // NOTE: SDK resolves the server side folder corresponding to "location" parameter.
         // Server side VM folder of the "location" folder is required! 
         DatacenterInterop targetDatacenter;
         if (location == null)
         {
            // Without a location, the template is registered in the VM folder of the host's
            // datacenter.
            result = datacenter.GetVmFolder();
         }
         else
         {
            SharedParameterHelper.AssertTemplateParentContainer(location);
            
            // A folder location is used as is and its datacenter is found by a parent lookup; a
            // datacenter location contributes its VM folder.
            if (location is FolderInterop)
            {
               result = (FolderInterop)location;
               targetDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(result);
            }
            else if(location is DatacenterInterop)
            {
               result = ((DatacenterInterop)location).GetVmFolder();
               targetDatacenter = (DatacenterInterop)location;
            }
            else
            {
               result = null;
               targetDatacenter = null;
            }
            
            // Registration must stay within the host's datacenter; a target folder in another
            // datacenter is rejected as an invalid argument.
            if (datacenter.Id != targetDatacenter.Id)
            {
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("ViCore_VmServiceImpl_RegisterTemplate_MoveBetweenDatacenters", 
                                                               ErrorCategory.InvalidArgument, 
                                                               null,
                                                               null,
                                                               typeof(ViError),
                                                               ResourceHelper.ResourceService,
                                                               _client.ConnectionId);
            }
         }

         if (!string.IsNullOrEmpty(name))
         {
            // The name is checked only when given; otherwise the name argument passed to the
            // server is null or empty.
            TryValidateUniqieVmName(name, result);
         }

         EvteTo.Vim.VimClient viNetClient = _client.ConnectivityService.ViNetClient;

         // The server folder view is built from the resolved folder's managed object reference, so
         // the folder must be a FolderImpl.
         var folder = new EvteTo.Vim.Folder(viNetClient, ((FolderImpl)result).MoRef);

         ManagedObjectReference task;

         string templateFile;
         using (new ErrorCallbackScope(new StandardErrorCallback().SetTerminatingType(typeof(VimException))))
         {
            templateFile = DatastorePathHelper.GetFilename(templateFilePath);
            // The file-name part must end in exactly ".vmtx"; the comparison is case-sensitive, so
            // "t.vmtx" passes while "t.VMTX" and "t.vmx" are rejected.
            if (string.IsNullOrEmpty(templateFile) || Path.GetExtension(templateFile) != ".vmtx")
            {
               throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("ViCore_VMServiceImpl_RegisterTemplate_InvalidTemplateFilePath",
                                                        "TemplateFileName", templateFilePath);
            }
         }

         try
         {
            // The third argument registers the file as a template, no resource pool is passed, and
            // the host pins where it is registered.
            task = folder.RegisterVM_Task(templateFilePath, name, true, null, InteropHelper.ConvertToMoRef(host.Id));
         }
         catch (Exception viError)
         {
            throw _client.ErrorService.ConvertRawServerException("ViCore_VmServiceImpl_RegisterTemplate_ViError", viError);
         }


         var taskResultProvider = new CmdletTaskInfoProvider(delegate
         {
            return new CmdletTaskInfoImpl(CmdletTaskNameListViCore.REGISTER_TEMPLATE, isRequestedAsync);
         });
         // Wraps the server task in a task object labelled as a register-template task, using the
         // same connection-id-based task id form as cloning.
         var clientSideTask = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(task)), taskResultProvider);

         // Chains a client-side task onto the server task; when it completes, the template cache
         // is dropped and a new TemplateImpl is built from the result's Uid.
         var toReturn = ClientSideTaskImpl.Run(null, clientSideTask, null, delegate(ClientSideTask completedTask, object taskResult)
            {
               var psTemplate = (TemplateImpl)taskResult;
               _client.MoCacheService.InvalidateCacheByType(typeof (TemplateInterop));

               // Re-create from cache to run over new session in case the current session is invalidated along the way
               return new TemplateImpl(psTemplate.Uid);
            });

         return toReturn;
      }

      /// <summary>
      /// Turns a template back into a virtual machine in its host's root resource pool, then
      /// optionally renames it through UpdateVM. MarkAsVirtualMachine is not a server task, so
      /// without a name an already completed client-side task returns the VM.
      /// </summary>
      private TaskInterop ConvertTemplateToVm
         (TemplateInterop template, string name, bool isRequestedAsync)
      {
         if (!string.IsNullOrEmpty(name))
         {
            // The name is checked against the template's parent folder before the template is
            // changed, so a duplicate fails early.
            TryValidateNameIsUnique(name, template);
         }
         // The template's host is looked up so that its root resource pool can be found.
         var host = _client.MoService.GetMoById<VMHostInterop>(template.HostId);

         try
         {
            // The inner catch turns raw server errors into ViError; the outer catch rewraps any
            // ViError with the template as its target object and Error severity.
            var virtualMachine = new EvteTo.Vim.VirtualMachine(_client.ConnectivityService.ViNetClient, ((TemplateImpl)template).MoRef);
            
            try
            {
               virtualMachine.MarkAsVirtualMachine(InteropHelper.ConvertToMoRef(GetHostRootResourcePoolId(host)), null);   
            }
            catch(Exception viError)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_ConvertTemplateToVm_ViError", viError);
            }
         }
         catch (ViError viError)
         {
            throw new ViError(viError.ErrorId, viError.ErrorCategory, viError.Message, VimExceptionSeverity.Error, template,
                              viError, null, viError.ConnectionId);
         }

         // The object is no longer a template, so cached templates are dropped.
         _client.MoCacheService.InvalidateCacheByType(typeof (TemplateInterop));

         // The VM object reuses the template's Uid, because the conversion keeps the same server
         // object.
         var psVm = new VirtualMachineImpl(template.Uid);

         TaskCompletedCallback successCallback = delegate(ClientSideTask task, object taskResult)
            {
               return psVm;
            };

         TaskInterop toReturn;

         if (!string.IsNullOrEmpty(name))
         {
            // update cache to ensure that the next part of the logic will get freshly updated MO.
            _client.MoCacheService.InvalidateCacheByType(typeof (VirtualMachineInterop));
            using(new ErrorCallbackScope(new StandardErrorCallback(null).SetTerminatingType(typeof(Exception))))
            {
               // Only the name is set; every other update argument is null or false, so UpdateVM's
               // task becomes the result of the whole conversion.
               toReturn = UpdateVM(psVm, name, null, null, null, null,
                                   null, null,
                                   false,
                                   isRequestedAsync, null, null,
                                   null, false, null, null);
            }
         }
         else
         {
            toReturn = ClientSideTaskImpl.Run(null, null, successCallback);
         }

         return toReturn;
      }

      /// <summary>
      /// Searches the inventory under the template's parent folder for objects with the given name;
      /// any match throws a ResourceExists error whose message argument is the template's current
      /// name.
      /// </summary>
      private void TryValidateNameIsUnique(string name, TemplateInterop template)
      {
         FolderInterop target = ContainerGetter<FolderInterop>.GetMoParentByType(template);
         var adjustedSearchRoot = new List<VIContainerInterop>();
         adjustedSearchRoot.Add(target);
         VIObjectInterop[] children =
            _client.InventoryService.GetInventory(null, new[] {name}, adjustedSearchRoot, true).
               CollectStreamToArray();

         if (children != null && children.Length > 0)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Client20_VmServiceImpl_TryValidateNameIsUnique_DuplicateObjectName",
               ErrorCategory.ResourceExists, 
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               template.Name
            );
         }
      }

      /// <summary>
      /// Renames a template by reconfiguring it on the server. The template is reloaded by id
      /// first, so the name comparison uses current server data instead of the passed object.
      /// </summary>
      private TaskInterop RenameTemplate(TemplateInterop template, string name, bool isRequestedAsync)
      {
         TaskInterop result;

         List<TemplateInterop> templateList =  _client.InventoryService.GetTemplate(new[] {template.Id}, null, null, true);

         // An empty lookup means the template no longer exists on the server and raises a
         // client-side error.
         if (templateList.Count <= 0)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Client20_VmServiceImpl_RenameTemplate_TemplateDoesNotExist",
                                                            ErrorCategory.ResourceExists,
                                                            null,
                                                            null,
                                                            typeof(VimException),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId,
                                                            template.Name);
         }
         template = templateList[0];

         // The stored name is compared with the raw requested name, while the server receives the
         // encoded form.
         if (template.Name != name)
         {
            try
            {
               var configSpec = new VirtualMachineConfigSpec();
               configSpec.Name = MoServiceImpl.EncodeViName(name);

               var taskResultProvider = new CmdletTaskInfoProvider(delegate
                  {
                     return new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_TEMPLATE, isRequestedAsync);
                  });

               var virtualMachine =
                  new EvteTo.Vim.VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(template.Id));
               try
               {
                  ManagedObjectReference task = virtualMachine.ReconfigVM_Task(configSpec);
                  // This task id comes from MoRefToUid with a "Task" type instead of the
                  // connection-id form used by cloning and registering.
                  result = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(task, "Task"), taskResultProvider);
               }
               catch (Exception viError)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VMServiceImpl_RenameTemplate_ViError", viError);
               }
            }
            catch (ViError viError)
            {
               throw new ViError(viError.ErrorId, viError.ErrorCategory, viError.Message, VimExceptionSeverity.Error, template,
                                 viError, null, viError.ConnectionId);
            }
         }
         else
         {
            // With the name already in place no server call is made, and a completed client-side
            // task returns the reloaded template.
            result = ClientSideTaskImpl.Run(null, null, delegate(ClientSideTask task, object taskResult)
            {
               return template; // Acting as its own result
            });
         }

         return result;
      }

      /// <summary>
      /// Validate the GuestId against the host descriptors.
      /// </summary>
      private void TryValidateGuestId(string guestId, string alternateGuestName, IEnumerable<GuestOsDescriptor> hostGuestOsDescriptorList)
      {
         // A given guest id must match one of the host's descriptors, ignoring case; a null or
         // empty id skips this check.
         if (!string.IsNullOrEmpty(guestId))
         {
            // Ensure is a valid Guest Id
            bool isValidGuestId = false;
            foreach (GuestOsDescriptor d in hostGuestOsDescriptorList)
            {
               if (d.Id.Equals(guestId, StringComparison.OrdinalIgnoreCase))
               {
                  isValidGuestId = true;
                  break;
               }
            }

            if (!isValidGuestId)
            {
               throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("Client20_VMServiceImpl_TryValidateGuestId_UnsupportedGuestId",
                                                        "guestId", guestId);
            }
         }

         if (!string.IsNullOrEmpty(alternateGuestName))
         {
            // An alternate guest name is accepted only after this API version check passes.
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            VirtualMachineGuestOsIdentifier? guestIdEnum = null;
            if (!string.IsNullOrEmpty(guestId))
            {
               try
               {
                  // The id is parsed as a case-insensitive enum name; a value that does not parse
                  // leaves guestIdEnum null.
                  guestIdEnum = ((VirtualMachineGuestOsIdentifier) Enum.Parse(typeof (VirtualMachineGuestOsIdentifier), guestId, true));
               }
               catch(ArgumentException)
               {}
            }

            // An alternate name requires the guest id to be otherGuest or otherGuest64; for
            // example "OTHERGUEST" parses to otherGuest and passes, while an empty or unparseable
            // id leaves null and throws.
            if (guestIdEnum != VirtualMachineGuestOsIdentifier.otherGuest && guestIdEnum != VirtualMachineGuestOsIdentifier.otherGuest64)
            {
               throw ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                  "Client20_VmServiceImpl_TryValidateGuestId_InvalidAlternateGuest",
                  "AlternateGuest");
            }
         }
      }
   }
}
