/*
 * Builds Fibre Channel and iSCSI host bus adapter objects from server adapter data, lists the SCSI
 * LUN ids reachable through an adapter, lists the disks and partitions behind a LUN, and moves
 * files to and from a server over HTTP. Both adapter builders cast the raw adapter to its specific
 * server type and call GetScsiLunIdsForHba, which refreshes storage system view data and walks the
 * SCSI topology. The disk and partition lookups both ask the host storage system for disk
 * partition info and pass server errors through the client's error service. Uploads run
 * synchronously, while downloads run inside a client-side task that waits until the WebClient
 * reports completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Security;
using System.Web;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class StorageServiceImpl : StorageService
   {
      /// <summary>
      /// Static, so one dictionary is shared by every StorageServiceImpl instance in the process.
      /// </summary>
      private static readonly Dictionary<String, DatastoreType> datastoreTypeCache = new Dictionary<String, DatastoreType>();

      // HBAs

      private HbaImpl InitFibreChannelHba(String hostId, String storageSystemId, HostHostBusAdapter busAdapter)
      {
         // Expects busAdapter to be a HostFibreChannelHba, since each cast throws
         // InvalidCastException otherwise. The port type is converted by enum name.
         // GetScsiLunIdsForHba makes a server round trip each time an adapter is built.
         HbaImpl hba = new FibreChannelHbaImpl(busAdapter.Bus,
                                               busAdapter.Device,
                                               busAdapter.Driver,
                                               busAdapter.Key,
                                               busAdapter.Model,
                                               busAdapter.Pci,
                                               busAdapter.Status,
                                               HbaType.FibreChannel,
                                               hostId,
                                               storageSystemId,
                                               ((HostFibreChannelHba)busAdapter).NodeWorldWideName,
                                               CommonUtil.ConvertEnumNameBased<FibreChannelPortType>(((HostFibreChannelHba)busAdapter).PortType),
                                               ((HostFibreChannelHba)busAdapter).PortWorldWideName,
                                               ((HostFibreChannelHba)busAdapter).Speed,
                                               this.GetScsiLunIdsForHba(busAdapter.Key, hostId, storageSystemId),
                                               this._client,
                                               ((HostFibreChannelHba)busAdapter));
         return hba;
      }

      /// <summary>
      /// Builds an iSCSI adapter object. busAdapter must be a HostInternetScsiHba, and the raw
      /// authentication properties and adapter are handed to the constructor along with the
      /// converted values.
      /// </summary>
      private HbaImpl InitIScsiHba(String hostId, String storageSystemId, HostHostBusAdapter busAdapter)
      {
         // AuthenticationCapabilities is read without a null check, so it must be present. Each
         // settable flag is copied across unchanged.
         var authCapabilities = ((HostInternetScsiHba)busAdapter).AuthenticationCapabilities;
         IScsiHbaAuthenticationCapabilityImpl hbaAuthCapabilities = new IScsiHbaAuthenticationCapabilityImpl(authCapabilities.ChapAuthSettable,
                                                                                                             authCapabilities.Krb5AuthSettable,
                                                                                                             authCapabilities.MutualChapSettable,
                                                                                                             authCapabilities.SpkmAuthSettable,
                                                                                                             authCapabilities.SrpAuthSettable,
                                                                                                             authCapabilities.TargetChapSettable,
                                                                                                             authCapabilities.TargetMutualChapSettable);
         // This yields null when the adapter has no authentication properties, and the adapter is
         // then built with a null properties object.
         IScsiHbaAuthenticationPropertiesImpl hbaAuthProperties = InitIScsiHbaAuthenticationProperties(((HostInternetScsiHba)busAdapter).AuthenticationProperties);
         HbaImpl hba = new IScsiHbaImpl(busAdapter.Bus,
                                        busAdapter.Device,
                                        busAdapter.Driver,
                                        busAdapter.Key,
                                        busAdapter.Model,
                                        busAdapter.Pci,
                                        busAdapter.Status,
                                        HbaType.IScsi,
                                        hostId,
                                        storageSystemId,
                                        hbaAuthCapabilities,
                                        hbaAuthProperties,
                                        ((HostInternetScsiHba)busAdapter).CurrentSpeedMb,
                                        ((HostInternetScsiHba)busAdapter).IScsiAlias,
                                        ((HostInternetScsiHba)busAdapter).IScsiName,
                                        ((HostInternetScsiHba)busAdapter).IsSoftwareBased,
                                        ((HostInternetScsiHba)busAdapter).MaxSpeedMb,
                                        this.GetScsiLunIdsForHba(busAdapter.Key, hostId, storageSystemId),
                                        this._client,
                                        ((HostInternetScsiHba)busAdapter).AuthenticationProperties,
                                        ((HostInternetScsiHba)busAdapter));
         return hba;
      }

      /// <summary>
      /// Converts server authentication properties into the client model and returns null when
      /// there are none. Empty names become null, and the CHAP types become ChapType values or
      /// nullable flags.
      /// </summary>
      private static IScsiHbaAuthenticationPropertiesImpl InitIScsiHbaAuthenticationProperties(HostInternetScsiHbaAuthenticationProperties authProperties)
      {
         IScsiHbaAuthenticationPropertiesImpl hbaAuthProperties = null;
         if (authProperties != null)
         {
            // An explicit type wins. For example, "chapPreferred" gives Preferred. When the type
            // is null, empty or not one of the four known strings, it falls back to the enabled
            // flag: ChapAuthEnabled true gives Required and false gives Prohibited.
            var chapType = ConvertChapAuthenticationType(authProperties.ChapAuthenticationType) ??
                           (authProperties.ChapAuthEnabled ? ChapType.Required : ChapType.Prohibited);
            bool? isChapInherited = authProperties.ChapInherited;
            // Empty and null names are both reported as null, so callers have one value that means
            // no name.
            String chapName = String.IsNullOrEmpty(authProperties.ChapName) ? null : authProperties.ChapName;
            // This value has three states. It is null when the server sends no mutual type, and
            // false only when the type maps to Prohibited. Any other string gives true, including
            // an unknown one, because that converts to null and null is not equal to Prohibited.
            // For example, "chapDiscouraged" gives true.
            bool? isMutualChapEnabled =
               authProperties.MutualChapAuthenticationType == null
                  ? null
                  : (bool?)(ConvertChapAuthenticationType(authProperties.MutualChapAuthenticationType) == ChapType.Prohibited ? false : true);
            bool? isMutualChapInherited = authProperties.MutualChapInherited;
            // Empty becomes null here too, matching the handling of chapName.
            String mutualChapName = String.IsNullOrEmpty(authProperties.MutualChapName)
                                       ? null
                                       : authProperties.MutualChapName;

            hbaAuthProperties = new IScsiHbaAuthenticationPropertiesImpl(chapType, isChapInherited, chapName,
                                                                         isMutualChapEnabled, isMutualChapInherited, mutualChapName);
         }
         return hbaAuthProperties;
      }

      /// <summary>
      /// Starts from Block, so an adapter that is none of the four tested types is also reported as
      /// Block. Only the first matching type check applies.
      /// </summary>
      private static HbaType GetHbaType(HostHostBusAdapter busAdapter)
      {
         HbaType hbaType = HbaType.Block;
         if (busAdapter is HostBlockHba)
         {
            hbaType = HbaType.Block;
         }
         else if (busAdapter is HostFibreChannelHba)
         {
            hbaType = HbaType.FibreChannel;
         }
         else if (busAdapter is HostInternetScsiHba)
         {
            hbaType = HbaType.IScsi;
         }
         else if (busAdapter is HostParallelScsiHba)
         {
            hbaType = HbaType.ParallelScsi;
         }
         return hbaType;
      }

      /// <summary>
      /// Maps a server CHAP string to ChapType. The match is exact and case-sensitive. Null, empty
      /// and unrecognised strings all return null, which callers treat as the value being absent.
      /// </summary>
      private static ChapType? ConvertChapAuthenticationType(string apiType)
      {
         ChapType? chapType = null;
         if (!String.IsNullOrEmpty(apiType))
         {
            switch (apiType)
            {
               case "chapProhibited":
                  chapType = ChapType.Prohibited;
                  break;
               case "chapDiscouraged":
                  chapType = ChapType.Discouraged;
                  break;
               case "chapPreferred" :
                  chapType = ChapType.Preferred;
                  break;
               case "chapRequired":
                  chapType = ChapType.Required;
                  break;
            }
         }
         return chapType;
      }

      /// <summary>
      /// The reverse of the string-to-enum overload. Null input, or a ChapType value outside the
      /// four handled cases, returns null. The four known values round-trip through both overloads
      /// unchanged.
      /// </summary>
      private static String ConvertChapAuthenticationType(ChapType? chapType)
      {
         String apiType = null;
         if (chapType.HasValue)
         {
            switch (chapType.Value)
            {
               case ChapType.Discouraged :
                  apiType = "chapDiscouraged";
                  break;
               case ChapType.Preferred :
                  apiType = "chapPreferred";
                  break;
               case ChapType.Prohibited :
                  apiType = "chapProhibited";
                  break;
               case ChapType.Required :
                  apiType = "chapRequired";
                  break;
            }
         }
         return apiType;
      }

      /// <summary>
      /// Collects LUN ids for one adapter in two passes. First it gathers the LUN keys listed under
      /// the adapter's targets in the SCSI topology. Then it turns each matching entry of the
      /// storage device's LUN list into a uid. It returns an empty array, never null, when nothing
      /// matches.
      /// </summary>
      private String[] GetScsiLunIdsForHba(String hbaKey, String hostId, String storageSystemId)
      {
         List<String> lunIdList = new List<string>();
         // The storage system lookup is outside the try, so its exceptions are not converted by
         // the error service here.
         HostStorageSystem storageSystem = GetHostStorageSystem(storageSystemId);
         try
         {
            // Refreshes only the two properties read below before they are used, so the topology
            // and LUN list come from the same update.
            string[] viewSpec = { "storageDeviceInfo.scsiLun", "storageDeviceInfo.scsiTopology.adapter" };
            storageSystem.UpdateViewData(viewSpec);
         }
         catch (Exception ex)
         {
            // Any failure of the refresh is reported through the client's error service under this
            // resource key.
            throw this._client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetScsiLunIdsForHba", ex);
         }
         var devInfo = storageSystem.StorageDeviceInfo;
         // A missing device info, topology or adapter list gives an empty result rather than an
         // exception.
         if (devInfo != null && devInfo.ScsiTopology != null && devInfo.ScsiTopology.Adapter != null)
         {
            var scsiLunKeyList = new List<string>();
            foreach (var adapter in devInfo.ScsiTopology.Adapter)
            {
               // Only the first topology adapter whose key equals hbaKey is used, and the loop
               // stops once it has been handled.
               if (adapter.Adapter == hbaKey)
               {
                  // An adapter with no targets stops the search, so the result is empty.
                  if (adapter.Target == null)
                  {
                     break;
                  }
                  foreach (var target in adapter.Target)
                  {
                     if (target.Lun != null)
                     {
                        foreach (var lun in target.Lun)
                        {
                           // These are LUN keys, which match the Key field of entries in
                           // devInfo.ScsiLun rather than canonical names.
                           scsiLunKeyList.Add(lun.ScsiLun);
                        }
                     }
                  }
                  break;
               }
            }
            // The second pass runs only if the adapter exposed at least one LUN key.
            if (scsiLunKeyList.Count > 0)
            {
               if (devInfo.ScsiLun != null)
               {
                  foreach (var lun in devInfo.ScsiLun)
                  {
                     // The LUN list is walked once, so a key collected twice still adds only one
                     // id per LUN entry. Contains is a linear search of the key list.
                     if (scsiLunKeyList.Contains(lun.Key))
                     {
                        // The uid combines the connection id, a VMHost RDN for hostId and the
                        // LUN's canonical name, so the same LUN seen from two hosts gets two
                        // different uids.
                        lunIdList.Add(ScsiLunImpl.GenerateScsiUid(DistinguishedName.AppendRdn(this._client.ConnectionId, "VMHost", hostId), lun.CanonicalName));
                     }
                  }
               }
            }
         }
         return lunIdList.ToArray();
      }

      // VMHostDisk

      public VMHostDiskInterop[] GetVMHostDisk(ScsiLunInterop scsiLun)
      {
         // Returns one disk object per partition-info entry that the host reports for the LUN's
         // console device.
         List<VMHostDiskInterop> vmHostDiskList = new List<VMHostDiskInterop>();
         // Requires a ScsiLunImpl, because the storage system id is only available on that type.
         // This lookup is outside the try, so its errors are not converted.
         HostStorageSystem storageSystem = GetHostStorageSystem(((ScsiLunImpl)scsiLun).HostStorageSystemId);
         String[] deviceNameArr = { scsiLun.ConsoleDeviceName };
         try
         {
            // Only one device name is requested. A null reply yields an empty array.
            HostDiskPartitionInfo[] hostDiskPartInfoArr = storageSystem.RetrieveDiskPartitionInfo(deviceNameArr);
            if (hostDiskPartInfoArr != null)
            {
               foreach (HostDiskPartitionInfo hostDiskPartInfo in hostDiskPartInfoArr)
               {
                  // Spec and Spec.Chs are dereferenced directly. A missing total sector count
                  // becomes 0.
                  vmHostDiskList.Add(new VMHostDiskImpl(hostDiskPartInfo.DeviceName,
                                                        hostDiskPartInfo.Spec.Chs.Cylinder,
                                                        hostDiskPartInfo.Spec.Chs.Head,
                                                        hostDiskPartInfo.Spec.Chs.Sector,
                                                        hostDiskPartInfo.Spec.TotalSectors ?? 0,
                                                        scsiLun.Id,
                                                        scsiLun.Uid,
                                                        scsiLun.VMHost.Uid,
                                                        scsiLun,
                                                        this._client,
                                                        hostDiskPartInfo));
               }
            }
         }
         catch (Exception ex)
         {
            // Every exception raised inside the try, including ones from reading the partition
            // spec, is rethrown through the error service.
            throw this._client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetVMHostDisk", ex);
         }
         return vmHostDiskList.ToArray();
      }

      // VMHostDiskPartition

      public VMHostDiskPartitionInterop[] GetVMHostDiskPartition(VMHostDiskInterop vmHostDisk)
      {
         List<VMHostDiskPartitionInterop> vmHostDiskPartList = new List<VMHostDiskPartitionInterop>();
         try
         {
            // Unlike GetVMHostDisk, the storage system is found by host id inside the try, so
            // lookup errors are converted too.
            HostStorageSystem storageSystem = GetHostStorageSystemByHostId(vmHostDisk.VMHost.Id);
            String[] deviceNameArr = { vmHostDisk.DeviceName };
            HostDiskPartitionInfo[] hostDiskPartInfoArr = storageSystem.RetrieveDiskPartitionInfo(deviceNameArr);
            if (hostDiskPartInfoArr != null && hostDiskPartInfoArr.Length > 0)
            {
               // Only the first entry is read, because exactly one device name was requested.
               HostDiskPartitionInfo hostDiskPartInfo = hostDiskPartInfoArr[0];
               // A disk with no partition list yields an empty array.
               if (hostDiskPartInfo.Spec.Partition != null)
               {
                  foreach (HostDiskPartitionAttributes hostDiskPartAttr in hostDiskPartInfo.Spec.Partition)
                  {
                     vmHostDiskPartList.Add(new VMHostDiskPartitionImpl(hostDiskPartAttr.Partition,
                                                                        hostDiskPartAttr.Attributes,
                                                                        hostDiskPartAttr.Logical,
                                                                        hostDiskPartAttr.StartSector,
                                                                        hostDiskPartAttr.EndSector,
                                                                        hostDiskPartAttr.Type,
                                                                        vmHostDisk.Id,
                                                                        vmHostDisk.Uid,
                                                                        vmHostDisk,
                                                                        this._client,
                                                                        hostDiskPartAttr));
                  }
               }
            }
         }
         catch (Exception ex)
         {
            throw this._client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetVMHostDiskPartition", ex);
         }
         return vmHostDiskPartList.ToArray();
      }

      /// <summary>
      /// method to upload file to destinationPath with username and password
      /// </summary>
      /// <param name="sourcePath">Source path</param>
      /// <param name="destinationPath">Destination path</param>
      /// <param name="username">Username</param>
      /// <param name="password">Password</param>
      /// <param name="progressChangedHandler">Upload progress event handler</param>
      internal void UploadFile(string sourcePath, string destinationPath,
                               string username, SecureString password,
                               ProgressChangedEventHandler progressChangedHandler)
      {
         // A new helper is created on each call. The caller's handler is attached before the
         // upload starts, so every progress event reaches it.
         HttpUploadHelper httpUpload = new HttpUploadHelper();
         if (progressChangedHandler != null)
         {
            httpUpload.UploadProgressChanged += progressChangedHandler;
         }

         try
         {
            // Runs synchronously. The Uri constructor throws on a malformed destination path, and
            // because that happens inside the try it is wrapped like any upload failure.
            httpUpload.UploadFile(new Uri(destinationPath),
                                    sourcePath, username, password);
         }
         catch (Exception ex)
         {
            // Wraps every failure in a client-side VimException whose message is built from the
            // source path and the original message.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_UploadFile_UploadFailed",
               ErrorCategory.Unspecified,
               null,
               ex,
               typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId,
               sourcePath, ex.Message);
         }
      }

      /// <summary>
      /// method to upload file to destination using session ticket
      /// </summary>
      /// <param name="sourcePath">Source path</param>
      /// <param name="destinationPath">Destination path</param>
      /// <param name="sessionCookie">Session ticket</param>
      /// <param name="progressChangedHandler">Upload progress event handler</param>
      internal void UploadFile(string sourcePath, string destinationPath,
                               string sessionCookie,
                               ProgressChangedEventHandler progressChangedHandler)
      {
         // Same flow as the credential overload. Only the authentication, a session cookie here,
         // differs.
         HttpUploadHelper httpUpload = new HttpUploadHelper();
         if (progressChangedHandler != null)
         {
            httpUpload.UploadProgressChanged += progressChangedHandler;
         }

         try
         {
            // Runs synchronously. A malformed destination path fails inside the try and is
            // wrapped.
            httpUpload.UploadFile(new Uri(destinationPath),
                                    sourcePath, sessionCookie);
         }
         catch (Exception ex)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_UploadFile_UploadFailed",
               ErrorCategory.Unspecified,
               null,
               ex,
               typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId,
               sourcePath, ex.Message);
         }
      }

      /// <summary>
      /// A helper method which creates a WebClient with a credential authentication
      /// and calls the DownloadFile method.
      /// </summary>
      /// <param name="sourcePath">Source path</param>
      /// <param name="destinationPath">Destination path</param>
      /// <param name="username">Username</param>
      /// <param name="password">Password</param>
      /// <param name="progressChangedHandler">Async download progress event handler</param>
      /// <param name="completedEventHandler">Async download completed event handler</param>
      /// <returns>AsyncTask object</returns>
      internal TaskInterop DownloadFile(string sourcePath, string destinationPath,
                                        string username, SecureString password,
                                        DownloadProgressChangedEventHandler progressChangedHandler,
                                        AsyncCompletedEventHandler completedEventHandler)
      {
         // Only the WebClient's authentication is set up here. All download behaviour lives in the
         // private overload.
         WebClient webClient = WebClientEx.CreateClientWithCredentialAuth(username, password);
         return DownloadFile(webClient, sourcePath, destinationPath,
                             progressChangedHandler, completedEventHandler);
      }

      /// <summary>
      /// A helper method which creates a WebClient with session reuse
      /// and calls the DownloadFile method.
      /// </summary>
      /// <param name="sourcePath">Source path</param>
      /// <param name="destinationPath">Destination path</param>
      /// <param name="sessionCookie">Session ticket</param>
      /// <param name="progressChangedHandler">Async download progress event handler</param>
      /// <param name="completedEventHandler">Async download completed event handler</param>
      /// <returns>AsyncTask object</returns>
      internal TaskInterop DownloadFile(string sourcePath, string destinationPath,
                                        string sessionCookie,
                                        DownloadProgressChangedEventHandler progressChangedHandler,
                                        AsyncCompletedEventHandler completedEventHandler)
      {
         // Authentication comes from the session cookie instead of a username and password. The
         // download itself runs in the shared private overload.
         WebClient webClient = WebClientEx.CreateClientWithSessionReuse(sessionCookie);
         return DownloadFile(webClient, sourcePath, destinationPath,
                             progressChangedHandler, completedEventHandler);
      }

      /// <summary>
      /// method to download file to destinationPath with the given WebClient
      /// </summary>
      /// <param name="webClient">A preconfigured WebClient</param>
      /// <param name="sourcePath">Source path</param>
      /// <param name="destinationPath">Destination path</param>
      /// <param name="progressChangedHandler">Async download progress event handler</param>
      /// <param name="completedEventHandler">Async download completed event handler</param>
      /// <returns>AsyncTask object</returns>
      private TaskInterop DownloadFile(WebClient webClient,
                                       string sourcePath, string destinationPath,
                                       DownloadProgressChangedEventHandler progressChangedHandler,
                                       AsyncCompletedEventHandler completedEventHandler)
      {
         // Shortens long paths for the task description by keeping the last 90 characters. For
         // example, a 100-character path becomes "..." followed by its final 90 characters, which
         // is 93 characters in total.
         String subStringSrcPath = sourcePath.Length > 90 ? "..." + sourcePath.Substring(sourcePath.Length - 90) : sourcePath;
         // The delegate runs the whole download, and its return value, destinationPath, is what it
         // hands back as the task result.
         return ClientSideTaskImpl.Run(null,
                                           String.Format(Strings.Client20_StorageServiceImpl_DownloadFile_TaskDescription, subStringSrcPath),
                                           delegate(ClientSideTask task, object taskResult)
                                              {
                                                 // These locals are captured by the completion
                                                 // handler below. The waiting loop reads them to
                                                 // learn when the download has ended and whether it
                                                 // failed.
                                                 bool operationCompleted = false;
                                                 Exception operationError = null;

                                                 // The internal handlers are attached before the
                                                 // caller's handlers, so the task's own state and
                                                 // percentage are set first for each event.
                                                 webClient.DownloadFileCompleted +=
                                                    delegate(object sender, AsyncCompletedEventArgs e)
                                                    {
                                                       operationCompleted = true;
                                                       operationError = e.Error;
                                                    };

                                                 webClient.DownloadProgressChanged +=
                                                    delegate(object sender, DownloadProgressChangedEventArgs args)
                                                    {
                                                       ((ClientSideTaskImpl)task).SetPercentComplete(args.ProgressPercentage);
                                                    };
                                                 if (progressChangedHandler != null)
                                                 {
                                                    webClient.DownloadProgressChanged += progressChangedHandler;
                                                 }
                                                 if (completedEventHandler != null)
                                                 {
                                                    webClient.DownloadFileCompleted += completedEventHandler;
                                                 }
                                                 // DownloadFileAsync can throw synchronously, for
                                                 // example on a malformed source URI. That error is
                                                 // recorded so the wait below is skipped.
                                                 try
                                                 {
                                                    webClient.DownloadFileAsync(new Uri(sourcePath), destinationPath);
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                    operationError = ex;
                                                 }

                                                 if (operationError == null)
                                                 {
                                                    // Polls once a second until the completion handler
                                                    // sets the flag, so completion is noticed up to a
                                                    // second late.
                                                    while (operationCompleted == false)
                                                    {
                                                       System.Threading.Thread.Sleep(1000);
                                                    }
                                                 }

                                                 if (operationError != null)
                                                 {
                                                    // For a WebException that has an inner exception,
                                                    // the inner message is used because it is usually
                                                    // more specific than the outer one.
                                                    string innerExceptionMessage =
                                                       operationError is WebException && operationError.InnerException != null
                                                          ? operationError.InnerException.Message
                                                          : operationError.Message;
                                                    // Errors from both the synchronous start and the
                                                    // asynchronous completion are rethrown here as one
                                                    // kind of client-side exception.
                                                    throw ExceptionHelper.CreateClientSideException(
                                                       "Client20_StorageServiceImpl_DownloadFile_DownloadFailed",
                                                       ErrorCategory.Unspecified,
                                                       null,
                                                       operationError,
                                                       typeof(VimException),
                                                       ResourceHelper.ResourceService, _client.ConnectionId,
                                                       sourcePath, innerExceptionMessage);
                                                 }

                                                 return destinationPath;
                                              });
      }
   }
}
