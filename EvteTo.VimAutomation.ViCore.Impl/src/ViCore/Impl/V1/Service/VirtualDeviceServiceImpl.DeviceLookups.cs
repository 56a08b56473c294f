/*
 * Finds virtual devices for the device service: hard disks found as disk files on datastores, raw
 * devices read from a virtual machine's hardware list, SCSI controllers filtered against a set of
 * disks, and typed interop devices built from property content that was already retrieved. Every
 * lookup is a lazy iterator, so its queries, validation and exceptions run only when the caller
 * starts to enumerate. All of them use the shared `_client` for datastore, query and connection
 * access.
 */
#region "Using Directives"

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Types.V1;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

#endregion

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualDeviceServiceImpl : VirtualDeviceService
   {
      #region "Private Members"

      /// <summary>
      /// Either pattern-matches disk files across all the given datastores or, for exactly one
      /// datastore with one path that `IsDatastoreRegularPath` accepts, queries that path directly
      /// after normalizing it.
      /// </summary>
      private IEnumerable<HardDiskInterop> GetVirtualHardDiskFromDvPath(IList<DatastoreInterop> datastore, IList<string> datastorePath)
      {
         // The direct branch needs exactly one datastore and one path that counts as regular for
         // it. Any other combination, including a null path list, falls through to pattern
         // matching.
         if (datastore.Count != 1
               || datastorePath == null
               || datastorePath.Count != 1
               || !IsDatastoreRegularPath(datastore[0], datastorePath[0]))
         {
            // The escaped paths, or null, become the matcher patterns that each disk file's full
            // datastore path is tested against.
            var path = EscapeDatastorePath(datastorePath != null ? datastorePath : null);
            var patternList = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(path);

            foreach (var item in datastore)
            {
               // Encode Datastore name
               var datstoreName = String.Format("[{0}]", MoServiceImpl.EncodeViName(item.Name));

               // This uses the same flag pair as the directory query in the direct branch below.
               var vmDiskFileList = _client.DatastoreService.GetDatastoreVMDiskFile(item.Id, datstoreName, false, true);
               foreach (var matchedVMDiskFile in vmDiskFileList)
               {
                  // Filter invalid files
                  if (!EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(patternList, matchedVMDiskFile.DatastoreFullPath))
                  {
                     // Files whose full datastore path matches no pattern are skipped.
                     continue;
                  }
                  yield return CreateVirtualHardDiskFromVmDiskFile(matchedVMDiskFile);
               }
            }
         }
         else
         {
            String dsName;
            String dirName;
            // Splits the path into its datastore name and the part after it.
            DatastorePathHelper.ParseDatastorePath(datastorePath[0], out dsName, out dirName);
            // A remainder made only of spaces or slashes, as in "[ds1] /", counts as empty, so the
            // rebuilt path becomes just "[ds1]".
            if (String.IsNullOrEmpty(dirName.TrimEnd().TrimEnd(new char[] { '/' })))
            {
               dirName = String.Empty;
            }
            // Names match case-insensitively, and the datastore's own casing replaces the typed
            // one.
            if (dsName.Equals(datastore[0].Name, StringComparison.OrdinalIgnoreCase))
            {
               dsName = datastore[0].Name;
            }
            else
            {
               // A mismatched datastore name raises an ObjectNotFound client-side error naming
               // both the path and the datastore. Because this is an iterator, it surfaces on the
               // first MoveNext.
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VirtualDeviceServiceImpl_GetVirtualHardDisk_InvalidDatastorePath",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound, datastorePath[0], null, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, datastorePath[0], datastore[0].Name);
            }

            // This writes back into the caller's list, so the caller sees the normalized path. For
            // example, "[DS1] vm/disk.vmdk" against datastore "ds1" becomes "[ds1] vm/disk.vmdk".
            datastorePath[0] = String.Format("[{0}]", datastore[0].Name);
            datastorePath[0] = String.IsNullOrEmpty(dirName) ? datastorePath[0] : datastorePath[0] + " " + dirName;

            // An extension marks a single file. "[ds1] vm/disk.vmdk" takes this query, while
            // "[ds1] vm" takes the directory query with the opposite flag pair.
            if (Path.HasExtension(datastorePath[0]))
            {
               var vmDiskFile = _client.DatastoreService.GetDatastoreVMDiskFile(datastore[0].Id, datastorePath[0],
                  true, false);
               // A null result yields nothing instead of failing.
               if (vmDiskFile != null)
               {
                  foreach (var matchedVMDiskFile in vmDiskFile)
                  {
                     yield return CreateVirtualHardDiskFromVmDiskFile(matchedVMDiskFile);
                  }
               }
            }
            else
            {
               var vmDiskFile = _client.DatastoreService.GetDatastoreVMDiskFile(datastore[0].Id, datastorePath[0],
                  false, true);
               if (vmDiskFile != null)
               {
                  foreach (var matchedVMDiskFile in vmDiskFile)
                  {
                     yield return CreateVirtualHardDiskFromVmDiskFile(matchedVMDiskFile);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Reads the `config.hardware.device` property for the given object and yields only the
      /// devices that are T or derive from it.
      /// </summary>
      private IEnumerable<T> GetVirtualDeviceFromVm<T>(VirtualMachineInterop vm) where T : EvteTo.Vim.VirtualDevice
      {
         IEnumerable<ObjectContent> contentList = null;

         // The property map is keyed by managed object type. `config.hardware.device` is
         // registered at every API version for both VirtualMachine and VirtualMachineSnapshot
         // objects.
         var virtualDeviceObjectType = new Dictionary<String, Dictionary<String, ApiVersion>>();
         virtualDeviceObjectType["VirtualMachine"] = new Dictionary<string, ApiVersion>();
         virtualDeviceObjectType["VirtualMachine"].Add("config.hardware.device", ApiVersion.All);
         virtualDeviceObjectType["VirtualMachineSnapshot"] = new Dictionary<string, ApiVersion>();
         virtualDeviceObjectType["VirtualMachineSnapshot"].Add("config.hardware.device", ApiVersion.All);

         // Retrieval errors inside this scope are raised as VimException. The scope closes before
         // iteration, so it covers only the query.
         using (new ErrorCallbackScope(new StandardErrorCallback().SetTerminatingType(typeof(VimException))))
         {
            contentList = _client.QueryService.RetrieveContent(virtualDeviceObjectType,
               CommonUtil.CreateSingleElementList<VIObjectInterop>(vm), true, false);
         }

         foreach (var content in contentList)
         {
            if (content.PropSet == null)
            {
               continue;
            }

            foreach (var item in content.PropSet)
            {
               // Each property value is cast to a device array, so a value of any other type
               // throws InvalidCastException.
               var deviceArray = (EvteTo.Vim.VirtualDevice[])item.Val;
               foreach (var device in deviceArray)
               {
                  if (device is T)
                  {
                     yield return (T) device;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Yields the selected controllers, except those that sit on the same VM as a listed disk but
      /// host none of the listed disks. For example, with one disk on VM A under key 1000,
      /// controllers A/1000 and B/1000 are kept and A/1001 is dropped.
      /// </summary>
      private IEnumerable<ScsiControllerInterop> GetScsiControllerWithNoAssociateHardDisk(
         IEnumerable<string> parentUidList,
         IEnumerable<string> dnFilterList,
         string[] idFilterList,
         string[] nameFilter,
         IEnumerable<HardDiskInterop> hardDiskList)
      {
         // The disk check runs only when enumeration starts, before any controller is fetched.
         VerifyDisksExist(hardDiskList);
         var chosenControllerList = GetVirtualDevice<ScsiControllerInterop>(parentUidList, dnFilterList, nameFilter, idFilterList);

         // A null disk list returns every selected controller. A non-null but empty list sets no
         // flag below and yields nothing.
         if (hardDiskList != null)
         {
            var hasDisks = false;
            foreach(var disk in hardDiskList)
            {
               hasDisks = true;
               break;
            }
            if (hasDisks)
            {
               var controllerReturned = new List<ScsiControllerInterop>();
               foreach (var chosenController in chosenControllerList)
               {
                  if (controllerReturned.Contains(chosenController))
                  {
                     continue;
                  }
                  var chosenControllerInSameParent = false;
                  var chosenControllerHasDisk = false;
                  // The disk list is enumerated again for each controller, so it must support
                  // repeated enumeration.
                  foreach (var disk in hardDiskList)
                  {
                     if (chosenController.ParentId == disk.ParentId)
                     {
                        chosenControllerInSameParent = true;
                        // Each disk on the controller's VM is cast to HardDiskImpl to read its
                        // controller key, so any other implementation throws InvalidCastException
                        // here.
                        if (chosenController.Key == ((HardDiskImpl)disk).ControllerKey)
                        {
                           chosenControllerHasDisk = true;
                           break;
                        }
                     }
                  }
                  // Controllers on VMs that have no listed disk pass through unchanged.
                  if (chosenControllerInSameParent && !chosenControllerHasDisk)
                  {
                     continue;
                  }

                  yield return chosenController;
               }
            }
         }
         else
         {
            foreach (var chosenController in chosenControllerList)
            {
               yield return chosenController;
            }
         }
      }

      /// <summary>
      /// Turns the device arrays in retrieved property content into interop devices of type T,
      /// applying the name and id filters and the power state per VM.
      /// </summary>
      private IEnumerable<T> GetCorrespondingVirtualDevice<T>(IEnumerable<ObjectContent> contentList,
         Dictionary<string, DistributedPortGroupImpl> dvPortgroupList,
         IEnumerable<string> dnFilterList,
         IEnumerable<string> idFilterList)
         where T : VirtualDeviceInterop
      {
         // The interop type is mapped to the API device class, which each raw device is checked
         // against.
         var virtualDeviceType = GetCorrespondingApiType(typeof(T));
         foreach (var content in contentList)
         {
            if (content.PropSet == null)
            {
               continue;
            }

            var deviceOwner = InteropHelper.ConvertToStringId(content.Obj);
            PowerState? vmState = null;
            // With an empty default, an object whose content carries no device array yields
            // nothing.
            EvteTo.Vim.VirtualDevice[] vmDevice = new EvteTo.Vim.VirtualDevice[] { };
            foreach (var prop in content.PropSet)
            {
               // Any property holding a device array is taken as the device list, and a later one
               // replaces an earlier one.
               if (prop.Val is EvteTo.Vim.VirtualDevice[])
               {
                  vmDevice = (EvteTo.Vim.VirtualDevice[])prop.Val;
               }
               else if (prop.Name == "runtime.powerState")
               {
                  vmState = CommonUtil.ConvertEnumNameBased<PowerState>((VirtualMachinePowerState)prop.Val);
               }
            }
            var vmId = InteropHelper.ConvertToStringId(content.Obj);
            foreach (var device in vmDevice)
            {
               var deviceType = device.GetType();
               // Both an exact match and a subclass of the API type are accepted.
               if (!deviceType.Equals(virtualDeviceType) && 
                  !deviceType.IsSubclassOf(virtualDeviceType))
               {
                  continue;
               }

               // Filtering applies only when at least one filter list is non-empty. A device is
               // then kept if it appears in either list.
               if ((!CommonUtil.IsEmpty(dnFilterList) || !CommonUtil.IsEmpty(idFilterList)) &&
                   !IsDeviceIdInList(device, vmId, idFilterList) &&
                   !IsDeviceIdInList(device, vmId, dnFilterList))
               {
                  continue;
               }
               // Without a power-state property the connected flags are left as retrieved. A VM
               // that is off or suspended has them cleared on the retrieved device before
               // conversion.
               if (vmState != null)
               {
                  if (vmState != PowerState.PoweredOn)
                  {
                     //Set the virtual device's connected property to false
                     //This method is invoked for VirtualDevice only, the null check
                     //is added to avoid newly added VirtualDevices which may not
                     //support connect property
                     if (device.Connectable != null)
                     {
                        device.Connectable.Connected = false;
                     }
                  }
               }

               // The owner id and port group map are passed along so the created device can
               // resolve its VM and network backing.
               yield return (T)CreateVirtualDevice(device, deviceOwner, dvPortgroupList, _client);
            }
         }
      }
      #endregion
   }
}
