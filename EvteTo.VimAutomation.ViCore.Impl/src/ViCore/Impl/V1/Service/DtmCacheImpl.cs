namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service {
   using System;
   using System.Collections.Generic;

   using EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;

   using InternalVimApi_50 = InternalVimApi_51;

   /// <summary>
   /// Provides access to DTM for a particular connection.
   /// </summary>
   public class DtmCacheImpl {
      #region Types

      /// <summary>
      /// ID of the DTM as exposed in public API.
      /// 
      /// This is the fake DTM ID that we expose to the user.
      /// </summary>
      private const string DYNAMIC_TYPE_MANAGER_ID = "InternalDynamicTypeManager-ha-dynamic-type-manager";

      #endregion

      #region Static members

      /// <summary>
      /// Maps host UID -> DTM ID.
      /// </summary>
      /// <remarks>
      /// Static so it can be shared by all DynamicTypeManager instances.
      /// This will stop lots of requests being sent to the server.
      /// </remarks>
      private static readonly Dictionary<string, string> _hostToDtmMap = new Dictionary<string, string>();

      /// <summary>
      /// Maps DTM UID -> ESXCLI MME moref
      /// </summary>
      /// <remarks>
      /// Static so it can be shared by all DynamicTypeManager instances.
      /// This will stop lots of requests being sent to the server.
      /// </remarks>
      private static readonly Dictionary<string, InternalVimApi_50.ManagedObjectReference> _dtmToMmeMap = new Dictionary<string, InternalVimApi_50.ManagedObjectReference>();

      #endregion

      #region Fields

      /// <summary>
      /// Used for API version checks, service proxies and error wrapping in every instance method.
      /// </summary>
      private readonly VimClient _client;

      /// <summary>
      /// These caches belong to the instance and live as long as it does. Keys are DTM or EsxCli
      /// IDs, and nothing ever invalidates them.
      /// </summary>
      private readonly Dictionary<string, Dictionary<string, MoInstanceDescriptorImpl>>
         _dtmMoInstanceCache = new Dictionary<string, Dictionary<string, MoInstanceDescriptorImpl>>();

      private readonly Dictionary<string, InternalVimApi_50.DynamicTypeMgrAllTypeInfo>
         _dtmTypeInfoCache = new Dictionary<string, InternalVimApi_50.DynamicTypeMgrAllTypeInfo>();

      private readonly Dictionary<string, Dictionary<string, InternalVimApi_50.DynamicData>>
         _dtmTypeInfoByTypeNameCache = new Dictionary<string, Dictionary<string, InternalVimApi_50.DynamicData>>();

      private readonly Dictionary<string, Dictionary<string, MoInstanceDescriptorImpl>>
         _esxCliMoInstanceCache = new Dictionary<string, Dictionary<string, MoInstanceDescriptorImpl >>();

      private readonly Dictionary<string, InternalVimApi_50.DynamicTypeMgrAllTypeInfo>
         _esxCliTypeInfoCache = new Dictionary<string, InternalVimApi_50.DynamicTypeMgrAllTypeInfo>();

      private readonly Dictionary<string, Dictionary<string, InternalVimApi_50.DynamicData>>
         _esxCliTypeInfoByTypeNameCache = new Dictionary<string, Dictionary <string, InternalVimApi_50.DynamicData>>();
      #endregion

      #region  Constructor

      /// <summary>
      /// Initializes a new DtmCacheImpl instance for the specified client.
      /// </summary>
      /// <param name="client">The client for the server providing access to the ESXi hosts.</param>
      public DtmCacheImpl(VimClient client) {
         _client = client;
      }

      #endregion

      #region Public methods

      #region EsxCli/Dtm services

      /// <summary>
      /// Get the managed object instances owned by the DTM.
      /// 
      /// Note that we don't explicitly call the VI API method DynamicTypeManager.QueryMoInstances
      /// because we use Impl caching and that method doesn't support caching.
      /// Instead, we keep a separate cache for DTM.QueryMoInstances results.
      /// </summary>
      /// <returns>Map of MO instance ID -> descriptor</returns>
      public Dictionary<string, MoInstanceDescriptorImpl> GetDtmMoInstances(string dtmId) {
         // Results are cached per DTM ID for the life of this instance. The returned dictionary is
         // the cached one itself, so a caller that changes it changes later results.
         if (!_dtmMoInstanceCache.ContainsKey(dtmId)) {
            var dtmMoRef = InteropHelper.ConvertToMoRef50(dtmId);
            _dtmMoInstanceCache[dtmId] = GetMoInstances(dtmMoRef);
         }

         return _dtmMoInstanceCache[dtmId];
      }

      /// <summary>
      /// Get the managed object instances owned by the DTM.
      /// 
      /// Delegates to the versioned GetMoInstance method.
      /// </summary>
      /// <param name="dtmMoRef"></param>
      /// <returns>Map of MO instance ID -> descriptor</returns>
      private Dictionary<string, MoInstanceDescriptorImpl> GetMoInstances(
         InternalVimApi_50.ManagedObjectReference dtmMoRef) {

        // The 5.0 service is used whenever the server supports it. Older servers go through the
        // 4.9 proxy, whose results are mapped to 5.0 types.
        return _client.ConnectivityService.IsApiVersionSupported(5, 0) ? GetMoInstance50(dtmMoRef) : GetMoInstance49(dtmMoRef);
      }

      /// <summary>
      /// Get all type information for the types understood by the DTM.
      /// 
      /// Note that we don't explicitly call the VI API method DynamicTypeManager.QueryTypeInfo
      /// because we use Impl caching and that method doesn't support caching.
      /// Instead, we keep a separate cache for DTM.QueryTypeInfo results.
      /// </summary>
      /// <returns>A DynamicMgrTypeInfo object containing everything the server knows 
      /// about all the types supported by the DTM.</returns>
      public InternalVimApi_50.DynamicData GetDtmTypeInfo(string dtmId, string typeName) {
         // The name index is built once per DTM from the full type info. Data types go in first
         // and managed types second, so when both share a name the managed type wins. Enum types
         // are never indexed.
         if (!_dtmTypeInfoByTypeNameCache.ContainsKey(dtmId)) {
            var allInfo = GetDtmAllTypeInfo(dtmId, null);
            _dtmTypeInfoByTypeNameCache[dtmId] = new Dictionary<string, InternalVimApi_50.DynamicData>();
            if (allInfo.dataTypeInfo != null) {
               foreach (var dynamicTypeMgrDataTypeInfo in allInfo.dataTypeInfo) {
                  _dtmTypeInfoByTypeNameCache[dtmId][dynamicTypeMgrDataTypeInfo.name] = dynamicTypeMgrDataTypeInfo;
               }
            }
            if (allInfo.managedTypeInfo != null) {
               foreach (var dynamicTypeMgrManagedTypeInfo in allInfo.managedTypeInfo) {
                  _dtmTypeInfoByTypeNameCache[dtmId][dynamicTypeMgrManagedTypeInfo.name] = dynamicTypeMgrManagedTypeInfo;
               }
            }
         }

         InternalVimApi_50.DynamicData typeInfo = null;
         // An unknown type name returns null, not an exception.
         if (_dtmTypeInfoByTypeNameCache[dtmId].ContainsKey(typeName)) {
            typeInfo = _dtmTypeInfoByTypeNameCache[dtmId][typeName];
         }

         return typeInfo;
      }

      /// <summary>
      /// Gets all type info understood by dtm, but only includes types
      /// whose name matches typeSubstring, ignoring case.
      /// </summary>
      /// <param name="dtmId">The dtm for which to get type info.</param>
      /// <param name="typeSubstring">Type name to match, ignoring case.
      /// Pass in null or an empty string to get all types.</param>
      /// <returns></returns>
      public InternalVimApi_50.DynamicTypeMgrAllTypeInfo GetDtmAllTypeInfo(
         string dtmId, 
         string typeSubstring) {
         if (!_dtmTypeInfoCache.ContainsKey(dtmId)) {
            var dtmMoRef = InteropHelper.ConvertToMoRef50(dtmId);
            // The full list is always fetched with a null filter and cached, so one server call
            // per DTM serves every later filter value.
            var allTypeInfo = GetAllTypeInfo(dtmMoRef, null);
            _dtmTypeInfoCache[dtmId] = allTypeInfo;
         }
          
         // Clone the allTypeInfo object (shallow clone) so that filtering 
         // out its sub elements doesn't write through to the cache.
         var cachedTypeInfo = _dtmTypeInfoCache[dtmId];
         // The new container gets the cached arrays by reference. Filtering below only replaces
         // the arrays on this copy and never changes their elements, so the cached object stays
         // complete for later callers.
         var allTypeInfoRes = new InternalVimApi_50.DynamicTypeMgrAllTypeInfo {
                                 managedTypeInfo = cachedTypeInfo.managedTypeInfo,
                                 dataTypeInfo = cachedTypeInfo.dataTypeInfo,
                                 enumTypeInfo = cachedTypeInfo.enumTypeInfo
                              };

         // If the caller just wants all of the type info, return the cloned object
         if (!String.IsNullOrEmpty(typeSubstring)) {
            // Otherwise, filter the cloned object
            var managedTypes = new List<InternalVimApi_50.DynamicTypeMgrManagedTypeInfo>();
            var dataTypes = new List<InternalVimApi_50.DynamicTypeMgrDataTypeInfo>();
            var enumTypes = new List<InternalVimApi_50.DynamicTypeEnumTypeInfo>();

            if (allTypeInfoRes.managedTypeInfo != null) {
               foreach (var info in allTypeInfoRes.managedTypeInfo) {
                  if (info.name.IndexOf(typeSubstring, StringComparison.OrdinalIgnoreCase) >= 0) {
                     managedTypes.Add(info);
                  }
               }
            }

            if (allTypeInfoRes.dataTypeInfo != null) {
               foreach (var info in allTypeInfoRes.dataTypeInfo) {
                  if (info.name.IndexOf(typeSubstring, StringComparison.OrdinalIgnoreCase) >= 0) {
                     dataTypes.Add(info);
                  }
               }
            }

            if (allTypeInfoRes.enumTypeInfo != null) {
               foreach (var info in allTypeInfoRes.enumTypeInfo) {
                  if (info.name.IndexOf(typeSubstring, StringComparison.OrdinalIgnoreCase) >= 0) {
                     enumTypes.Add(info);
                  }
               }
            }

            // A category with no match becomes null instead of an empty array, which matches how a
            // missing category arrives from the server.
            allTypeInfoRes.managedTypeInfo =
               managedTypes.Count > 0 ? managedTypes.ToArray() : null;

            allTypeInfoRes.dataTypeInfo =
               dataTypes.Count > 0 ? dataTypes.ToArray() : null;

            allTypeInfoRes.enumTypeInfo =
               enumTypes.Count > 0 ? enumTypes.ToArray() : null;
         }

         return allTypeInfoRes;
      }

      /// <summary>
      /// Get the managed object instances owned by the DTM.
      /// 
      /// Note that we don't explicitly call the VI API method DynamicTypeManager.QueryMoInstances
      /// because we use Impl caching and that method doesn't support caching.
      /// Instead, we keep a separate cache for DTM.QueryMoInstances results.
      /// </summary>
      /// <returns>Map of MO instance ID -> descriptor</returns>
      public Dictionary<string, MoInstanceDescriptorImpl> GetEsxCliMoInstances(string esxCliId) {
         // Kept apart from the DTM instance cache although both use GetMoInstances, so the same ID
         // can be cached under each role independently.
         if (!_esxCliMoInstanceCache.ContainsKey(esxCliId)) {
            var dtmMoRef = InteropHelper.ConvertToMoRef50(esxCliId);
            _esxCliMoInstanceCache[esxCliId] = GetMoInstances(dtmMoRef);
         }

         return _esxCliMoInstanceCache[esxCliId];
      }

      /// <summary>
      /// Get all type information for the types understood by the DTM.
      /// 
      /// Note that we don't explicitly call the VI API method DynamicTypeManager.QueryTypeInfo
      /// because we use Impl caching and that method doesn't support caching.
      /// Instead, we keep a separate cache for DTM.QueryTypeInfo results.
      /// </summary>
      /// <returns>A DynamicMgrTypeInfo object containing everything the server knows 
      /// about all the types supported by the DTM.</returns>
      public InternalVimApi_50.DynamicData GetEsxCliTypeInfo(string esxCliId, string typeName) {
         // Same index as the DTM one, but built from the separate EsxCli type cache. The same
         // rules apply: managed types override data types of the same name, and enum types are
         // left out.
         if (!_esxCliTypeInfoByTypeNameCache.ContainsKey(esxCliId)) {
            var allInfo = GetEsxCliAllTypeInfo(esxCliId);
            _esxCliTypeInfoByTypeNameCache[esxCliId] = new Dictionary<string, InternalVimApi_50.DynamicData>();
            if (allInfo.dataTypeInfo != null) {
               foreach (var dynamicTypeMgrDataTypeInfo in allInfo.dataTypeInfo) {
                  _esxCliTypeInfoByTypeNameCache[esxCliId][dynamicTypeMgrDataTypeInfo.name] = dynamicTypeMgrDataTypeInfo;
               }
            }
            if (allInfo.managedTypeInfo != null) {
               foreach (var dynamicTypeMgrManagedTypeInfo in allInfo.managedTypeInfo) {
                  _esxCliTypeInfoByTypeNameCache[esxCliId][dynamicTypeMgrManagedTypeInfo.name] = dynamicTypeMgrManagedTypeInfo;
               }
            }
         }

         InternalVimApi_50.DynamicData typeInfo = null;
         if (_esxCliTypeInfoByTypeNameCache[esxCliId].ContainsKey(typeName)) {
            typeInfo = _esxCliTypeInfoByTypeNameCache[esxCliId][typeName];
         }

         return typeInfo;
      }

      #endregion

      #region Other helper methods

      /// <summary>
      /// Gets the ID of the DTM for the specified host (using its UID) or the current server
      /// if none specified.
      /// 
      /// The DTM ID of each host is cached in a static map shared by all instances.
      /// </summary>
      /// <param name="hostUid">The global unique ID for the host.</param>
      /// <returns>The ID of the DTM</returns>
      /// <exception cref="VimException">Thrown if a VIM API error occurs.</exception>
      public static string GetDtmId(string hostUid) {
         string dtmId;
         if (hostUid != null) {
            var client =
               (VimClient)
               ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(
                  DistinguishedName.GetConnectionDn(hostUid));

            // Both static maps are filled only on a miss for this host UID, so each host costs one
            // pair of server calls for the life of the process. Entries are never removed, and a
            // failed call leaves both maps unchanged.
            if (!_hostToDtmMap.ContainsKey(hostUid)) {
               InternalVimApi_50.InternalvimService vimServiceForHost;
               InternalVimApi_50.InternalServiceInstanceContent content;

               // Will never get us an API version < 5.0, so no need to version it
               client.ConnectivityService.GetInternalVimService50(out vimServiceForHost, out content);
               var moRef = InteropHelper.ConvertToMoRef50(DistinguishedName.GetRdnValue(hostUid));

               InternalVimApi_50.ManagedObjectReference dynamicTypeManager;
               InternalVimApi_50.ManagedObjectReference managedMethodExecutor;
               // Both retrievals sit in one try so that a failure of either stores nothing. The
               // caller never sees a partial mapping with a DTM but no executor.
               try {
                  dynamicTypeManager = vimServiceForHost.RetrieveDynamicTypeManager(moRef);
                  managedMethodExecutor = vimServiceForHost.RetrieveManagedMethodExecuter(moRef);
               } catch (Exception e) {
                  // Server faults are wrapped by the error service of the client that owns this
                  // host's connection, not by any DtmCacheImpl instance's client, because this
                  // method is static.
                  throw client.ErrorService.ConvertRawServerException("Client20_DtmCacheImpl_GetDtmId_VIError", e);
               }

               _hostToDtmMap[hostUid] = InteropHelper.ConvertToStringId(dynamicTypeManager);
               // Also need the mapping in the reverse direction
               var appendedConnection = DistinguishedName.AppendRdn(DistinguishedName.GetConnectionDn(hostUid), "EsxCli",
                                                         InteropHelper.ConvertToStringId(dynamicTypeManager));
               // The key is the connection DN with an "EsxCli" RDN holding the DTM ID, the same
               // shape GetMmeMoRef builds from its own connection ID and a DTM ID. The executor is
               // only stored here, so GetMmeMoRef returns null for a DTM whose host never went
               // through this method.
               _dtmToMmeMap[appendedConnection] = managedMethodExecutor;
            }
            dtmId = _hostToDtmMap[hostUid];
         } else {
            // A null host UID yields the fixed public DTM ID with no server call and no cache
            // entry.
            dtmId = DYNAMIC_TYPE_MANAGER_ID;
         }
         return dtmId;
      }

      /// <summary>
      /// Gets the VI API ManagedMethodExecuter moref mapped to this DTM.
      /// </summary>
      /// <returns>The VI API ManagedMethodExecuter MoRef.</returns>
      public InternalVimApi_50.ManagedObjectReference GetMmeMoRef(string dtmId) {
         // The lookup key has to be built exactly as GetDtmId builds it, from the connection ID,
         // "EsxCli" and the DTM ID, or the lookup never hits.
         var lookupId = DistinguishedName.AppendRdn(_client.ConnectionId, "EsxCli",
                                      dtmId);
         InternalVimApi_50.ManagedObjectReference mmeMoRef = null;
         // Returns null when no executor has been recorded for this connection and DTM.
         if (_dtmToMmeMap.ContainsKey(lookupId)) {
            mmeMoRef = _dtmToMmeMap[lookupId];
         }
         return mmeMoRef;
      }

      #endregion
      #endregion

      #region Private methods

      // EsxCli methods
      /// <summary>
      /// Get all type information for the types understood by the DTM.
      /// 
      /// Note that we don't explicitly call the VI API method DynamicTypeManager.QueryTypeInfo
      /// because we use Impl caching and that method doesn't support caching.
      /// Instead, we keep a separate cache for DTM.QueryTypeInfo results.
      /// </summary>
      /// <returns>A DynamicMgrTypeInfo object containing everything the server knows 
      /// about all the types supported by the DTM.</returns>
      private InternalVimApi_50.DynamicTypeMgrAllTypeInfo GetEsxCliAllTypeInfo(string esxCliId) {
         if (!_esxCliTypeInfoCache.ContainsKey(esxCliId)) {
            var dtmMoRef = InteropHelper.ConvertToMoRef50(esxCliId);
            var allTypeInfo = GetAllTypeInfo(dtmMoRef, null);
            _esxCliTypeInfoCache[esxCliId] = allTypeInfo;
         }

         return _esxCliTypeInfoCache[esxCliId];
      }


      /// <summary>
      /// Get the managed object instance corresponding to the given DTM MoRef
      /// </summary>
      /// <param name="dtmMoRef"></param>
      /// <returns>MO instance descriptor</returns>
      private Dictionary<string, MoInstanceDescriptorImpl> GetMoInstance49(InternalVimApi_50.ManagedObjectReference dtmMoRef) {
         var retVal = new Dictionary<string, MoInstanceDescriptorImpl>();

         InternalVimApi_49.InternalVimService vimServiceForHost;
         InternalVimApi_49.InternalServiceInstanceContent vimContent;
         _client.ConnectivityService.GetInternalVimService49(out vimServiceForHost, out vimContent);

         var filterSpec = new InternalVimApi_49.DynamicTypeMgrMoFilterSpec();

         InternalVimApi_49.DynamicTypeMgrMoInstance[] moInstanceArray;
         // The 4.9 proxy needs its own reference type, so type and value are copied field by field
         // from the 5.0 reference.
         var mor = new InternalVimApi_49.ManagedObjectReference();
         mor.type = dtmMoRef.type;
         mor.Value = dtmMoRef.Value;
         try {
            moInstanceArray = vimServiceForHost.DynamicTypeMgrQueryMoInstances(mor, filterSpec);
         } catch (Exception e) {
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_GetMoInstances_ViError", e);
         }

         if (moInstanceArray != null) {
            foreach (var moInstance in moInstanceArray) {
               var moRefAndName = new MoInstanceDescriptorImpl(moInstance.id, moInstance.moType);
               // Dictionary.Add throws if the server returns two instances with the same ID. A
               // null array yields an empty map.
               retVal.Add(moInstance.id, moRefAndName);
            }
         }

         return retVal;
      }

      /// <summary>
      /// Get the managed object instance corresponding to the given DTM MoRef
      /// </summary>
      /// <param name="dtmMoRef"></param>
      /// <returns>MO instance descriptor</returns>
      private Dictionary<string,MoInstanceDescriptorImpl> GetMoInstance50(InternalVimApi_50.ManagedObjectReference dtmMoRef) {
         var retVal = new Dictionary<string, MoInstanceDescriptorImpl>();

         InternalVimApi_50.InternalvimService vimServiceForHost;
         InternalVimApi_50.InternalServiceInstanceContent vimContent;
         _client.ConnectivityService.GetInternalVimService50(out vimServiceForHost, out vimContent);

         var filterSpec = new InternalVimApi_50.DynamicTypeMgrMoFilterSpec();

         InternalVimApi_50.DynamicTypeMgrMoInstance[] moInstanceArray;
         try {
            moInstanceArray = vimServiceForHost.DynamicTypeMgrQueryMoInstances(dtmMoRef, filterSpec);
         } catch (Exception e) {
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_GetMoInstances_ViError", e);
         }

         if (moInstanceArray != null) {
            foreach (var moInstance in moInstanceArray) {
               var moRefAndName = new MoInstanceDescriptorImpl(moInstance.id, moInstance.moType);
               // Dictionary.Add throws if the server returns two instances with the same ID. A
               // null array yields an empty map.
               retVal.Add(moInstance.id, moRefAndName);
            }
         }

         return retVal;
      }


      /// <summary>
      /// Gets all type info understood by dtm, but only includes types
      /// where typeSubstring is a non-case sensitive substring of the 
      /// type name.
      /// </summary>
      /// <param name="dtmMoRef">The dtm for which to get type info.</param>
      /// <param name="typeSubstring">Type substring to perform subtring match on.</param>
      /// <returns></returns>
      private InternalVimApi_50.DynamicTypeMgrAllTypeInfo GetAllTypeInfo(
          InternalVimApi_50.ManagedObjectReference dtmMoRef,
          string typeSubstring) {
        // Same version switch as GetMoInstances. Callers always receive 5.0 types either way.
        return _client.ConnectivityService.IsApiVersionSupported(5, 0) ? GetAllTypeInfo50(typeSubstring, dtmMoRef) : GetAllTypeInfo49(typeSubstring, dtmMoRef);
      }

      private InternalVimApi_50.DynamicTypeMgrAllTypeInfo GetAllTypeInfo49(string typeSubstring, InternalVimApi_50.ManagedObjectReference dtmMoRef) {
         InternalVimApi_50.DynamicTypeMgrAllTypeInfo allTypeInfo;

         InternalVimApi_49.InternalVimService vimServiceForHost;
         InternalVimApi_49.InternalServiceInstanceContent vimContent;
         _client.ConnectivityService.GetInternalVimService49(out vimServiceForHost, out vimContent);

         var filterSpec = new InternalVimApi_49.DynamicTypeMgrTypeFilterSpec();
         filterSpec.typeSubstr = typeSubstring;

         // The 4.9 proxy needs its own reference type, so type and value are copied field by field
         // from the 5.0 reference.
         var mor = new InternalVimApi_49.ManagedObjectReference();
         mor.type = dtmMoRef.type;
         mor.Value = dtmMoRef.Value;

         try {
            // Conversion runs inside the try, so a failure while mapping to 5.0 types is reported
            // with the same error ID as a server fault.
            allTypeInfo = ConvertDTMAllTypeInfo(vimServiceForHost.DynamicTypeMgrQueryTypeInfo(mor, filterSpec));
         } catch (Exception e) {
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_QueryTypeInfo_ViError", e);
         }
         return allTypeInfo;
      }

       private InternalVimApi_50.DynamicTypeMgrAllTypeInfo GetAllTypeInfo50(string typeSubstring, InternalVimApi_50.ManagedObjectReference dtmMoRef) {
         InternalVimApi_50.DynamicTypeMgrAllTypeInfo allTypeInfo;

         InternalVimApi_50.InternalvimService vimServiceForHost;
         InternalVimApi_50.InternalServiceInstanceContent vimContent;
         _client.ConnectivityService.GetInternalVimService50(out vimServiceForHost, out vimContent);

         var filterSpec = new InternalVimApi_50.DynamicTypeMgrTypeFilterSpec();
         filterSpec.typeSubstr = typeSubstring;

         try {
            allTypeInfo = vimServiceForHost.DynamicTypeMgrQueryTypeInfo(dtmMoRef, filterSpec);
         } catch (Exception e) {
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_QueryTypeInfo_ViError", e);
         }
         return allTypeInfo;
      }

      #endregion

      #region VI API versioning helpers

      /// <summary>
      /// For container classes (that contain VI API data classes), converts the 4.9 API data type to
      /// the 5.0 API data type
      /// </summary>
      /// <param name="allTypeInfo"></param>
      /// <returns></returns>
      private static InternalVimApi_50.DynamicTypeMgrAllTypeInfo ConvertDTMAllTypeInfo(InternalVimApi_49.DynamicTypeMgrAllTypeInfo allTypeInfo) {
         // Each category keeps null when the 4.9 source is null, so absent categories stay absent
         // after conversion.
         return new InternalVimApi_50.DynamicTypeMgrAllTypeInfo {
                                                   dataTypeInfo = ConvertDataTypeInfo(allTypeInfo.dataTypeInfo),
                                                   enumTypeInfo = ConvertEnumTypeInfo(allTypeInfo.enumTypeInfo),
                                                   managedTypeInfo =
                                                      ConvertManagedTypeInfo(allTypeInfo.managedTypeInfo)
                                                };
      }

      /// <summary>
      /// For container classes (that contain VI API data classes), converts the 4.9 API data types to
      /// the 5.0 API data types
      /// </summary>
      /// <param name="annotation"></param>
      /// <returns></returns>
      private static InternalVimApi_50.DynamicTypeMgrAnnotation[] ConvertAnnotation(InternalVimApi_49.DynamicTypeMgrAnnotation[] annotation) {
         InternalVimApi_50.DynamicTypeMgrAnnotation[] convertedAnnotation = null;
         // Null stays null, and every element is copied into a new 5.0 object in the same order.
         // The parameter array is shared with the source.
         if (annotation != null) {
            convertedAnnotation = new InternalVimApi_50.DynamicTypeMgrAnnotation[annotation.Length];
            for (int i = 0; i < annotation.Length; i++) {
               convertedAnnotation[i] = new InternalVimApi_50.DynamicTypeMgrAnnotation();
               convertedAnnotation[i].name = annotation[i].name;
               convertedAnnotation[i].parameter = annotation[i].parameter;
            }
         }
         return convertedAnnotation;
      }

      private static InternalVimApi_50.DynamicTypeMgrPropertyTypeInfo[] ConvertPropertyInfo(InternalVimApi_49.DynamicTypeMgrPropertyTypeInfo[] propertyInfo) {
         InternalVimApi_50.DynamicTypeMgrPropertyTypeInfo[] convertedPropertyInfo = null;
         if (propertyInfo != null) {
            convertedPropertyInfo = new InternalVimApi_50.DynamicTypeMgrPropertyTypeInfo[propertyInfo.Length];
            for (int i = 0; i < propertyInfo.Length; i++) {
               convertedPropertyInfo[i] = new InternalVimApi_50.DynamicTypeMgrPropertyTypeInfo();
               convertedPropertyInfo[i].annotation = ConvertAnnotation(propertyInfo[i].annotation);
               convertedPropertyInfo[i].msgIdFormat = propertyInfo[i].msgIdFormat;
               convertedPropertyInfo[i].name = propertyInfo[i].name;
               convertedPropertyInfo[i].privId = propertyInfo[i].privId;
               convertedPropertyInfo[i].type = propertyInfo[i].type;
               convertedPropertyInfo[i].version = propertyInfo[i].version;
            }
         }
         return convertedPropertyInfo;
      }

      private static InternalVimApi_50.DynamicTypeMgrMethodTypeInfo[] ConvertMethodInfo(InternalVimApi_49.DynamicTypeMgrMethodTypeInfo[] methodInfo) {
         InternalVimApi_50.DynamicTypeMgrMethodTypeInfo[] convertedMethodtInfo = null;
         if (methodInfo != null) {
            convertedMethodtInfo = new InternalVimApi_50.DynamicTypeMgrMethodTypeInfo[methodInfo.Length];
            for (int i = 0; i < methodInfo.Length; i++) {
               convertedMethodtInfo[i] = new InternalVimApi_50.DynamicTypeMgrMethodTypeInfo();
               convertedMethodtInfo[i].annotation = ConvertAnnotation(methodInfo[i].annotation);
               convertedMethodtInfo[i].fault = methodInfo[i].fault;
               convertedMethodtInfo[i].name = methodInfo[i].name;
               convertedMethodtInfo[i].paramTypeInfo = ConvertParamInfo(methodInfo[i].paramTypeInfo);
               convertedMethodtInfo[i].privId = methodInfo[i].privId;
               convertedMethodtInfo[i].returnTypeInfo = ConvertParamInfo(methodInfo[i].returnTypeInfo);
               convertedMethodtInfo[i].version = methodInfo[i].version;
               convertedMethodtInfo[i].wsdlName = methodInfo[i].wsdlName;
            }
         }
         return convertedMethodtInfo;
      }

      private static InternalVimApi_50.DynamicTypeMgrParamTypeInfo[] ConvertParamInfo(InternalVimApi_49.DynamicTypeMgrParamTypeInfo[] paramInfo) {
         InternalVimApi_50.DynamicTypeMgrParamTypeInfo[] convertedParamInfo = null;
         if (paramInfo != null) {
            convertedParamInfo = new InternalVimApi_50.DynamicTypeMgrParamTypeInfo[paramInfo.Length];
            for (int i = 0; i < paramInfo.Length; i++) {
               // Each element is converted through the single-item overload below. Unlike the
               // array form, that overload does not accept a null input.
               convertedParamInfo[i] = ConvertParamInfo(paramInfo[i]);
            }
         }
         return convertedParamInfo;
      }

      private static InternalVimApi_50.DynamicTypeMgrParamTypeInfo ConvertParamInfo(InternalVimApi_49.DynamicTypeMgrParamTypeInfo paramInfo) {
         return new InternalVimApi_50.DynamicTypeMgrParamTypeInfo {
                                                     annotation =
                                                        ConvertAnnotation(paramInfo.annotation),
                                                     name = paramInfo.name,
                                                     privId = paramInfo.privId,
                                                     type = paramInfo.type,
                                                     version = paramInfo.version
                                                  };
      }

      private static InternalVimApi_50.DynamicTypeMgrDataTypeInfo[] ConvertDataTypeInfo(InternalVimApi_49.DynamicTypeMgrDataTypeInfo[] dataTypeInfo) {
         // Builds new 5.0 objects, converting nested annotations and properties recursively. Plain
         // fields such as the base are copied by reference.
         InternalVimApi_50.DynamicTypeMgrDataTypeInfo[] convertedDataTypeInfo = null;
         if (dataTypeInfo != null) {
            convertedDataTypeInfo = new InternalVimApi_50.DynamicTypeMgrDataTypeInfo[dataTypeInfo.Length];
            for (int i = 0; i < dataTypeInfo.Length; i++) {
               convertedDataTypeInfo[i] = new InternalVimApi_50.DynamicTypeMgrDataTypeInfo();
               convertedDataTypeInfo[i].@base = dataTypeInfo[i].@base;
               convertedDataTypeInfo[i].name = dataTypeInfo[i].name;
               convertedDataTypeInfo[i].version = dataTypeInfo[i].version;
               convertedDataTypeInfo[i].wsdlName = dataTypeInfo[i].wsdlName;
               convertedDataTypeInfo[i].annotation = ConvertAnnotation(dataTypeInfo[i].annotation);
               convertedDataTypeInfo[i].property = ConvertPropertyInfo(dataTypeInfo[i].property);
            }
         }
         return convertedDataTypeInfo;
      }

      private static InternalVimApi_50.DynamicTypeEnumTypeInfo[] ConvertEnumTypeInfo(InternalVimApi_49.DynamicTypeEnumTypeInfo[] enumTypeInfo) {
         InternalVimApi_50.DynamicTypeEnumTypeInfo[] convertedEnumTypeInfo = null;
         if (enumTypeInfo != null) {
            convertedEnumTypeInfo = new InternalVimApi_50.DynamicTypeEnumTypeInfo[enumTypeInfo.Length];
            for (int i = 0; i < enumTypeInfo.Length; i++) {
               convertedEnumTypeInfo[i] = new InternalVimApi_50.DynamicTypeEnumTypeInfo();
               convertedEnumTypeInfo[i].annotation = ConvertAnnotation(enumTypeInfo[i].annotation);
               convertedEnumTypeInfo[i].name = enumTypeInfo[i].name;
               convertedEnumTypeInfo[i].value = enumTypeInfo[i].value;
               convertedEnumTypeInfo[i].version = enumTypeInfo[i].version;
               convertedEnumTypeInfo[i].wsdlName = enumTypeInfo[i].wsdlName;
            }
         }
         return convertedEnumTypeInfo;
      }

      /// <summary>
      /// Managed types also convert their methods, which in turn convert their parameters and
      /// return info.
      /// </summary>
      private static InternalVimApi_50.DynamicTypeMgrManagedTypeInfo[] ConvertManagedTypeInfo(InternalVimApi_49.DynamicTypeMgrManagedTypeInfo[] managedTypeInfo) {
         InternalVimApi_50.DynamicTypeMgrManagedTypeInfo[] convertedManagedTypeInfo = null;
         if (managedTypeInfo != null) {
            convertedManagedTypeInfo = new InternalVimApi_50.DynamicTypeMgrManagedTypeInfo[managedTypeInfo.Length];
            for (int i = 0; i < managedTypeInfo.Length; i++) {
               convertedManagedTypeInfo[i] = new InternalVimApi_50.DynamicTypeMgrManagedTypeInfo();
               convertedManagedTypeInfo[i].@base = managedTypeInfo[i].@base;
               convertedManagedTypeInfo[i].annotation = ConvertAnnotation(managedTypeInfo[i].annotation);
               convertedManagedTypeInfo[i].name = managedTypeInfo[i].name;
               convertedManagedTypeInfo[i].property = ConvertPropertyInfo(managedTypeInfo[i].property);
               convertedManagedTypeInfo[i].version = managedTypeInfo[i].version;
               convertedManagedTypeInfo[i].wsdlName = managedTypeInfo[i].wsdlName;
               convertedManagedTypeInfo[i].method = ConvertMethodInfo(managedTypeInfo[i].method);
            }
         }
         return convertedManagedTypeInfo;
      }
      #endregion
   }
}
