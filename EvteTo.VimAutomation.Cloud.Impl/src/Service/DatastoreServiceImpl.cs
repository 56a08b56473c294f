/*
 * Looks up cloud datastores for system administrators and attaches vSphere datastores to a
 * provider virtual data center. Each public method first asserts that the caller is a system
 * administrator. It then either fetches one admin datastore view through an entity link, or
 * streams query records as CIDatastoreImpl objects with sizes converted from MB to GB. Adding
 * follows a fixed order for each datastore: build a reference to the vSphere object, refresh the
 * provider VDC view and append the reference, push the update, then query the relation records
 * again to return the attached datastore. The stream and add methods are iterators, so their work,
 * including the admin check, runs only as they are enumerated.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using Strings = EvteTo.VimAutomation.Cloud.Impl.Resources.Strings;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
#pragma warning disable 1591
    internal class DatastoreServiceImpl : BaseServiceImpl, DatastoreService
    {
        #region Constructors

        public DatastoreServiceImpl(CIClientImpl client)
            : base(client)
        {
        }

        #endregion

        #region DatastoreService methods

        /// <summary>
        /// Resolves the generic entity for the id, then loads the admin datastore view through that
        /// entity's link. The two not-found cases look the same to the caller.
        /// </summary>
        public CIDatastoreInterop GetCIDatastore(string id)
        {
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ExtensionServiceImpl_GetCIDatastoreById_OperationName);
            var datastoreEntity = Client.QueryService.GetEntityById(id);
            // Only the alternate link with the admin datastore media type is followed; an entity
            // without it is reported as not found.
            var datastoreLink = datastoreEntity.Link.Get("application/vnd.evteto.admin.datastore+xml", "alternate");
            if (datastoreLink == null)
                throw new CIEntityNotFoundException(id);
            Datastore datastore;
            try
            {
                datastore = Client.ConnectivityService.ViewClient.GetView<Datastore>(datastoreLink.Href);
            }
            catch(CloudException exception)
            {
                // A forbidden-access error is turned into not found, like a missing link; any
                // other cloud error is rethrown unchanged.
                if (exception.Error.MinorErrorCode == "ACCESS_TO_RESOURCE_IS_FORBIDDEN")
                    throw new CIEntityNotFoundException(id, exception);
                throw;
            }
            return new CIDatastoreImpl(datastore, Client);
        }

        public IEnumerable<CIDatastoreInterop> GetCIDatastoreStream(string[] name)
        {
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ExtensionServiceImpl_GetCIDatastore_OperationName);

            // With no names, every datastore record is queried; otherwise records are matched
            // against the names as wildcards.
            IEnumerable<QueryResultDatastoreRecord> datastoreRecords = CommonUtil.IsEmpty(name) ? Client.QueryService.GetHrefRecords<QueryResultDatastoreRecord>() :
                Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultDatastoreRecord>(name);

            foreach (var record in datastoreRecords)
            {
                // The record's Href becomes the datastore reference, and each size is converted
                // from MB to GB before construction.
                CIDatastoreInterop datastore = new CIDatastoreImpl(record.Name, record.Href, Client, record.DatastoreType,
                                                                    UnitConverter.ConvertMBToGB(record.StorageMB),
                                                                    UnitConverter.ConvertMBToGB(record.ProvisionedStorageMB),
                                                                    UnitConverter.ConvertMBToGB(record.StorageUsedMB),
                                                                    UnitConverter.ConvertMBToGB(record.RequestedStorageMB),
                                                                    record.IsEnabled);
                yield return datastore;
            }
        }



        /// <summary>
        /// Returns datasources available for the given provider virtual data centers (pVdc).
        /// </summary>      
        public IEnumerable<CIDatastoreInterop> GetCIDatastoreStream(IEnumerable<ProviderVdcInterop> providerVdcList, string[] name)
        {
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ExtensionServiceImpl_GetCIDatastoreByProviderVdc_OperationName);

            // The dictionary serves as a set of provider VDC ids; its values are never read.
            // Indexer assignment lets duplicate ids collapse instead of throwing as Add would.
            Dictionary<string, object> providerVdcMap = new Dictionary<string, object>();
            foreach (var pVdc in providerVdcList)
            {
                providerVdcMap[pVdc.Id] = null;
            }

            // All datastore-to-provider-VDC relation records are fetched and filtered here. A
            // datastore related to several listed provider VDCs is yielded once per matching
            // relation.
            IEnumerable<QueryResultDatastoreProviderVdcRelationRecord> datastorePVdcRelationRecords = Client.QueryService.GetHrefRecords<QueryResultDatastoreProviderVdcRelationRecord>();
            foreach (var record in datastorePVdcRelationRecords)
            {
                // The record holds the provider VDC as a URL, so its id is extracted before it is
                // checked against the set; the name filter must also pass.
                if (providerVdcMap.ContainsKey(IdUtil.GetIdFromUrl(record.ProviderVdc, ProviderVdcImpl.ApiTypeInfo.IdTypeName)) 
                        && FilterUtil.CheckNameFilter(record.Name, name))
                {
                    yield return InitCIDatastore(record);
                }
            }
        }
        

        // Add datastore to provider virtual data center.
        public IEnumerable<CIDatastoreInterop> AddCIDatastore(ProviderVdcInterop providerVdc, IList<DatastoreInterop> datastoreList)
        {
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ExtensionServiceImpl_AddCIDatastoreByProviderVdc_OperationName);
            // One view object serves the whole list, so each refresh also picks up the references
            // added in earlier iterations.
            VELLATROProviderVdc pVdc = new VELLATROProviderVdc(providerVdc.Href, Client.ConnectivityService.ViewClient);
            foreach (DatastoreInterop datastore in datastoreList)
            {
                VimObjectRef datastoreRef = CreateDatastoreRef(datastore);
                // A failure to retrieve the provider VDC is thrown from here and ends the
                // enumeration; it is not handled per datastore.
                InitProviderVdcDatastoreRef(datastoreRef, pVdc);
                try
                {
                    pVdc.UpdateServerData();
                }
                catch (EvteTo.VimAutomation.Cloud.Views.Exceptions.CloudException exception)
                {
                    // A failed update is reported through the error service and the loop moves on
                    // to the next datastore, yielding nothing for this one.
                    CIException ciException = ExceptionUtil.ConvertException(exception, "CloudImpl_ExtensionServiceImpl_AddCIDatastore_UnableToUpdateProviderVdc", Client.ConnectionId);
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(ciException);
                    continue;
                }

                CIDatastoreInterop ciDatastore;
                try
                {
                    ciDatastore = GetCIDatastoreByDatastoreRef(providerVdc, datastoreRef, datastore.Name);
                }
                catch (CIEntityNotFoundException exception)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
                    // If the attached datastore cannot be found, the error is reported and the
                    // loop stops, so the remaining datastores in the list are not added.
                    break;
                }

                yield return ciDatastore;
            }
        }

        #endregion
        
        #region private methods

        /// <summary>
        /// Builds the result from a relation record, using its Datastore field as the reference;
        /// sizes go through long? before the MB-to-GB conversion.
        /// </summary>
        private CIDatastoreInterop InitCIDatastore(QueryResultDatastoreProviderVdcRelationRecord record)
        {
            CIDatastoreInterop datastore = new CIDatastoreImpl(record.Name, record.Datastore, Client,
                                                                record.DatastoreType, UnitConverter.ConvertMBToGB((long?)record.StorageMB),
                                                                UnitConverter.ConvertMBToGB((long?)record.ProvisionedStorageMB),
                                                                UnitConverter.ConvertMBToGB((long?)record.StorageUsedMB),
                                                                UnitConverter.ConvertMBToGB((long?)record.RequestedStorageMB), record.IsEnabled);
            return datastore;
        }

        /// <summary>
        /// Scans every relation record and returns the first one that matches the provider VDC id,
        /// the MoRef (ignoring case) and the name. If none matches, it throws not found with the
        /// MoRef.
        /// </summary>
        private CIDatastoreInterop GetCIDatastoreByDatastoreRef(ProviderVdcInterop providerVdc,
                                VimObjectRef datastoreRef, string datastoreName)
        {
            // The single name is wrapped in a one-element array because the name filter takes a
            // list of patterns.
            string[] filterOptions = new string[1]{datastoreName};
            IEnumerable<QueryResultDatastoreProviderVdcRelationRecord> datastorePVdcRelationRecords = Client.QueryService.GetHrefRecords<QueryResultDatastoreProviderVdcRelationRecord>();
            foreach (var record in datastorePVdcRelationRecords)
            {
                if(IdUtil.GetIdFromUrl(record.ProviderVdc, ProviderVdcImpl.ApiTypeInfo.IdTypeName) == providerVdc.Id
                    && record.Moref.Equals(datastoreRef.MoRef, StringComparison.OrdinalIgnoreCase)
                    && FilterUtil.CheckNameFilter(record.Name, filterOptions))
                    return InitCIDatastore(record);
            }
            throw new EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIEntityNotFoundException(datastoreRef.MoRef);
        }

        private void InitProviderVdcDatastoreRef(VimObjectRef datastoreRef, VELLATROProviderVdc pVdc)
        {
            try
            {
                // The view is refreshed from the server before editing, so the new reference is
                // appended to the current list.
                pVdc.UpdateViewData();
            }
            catch (EvteTo.VimAutomation.Cloud.Views.Exceptions.CloudException e)
            {
                throw ExceptionUtil.ConvertException(e
                                            , "CloudImpl_ExtensionServiceImpl_AddCIDatastore_UnableToRetrieveProviderVdc"
                                            , Client.ConnectionId);
            }
            // A null container or a null array is treated as empty. The existing references are
            // copied into a list, the new one is appended, and the array is replaced.
            pVdc.DataStoreRefs = (pVdc.DataStoreRefs  == null) ? new VimObjectRefs() : pVdc.DataStoreRefs;
            List<VimObjectRef> dataStoreRefList = (pVdc.DataStoreRefs.VimObjectRef != null) ? new List<VimObjectRef>(pVdc.DataStoreRefs.VimObjectRef) : 
                                                                                                new List<VimObjectRef>();
            dataStoreRefList.Add(datastoreRef);
            pVdc.DataStoreRefs.VimObjectRef = dataStoreRefList.ToArray();
        }

        private VimObjectRef CreateDatastoreRef(DatastoreInterop datastore)
        {
            VimObjectRef result = new VimObjectRef();
            // The MoRef value is taken from the datastore's id through ManagedObjectReference.
            result.MoRef = new EvteTo.Vim.ManagedObjectReference(datastore.Id).Value;
            result.VimObjectType = "DATASTORE";
            // The vCenter server is looked up for the datastore's own connection; this throws when
            // the cloud has no matching registered server.
            VimServer vimServer = Client.ExtensionService.GetVimServerByVIObjectInterop(datastore);
            result.VimServerRef = new Reference();
            result.VimServerRef.Href = vimServer.Href;
            result.VimServerRef.Type = "application/vnd.evteto.admin.vmwvirtualcenter+xml";
            result.VimServerRef.Name = vimServer.Name;
            return result;
        }
        
        #endregion
    }
    
#pragma warning restore 1591
}
