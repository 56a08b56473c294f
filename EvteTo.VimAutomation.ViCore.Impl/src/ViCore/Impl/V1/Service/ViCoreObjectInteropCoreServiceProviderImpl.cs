/*
 * Resolves object names to VI objects on the listed connections by running one worker thread per
 * connection and merging what the threads find. GetObn first takes VIServer out of the requested
 * types and matches open server connections itself. Each worker then calls GetObjectsByName, which
 * reads an object list for every type and context from the shared ObnCache when one exists, or
 * from the server otherwise, and keeps the names that match the wildcards. Inventory types come
 * back as partial objects, which ProcessItemList replaces with full objects in one batch per
 * client. Worker errors reach the error service on the calling thread, and the first unexpected
 * exception is then thrown again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;

using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using NamedObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    /// <summary>
    /// Object-by-name lookup used by the core service; one instance holds the optional name cache
    /// that all connection threads share.
    /// </summary>
    internal class ViCoreObjectInteropCoreServiceProviderImpl : ObjectInteropCoreServiceProvider
    {

        #region Object cache

        /// <summary>
        /// Null until CreateObjectCache runs and again after DestroyObjectCache; readers copy it
        /// into a local before use, so a cache they already hold stays usable while it is being
        /// replaced.
        /// </summary>
        private ObnCache _obnCache;

        /// <summary>
        /// Starts a fresh, empty cache; any earlier cache object is dropped, not cleared, so
        /// threads still holding it finish against the old contents.
        /// </summary>
        public void CreateObjectCache()
        {
            lock (this)
            {
                _obnCache = new ObnCache();
            }
        }

        /// <summary>
        /// Turns caching off; later lookups go straight to the server until CreateObjectCache is
        /// called again.
        /// </summary>
        public void DestroyObjectCache()
        {
            _obnCache = null;
        }

        #endregion

        #region GetObn

        /// <summary>
        /// Returns every object matching any name in objectNameList, for any requested type, across
        /// the given connections; VIServers are matched against all open connections, whatever
        /// connectionIdList says.
        /// </summary>
        public List<EvteTo.VimAutomation.Sdk.Interop.V1.NamedObjectInterop> GetObn(
            IList<string> connectionIdList,
            IList<string> objectNameList,
            IList<Type> objectInterfaceTypeList,
            IList<Object> contextList)
        {
            // Shared by all worker threads, so each AddRange into it happens under lock (ret);
            // VIServers come first, then each connection's objects in the order the threads
            // finish.
            var ret = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();

            // Get all VIServers, disregarding the connection list.
            ret.AddRange(GetViServersByName(objectNameList, ref objectInterfaceTypeList));

            // Get the rest of the objects.
            var exceptionList = new List<VimException>();
            // Only the first non-VimException from any worker is kept; it is written under the
            // exceptionList lock so two failing threads cannot both set it.
            Exception workerException = null;
            // One event per started thread; the calling thread blocks on these before reading ret
            // or the error lists.
            var threadDoneEventList = new List<WaitHandle>();
            // GetViServersByName has already replaced objectInterfaceTypeList with a copy that has
            // no VIServer entries, and the threads below capture that filtered list.
            foreach (var connId in connectionIdList)
            {
                // Connection ids with no client are skipped without error, so an unknown id simply
                // adds no objects.
                var client = EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connId);
                if (client != null)
                {
                    // Created unsignalled and set in the finally block, so the wait below ends
                    // even when the worker throws.
                    var completedEvent = new AutoResetEvent(false);
                    threadDoneEventList.Add(completedEvent);
                    var t = new Thread(() =>
                        {
                            // Set up to collect errors of any Exception type, so errors reported
                            // through the callback inside the scope are gathered into
                            // CollectedErrors rather than handled on this worker thread.
                            var callback = new StandardErrorCallback((ErrorHandler)null)
                                .SetCollectedType(new Type[] { typeof(Exception) });

                            // Errors are only recorded here; reporting waits for the calling
                            // thread so that all connections finish first.
                            try
                            {
                                // The scope must wrap the whole lookup so every error reported
                                // while fetching this connection's objects reaches this callback
                                // and not a handler on another thread.
                                using (new ErrorCallbackScope(callback))
                                {
                                    // The lookup runs outside the ret lock, so connections query
                                    // their servers in parallel and only the merge is serialized.
                                    var clientObjects = GetObjectsByName(client, objectNameList, objectInterfaceTypeList, contextList);
                                    lock (ret)
                                    {
                                        ret.AddRange(clientObjects);
                                    }
                                }

                                // Read after the scope has been disposed, once this connection's
                                // lookup is finished.
                                if (callback.CollectedErrors != null)
                                {
                                    lock (exceptionList)
                                    {
                                        exceptionList.AddRange(callback.CollectedErrors);
                                    }
                                }
                            }
                            catch (VimException extException)
                            {
                                // A VimException that escapes the callback scope is kept the same
                                // way as a collected one. The first exception of any other type is
                                // kept and thrown again on the calling thread.
                                lock (exceptionList)
                                {
                                    exceptionList.Add(extException);
                                }
                            }
                            catch (Exception otherException)
                            {
                                // Shares the exceptionList lock so the check and the assignment of
                                // workerException happen as one step.
                                lock (exceptionList)
                                {
                                    if (workerException == null)
                                    {
                                        workerException = otherException;
                                    }
                                }
                            }
                            finally
                            {
                                // Signalled on success and on every failure path, so the caller
                                // never waits on a thread that has already ended.
                                completedEvent.Set();
                            }
                        }, 1048576); // This thread takes a connection,
                                            // makes several API calls to the server
                                            // and could guess what else.
                                            // The default thread stack is not enough.
                    t.Start();
                }
            }

            // With no usable connections no thread started, and the method goes straight to error
            // processing and ProcessItemList.
            if (threadDoneEventList.Count > 0)
            {
                // WaitHandle.WaitAll is not supported for several handles on an STA thread, so an
                // STA caller waits for each event in turn; the result is the same, all threads
                // done.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    foreach (var doneEvent in threadDoneEventList)
                    {
                        // Waiting on a one-element array blocks until that thread's event is set.
                        WaitHandle.WaitAny(new WaitHandle[] { doneEvent });
                    }
                }
                else
                {
                    // On an MTA thread all events are awaited in one call.
                    WaitHandle.WaitAll(threadDoneEventList.ToArray());
                }
            }

            // Every collected VimException is passed to the error service on the calling thread,
            // before any unexpected worker exception is thrown below.
            if (exceptionList.Count > 0)
            {
                foreach (var vimEx in exceptionList)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(vimEx);
                }
            }

            // Thrown only after all threads have finished and the VimExceptions have been
            // processed, so those errors are not lost when a worker also failed.
            if (workerException != null)
            {
                throw workerException;
            }

            // Partial inventory objects are swapped for full ones before the list is widened to
            // the SDK interop type.
            return CommonUtil.UpcastList<NamedObjectInterop, EvteTo.VimAutomation.Sdk.Interop.V1.NamedObjectInterop>(ProcessItemList(ret));
        }

        /// <summary>
        /// For each type and each context, fetches that type's objects from the cache or the server
        /// and then keeps only those whose name matches nameList.
        /// </summary>
        protected virtual List<NamedObjectInterop> GetObjectsByName(
        
            EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client,
            IList<string> nameList,
            IList<Type> interfaceTypeList,
            IList<Object> contextList)
        {
            var ret = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();

            foreach (var type in interfaceTypeList)
            {
                // Once replaced, contextList keeps the default list for the remaining types in
                // this call, since it is not reset per type.
                if (contextList == null)
                {
                    // Default context.
                    contextList = GetDefaultContextByType(client, type);
                }
                // Cast to the non-generic IEnumerable so any context list can be walked; with the
                // default list the loop runs once with a null context.
                foreach (var context in (System.Collections.IEnumerable)contextList)
                {
                    List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> objectList;
                    // The cache is shared by all connection threads. Without one (before
                    // CreateObjectCache, or after DestroyObjectCache) the server is asked each time.
                    var obnCache = _obnCache;
                    // With no cache, each type and context pair costs one server round trip per
                    // call.
                    if (obnCache == null)
                    {
                        objectList = GetObjectListFromServer(client, type, context);
                    }
                    else
                    lock (obnCache)
                    {
                        // The lookup and the insert sit under one lock on the cache, so two
                        // connection threads cannot both miss and fetch the same entry; the server
                        // call also holds the lock, so other threads wait on it meanwhile.
                        if (!obnCache.TryGetObjectList(client, type, context, out objectList))
                        {
                            objectList = GetObjectListFromServer(client, type, context);
                            // Entries are stored per client, type and context, so the same type
                            // with another context or on another connection is fetched separately.
                            obnCache.InsertObjectList(client, type, context, objectList);
                        }
                    }
                    // Cached lists are appended into ret, not handed out, so the name filter below
                    // does not change the cached entry.
                    ret.AddRange(objectList);
                }
            }

                // Filtering runs after all types and contexts are gathered, so the cache holds
                // every object of a type and not just the matching names.
                return FilterCollection(ret, nameList);
        }

        /// <summary>
        /// Checks the connection, then sends inventory types to the partial-object query and all
        /// other types to the per-type service calls.
        /// </summary>
        private List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> GetObjectListFromServer(
            EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client,
            Type type,
            object contextEntity)
        {
                // Runs before any query so that a dropped connection is noticed here and not deep
                // inside one of the service calls.
                client.ConnectivityService.TryVerifyIsConnected();
            var retItemList = new List< EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();
            
            // A type counts as inventory when it implements an interface whose simple name equals
            // that of InventoryItem.
            if (type.GetInterface(typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.InventoryItem).Name) != null)
            {
                retItemList.AddRange(GetInventoryObjectList(client,type, contextEntity));
            }
            else
            {
                retItemList.AddRange(GetNonInventoryObjectList(client, type, contextEntity));
            }

            return retItemList;
        }

        /// <summary>
        /// Asks the inventory service for partial objects of the one requested type;
        /// ProcessItemList later loads their full data.
        /// </summary>
        private static List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> GetInventoryObjectList(
            EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, Type interfaceType, object contextEntity)
        {
            var retItemList = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();

            // vApps are not supported before API version 4.0.
            if (interfaceType == typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp) && client.ConnectivityService.IsApiVersionSupported(4, 0) == false)
            {
                // An empty list here is a normal result, not an error, and the name filter then
                // matches nothing.
                return retItemList;
            }

            // The PartialObject list is widened to the NamedObjectInterop list that callers merge.
            retItemList = CommonUtil.UpcastList<PartialObject, NamedObjectInterop>(
                    client.InventoryService.RetrievePartialObjectsOfType(new[] { interfaceType }));

            return retItemList;
        }

        /// <summary>
        /// Picks one service call by testing interfaceType against each known type in order; the
        /// first branch that fits wins and any type that fits none returns an empty list.
        /// </summary>
        private List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> GetNonInventoryObjectList(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, Type interfaceType, object contextEntity)
        {
            var retItemList = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();
            
            if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore).IsAssignableFrom(interfaceType))
            {
                // Every datastore on the connection is fetched; narrowing by name happens later in
                // FilterCollection.
                retItemList.AddRange(client.StorageService.GetDatastore(null, null, null, false));
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreCluster).IsAssignableFrom(interfaceType))
            {
                                // On servers below API 5.0 no datastore clusters are asked for and
                                // the list stays empty.
                                if (client.ConnectivityService.IsApiVersionSupported(5, 0))
                                {
                    // The stream is fully read into an array before it is added, so the call
                    // returns only after every cluster is retrieved.
                    retItemList.AddRange(CommonUtil.CollectStreamToArray(
                        client.StorageService.GetDatastoreClusterStream((VIObjectInterop[])null, null)));
                                }
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSCustomizationSpec).IsAssignableFrom(interfaceType))
            {
                                // This spec lookup goes through the core service factory with the
                                // client passed in, not through a service on the client.
                                retItemList.AddRange(CommonUtil.UpcastList<OSCustomizationSpecInterop,
                                    EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(null, null, null, client)));
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Stat.StatInterval).IsAssignableFrom(interfaceType))
            {
                                retItemList.AddRange(CommonUtil.UpcastList<StatIntervalInterop,
                                    EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.RuntimeDataService.GetStatsInterval(null, null)));
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.DistributedSwitch).IsAssignableFrom(interfaceType))
            {
                // Below API 4.0 distributed switches are not requested and the result is empty.
                if (client.ConnectivityService.IsApiVersionSupported(4, 0))
                {
                    // A host or virtual machine context narrows the switch query to that one
                    // entity; any other context, including the default null, asks for all
                    // switches.
                    if (contextEntity is EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop || contextEntity is VirtualMachineInterop)
                    {
                        retItemList.AddRange(CommonUtil.UpcastList<VirtualSwitchBaseInterop, NamedObjectInterop>(client.VirtualNetworkService.GetVirtualSwitch(null, null, CommonUtil.CreateSingleElementList<VIObjectInterop>((VIObjectInterop)contextEntity), false, true)));
                    }
                    else
                    {
                        // Same call as above with no entity list; only the last two flags differ
                        // from the standard-switch query further down.
                        retItemList.AddRange(CommonUtil.UpcastList<VirtualSwitchBaseInterop, NamedObjectInterop>(client.VirtualNetworkService.GetVirtualSwitch(null, null, null, false, true)));
                    }
                }
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.VirtualSwitch).IsAssignableFrom(interfaceType))
            {
                // A host or VM context uses the overload for that entity; otherwise all switches
                // are requested with the flags set the other way round from the distributed case.
                if (contextEntity is EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop)
                {
                    retItemList.AddRange(CommonUtil.UpcastList<VirtualSwitchInterop, NamedObjectInterop>(client.VirtualNetworkService.GetVirtualSwitch((EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop)contextEntity)));
                }
                else
                    if (contextEntity is VirtualMachineInterop)
                    {
                        retItemList.AddRange(CommonUtil.UpcastList<VirtualSwitchInterop, NamedObjectInterop>(client.VirtualNetworkService.GetVirtualSwitch((VirtualMachineInterop)contextEntity)));
                    }
                    else
                    {
                        retItemList.AddRange(CommonUtil.UpcastList<VirtualSwitchBaseInterop, NamedObjectInterop>(client.VirtualNetworkService.GetVirtualSwitch(null, null, null, true, false)));
                    }
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile.VMHostProfile).IsAssignableFrom(interfaceType))
            {
                // Host profiles are only requested from servers at API 4.0 or above.
                if (client.ConnectivityService.IsApiVersionSupported(4, 0))
                {
                    retItemList.AddRange(CommonUtil.UpcastList<VMHostProfileInterop, NamedObjectInterop>(client.SystemManagementService.GetVMHostProfile(null, null, null, null, null)));
                }
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Alarm.AlarmDefinition).IsAssignableFrom(interfaceType))
            {
                // The alarm service is fetched per client from the factory, so each connection
                // thread uses its own connection's service.
                var alarmSvc = (EvteTo.VimAutomation.ViCore.Interop.V1.Service.AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(client, typeof(EvteTo.VimAutomation.ViCore.Interop.V1.Service.AlarmService));
                retItemList.AddRange(CommonUtil.UpcastList<AlarmDefinitionInterop, NamedObjectInterop>(alarmSvc.GetAlarmDefinition(null, null, null, null)));
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement.CustomAttribute).IsAssignableFrom(interfaceType))
            {
                                // Include unset annotations is by default false.
                                retItemList.AddRange(CommonUtil.UpcastList<CustomAttributeInterop, NamedObjectInterop>(client.InventoryService.GetAnnotation(null, null, null, false)));
            }
            else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostTimeZone).IsAssignableFrom(interfaceType))
            {
                                // The context is cast to a host with no type check; with the
                                // default context this passes null to the time zone query.
                                retItemList.AddRange(CommonUtil.UpcastList<EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMHostTimeZoneInterop,
                                    EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.SystemManagementService.GetVMHostAvailableTimeZone((EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop)contextEntity, null)));
            }
                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.IScsiHba).IsAssignableFrom(interfaceType))
                        {
                            // Because the first matching branch wins, a type assignable to both
                            // IScsiHba and Hba is served by this branch and not by the Hba one
                            // below.
                            retItemList.AddRange(CommonUtil.UpcastList<IScsiHbaInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.StorageService.GetVMHostIScsiHba(null)));
                        }

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Hba).IsAssignableFrom(interfaceType))
                        {
                            // Reached only for Hba types that did not match IScsiHba above.
                            retItemList.AddRange(CommonUtil.UpcastList<HbaInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.StorageService.GetVMHostHba(null, null)));
                        }

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.IScsiHbaTarget).IsAssignableFrom(interfaceType))
                        {
                            retItemList.AddRange(CommonUtil.UpcastList<IScsiHbaTargetInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.StorageService.GetIScsiHbaTarget(null, null)));
                        }
                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Account.HostUserAccount).IsAssignableFrom(interfaceType))
                        {
                            // The two flags select user accounts here; the group and combined
                            // branches below use the other combinations.
                            retItemList.AddRange(CommonUtil.UpcastList<VIAccountInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.SystemManagementService.GetVIAccount(null, null, true, false)));
                        }
                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Account.HostGroupAccount).IsAssignableFrom(interfaceType))
                        {
                            // Checked before HostAccount, so a group account type never falls
                            // through to the combined user-and-group query.
                            retItemList.AddRange(CommonUtil.UpcastList<VIAccountInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.SystemManagementService.GetVIAccount(null, null, false, true)));
                        }

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Account.HostAccount).IsAssignableFrom(interfaceType))
                        {
                            // Reached only by account types that matched neither of the two
                            // branches above, and asks for both kinds.
                            retItemList.AddRange(CommonUtil.UpcastList<VIAccountInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.SystemManagementService.GetVIAccount(null, null, true, true)));
                        }


                        #region PermissionManagement

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement.VIAccount).IsAssignableFrom(interfaceType))
                        {
                            // Stays null when the lookup throws NotFound, which leaves the result
                            // empty.
                            VIAccountInterop[] accounts = null;
                            try
                            {
                                // The context is taken as an account name, cast to string without
                                // a check, and both kinds of account are searched.
                                accounts = client.SystemManagementService.GetVIAccount(new string[] { (string)contextEntity }, true, true);
                            }
                            catch (NotFound)
                            {
                                // must have been a non existing usr / group name.
                            }
                            // A missing name gives an empty list rather than an error, so the name
                            // filter later matches nothing for it.
                            if (accounts != null)
                            {
                                retItemList.AddRange(CommonUtil.UpcastList<VIAccountInterop, NamedObjectInterop>(accounts));
                            }
                        }
                        else if (typeof(Role).IsAssignableFrom(interfaceType))
                        {
                            retItemList.AddRange(CommonUtil.UpcastList<RoleInterop,
                                NamedObjectInterop>(client.InventoryService.GetRole(null, null)));
                        }
                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement.PrivilegeGroup).IsAssignableFrom(interfaceType))
                        {
                            // The privilege query's result is narrowed to PrivilegeGroupInterop
                            // before being widened to NamedObjectInterop; the Privilege branch
                            // below passes true for the second flag instead.
                            retItemList.AddRange(CommonUtil.UpcastList<PrivilegeGroupInterop, NamedObjectInterop>(
                                    CommonUtil.DowncastList<PrivilegeInterop, PrivilegeGroupInterop>(client.InventoryService.GetPrivilege(true, false, null, null))));
                        }
                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement.Privilege).IsAssignableFrom(interfaceType))
                        {
                            retItemList.AddRange(CommonUtil.UpcastList<PrivilegeInterop,
                                NamedObjectInterop>(client.InventoryService.GetPrivilege(true, true, null, null)));
                        }
                        #endregion

                        #region Host.Networking

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic.PhysicalNic).IsAssignableFrom(interfaceType))
                        {
                            // The context can be a host object or a host id string; any other
                            // context, including null, yields no adapters.
                            if (contextEntity is EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop)
                            {
                                retItemList.AddRange(CommonUtil.UpcastList<HostNicInterop,
                                    NamedObjectInterop>(client.VirtualNetworkService.GetVMHostNetworkAdapter((EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop)contextEntity, true, false, false, null, null)));
                            }
                            else if (contextEntity is string)
                            {
                                // A string context is resolved to its host by managed object id
                                // before the adapter query.
                                EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop vmHost = client.MoService.GetMoById<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>((string)contextEntity);
                                retItemList.AddRange(CommonUtil.UpcastList<HostNicInterop,
                                    NamedObjectInterop>(client.VirtualNetworkService.GetVMHostNetworkAdapter(vmHost, true, false, false, null, null)));
                            }
                        }
                        #endregion

                        #region Host.Storage.Scsi

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLunPath).IsAssignableFrom(interfaceType))
                        {
                            // Any exception, including a failed cast of the context, leaves the
                            // result empty.
                            try
                            {
                                retItemList.AddRange(CommonUtil.UpcastList<ScsiLunPathInterop,
                                    NamedObjectInterop>(client.StorageService.GetScsiLunPath((ScsiLunInterop)contextEntity, null)));
                            }
                            catch
                            {
                                //ScsiLunPath.GetAll is not supported in VC2.5 & ESX 3.5 (only the child-class command)
                            }
                        }
                        #endregion


                        #region VirtualDevice

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.ScsiController).IsAssignableFrom(interfaceType))
                        {
                            // A string context is used directly as the VM id; a VM context
                            // supplies its Uid; any other context gives no controllers.
                            if (contextEntity is string)
                            {
                                retItemList.AddRange(CommonUtil.UpcastList<ScsiControllerInterop,
                                    NamedObjectInterop>(client.VirtualDeviceService.GetScsiController(new string[] { (string)contextEntity }, null, null, null, null)));
                            }
                            else
                                if (contextEntity is VirtualMachineInterop)
                                {
                                    retItemList.AddRange(CommonUtil.UpcastList<ScsiControllerInterop,
                                        NamedObjectInterop>(client.VirtualDeviceService.GetScsiController(new string[] { ((EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine)contextEntity).Uid }, null, null, null, null)));
                                }
                        }
                        #endregion

                        #region VM

                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.VM.Snapshot).IsAssignableFrom(interfaceType))
                        {
                            // The context is cast to a virtual machine with no type check, so
                            // snapshots are read for that VM, or with null under the default
                            // context.
                            retItemList.AddRange(CommonUtil.UpcastList<SnapshotInterop,
                                EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(client.VmService.GetSnapshot((EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop)contextEntity, null, null, null)));
                        }
                        #endregion

                        #region DistributedPortGroup.
                        // Get all portGroups
                        else if (typeof(EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.DistributedPortGroup).IsAssignableFrom(interfaceType) && client.ConnectivityService.IsApiVersionSupported(4, 0))
                        {
                            // The port group query returns the base type; the list is narrowed to
                            // distributed port groups and then widened back to NamedObjectInterop.
                            retItemList.AddRange(
                                    CommonUtil.UpcastList<DistributedPortGroupInterop, NamedObjectInterop>(
                                    CommonUtil.DowncastList<VirtualPortGroupBaseInterop, DistributedPortGroupInterop>(
                                    client.VirtualNetworkService.GetVirtualPortGroup(null, null, null, false, true))));
                        }
                        #endregion

                        // Reached by every branch, so a type that matched no branch, or failed a
                        // version check, gives an empty list.
                        return retItemList;
        }

        #endregion

        /// <summary>
        /// Takes VIServer out of the requested types and, when it was asked for, returns the open
        /// VIServer connections whose names match.
        /// </summary>
        private static List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> GetViServersByName(
            IList<string> objectNameList,
            ref IList<Type> objectInterfaceTypeList)
        {
            // Set when the type list holds VIServer at least once, which decides whether
            // connections are scanned.
            bool viServerType = false;
            // Works on a copy so the list object the caller passed in is never modified; only the
            // caller's variable is pointed at the copy.
            var oldInterfaceTypeList = new List<Type>(objectInterfaceTypeList);

            // Removes every VIServer entry, not just the first; for example {VIServer,
            // VirtualMachine, VIServer} leaves {VirtualMachine} and sets the flag.
            for (int i = 0; i < oldInterfaceTypeList.Count; i++)
            {
                if (oldInterfaceTypeList[i] == typeof(VIServer))
                {
                    viServerType = true;
                    oldInterfaceTypeList.RemoveAt(i);
                    // Stepping back keeps the entry that moved into position i from being skipped
                    // after the removal.
                    i--;
                }
            }

            // The ref parameter hands the filtered list back, so the worker threads in GetObn
            // never look for VIServer on a single connection.
            objectInterfaceTypeList = oldInterfaceTypeList;

            var ret = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();

            if (viServerType)
            {
                var allServerList = new List<EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop>();

                // Iterate over all the connections
                foreach (var vic in CoreServiceFactory.CoreService.ConnectionService.ConnectionList)
                {
                    // If it's a VIServer, add the server which owns the session, to the list of servers.
                    if (vic is VIServer)
                    {
                        // Each open VIServer connection is itself the returned object.
                        allServerList.Add((EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop)vic);
                    }
                }
                // Filtered by the same wildcard matching as other objects, so VIServer names
                // follow the same rules.
                ret.AddRange(FilterCollection(CommonUtil.UpcastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop, EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>(allServerList), objectNameList));
            }

            return ret;
        }

        /// <summary>
        /// Resolves only ids that name an object on a VIServer connection; any other id returns
        /// null, and a null id throws ArgumentNullException.
        /// </summary>
        public VIObjectCore GetObjectById(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException();
            }

            VIObjectCore ret = null;
            if (DistinguishedName.IsOnConnection(id, "VIServer", null))
            {
                // VIServer is singleton.
                var client = EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.TryGetClientByConnectionId(
                    DistinguishedName.GetConnectionDn(id));
                // The connection part of the id picks the client and the relative part is the
                // managed object id looked up on it.
                ret = client.MoService.GetMoById(DistinguishedName.GetRdnValue(id));
            }

            return ret;
        }

        /// <summary>
        /// Retrieves the VIObjects from the server for the PartialObjects in list.
        /// </summary>
        /// <param name="itemList"></param>
        private static List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> ProcessItemList(IList<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> itemList)
        {
            // An empty input returns a new empty list without calling any server.
            var retList = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();
            if (itemList.Count > 0)
            {
                // Split by viServer.
                var clientItemList = new Dictionary<EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation, List<EvteTo.VimAutomation.ViCore.Interop.V1.PartialObject>>();
                // Items are grouped by owning client so that full data is read with one call per
                // connection, not one per object.
                foreach (var item in itemList)
                {
                    if (item is PartialObject)
                    {
                        var partialObject = (PartialObject) item;
                        if (!clientItemList.ContainsKey(partialObject.Client))
                        {
                            clientItemList[partialObject.Client] = new List<EvteTo.VimAutomation.ViCore.Interop.V1.PartialObject>();
                        }
                        clientItemList[partialObject.Client].Add(partialObject);
                    }
                }

                var fullObjectList = new List<VIObjectInterop>();
                // One RetrieveFullDataForPartialObjects call per client collects full objects from
                // all connections into one list.
                foreach (var client in clientItemList.Keys)
                {
                    fullObjectList.AddRange(client.InventoryService.RetrieveFullDataForPartialObjects(clientItemList[client]));
                }

                // Associate the result(full objects) with the original partial objects.
                foreach (var item in itemList)
                {
                    // Each partial object is matched to a full object by connection id and object
                    // id; the output keeps the input order, with non-partial items left in place.
                    if (item is PartialObject)
                    {
                        foreach (var vio in fullObjectList)
                        {
                            if (((PartialObject) item).Client.ConnectionId == vio.Client.ConnectionId &&
                                ((PartialObject) item).Id == vio.Id)
                            {
                                retList.Add(vio);
                                // Only the first match is taken; a partial object with no matching
                                // full object is left out of the result.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Non-partial items such as VIServers and the non-inventory objects
                        // already hold their data and pass through unchanged.
                        retList.Add(item);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// The returned list holds a single null, so callers with no context list make exactly one
        /// query per type.
        /// </summary>
        private System.Collections.Generic.List<object> GetDefaultContextByType(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, Type interfaceType)
        {
            var ret = new System.Collections.Generic.List<object>();
            ret.Add(null);
            return ret;
        }

        /// <summary>
        /// Keeps the items whose Name matches any pattern built from nameList, plus StatIntervals
        /// whose sampling period equals the first name read as a number.
        /// </summary>
        private static List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> FilterCollection(   
            IEnumerable<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop> nonFilteredCollection,
            IList<string> nameList)
        {
            var retCollection = new List<EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop>();
            // 1. Parse the name list and build a wildcard pattern for every name.
            var wildcardList = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(nameList);
            // 3. Foreach object in base enumerable.
            foreach (var item in nonFilteredCollection)
            {
                // 4. For each wildcard, match name of object.
                if (EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(wildcardList, item.Name))
                {
                    retCollection.Add(item);
                }
                else 
                    // Adding custom code to match 20 sec and 20 minutes because PS uses samplingPeriodSecs of 1200 instead of 20 minutes
                    if (item is StatIntervalInterop && nameList != null)
                    {
                        var samplingPeriodSecs = 0;
                        // Only the first name is tried as a number; for example a name list
                        // {"300", "Past day"} compares each interval's SamplingPeriodSecs to 300,
                        // while a first entry that is not a number skips this check.
                        if (Int32.TryParse(nameList[0], out samplingPeriodSecs))
                        {
                            if (samplingPeriodSecs == ((EvteTo.VimAutomation.ViCore.Types.V1.Stat.StatInterval)((StatIntervalInterop)item)).SamplingPeriodSecs)
                            {
                                // Added in this branch only when the name match above failed, so
                                // each item is added at most once.
                                retCollection.Add(item);
                            }
                        }
                    }

            }

            // Matching items keep their original order.
            return retCollection;
        }
    }
}
