/*
 * Reads, looks up and updates the iSCSI targets of a host's bus adapters, and builds the bus
 * adapter objects that callers receive. Reads work on a fresh storage-system view: the adapter
 * list is refreshed from the server, the requested send and static targets are wrapped, and the
 * result is narrowed by address and port. Updates first re-read the target, then merge the
 * caller's CHAP values onto its current authentication settings and send them to the server.
 * Finally they read the target again so that the returned object shows what the server stored.
 * Static helpers split property-collector results into storage-system-to-host and
 * storage-system-to-adapter maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using ChapType = EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.ChapType;
using HbaType = EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.HbaType;
using IScsiHbaTargetType = EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.IScsiHbaTargetType;
using EvteTo.Vim;
using NotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotFound;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class StorageServiceImpl : StorageService
   {
      #region IScsiHbaTarget
      /// <summary>
      /// Implementation of SetIScsiHbaTarget using AuthenticationProperties wrapper.
      /// </summary>
      /// <param name="target">ISCSI HBA target that will be changed.</param>
      /// <param name="chapType">Indicates what type of CHAP authentication the initiator will use to verify target identity. </param>
      /// <param name="chapName">CHAP name that the iSCSI initiator will use to verify target identity.</param>
      /// <param name="isChapNameDefault">Indicates if the given CHAP name is default for the host.</param>
      /// <param name="chapPassword">CHAP secret that the iSCSI initiator will use to verify target identity.</param>
      /// <param name="mutualChapEnabled">Indicates if target the will verify iSCSI initiator identity. </param>
      /// <param name="mutualChapName">CHAP name that the target will use to verify iSCSI initiator identity.</param>
      /// <param name="isMutualChapNameDefault">Indicates if the given mutual CHAP name is default for the host.</param>
      /// <param name="mutualChapPassword">CHAP secret that the target will use to verify iSCSI initiator identity.</param>
      /// <param name="inheritChap">Indicates if authentication properties for the HBA target are inherited from the HBA.</param>
      /// <param name="inheritMutualChap">Indicates if authentication properties for mutual authentications are inherited from the HBA.</param>
      public IScsiHbaTargetInterop SetIScsiHbaTarget(IScsiHbaTargetInterop target, ChapType? chapType,
         string chapName, bool isChapNameDefault, string chapPassword, bool? mutualChapEnabled, string mutualChapName,
         bool isMutualChapNameDefault, string mutualChapPassword, bool? inheritChap, bool? inheritMutualChap)
      {
         // The host is checked against the version this method needs before any view is built or
         // any server call is made.
         _client.ComputeResourceService.TryValidateVMHostVersionSupported(
            target.VmHostId, 4, 0);
         // This view is used only to send the update. Reads go through their own freshly refreshed
         // view inside GetIScsiHbaTarget.
         var hostStorageSystem = GetHostStorageSystem(target.HostStorageSystemId);
         // The set names exactly one target, so the update changes that target's authentication
         // and not the adapter's defaults.
         var hostInternetScsiHbaTargetSet = new HostInternetScsiHbaTargetSet();

         // Reads the target's current state from the server, asking only for its type. Passing
         // null for the end-point list turns off address filtering. The first entry whose address
         // and port match is then chosen.
         var iScsiHbaTarget = GetIScsiHbaTarget(GetIScsiHbaTarget(target.VmHostId, target.HostStorageSystemId,
            target.IScsiHbaKey, new[] { target.Type }, null), target.Address, target.Port);

         // Null here means no target of that type with this address and port is configured on the
         // adapter any more.
         if (iScsiHbaTarget == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImple_SetIScsiHbaTarget_TargetNotFound",
               VimException.ErrorCategory.ObjectNotFound, target, null, typeof(VimException.VimException),
               ResourceHelper.ResourceService, _client.ConnectionId, target.Address, target.Port);
         }

         // The target's type decides which wrapper it is. Only that cast is valid, and it gives
         // the raw server object to put in the target set.
         if (iScsiHbaTarget.Type == IScsiHbaTargetType.Send)
         {
            hostInternetScsiHbaTargetSet.SendTargets =
               new HostInternetScsiHbaSendTarget[] { ((IScsiHbaSendTargetImpl)iScsiHbaTarget).SendTarget };
         }
         else
         {
            hostInternetScsiHbaTargetSet.StaticTargets =
               new[] { ((IScsiHbaStaticTargetImpl)iScsiHbaTarget).StaticTarget };
         }

         // The fresh target's current properties are passed as originalSettings. They are changed
         // in place, so every argument left null keeps the value the server reported.
         HostInternetScsiHbaAuthenticationProperties properties =
            InitIScsiHbaAuthenticationProperties(inheritChap, chapType, chapName, isChapNameDefault, chapPassword,
               inheritMutualChap, mutualChapEnabled, mutualChapName, isMutualChapNameDefault, mutualChapPassword,
               iScsiHbaTarget.Type == IScsiHbaTargetType.Send
                  ? ((IScsiHbaSendTargetImpl)iScsiHbaTarget).SendTarget.AuthenticationProperties
                  : ((IScsiHbaStaticTargetImpl)iScsiHbaTarget).StaticTarget.AuthenticationProperties);

         try
         {
            // The adapter is identified by its device name. The properties apply to the single
            // target in the set.
            hostStorageSystem.UpdateInternetScsiAuthenticationProperties(
               ((IScsiHbaTargetImpl)iScsiHbaTarget).IScsiHbaDevice, properties, hostInternetScsiHbaTargetSet);
         }
         catch (Exception e)
         {
            // Any server-side failure is turned into this client's error type under a message key
            // for this operation.
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_StorageServiceImpl_SetIScsiHbaTarget_VIError", e);
         }

         // Reads the target again with the same type, address and port. This returns the state
         // after the update and not the locally changed object. The result is null if no match is
         // found.
         return GetIScsiHbaTarget(GetIScsiHbaTarget(iScsiHbaTarget.VmHostId,
            iScsiHbaTarget.HostStorageSystemId, iScsiHbaTarget.IScsiHbaKey,
            new[] { iScsiHbaTarget.Type }, null), iScsiHbaTarget.Address, iScsiHbaTarget.Port);
      }

      /// <summary>
      /// Check whether the host already has the target address registered.
      /// </summary>
      /// <exception cref="VimException.VimException">If the address already exists.</exception>
      /// <param name="address">The address to check</param>
      /// <param name="port">The port to check</param>
      /// <param name="type">The target type</param>
      /// <param name="iScsiHba">The iSCSI HBA to check the targets of</param>
      private void TryValidateUniqueIScisTargetAddress(string address, int port,
         IScsiHbaTargetType type, IScsiHbaInterop iScsiHba)
      {
         // Only targets of the same type are compared. A send target and a static target may share
         // an address and port.
         var existingTargets = GetIScsiHbaTarget(iScsiHba, new[] { type }, null);

         bool exists = Array.Exists(existingTargets, obj =>
            obj.Address == address && obj.Port == port);

         if (exists)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_TryValidateUniqueIScisTargetAddress_NonUniqueAddress",
               VimException.ErrorCategory.InvalidArgument, null, null, typeof(VimException.VimException),
               ResourceHelper.ResourceService, _client.ConnectionId,
               string.Format("{0}:{1}", address, port));
         }
      }

      /// <summary>
      /// Returns a list containing all HBAs of a given type.
      /// </summary>
      private static List<HbaInterop> FilterHbaByType(IEnumerable<HbaInterop> hbaList,
         IEnumerable<HbaType> typeList)
      {
         var hbaWithTypeList = new List<HbaInterop>();
         // The dictionary works as a set of wanted types. Repeated entries in typeList just write
         // true again, and an empty typeList yields an empty result.
         var filter = new Dictionary<HbaType, bool>();
         foreach (HbaType type in typeList) filter[type] = true;
         // Adapters are kept in the order hbaList gives them.
         foreach (HbaInterop hba in hbaList)
            if (filter.ContainsKey(hba.Type) && filter[hba.Type]) hbaWithTypeList.Add(hba);

         return hbaWithTypeList;
      }

      private IScsiHbaTargetInterop[] GetIScsiHbaTarget(string vmHostId, string hostStorageSystemId,
         string iScsiKey, ICollection<IScsiHbaTargetType> targetTypeList, IList<string> ipEndPointList)
      {
         HostStorageSystem hostStorageSystem = GetHostStorageSystem(hostStorageSystemId);

         try
         {
            // Only the adapter list is refreshed from the server. The targets are read from this
            // snapshot.
            hostStorageSystem.UpdateViewData("storageDeviceInfo.hostBusAdapter");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StorageServiceImpl_GetIScsiHbaTarget", e);
         }

         // Picks the first adapter whose key equals iScsiKey. The cast assumes that adapter is an
         // iSCSI adapter.
         var iScsiHba = (HostInternetScsiHba) Array.Find(
            hostStorageSystem.StorageDeviceInfo.HostBusAdapter, obj => obj.Key == iScsiKey);

         List<IScsiHbaTargetInterop> iScsiHbaTargetList =
            GetIScsiHbaTarget(vmHostId, hostStorageSystemId, iScsiHba, targetTypeList);

         // Filter out iScsiHba target objects which key is not in the ipEndPointList.
         if (ipEndPointList != null && ipEndPointList.Count > 0)
         {
            iScsiHbaTargetList = new List<IScsiHbaTargetInterop>(
               CommonUtil.FilterStream(iScsiHbaTargetList,
                  new CommonUtil.ItemFilterField<IScsiHbaTargetInterop>(item => string.Format("{0}:{1}", item.Address, item.Port),
                     "<Address:Port>", ipEndPointList)));
         }

         return iScsiHbaTargetList.ToArray();
      }

      /// <summary>
      /// Linear scan that returns the first target matching both address and port, or null when
      /// none matches.
      /// </summary>
      private static IScsiHbaTargetInterop GetIScsiHbaTarget(IEnumerable<IScsiHbaTargetInterop> hbaTargetList,
         string address, int? port)
      {
         IScsiHbaTargetInterop iScsiHbaTarget = null;
         foreach (IScsiHbaTargetInterop obj in hbaTargetList)
         {
            if (obj.Address == address && obj.Port == port)
            {
               iScsiHbaTarget = obj;
               break;
            }
         }
         return iScsiHbaTarget;
      }

      private HostInternetScsiHbaSendTarget InitSendTarget(string address, int port, ChapType? chapType,
         string chapName, string chapPassword, bool? mutualChapEnabled, string mutualChapName,
         string mutualChapPassword, bool? inheritChap, bool? inheritMutualChap)
      {
         // Builds a new server-side send target from the caller's values. It is not read from the
         // host.
         var sendTarget = new HostInternetScsiHbaSendTarget();
         sendTarget.Address = address;
         sendTarget.Port = port;

         // if any of the authentication values are set a new HostInternetScsiHbaAuthenticationProperties should be created
         if ((inheritChap != null)
             || (chapType != null)
             || (chapName != null)
             || (chapPassword != null)
             || (inheritMutualChap != null)
             || (mutualChapEnabled != null)
             || (mutualChapName != null)
             || (mutualChapPassword != null))
         {
            // Both default-name flags are false, so any given names are always written. A null
            // originalSettings makes the merge start from an empty properties object. When all
            // authentication arguments are null, the target has no properties at all.
            sendTarget.AuthenticationProperties = InitIScsiHbaAuthenticationProperties(
               inheritChap,
               chapType,
               chapName,
               false, // isChapNameDefault
               chapPassword,
               inheritMutualChap,
               mutualChapEnabled,
               mutualChapName,
               false, // isMutualChapNameDefault
               mutualChapPassword,
               null); // originalSettings
         }
         return sendTarget;
      }

      private HostInternetScsiHbaStaticTarget InitStaticTarget(string address, int port, string iScsiName,
         ChapType? chapType, string chapName, string chapPassword, bool? mutualChapEnabled, string mutualChapName,
         string mutualChapPassword, bool? inheritChap, bool? inheritMutualChap)
      {
         // Same as InitSendTarget, but a static target also carries the iSCSI name of the target.
         var staticTarget = new HostInternetScsiHbaStaticTarget();
         staticTarget.Address = address;
         staticTarget.Port = port;
         staticTarget.IScsiName = iScsiName;

         // if any of the authentication values are set a new HostInternetScsiHbaAuthenticationProperties should be created
         if ((inheritChap != null)
             || (chapType != null)
             || (chapName != null)
             || (chapPassword != null)
             || (inheritMutualChap != null)
             || (mutualChapEnabled != null)
             || (mutualChapName != null)
             || (mutualChapPassword != null))
         {
            // As for send targets, the names are written unconditionally onto a new properties
            // object.
            staticTarget.AuthenticationProperties = InitIScsiHbaAuthenticationProperties(
               inheritChap,
               chapType,
               chapName,
               false, // isChapNameDefault
               chapPassword,
               inheritMutualChap,
               mutualChapEnabled,
               mutualChapName,
               false, // isMutualChapNameDefault
               mutualChapPassword,
               null); // originalSettings
         }
         return staticTarget;
      }

      private HostInternetScsiHbaAuthenticationProperties InitIScsiHbaAuthenticationProperties(
         bool? inheritChap, ChapType? chapType, string chapName, bool isChapNameDefault, string chapPassword,
         bool? inheritMutualChap, bool? mutualChapEnabled, string mutualChapName, bool isMutualChapNameDefault,
         string mutualChapPassword, HostInternetScsiHbaAuthenticationProperties originalSettings)
      {
         // With originalSettings given, the caller's own object is changed and returned.
         // Validation that follows uses the supplied CHAP type, or the stored one when none is
         // given.
         var authProps = originalSettings ?? new HostInternetScsiHbaAuthenticationProperties();
         
         // Validate the properties
         TryValidateAuthenticationProperties(chapType ?? ConvertChapAuthenticationType(authProps.ChapAuthenticationType),
            chapName, chapPassword);

         // An explicit inheritChap wins. A null one keeps the stored inheritance.
         authProps.ChapInherited = inheritChap ?? authProps.ChapInherited;

         // When CHAP is explicitly inherited, the stored CHAP fields stay as they are.
         if (inheritChap == null || inheritChap == false)
         {
            // Any given type except Prohibited enables CHAP. For example, Prohibited disables it
            // and Required enables it; a null type keeps the stored flag.
            authProps.ChapAuthEnabled = chapType != null ? chapType != ChapType.Prohibited : authProps.ChapAuthEnabled;
            authProps.ChapAuthenticationType = chapType == null ? 
               authProps.ChapAuthenticationType : ConvertChapAuthenticationType(chapType);
            // A name marked as the host default is written only when no name is stored yet. A
            // non-default name always replaces the stored one when given.
            if (!isChapNameDefault || string.IsNullOrEmpty(authProps.ChapName))
            {
               authProps.ChapName = chapName ?? authProps.ChapName;
            }
            // Null keeps the stored secret. An empty string is not null, so it replaces the
            // secret.
            authProps.ChapSecret = chapPassword ?? authProps.ChapSecret ;
            
            // Changing inherited only is supported if it has not been set explicitly.
            if (inheritChap == null && (chapType != null || chapName != null || chapPassword != null))
            {
               // For example, with inheritChap null and chapName given, the target stops
               // inheriting. An explicit true or false set above is never overridden here.
               authProps.ChapInherited = false;
            }
         }

         // Same rule as for CHAP: an explicit value wins and null keeps the stored inheritance.
         authProps.MutualChapInherited = inheritMutualChap ?? authProps.MutualChapInherited;

         if (inheritMutualChap == null || inheritMutualChap == false)
         {
            // If chapType is set to anything but "required", mutual chapType should be set to "prohibited"
            if (chapType != null && chapType != ChapType.Required)
            {
               // This branch comes first, so chapType Preferred together with mutualChapEnabled
               // true still ends with mutual CHAP prohibited.
               authProps.MutualChapAuthenticationType = ConvertChapAuthenticationType(ChapType.Prohibited);
            }
            else if (mutualChapEnabled == true || (mutualChapEnabled == null
                  && (!(string.IsNullOrEmpty(mutualChapName) && string.IsNullOrEmpty(mutualChapPassword)))))
            {
               // Reached when mutual CHAP is requested outright, or when it is left null but a
               // non-empty mutual name or secret is given. For example, a null flag with
               // mutualChapName set switches mutual CHAP to Required.
               authProps.MutualChapAuthenticationType = ConvertChapAuthenticationType(ChapType.Required);
               // Same default-name rule as for the one-way CHAP name.
               if (!isMutualChapNameDefault || string.IsNullOrEmpty(authProps.MutualChapName))
               {
                  authProps.MutualChapName = mutualChapName ?? authProps.MutualChapName;
               }
               authProps.MutualChapSecret = mutualChapPassword ?? authProps.MutualChapSecret;
               // Giving mutual values turns off inheritance. This matters when inheritMutualChap
               // is null, because an explicit false has already been applied.
               authProps.MutualChapInherited = false;
            }
            else if (mutualChapEnabled != null)
            {
               // Reached only when mutualChapEnabled is false. A null flag with no mutual name or
               // secret leaves the mutual settings unchanged.
               authProps.MutualChapAuthenticationType = ConvertChapAuthenticationType(ChapType.Prohibited);
               authProps.MutualChapInherited = false;
            }
         }
         return authProps;
      }

     private void TryValidateAuthenticationProperties(ChapType? chapType, string chapName, string chapPassword)
      {
         // Any CHAP type other than Prohibited allows a name and a secret, so there is nothing
         // further to check.
         if (chapType != null && chapType != ChapType.Prohibited)
         {
            return;
         }
         // With no CHAP type given and none stored, or when CHAP is prohibited, a name or secret
         // is rejected, because neither would ever be used. The exception built here is thrown,
         // so execution stops at this point.
         if (!string.IsNullOrEmpty(chapName) || !string.IsNullOrEmpty(chapPassword))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_TryValidateAuthenticationProperties_ChapDisabled",
               VimException.ErrorCategory.InvalidArgument, null, null, typeof(VimException.VimException),
               ResourceHelper.ResourceService, _client.ConnectionId);
         }
      }

      /// <summary>
      /// Gets a dictionary that maps storageSystems to iScsi hbas.
      /// </summary>
      /// <param name="objectContent">The query result.</param>
      /// <param name="storageSystemToHostMap">A mapping between storageSystems to host(host are assigned by reference).</param>
      /// <param name="storageSystemToIScsiHbaMap">A mapping between storageSystems to iScsi hbas.</param>
      private static void GetIScsiHbaTargetMappings(IEnumerable<ObjectContent> objectContent,
         ref Dictionary<string, string> storageSystemToHostMap,
         ref Dictionary<string, List<HostInternetScsiHba>> storageSystemToIScsiHbaMap)
      {
         // Holds every adapter per storage system. It is narrowed to iSCSI adapters below.
         var storageSystemHbaContent = new Dictionary<string, List<HostHostBusAdapter>>();

         GetHbaTargetMappings(objectContent, ref storageSystemToHostMap, ref storageSystemHbaContent);

         foreach (var hbaContent in storageSystemHbaContent)
         {
            // Every storage system found gets an entry, even one with no iSCSI adapters, and it
            // replaces any list already under that key.
            storageSystemToIScsiHbaMap[hbaContent.Key] = new List<HostInternetScsiHba>();
            foreach (var hostBusAdaptor in hbaContent.Value)
            {
               // Non-iSCSI adapters, such as Fibre Channel adapters, are dropped.
               if (hostBusAdaptor is HostInternetScsiHba)
               {
                  storageSystemToIScsiHbaMap[hbaContent.Key].Add((HostInternetScsiHba)hostBusAdaptor);
               }
            }
         }
      }

      private static void GetHbaTargetMappings(IEnumerable<ObjectContent> objectContent,
         ref Dictionary<string, string> storageSystemToHostMap,
         ref Dictionary<string, List<HostHostBusAdapter>> storageSystemToHbaMap)
      {
         // Results of any other object type are ignored.
         foreach (var content in objectContent)
         {
            if (content.Obj.Type == VMHostImpl.ClassInfo.TypeName)
            {
               // PropSet is only null in a ObjectContent list for a managed entity that is being destroyed and is no
               // longer present on the server. Safe to skip.
               if (content.PropSet != null)
               {
                  var hostId = InteropHelper.ConvertToStringId(content.Obj);
                  // The query must request the host's storage-system reference as its first
                  // property, because only PropSet[0] is read.
                  var storageSystemId = InteropHelper.ConvertToStringId((ManagedObjectReference)content.PropSet[0].Val);

                  // Add throws if two hosts report the same storage system.
                  storageSystemToHostMap.Add(storageSystemId,hostId);
               }
            }
            else if (content.Obj.Type == VMHostStorageInfoImpl.ClassInfo.TypeName)
            {
               var storageSystemId = InteropHelper.ConvertToStringId(content.Obj);
               // Several results for the same storage system add to one list instead of replacing
               // it.
               if (!storageSystemToHbaMap.ContainsKey(storageSystemId))
               {
                  storageSystemToHbaMap[storageSystemId] = new List<HostHostBusAdapter>();
               }
               // The first property must be the adapter array. Its value is cast directly.
               storageSystemToHbaMap[storageSystemId].AddRange((HostHostBusAdapter[])content.PropSet[0].Val);
            }
         }
      }

      private List<IScsiHbaTargetInterop> GetIScsiHbaTarget(string hostId, string hostStorageSystemId,
         HostInternetScsiHba scsiHba, ICollection<IScsiHbaTargetType> targetTypeList)
      {
         var iScsiHbaTargetList = new List<IScsiHbaTargetInterop>();

         // These flags turn the requested type list into which configured target arrays to read.
         bool retrieveSendTargets = false;
         bool retrieveStaticTargets = false;

         // A null or empty type list means both kinds of target are wanted.
         if (targetTypeList != null && targetTypeList.Count > 0)
         {
            foreach (IScsiHbaTargetType type in targetTypeList)
            {
               switch (type)
               {
                  // Type values other than Send and Static set neither flag and so select nothing.
                  case IScsiHbaTargetType.Send:
                     retrieveSendTargets = true;
                     break;
                  case IScsiHbaTargetType.Static:
                     retrieveStaticTargets = true;
                     break;
               }
            }
         }
         else
         {
            retrieveSendTargets = true;
            retrieveStaticTargets = true;
         }

         // A null configured array means the adapter has no targets of that kind, and it adds
         // nothing.
         if (retrieveSendTargets && scsiHba.ConfiguredSendTarget != null)
         {
            foreach (HostInternetScsiHbaSendTarget target in scsiHba.ConfiguredSendTarget)
            {
               // Add iSCSIHBA target into the returned collection.
               iScsiHbaTargetList.Add(new IScsiHbaSendTargetImpl(target.Address, target.Port, scsiHba.Key,
                  InitIScsiHbaAuthenticationProperties(target.AuthenticationProperties),
                  IScsiHbaTargetType.Send, hostId, hostStorageSystemId, scsiHba.Device, scsiHba.IScsiName,
                  _client, target));
            }
         }

         // Static targets always follow send targets in the returned list.
         if (retrieveStaticTargets && scsiHba.ConfiguredStaticTarget != null)
         {
            foreach (HostInternetScsiHbaStaticTarget target in scsiHba.ConfiguredStaticTarget)
            {
               // Add iSCSIHBA target into the returned collection.
               iScsiHbaTargetList.Add(new IScsiHbaStaticTargetImpl(target.Address, target.Port, scsiHba.Key,
                  InitIScsiHbaAuthenticationProperties(target.AuthenticationProperties),
                  IScsiHbaTargetType.Static, hostId, hostStorageSystemId, target.IScsiName, scsiHba.Device,
                  scsiHba.IScsiName, _client, target));
            }
         }
         return iScsiHbaTargetList;
      }

      private HbaImpl GetHba(string hostId, string storageSystemId, string key)
      {
         HostStorageSystem hostStorageSystem = GetHostStorageSystem(storageSystemId);
         // Refreshes the whole storage device info, not only the adapter list, before searching.
         hostStorageSystem.UpdateViewData("storageDeviceInfo");
         HbaImpl hbaImpl = null;
         foreach (HostHostBusAdapter obj in hostStorageSystem.StorageDeviceInfo.HostBusAdapter)
         {
            // Keys are compared as plain strings, and the first adapter that matches is used.
            if (obj.Key == key)
            {
               hbaImpl = InitHba(hostId, storageSystemId, obj);
               break;
            }
         }
         if (hbaImpl == null)
         {
            // The exception is built with the NotFound type, and the missing key is included in
            // its message.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_GetHba_HbaNotFound",
               VimException.ErrorCategory.ObjectNotFound, key, null, typeof(NotFound),
               ResourceHelper.ResourceService, _client.ConnectionId, key);
         }
         return hbaImpl;
      }

      private HostStorageSystem GetHostStorageSystem(string storageSystemId)
      {
         // Each call creates a new view with no cached data. Callers must refresh the properties
         // they read, as the other methods here do.
         return new HostStorageSystem(_client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(storageSystemId));
      }

      private HbaImpl InitHba(string hostId, string storageSystemId, HostHostBusAdapter busAdapter)
      {
         HbaImpl hbaImpl;
         // The adapter's type decides which builder makes the result. iSCSI and Fibre Channel
         // adapters get their own builders.
         HbaType hbaType = GetHbaType(busAdapter);
         if (hbaType == HbaType.IScsi)
         {
            hbaImpl = InitIScsiHba(hostId, storageSystemId, busAdapter);
         }
         else if (hbaType == HbaType.FibreChannel)
         {
            hbaImpl = InitFibreChannelHba(hostId, storageSystemId, busAdapter);
         }
         else
         {
            // Any other adapter type falls through to the general builder below. The detected type
            // is passed along.
            hbaImpl = InitHba(hostId, storageSystemId, busAdapter, hbaType);
         }

         return hbaImpl;
      }

      private HbaImpl InitHba(string hostId, string storageSystemId, HostHostBusAdapter busAdapter, HbaType hbaType)
      {
         // The general adapter object gets the LUN ids found for this adapter key on the host and
         // storage system. It also keeps the raw server adapter.
         var hbaImpl = new HbaImpl(busAdapter.Bus, busAdapter.Device, busAdapter.Driver, busAdapter.Key,
            busAdapter.Model, busAdapter.Pci, busAdapter.Status, hbaType, hostId, storageSystemId,
            GetScsiLunIdsForHba(busAdapter.Key, hostId, storageSystemId), _client, busAdapter);
         return hbaImpl;
      }

      #endregion
   }
}
