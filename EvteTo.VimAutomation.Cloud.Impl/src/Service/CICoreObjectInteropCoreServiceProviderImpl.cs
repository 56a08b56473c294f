using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Threading;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
	/// <summary>
	/// A CICoreObjectInteropCoreServiceProviderImpl object provides the FindObject 
	/// function used to resolve the physical URI corresponding to a user-specified 
	/// OBN.
	/// </summary>
	internal class CICoreObjectInteropCoreServiceProviderImpl 
		: ObjectInteropCoreServiceProvider,
          ObjectInteropCoreServiceProvider2
    {
		private ObnCache _obnCache;
        [ThreadStatic]
        private static int _noRightsExceptionsThrown;

        #region ObjectInteropCoreServiceProvider second version methods

        /// <summary>
        /// To be called on connect after service instance has been installed, but before
        /// any object resolution will be done.
        /// </summary>
        public void CreateObjectCache()
        {
            lock (this)
            {
                _obnCache = new ObnCache();
            }
        }

        /// <summary>
        /// To be called on disconnect before any service component is uninstalled
        /// </summary>
        public void DestroyObjectCache()
        {
            _obnCache = null;
        }

        #endregion

        #region ObjectInteropCoreServiceProvider first version methods

        /// <summary>
		/// Searches for a set of named objects with name matching the specified 
        /// nameFilter. The PowerShell name matching operators can be used in the 
        /// nameFilter together with the contextList and the objectInterfaceTypesList.  
        /// The function supports interface-based resolution of objects.
		/// </summary>
        /// <param name="connectionIdList">Cloud connectionId of the Cloud connection to 
        /// search for objects.</param>
        /// <param name="objectNameList">Name pattern to match objects with.</param>
		/// <param name="objectInterfaceTypeList">Type list of the objects kinds to match.</param>
		/// <param name="contextList">List of parent entities for the search for referenced objects.</param>
		/// <returns>List of physical object identifiers matching the OBN.</returns>
		public List<NamedObjectInterop> GetObn(
			IList<string> connectionIdList,
            IList<string> objectNameList,
			IList<Type> objectInterfaceTypeList,
			IList<object> contextList)
		{
		    return GetObn(connectionIdList, objectNameList, objectInterfaceTypeList, contextList, null);
		}

        /// <summary>
        /// Searches for a set of named objects with name matching the specified 
        /// nameFilter. The PowerShell name matching operators can be used in the 
        /// nameFilter together with the contextList and the objectInterfaceTypesList.  
        /// The function supports interface-based resolution of objects.
        /// </summary>
        /// <param name="connectionIdList">Cloud connectionId of the Cloud connection to 
        /// search for objects.</param>
        /// <param name="objectNameList">Name pattern to match objects with.</param>
        /// <param name="objectInterfaceTypeList">Type list of the objects kinds to match.</param>
        /// <param name="contextList">List of parent entities for the search for referenced objects.</param>
        /// <param name="contextRelationName">Name of context relation</param>
        /// <returns>List of physical object identifiers matching the OBN.</returns>
        public List<NamedObjectInterop> GetObn(
            IList<string> connectionIdList,
            IList<string> objectNameList,
            IList<Type> objectInterfaceTypeList,
            IList<object> contextList,
            string contextRelationName)
        {
            var resultObjectList = new List<NamedObjectInterop>();
            // CIServer is handled locally from the open connections and removed from
            // objectInterfaceTypeList through the ref parameter, so the worker threads below never
            // ask a server for that type.
            resultObjectList.AddRange(GetCloudServersByName(objectNameList, ref objectInterfaceTypeList));
            
            var exceptionList = new List<VimException>();
            Exception unexpectedException = null;
            var waitHandleList = new List<WaitHandle>();

            foreach (string connectionId in connectionIdList)
            {
                var cloudInteropClient = CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(connectionId);
                
                if (cloudInteropClient != null)
                {
                    // One event per started thread; clients that cannot be found for a connection
                    // id start no thread and add no handle, so an empty or unknown list skips the
                    // wait entirely.
                    var completedEvent = new AutoResetEvent(false);
                    waitHandleList.Add(completedEvent);
                    var thread = new Thread(() =>
                    {
                        // Errors raised inside the scope are collected rather than thrown, so that
                        // one failing connection does not stop the results from the others; they
                        // are reported on the calling thread after all workers finish.
                        var errorCallback = (new StandardErrorCallback((ErrorHandler)null)).SetCollectedType(typeof(Exception));
                        try
                        {
                            try
                            {
                                using (var scope = new ErrorCallbackScope(errorCallback))
                                {
                                    var objectList = GetObjectsByName(cloudInteropClient, objectNameList, objectInterfaceTypeList, contextList, contextRelationName);

                                    // Worker threads append concurrently, so both shared lists are
                                    // only touched under their own lock.
                                    lock (resultObjectList)
                                    {
                                        resultObjectList.AddRange(objectList);
                                    }
                                }

                                if (errorCallback.CollectedErrors != null)
                                {
                                    lock (exceptionList)
                                    {
                                        exceptionList.AddRange(errorCallback.CollectedErrors);
                                    }
                                }
                            }
                            catch (VimException e)
                            {
                                lock (exceptionList)
                                {
                                    exceptionList.Add(e);
                                }
                            }
                            catch (Exception e)
                            {
                                lock (exceptionList)
                                {
                                    if (unexpectedException == null)
                                    {
                                        unexpectedException = e;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            completedEvent.Set();
                        }
                    }, 1048576);
                    thread.Start();
                }
            }

            if (waitHandleList.Count > 0)
            {
                // An STA thread may not call WaitHandle.WaitAll on several handles, so each handle
                // is waited on in turn; the result is the same because every worker always signals
                // its event in its finally block.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    foreach (WaitHandle singleHandle in waitHandleList)
                    {
                        WaitHandle.WaitAny(new WaitHandle[] { singleHandle });
                    }
                }
                else
                {
                    WaitHandle.WaitAll(waitHandleList.ToArray());
                }
            }

            if (exceptionList.Count > 0)
            {
                foreach (var e in exceptionList)
                {
                    // Errors are passed to the error service one by one only after all threads are
                    // done; the merged results are still returned.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                }
            }
            if (unexpectedException != null)
            {
                throw unexpectedException;
            }
            return resultObjectList;
        }

        /// <summary>
        /// Retrieve CloudServers from the user's connections.
        /// </summary>
        /// <param name="objectNameList">List of names to filter resulting objects by</param>
        /// <param name="objectInterfaceTypeList">List of object types to search for (by interface), 
        /// will be modified to remove the CIServer type.</param>
        /// <returns>List of CIServers</returns>
        private static List<NamedObjectInterop> GetCloudServersByName(IList<string> objectNameList,
            ref IList<Type> objectInterfaceTypeList)
        {
            bool hasCloudServerType = false;
            // The list is copied before removal so the caller's list is never modified; the ref
            // parameter is then pointed at the copy. The index is stepped back after each removal
            // so that adjacent CIServer entries are not skipped.
            var interfaceTypes = new List<Type>(objectInterfaceTypeList);
            for (int i = 0; i < interfaceTypes.Count; i++)
            {
                var interfaceType = interfaceTypes[i];
                if (interfaceType == typeof(CIServer))
                {
                    hasCloudServerType = true;
                    interfaceTypes.RemoveAt(i);
                    i--;
                }
            }
            objectInterfaceTypeList = interfaceTypes;

            var retVal = new List<NamedObjectInterop>();
            if (hasCloudServerType)
            {
                var allConnections =
                    CoreServiceFactory.CoreService.ConnectionService.ConnectionList;

                var cloudConnections = new List<CIServerInterop>();
                foreach (var connection in allConnections)
                {
                    // Connections are checked against the CIServer interface but stored as
                    // CIServerInterop, so the cast assumes every CIServer connection also
                    // implements CIServerInterop.
                    if (connection is CIServer)
                    {
                        cloudConnections.Add((CIServerInterop) connection);
                    }
                }

                retVal.AddRange(FilterCollection(CommonUtil.UpcastList<CIServerInterop, NamedObjectInterop>(cloudConnections), objectNameList));
            }
            return retVal;
        }

		/// <summary>
		/// Returns a unique object identifier
		/// </summary>
		public VIObjectCore GetObjectById(string id)
		{
            if (id == null)
            {
                throw new ArgumentNullException();
            }
            VIObjectCore result = null;

			return result;
		}

        /// <summary>
        /// Finds all objects by name on the specified client and context.
        /// </summary>
        protected virtual List<NamedObjectInterop> GetObjectsByName(CIClient client, IList<string> nameList,
            IList<Type> interfaceTypeList, IList<object> contextList, string contextRelationName)
        {
            var result = new List<NamedObjectInterop>();
            // A null name list stays null and is passed on as a null filter to the cache and
            // server queries; a copy is used otherwise so later changes to the caller's list do
            // not affect the cache key.
            string[] nameFilter = nameList == null
                ? null
                : (new List<string>(nameList)).ToArray();
            // This counter is kept per thread, so each worker thread started in GetObn resets and
            // counts only its own client search. The check below compares it with the number of
            // interface types requested for this client.
            _noRightsExceptionsThrown = 0;
            List<NamedObjectInterop> resultObjects;
            foreach (var interfaceType in interfaceTypeList)
            {
                // HandleError swallows no-rights errors for this type and counts them, while other
                // errors go to the outer callback.
                using (new ErrorCallbackScope(new CustomErrorCallback(HandleError)))
                {
                    try
                    {
                        // Once filled from the first type, contextList is reused for every
                        // following type, because the parameter itself is assigned.
                        if (contextList == null)
                            contextList = GetDefaultContextByType(client, interfaceType);
                        
                        foreach(var context in contextList)
                        {
                            // The cache lookup and the server query run under one lock, so
                            // parallel searches on different connections are serialised here, and
                            // a miss is filled only once per key. Without a cache (before
                            // CreateObjectCache, or after DestroyObjectCache) the server is asked each time.
                            var obnCache = _obnCache;
                            if (obnCache == null)
                                resultObjects = GetObjectListFromServer(nameFilter, client, interfaceType, context, contextRelationName);
                            else
                            lock (obnCache)
                            {
                                // Query the cache first
                                if (!obnCache.TryGetObjectList(client, interfaceType, context, nameFilter,
                                                                out resultObjects))
                                {
                                    // Get the resultObjects from server
                                    resultObjects = GetObjectListFromServer(nameFilter, client, interfaceType, context, contextRelationName);

                                    // Store return value in cache
                                    obnCache.InsertObjectList(client, interfaceType, context, nameFilter, resultObjects);
                                }                                
                            }
                            result.AddRange(resultObjects);
                        } 
                    }
                    catch (CIInvalidSystemOperationException)
                    {
                        // occurs when the item is not visible to the user. don't 
                        // throw a failure for each type and check the end result if an
                        // error was thrown inside the action.
                        _noRightsExceptionsThrown++;
                    }
                }
            }

            // Only when every requested type failed for lack of rights is one combined exception
            // thrown. Partial failures are dropped and the types that could be read still return
            // results. With 3 types and 3 no-rights failures it throws; with 3 types and 2
            // failures it returns the matches from the third type.
            if (_noRightsExceptionsThrown > 0 && _noRightsExceptionsThrown == interfaceTypeList.Count)
            {
                throw new CISystemObnOperationException(nameList, interfaceTypeList, 
                    "CloudImpl_Core_GetObjectsByName_CloudSystemObnOperation_Unavailable", null, null, client.ConnectionId);
            }
            // The server queries already take the name filter, but the final result is matched
            // again against the wildcard patterns, so that cached lists and the contexts that
            // ignore the filter give consistent results.
            return FilterCollection(result, nameList);
        }

        /// <summary>
        /// Returning true marks the error as handled, so it is neither thrown nor collected.
        /// </summary>
        private bool HandleError(VimException error)
        {
            var retVal = false;
            if (error is CIException && IsNoRightsException((CIException)error))
            {
                _noRightsExceptionsThrown++;
                retVal = true;
            }
            return retVal;
        }

        private static List<NamedObjectInterop> GetObjectListFromServer(string[] nameFilter, CIClient client, Type interfaceType, object contextEntity, String contextRelationName)
        {
            var resultObjects = new List<NamedObjectInterop>();
            // The checks are tried in order and the first assignable type wins, so an interface
            // type that derives from more than one of these is resolved by the earliest branch. A
            // type matching none returns an empty list.
            if (typeof(Org).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<OrgInterop, NamedObjectInterop>(client.OrganizationService.GetCloudOrganization(nameFilter)));
            }
            else if (typeof(Catalog).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<CatalogInterop, NamedObjectInterop>(client.CatalogService.GetCloudCatalog(nameFilter, null, false)));
            }
            else if (typeof(ExternalNetwork).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<ExternalNetworkInterop, NamedObjectInterop>(client.ExternalNetworkService.GetCloudExternalNetwork(nameFilter, null, null)));
            }
            else if (typeof(ProviderVdc).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<ProviderVdcInterop, NamedObjectInterop>(client.ProviderVdcService.GetProviderVdc(nameFilter, null, null)));
            }
            else if (typeof(OrgNetwork).IsAssignableFrom(interfaceType))
            {
                // An unknown relation name falls through the switch and returns no org networks.
                switch (contextRelationName)
                {
                    case "VAppInSameOrg":
                    {
                        if (contextEntity is CIVApp)
                        {
                            // The context is converted to the interop version before the lookup; a
                            // context of the wrong kind fails with an ArgumentException, which is
                            // not a no-rights error and so is not counted.
                            var vApp = ((VersionedObjectInterop)contextEntity).ConvertToVersion<CIVAppInterop>();
                            resultObjects.AddRange(GetOrgNetworkListByNameAndVAppInSameOrg(nameFilter, client, vApp));
                        }
                        else
                        {
                            throw new ArgumentException(String.Format("An OBN attempt was made for target type OrgNetwork with relation {0} but a context " +
                                "object was not of type {1}", contextRelationName, typeof(CIVApp)));
                        }
                    }
                        break;
                    case "VAppNetworkInSameOrg":
                    {
                        if (contextEntity is CIVAppNetwork)
                        {
                            var vAppNetwork = ((VersionedObjectInterop)contextEntity).ConvertToVersion<CIVAppNetworkInterop>();
                            resultObjects.AddRange(GetOrgNetworkListByNameAndVAppNetworkInSameOrg(nameFilter,
                                (CIClientImpl) client, vAppNetwork));
                        }
                        else
                        {
                            throw new ArgumentException(String.Format("An OBN attempt was made for target type OrgNetwork with relation {0} but a context " +
                                "object was not of type {1}", contextRelationName, typeof(CIVAppNetwork)));
                        }
                    }
                        break;
                    case null:
                        resultObjects.AddRange(CommonUtil.UpcastList<OrgNetworkInterop, NamedObjectInterop>(client.OrganizationNetworkService.GetCloudOrganizationNetwork(nameFilter, null, null, null, null)));
                        break;
                }
            }
            else if (typeof(NetworkPool).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<NetworkPoolInterop, NamedObjectInterop>(client.NetworkPoolService.GetCloudNetworkPool(nameFilter)));
            }
            else if (typeof(OrgVdc).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<OrgVdcInterop, NamedObjectInterop>(client.OrganizationVdcService.GetOrganizationVdc(nameFilter, null, null)));
            }
            else if (typeof(CIVAppTemplate).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<CIVAppTemplateInterop, NamedObjectInterop>(client.VAppTemplateService.GetCloudVAppTemplate(nameFilter, null, null)));
            }
            else if (typeof(CIVM).IsAssignableFrom(interfaceType))
            {
                // The context narrows the VM search only when it is a vApp; any other context
                // searches all VMs.
                resultObjects.AddRange(CommonUtil.UpcastList<CIVMInterop, NamedObjectInterop>(client.VMService.GetCloudVM(null, nameFilter, null, null, null, null, contextEntity != null && contextEntity is CIVAppInterop ? new List<CIVAppInterop>(new CIVAppInterop[]{contextEntity as CIVAppInterop}) : null)));
            }
            else if (typeof(CIUser).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<CIUserInterop, NamedObjectInterop>(client.UserService.GetUser(nameFilter, null, null)));
            }
            else if (typeof(CIRole).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<CIRoleInterop, NamedObjectInterop>(client.RoleService.GetRole(nameFilter, null)));
            }
            else if (typeof(CIVApp).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<CIVAppInterop, NamedObjectInterop>(client.VAppService.GetCloudVApp(nameFilter, null, null, null, null, null)));
            }
            else if (typeof(Media).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<MediaInterop, NamedObjectInterop>(client.MediaService.GetCloudMedia(nameFilter, null, null)));
            }
            else if (typeof(CIVAppNetwork).IsAssignableFrom(interfaceType))
            {
                resultObjects.AddRange(CommonUtil.UpcastList<CIVAppNetworkInterop, NamedObjectInterop>(client.VAppNetworkService.GetVAppNetwork((CIVAppInterop[])null, nameFilter, null)));
            }
            return resultObjects;
        }

        /// <summary>
        /// Retrieves a set of OrgNetworks by name filter in the same organization 
        /// as the specified vApp.  
        /// </summary>
        private static IEnumerable<NamedObjectInterop> GetOrgNetworkListByNameAndVAppInSameOrg(
            string[] nameFilter, 
            CIClient client, 
            CIVAppInterop vapp)
        {
            var orgNetworkStream = client.OrganizationNetworkService.GetCloudOrganizationNetwork(
                nameFilter,
                new OrgInterop[] { vapp.Org.ConvertToVersion<OrgInterop>() },
                null, 
                null, 
                null);
            
            foreach (var orgNetwork in orgNetworkStream)
            {
                yield return orgNetwork;
            }
        }

        /// <summary>
        /// Retrieves a set of OrgNetworks by name filter in the same organization 
        /// as the specified vAppNetwork.  
        /// </summary>
        private static IEnumerable<NamedObjectInterop> GetOrgNetworkListByNameAndVAppNetworkInSameOrg(
            string[] nameFilter, 
            CIClientImpl client, 
            CIVAppNetworkInterop vAppNetwork)
        {
            OrgInterop org;
            // A system administrator can see every organization, so the vApp's own organization is
            // used; other users are limited to the organization they are connected to.
            if (client.ConnectivityService.IsSysAdmin())
            {
                org = vAppNetwork.VApp.Org.ConvertToVersion<OrgInterop>();
            }
            else
            {
                org = client.OrganizationService.GetConnectedOrganization();
            }

            var orgNetworkStream = client.OrganizationNetworkService.GetCloudOrganizationNetwork(
                nameFilter,
                new OrgInterop[] { org },
                null,
                null,
                null);

            foreach (var orgNetwork in orgNetworkStream)
            {
                yield return orgNetwork;
            }
        }

        private static List<object> GetDefaultContextByType(CIClient client, Type interfaceType)
        {
            // A single null context means the search is not scoped to any parent object.
            var contextList = new List<object>
                                  {
                                      null
                                  };
            return contextList;
        }

        static List<NamedObjectInterop> FilterCollection(
            IEnumerable<NamedObjectInterop> nonFilteredCollection, IList<String> nameList)
        {
            var retVal = new List<NamedObjectInterop>();
            // The patterns are built once and then applied to every item name.
            var wildcardPatterns = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(nameList);
            foreach (var item in nonFilteredCollection)
            {
                if (EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(wildcardPatterns, item.Name))
                {
                    retVal.Add(item);
                }
            }
            return retVal;
        }

        private static bool IsNoRightsException(CIException e)
        {
            var retVal = false;
            // Both access violations and invalid system operations are treated as missing rights.
            if (ExceptionUtil.IsAccessViolationException(e) || e is CIInvalidSystemOperationException)
            {
                retVal = true;
            }
            return retVal;
        }

        #endregion
	}
}
