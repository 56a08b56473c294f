/*
 * Finds vApp templates and manages their lifecycle: lookup, removal, edits, lease changes, capture
 * from a vApp, and import from a VM or from a local OVF package. For lookups, server query records
 * are filtered by id, name, catalog and owner, and each surviving record becomes a template
 * object. The sys-admin and org-user paths differ in record type and in how they match catalogs
 * and owners. An OVF import first creates an empty template on the server and files it in the
 * catalog. Then ResumeVAppImport stores the local source path as metadata, uploads the descriptor,
 * waits, uploads the other files with the manifest last, and waits for the resolved status. A
 * failed import is deleted, while a stopped one is left in place so ResumeVAppTemplateImport can
 * pick it up later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service.Ovf.Import;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using TaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using TaskCompletedCallback = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskCompletedCallback;
using MetadataEntity = EvteTo.VimAutomation.Cloud.Views.Metadata;
using Catalog = EvteTo.VimAutomation.Cloud.Views.Catalog;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using CloudCommonUtil = EvteTo.VimAutomation.Cloud.Util10.CommonUtil;
using PsCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    internal partial class VAppTemplateServiceImpl : BaseServiceImpl, VAppTemplateService
    {
        /// <summary>
        /// These names are compared, ignoring case, with each template task's OperationName to find
        /// the descriptor and contents upload tasks. Those tasks give both error details and
        /// server-side progress.
        /// </summary>
        private const string UploadOvfDescriptorOperationName = "vdcUploadOvfDescriptor";
        private const string UploadOvfContentsOperationName = "vdcUploadOvfContents";
        /// <summary>
        /// Link relation that marks a file entry's upload URL. Its href is the target of each PUT
        /// in UploadStream.
        /// </summary>
        private const string OvfUploadRel = "upload:default";
        /// <summary>
        /// CheckIfCompleted treats ResolvedState as finished and UnresolvedState as still in
        /// progress. Any other status value is sent to HandleTaskErrors as a failure.
        /// </summary>
        private const int UnresolvedState = 0;
        private const int ResolvedState = 8;
        /// <summary>
        /// Metadata key that holds the local OVF path of an import in progress. GetImportedOvfPath
        /// reads it back when a resume is asked for without a path.
        /// </summary>
        private const string PowerCliVAppTemplateUploadSource = "PowerCliVAppTemplateUploadSource";
        /// <summary>
        /// These extensions have no leading dot, so the code adds one before comparing them with
        /// Path.GetExtension results.
        /// </summary>
        private const string OvfManifestExtension = "mf";
        private const string OvfDescriptorExtension = "ovf";
        private const string ContentRangeHeader = "Content-Range";
        /// <summary>
        /// UploadStream fills this with offset, size and size. For example, a file of 500 bytes
        /// resumed at byte 100 sends "bytes 100-500/500".
        /// </summary>
        private const string ContentRangeHeaderValueFormat = "bytes {0}-{1}/{2}";
        /// <summary>
        /// Query filter that finds the catalog items referencing a template id. RemoveVAppTemplate
        /// uses it so the catalog item can be deleted before the template.
        /// </summary>
        private const string VappTemplateCatalogItemQuery = "entityType==vapptemplate;entity=={0}";

        public VAppTemplateServiceImpl(CIClientImpl client)
            : base(client)
        {
        }
        /// <summary>
        /// Name-based search with optional catalog and owner filters. It passes null ids, so the
        /// name query or the full listing supplies the records.
        /// </summary>
        public IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplate(
            string[] name,
            List<CatalogInterop> catalogs,
            List<CIUserInterop> owners)
        {
            return GetCloudVAppTemplate(null, name, catalogs, owners);
        }
        /// <summary>
        /// Id-only search. The null names, catalogs and owners mean every record fetched by id
        /// passes those filters.
        /// </summary>
        public IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplate(string[] id)
        {
            return GetCloudVAppTemplate(id, null, null, null);
        }
        private IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplate(
            string[] ids,
            string[] names,
            List<CatalogInterop> catalogs,
            List<CIUserInterop> owners)
        {
            try
            {
                // Sys-admins get admin records, which carry catalog and owner hrefs and are
                // matched by id. Other users get records that are matched by catalog name and
                // owner name.
                return IsSysAdmin
                           ? GetCloudVAppTemplateSysAdmin(ids, names, catalogs, owners)
                           : GetCloudVAppTemplateOrgUser(ids, names, catalogs, owners);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(
                    e,
                    "CloudImpl_VAppTemplateServiceImpl_GetCloudVAppTemplate_Error",
                    Client.ConnectionId);
            }
        }
        private IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplateOrgUser(
            string[] ids,
            string[] names,
            List<CatalogInterop> catalogs,
            List<CIUserInterop> owners)
        {
            // Ids take priority over names. When both are empty, every template visible to the
            // user is listed.
            IEnumerable<QueryResultVAppTemplateRecord> records;
            if (!CommonUtil.IsEmpty(ids))
            {
                records = GetVAppTemplateById(ids);
            }
            else if (!CommonUtil.IsEmpty(names))
            {
                records = Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultVAppTemplateRecord>(names);
            }
            else
            {
                records = Client.QueryService.GetHrefRecords<QueryResultVAppTemplateRecord>();
            }
            foreach (QueryResultVAppTemplateRecord record in records)
            {
                // Records fetched by id are checked again with MatchAny. A record is kept only if
                // at least one entry in ids matches the id taken from its href.
                if (CloudCommonUtil.HasValue(ids))
                {
                    var id = IdUtil.GetIdFromUrl(record.Href, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName);
                    if (!PsCommonUtil.MatchAny(ids, id))
                    {
                        continue;
                    }
                }
                // When no names are given, every record passes this filter. Otherwise at least one
                // name pattern must match the record name.
                if (!CloudCommonUtil.HasValue(names) || PsCommonUtil.MatchAny(names, record.Name))
                {
                    if (CloudCommonUtil.HasValue(owners))
                    {
                        // An owner matches only when both its org id (taken from record.Org) and
                        // its name equal the record's values. The first such owner ends the
                        // search.
                        bool ownerFound = false;
                        foreach (CIUser owner in owners)
                        {
                            string ownerOrgId = IdUtil.GetIdFromUrl(record.Org, OrgImpl.ApiTypeInfo.IdTypeName);
                            if (owner.Org.Id == ownerOrgId && owner.Name == record.OwnerName)
                            {
                                ownerFound = true;
                                break;
                            }
                        }
                        if (!ownerFound)
                        {
                            continue;
                        }
                    }

                    // User records expose only the catalog name, so catalogs are compared by name.
                    // Two catalogs with the same name in different orgs cannot be told apart here.
                    if (!CommonUtil.IsEmpty(catalogs))
                    {
                        bool catalogFound = false;
                        foreach (EvteTo.VimAutomation.Cloud.Types.V1.Catalog catalog in catalogs)
                        {
                            if (catalog.Name == record.CatalogName)
                            {
                                catalogFound = true;
                                break;
                            }
                        }
                        if (!catalogFound)
                        {
                            continue;
                        }
                    }
                    // The catalog object is fetched through the catalog service by name. If
                    // several results share the name, the last one in the loop wins. It stays null
                    // when the record has no catalog name.
                    EvteTo.VimAutomation.Cloud.Types.V1.Catalog catalog1 = null;
                    if (record.CatalogName != null)
                    {
                        foreach (CatalogInterop cloudCatalog in Client.CatalogService.GetCloudCatalog(new[] {record.CatalogName}, null, false))
                        {
                            if (cloudCatalog.Name == record.CatalogName)
                            {
                                catalog1 = cloudCatalog;
                            }
                        }
                    }
                    // Storage comes from the extra XML attribute "storageKB" and is converted to
                    // GB. It stays -1 when the attribute is absent.
                    decimal storageUsedGB = -1;
                    foreach (System.Xml.XmlAttribute attr in record.AnyAttr)
                    {
                        if (attr.Name == "storageKB")
                        {
                            storageUsedGB = UnitConverter.ConvertKBToGB(Int64.Parse(attr.Value));
                            break;
                        }
                    }
                    // The VDC and parent org are built from the record's hrefs. The org is lazy,
                    // so it is not fetched here.
                    OrgVdc organizationVdc = GetOrganizationVdc(record.Vdc, record.VdcName);
                    OrgImpl parentOrganization = Client.OrganizationService.GetLazyOrganization(
                        IdUtil.GetIdFromUrl(record.Org, OrgImpl.ApiTypeInfo.IdTypeName));
                    // Description is always empty. Missing published and gold-master flags become
                    // false, and a missing creation date becomes DateTime.MinValue. The owner gets
                    // a null id, its name, and the parent org.
                    CIVAppTemplateInterop vAppTemplate =
                        new CIVAppTemplateImpl(
                            IdUtil.GetIdFromUrl(record.Href, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName),
                            record.Name, string.Empty,
                            "CIVAppTemplate", record.Href, record.Type,
                            Client,
                            EnumConvertionUtil.ConvertCloudVAppStatus(record.Status),
                            record.IsPublished ?? false,
                            record.IsGoldMaster ?? false,
                            record.CreationDate ?? DateTime.MinValue,
                            storageUsedGB, catalog1,
                            new CIUserImpl(
                                null,
                                record.OwnerName,
                                parentOrganization,
                                Client)
                            {
                            }, organizationVdc);
                    // This method is an iterator, so each template, and its per-record catalog
                    // query, is built only as the caller enumerates.
                    yield return vAppTemplate;
                }
            }
        }
        private IEnumerable<CIVAppTemplateInterop> GetCloudVAppTemplateSysAdmin(
           string[] ids,
           string[] names,
           List<CatalogInterop> catalogs,
           List<CIUserInterop> owners)
        {
            // Records are chosen the same way as in the user path: ids first, then wildcard names,
            // then all admin records.
            IEnumerable<QueryResultAdminVAppTemplateRecord> records;
            if (!CommonUtil.IsEmpty(ids))
            {
                records = GetVAppTemplateSysAdminById(ids);
            }
            else if (!CommonUtil.IsEmpty(names))
            {
                records = Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultAdminVAppTemplateRecord>(names);
            }
            else
            {
                records = Client.QueryService.GetHrefRecords<QueryResultAdminVAppTemplateRecord>();
            }
            foreach (QueryResultAdminVAppTemplateRecord record in records)
            {
                if (!CommonUtil.IsEmpty(ids))
                {
                    var id = IdUtil.GetIdFromUrl(record.Href, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName);
                    if (!PsCommonUtil.MatchAny(ids, id))
                    {
                        continue;
                    }
                }
                if (CommonUtil.IsEmpty(names) || PsCommonUtil.MatchAny(names, record.Name))
                {
                    if (!CommonUtil.IsEmpty(catalogs))
                    {
                        // Admin records carry the catalog href, so catalogs are matched by id.
                        // This avoids the name ambiguity of the user path.
                        string currentCatalogId = IdUtil.GetIdFromUrl(record.Catalog, CatalogImpl.ApiTypeInfo.IdTypeName);
                        bool catalogExists = catalogs.Exists(
                            cloudCatalog => cloudCatalog.Id == currentCatalogId);
                        if (!catalogExists)
                        {
                            continue;
                        }
                    }
                    if (!CommonUtil.IsEmpty(owners))
                    {
                        // Owners are matched by comparing the id taken from record.Owner with the
                        // id taken from each owner's Href.
                        string currentOwnerId = IdUtil.GetIdFromUrl(record.Owner, CIUserImpl.ApiTypeInfo.IdTypeName);
                        bool ownerExists = owners.Exists(
                            cloudUser => IdUtil.GetIdFromUrl(cloudUser.Href, CIUserImpl.ApiTypeInfo.IdTypeName)
                                                          == currentOwnerId);
                        if (!ownerExists)
                        {
                            continue;
                        }
                    }
                    // The catalog is built straight from the record's href and name, without the
                    // extra catalog query the user path makes.
                    EvteTo.VimAutomation.Cloud.Types.V1.Catalog catalog = null;
                    if (record.Catalog != null)
                    {
                        catalog = new CatalogImpl(
                            IdUtil.GetIdFromUrl(record.Catalog, CatalogImpl.ApiTypeInfo.IdTypeName),
                            record.Catalog,
                            record.CatalogName, Client);
                    }
                    decimal storageUsedGB = -1;
                    foreach (System.Xml.XmlAttribute attr in record.AnyAttr)
                    {
                        if (attr.Name == "storageKB")
                        {
                            storageUsedGB = UnitConverter.ConvertKBToGB(Int64.Parse(attr.Value));
                            break;
                        }
                    }
                    // In this path the owner object gets a real id taken from record.Owner but a
                    // null parent org, the reverse of the user path.
                    OrgVdc organizationVdc = GetOrganizationVdc(record.Vdc, record.VdcName);
                    CIVAppTemplateInterop vAppTemplate =
                        new CIVAppTemplateImpl(
                            IdUtil.GetIdFromUrl(record.Href, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName),
                            record.Name, string.Empty,
                            "CIVAppTemplate", record.Href, record.Type,
                            Client,
                            EnumConvertionUtil.ConvertCloudVAppStatus(record.Status),
                            record.IsPublished ?? false,
                            record.IsGoldMaster ?? false,
                            record.CreationDate ?? DateTime.MinValue,
                            storageUsedGB, catalog,
                            new CIUserImpl(IdUtil.GetIdFromUrl(record.Owner,
                                                               CIUserImpl.ApiTypeInfo.IdTypeName),
                                           record.OwnerName, null, Client)
                            {
                            }, organizationVdc);
                    yield return vAppTemplate;
                }
            }
        }
        /// <summary>
        /// Turns a VDC href into an id and has the VDC service build an OrgVdc object from that id
        /// and the given name.
        /// </summary>
        private OrgVdc GetOrganizationVdc(string vdcHref, string vdcName)
        {
            string vdcId = IdUtil.GetIdFromUrl(vdcHref, OrgVdcImpl.ApiTypeInfo.IdTypeName);
            return Client.OrganizationVdcService.CreateOrganizationVdc(vdcId, vdcName);
        }
        /// <summary>
        /// Returns the first template the id lookup yields. If the enumeration is empty, it throws
        /// CIEntityNotFoundException carrying the id.
        /// </summary>
        public CIVAppTemplateInterop GetCloudVAppTemplateById(string id)
        {
            foreach (CIVAppTemplateInterop vAppTemplate in GetCloudVAppTemplate(new string[] {id}))
            {
                return vAppTemplate;
            }
            throw new EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIEntityNotFoundException(id);
        }
        /// <summary>
        /// Imports a VM from its VIM server as a vApp template. It needs vm and organizationVdc,
        /// and the caller must be a sys-admin.
        /// </summary>
        public TaskInterop ImportVmAsVAppTemplate(string name, VirtualMachineInterop vm,
                                                  OrgVdcInterop organizationVdc,
                                                  CatalogInterop catalog, string description,
                                                  string computerName, bool noCopy, bool goldMaster,
                                                  bool runAsync)
        {
            if (vm == null)
            {
                throw new ArgumentNullException("vm");
            }
            if (organizationVdc == null)
            {
                throw new ArgumentNullException("organizationVdc");
            }
			      // The formatted operation name is used as the sys-admin assertion message and,
			      // when no server task is found, as the client task name and description.
			      string operationName = string.Format(Strings.CloudImpl_VAppTemplateServiceImpl_ImportVmAsVAppTemplate, vm.Name, name);
            Client.ConnectivityService.AssertUserIsSysAdmin(operationName);

            // A null name falls back to the VM's name, after operationName has already been
            // formatted with the original value.
            name = name ?? vm.Name;
            // The import request goes to the VIM server registered for this VM, not to the VDC.
            VimServer vimServer = Client.ExtensionService.GetVimServerByVIObjectInterop(vm);
            var orgRef = new Reference { Href = organizationVdc.Href };
            Reference catRef = null;
            if(catalog != null)
            {
                catRef = new Reference { Href = catalog.Href };
            }

            // noCopy is sent as SourceMove. The catalog reference is left null when no catalog was
            // given.
            var importParam = new ImportVmAsVAppTemplateParams
                              {
                                  VmMoRef = ExtensionServiceImpl.GetMoRef(vm),
                                  ComputerName = computerName,
                                  Catalog = catRef,
                                  Name = name,
                                  VmName = vm.Name,
                                  GoldMaster = goldMaster,
                                  SourceMove = noCopy,
                                  Vdc = orgRef,
                                  Description = description
                              };
            VAppTemplate initialVAppTemplate = vimServer.ImportVmAsVAppTemplate(importParam);
            EvteTo.VimAutomation.Cloud.Views.Task importTask = null;
            // The response template may carry server tasks. The one whose operation name is
            // "importSingletonTemplate" is used to track the import.
            if (initialVAppTemplate.Tasks != null && !CommonUtil.IsEmpty(initialVAppTemplate.Tasks.Task))
            {
                importTask = Array.Find(initialVAppTemplate.Tasks.Task,
                                        element => element.OperationName == "importSingletonTemplate");
            }
            TaskInterop eventualTask;
            // Without that task, a client-side task that only re-reads the template by id is
            // returned. With it, the server task is returned as is.
            if (importTask == null)
            {
                string taskName = operationName;
                string taskDescription = operationName;
                eventualTask = Sdk.Util10.Task.ClientSideTaskImpl.Run(taskName, taskDescription,
                                                                    (task, taskResult) =>
                                                                    Client.VAppTemplateService.
                                                                        GetCloudVAppTemplateById(
                                                                            initialVAppTemplate.Id));
            }
            else
            {
                eventualTask = Client.TaskService.GetTaskById(importTask.Id);
            }
            return eventualTask;
        }
        /// <summary>
        /// Takes the template's ExtensionData as the VAppTemplate view and deletes the template
        /// together with its catalog item in a client-side task.
        /// </summary>
        public TaskInterop RemoveVAppTemplate(CIVAppTemplate vAppTemplate)
        {
            if (vAppTemplate == null)
            {
                throw new ArgumentNullException("vAppTemplate");
            }
            return RemoveVAppTemplateAsync((VAppTemplate)vAppTemplate.ExtensionData);
        }
        /// <summary>
        /// Imports the OVF file as vApp template.
        /// </summary>
        /// <param name="name">Name of the vApp template.</param>
        /// <param name="ovfPath">The OVF file.</param>
        /// <param name="organizationVdc">The organization VDC.</param>
        /// <param name="catalog">The catalog.</param>
        /// <returns>A cmdlet task wrapper object.</returns>
        public TaskInterop ImportVAppTemplate(string name, string ovfPath,
                                                OrgVdcInterop organizationVdc,
                                                CatalogInterop catalog,
                                                bool runAsync, CheckStoppingDelegate checkStopping)
        {
            // Looks for a manifest next to the descriptor with the same base name. For example,
            // "C:\pkg\app.ovf" is checked as "C:\pkg\app.mf". If one exists, ManifestRequired is
            // sent to the server.
            var hasManifest = System.IO.File.Exists(Path.ChangeExtension(ovfPath, OvfManifestExtension));
            // The VDC and catalog views are loaded through hrefs resolved from their ids using the
            // given media types.
            string vdcHref = Client.QueryService.GetHrefById(organizationVdc.Id, 
                "application/vnd.evteto.vcloud.vdc+xml");
            Vdc vdc = Client.ConnectivityService.ViewClient.GetView<Vdc>(vdcHref);
            Catalog cat = null;
            if (catalog != null)
            {
                var catHref = Client.QueryService.GetHrefById(catalog.Id,
                    "application/vnd.evteto.vcloud.catalog+xml");
                cat = Client.ConnectivityService.ViewClient.GetView<Catalog>(catHref);
                // The duplicate-name check runs before anything is created on the server. It runs
                // only when a catalog view was obtained.
                if (cat != null)
                {
                    AssertVAppTemplateNameNotExistInCatalog(cat, name);
                }
            }
            var vAppTemplateParams = new UploadVAppTemplateParams() 
            {
                Name = name,
                ManifestRequired = hasManifest
            };
            // The server creates an empty template that is waiting for its files. It is added to
            // the catalog at once, before any upload, and nothing happens when cat is null.
            var template = vdc.UploadVAppTemplate(vAppTemplateParams);
            MoveToCatalog(template, cat);
            
            // The upload then follows exactly the same path a later resume takes.
            return ResumeVAppImport(template, ovfPath, checkStopping);
        }
        
        /// <summary>
        /// Throws a fatal InvalidArgument CIException, with a DuplicateNameException inside, if any
        /// catalog item name equals name, ignoring case. An empty or missing item list passes.
        /// </summary>
        private void AssertVAppTemplateNameNotExistInCatalog(Catalog catalogView, string name)
        {
            if (catalogView.CatalogItems == null ||
                   CommonUtil.IsEmpty(catalogView.CatalogItems.CatalogItem))
            {
                return;
            }

            if (Array.Exists(catalogView.CatalogItems.CatalogItem,
                             catalogItem => name.Equals(catalogItem.Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new CIException("CloudImpl_VAppTemplateServiceImpl_AssertVAppTemplateNameNotExistInCatalog",
                                       ErrorCategory.InvalidArgument,
                                       string.Format(Strings.CloudImpl_VAppTemplateServiceImpl_AssertVAppTemplateNameNotExistInCatalog, name),
                                       VimExceptionSeverity.SEVERITY_FATAL, null,
                                       new DuplicateNameException(
                                           "CloudImpl_VAppTemplateServiceImpl_AssertVAppTemplateNameNotExistInCatalog",
                                           name, "vApp Template", Client.ConnectionId), null,
                                       Client.ConnectionId);
            }
        }

        /// <summary>
        /// Resumes a partial import from an OVF file.
        /// </summary>
        /// <param name="template">The view data of the partially imported vApp template.</param>
        /// <param name="ovfPath">The OVF file.</param>
        /// <returns>A cmdlet task wrapping the import action.</returns>
        public TaskInterop ResumeVAppTemplateImport(CIVAppTemplateInterop template, string ovfPath,
                                                      bool runAsync, CheckStoppingDelegate checkStopping)
        {
            // A fresh view is loaded so the status check below sees the server's current state,
            // not the caller's copy.
            var templateView = Client.ConnectivityService.ViewClient.GetView<VAppTemplate>(template.Href);
            if (templateView.Status == VAppTemplateServiceImpl.ResolvedState)
            {
                throw new CIVAppTemplateAlreadyImportException(
                    "CloudImpl_VAppTemplateServiceImpl_ImportVAppTemplate_OVF_AlreadyImported",
                                ((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)template).Name, Client.ConnectionId);
            }
            // When no path is given, the path stored in metadata by an earlier import is used. If
            // neither is available, an ArgumentException follows.
            if (ovfPath == null)
            {
                ovfPath = GetImportedOvfPath(templateView);
            }
            // If we still don't have a source stored in the template, then this is not a supported resume.
            if (ovfPath == null)
            {
                throw new ArgumentException(Strings.CloudImpl_VAppTemplateServiceImpl_ResumeVAppTemplateImport_NoOvfSource, "ovfPath");
            }
            return ResumeVAppImport(templateView, ovfPath, checkStopping);
        }

        private static string GetImportedOvfPath(VAppTemplate templateView)
        {
            string ovfPath = GetMetadataEntryValue(templateView, PowerCliVAppTemplateUploadSource);
            return ovfPath;
        }

        /// <summary>
        /// Returns null when the template has no metadata entries or none has the key. Otherwise it
        /// returns the entry's Value.
        /// </summary>
        private static string GetMetadataEntryValue(VAppTemplate templateView, string key)
        {
            MetadataEntity metadata = templateView.GetMetadata();
            if (CommonUtil.IsEmpty(metadata.MetadataEntry))
            {
                return null;
            }

            MetadataEntry metadataEntry = GetMetadataEntity(metadata, key);
            return metadataEntry == null ? null : metadataEntry.Value;
        }

        /// <summary>
        /// Keys are compared ignoring case, and the first matching entry is returned.
        /// </summary>
        private static MetadataEntry GetMetadataEntity(MetadataEntity metadata, string key)
        {
            return Array.Find(metadata.MetadataEntry, entry => entry.Key.Equals(key, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Runs only after a successful import, so a finished template no longer carries the
        /// source-path entry. Nothing happens when there are no metadata entries.
        /// </summary>
        private static void StripImportMetadata(VAppTemplate templateView)
        {
            MetadataEntity metadata = templateView.GetMetadata();
            if (CommonUtil.IsEmpty(metadata.MetadataEntry))
            {
                return;
            }
            DeleteMetadataEntry(PowerCliVAppTemplateUploadSource, metadata);
        }

        /// <summary>
        /// The entry is first found in the fetched list. Deletion then goes through a separate
        /// value object looked up by key, and is skipped if that lookup returns null.
        /// </summary>
        private static void DeleteMetadataEntry(string key, MetadataEntity metadata)
        {
            MetadataEntry metadataEntry = GetMetadataEntity(metadata, key);

            if (metadataEntry != null)
            {
                MetadataValue metadataValue = metadata.GetMetadataValue(key);
                if (metadataValue != null)
                {
                    metadataValue.Delete();
                }
            }
        }

        /// <summary>
        /// Sends a metadata block with a single entry holding the source path. It is called on
        /// every start or resume, so the stored path is the latest source.
        /// </summary>
        private static void SetImportSourceMetadata(VAppTemplate templateView, string sourcePath)
        {
            var newMetadata = new List<MetadataEntry>();
            var importSourceEntry = new MetadataEntry { Key = PowerCliVAppTemplateUploadSource, Value = sourcePath };
            newMetadata.Add(importSourceEntry);
            MetadataEntity metadata = new MetadataEntity() { MetadataEntry = newMetadata.ToArray() };
            templateView.CreateMetadata(metadata);
        }

        private delegate void ProgressDelegate(float progress);

        /// <summary>
        /// Maps a sub-range onto the parent reporter as initial + progress × weight. Example: file
        /// progress 0.5 inside the files stage (0.10, 0.7) gives 0.45, and the base delegate (0,
        /// 100) turns that into 45 percent.
        /// </summary>
        private static ProgressDelegate GetProgressDelegate(float initialProgress, float weight, ProgressDelegate baseReportProgress)
        {
            return progress => baseReportProgress(initialProgress + (progress * weight));
        }
        private TaskInterop ResumeVAppImport(VAppTemplate template, string ovfPath, 
            CheckStoppingDelegate checkStopping)
        {
            // A resolved template is rejected. CheckIfCompleted also throws here if the status
            // shows a failure.
            if (CheckIfCompleted(template))
            {
                throw new CIVAppTemplateAlreadyImportException(
                    "CloudImpl_VAppTemplateServiceImpl_ImportVAppTemplate_OVF_AlreadyImported",
                                template.Name, Client.ConnectionId);
            }
            // The source path is written before the task starts, so an import that is interrupted
            // at any later point can be resumed without a path.
            SetImportSourceMetadata(template, ovfPath);
            return EvteTo.VimAutomation.Sdk.Util10.Task.ClientSideTaskImpl.Run(template.Name, template.Description,
                        (task, taskResult) =>
                        {
                            // The base delegate scales 0..1 to the task's 0..100 percent. The
                            // stages use 0–10% for the descriptor, 10–80% for files and 80–90% for
                            // server processing.
                            var progress = GetProgressDelegate(0, 100, progressDone => ((Sdk.Util10.Task.ClientSideTaskImpl)task).SetPercentComplete(progressDone));
                            try
                            {
                                // A null OvfDescriptorUploaded counts as already uploaded, so the
                                // descriptor stage is skipped.
                                if (!(template.OvfDescriptorUploaded ?? true))
                                {
                                    var ovfDescriptorProgress = GetProgressDelegate(0.00f, 0.1f, progress);
                                    ResumeOvfDescriptor(template, ovfPath, checkStopping, ovfDescriptorProgress);
                                    // After the descriptor is sent, the server still has to
                                    // process it. The view is re-read and then polled every 2
                                    // seconds until the flag is set or the status leaves
                                    // unresolved.
                                    template = Client.ConnectivityService.ViewClient.GetView<VAppTemplate>(
                                        template.Href);
                                    while (!(template.OvfDescriptorUploaded ?? true) && 
                                        template.Status == UnresolvedState)
                                    {
                                        System.Threading.Thread.Sleep(2000);
                                        template = Client.ConnectivityService.ViewClient.GetView<VAppTemplate>(
                                            template.Href);
                                        if (CheckIfCompleted(template))
                                        {  
                                            // The template can finish while being polled. In that
                                            // case the finished template is returned at once and
                                            // the file stages are skipped.
                                            return GetCloudVAppTemplateById(template.Id);
                                        }      
                                        AssertNotStopping(checkStopping);
                                    }
                                }
                                if (CheckIfCompleted(template))
                                {
                                    return GetCloudVAppTemplateById(template.Id);
                                }
                                    AssertNotStopping(checkStopping);

                                // Files share the 10–80% range, split by size inside
                                // ResumeFilesUpload.
                                var filesUploadProgress = GetProgressDelegate(0.10f, 0.7f, progress);
                                bool resumable;
                                // A WebException during the file upload counts as transient: the
                                // code waits 2 seconds, checks for a stop, and tries again. Each
                                // try starts from the server's BytesTransferred, so it continues
                                // rather than restarting. Other exceptions leave the loop.
                                do
                                {
                                    try
                                    {
                                        ResumeFilesUpload(template, ovfPath, checkStopping, filesUploadProgress);
                                        resumable = false;
                                    }
                                    catch(WebException)
                                    {
                                        resumable = true;
                                        // wait to see if the server connection is reestablished
                                        System.Threading.Thread.Sleep(2000);
                                        AssertNotStopping(checkStopping);
                                    }
                                    // The view is re-read after every try, so the next try uses
                                    // current byte counts and a template completed meanwhile is
                                    // returned.
                                    template = Client.ConnectivityService.ViewClient.GetView<VAppTemplate>(
                                        template.Href);
                                    if (CheckIfCompleted(template))
                                    {
                                        return GetCloudVAppTemplateById(template.Id);
                                    }
                                }
                                while (resumable);

                                // Once uploads finish, every file's Size must equal
                                // BytesTransferred. Otherwise the source is treated as corrupt and
                                // the catch below deletes the template.
                                if (!CheckFilesCompletelyUploaded(template))
                                {
                                    throw new CIException("CloudImpl_VAppTemplateImpl_ResumeVAppImport_CorruptedSource",
                                                          ErrorCategory.InvalidData,
                                                          Strings.CloudImpl_VAppTemplateImpl_ResumeVAppImport_CorruptedSource,
                                                          VimExceptionSeverity.SEVERITY_FATAL, ovfPath, null, null,
                                                          Client.ConnectionId);
                                }
                                
                                // This last stage follows the server's contents-upload task. Its
                                // Progress (0–100) is scaled to 0..1. For example, 50 becomes 0.80
                                // + 0.5 × 0.1 = 0.85, which is 85%.
                                var ovfContentsProgress = GetProgressDelegate(0.80f, 0.1f, progress);
                                // The loop ends only when CheckIfCompleted sees the resolved
                                // status. A failure status throws from inside it.
                                while (!CheckIfCompleted(template))
                                {
                                    System.Threading.Thread.Sleep(2000);
                                    template = Client.ConnectivityService.ViewClient.GetView<VAppTemplate>(
                                        template.Href);
                                    var uploadContentsTask = FindTaskByOperationName(template.Tasks,
                                                                        VAppTemplateServiceImpl.
                                                                            UploadOvfContentsOperationName);
                                    if (uploadContentsTask != null)
                                    {
                                        ovfContentsProgress((uploadContentsTask.Progress ?? 0) / 100f);
                                    }
                                    
                                    AssertNotStopping(checkStopping);
                                }
                                // The source-path metadata is removed only on this successful
                                // path. A stopped import keeps it for a later resume.
                                StripImportMetadata(template);
                            }
                            catch (ImportStoppedException)
                            {
                            }
                            catch (Views.Exceptions.CloudException)
                            {
                                // Cleanup the bad import.
                                RemoveVAppTemplate(template);
                                // A CloudException or CIException deletes the template and its
                                // catalog item, then rethrows the original exception. An
                                // ImportStoppedException is swallowed and leaves the partial
                                // template in place.
                                throw;
                            }
                            catch (CIException)
                            {
                                // Cleanup the bad import.
                                RemoveVAppTemplate(template);
                                throw;
                            }
                            catch (Exception e)
                            {
                                // Any other exception goes to ProcessCloudError without cleanup.
                                // If that call returns, control reaches the final lookup.
                                ExceptionUtil.ProcessCloudError(e,
                                   "CloudImpl_VAppTemplateServiceImpl_ImportVApp",
                                   Client.ConnectionId);
                            }
                            // Reached after success or after a stop request. The template is
                            // re-read by id, so a stopped import returns the partial template.
                            return GetCloudVAppTemplateById(template.Id);
                        });
        }

        /// <summary>
        /// Deletes the catalog item that references the template, then the template itself. A
        /// failed item lookup becomes an ObjectNotFound CIException before anything is deleted.
        /// </summary>
        private void RemoveVAppTemplate(VAppTemplate template)
        {
            Views.CatalogItem catalogItem = null;
            try
            {
                string parentCatalogItemHref = null;
                if (IsSysAdmin)
                {
                    // Sys-admins query admin catalog item records and other users query user
                    // records. Either way, only the first record is used.
                    var adminCatalogItems = Client.QueryService.GetHrefRecords<QueryResultAdminCatalogItemRecord>(
                                string.Format(VappTemplateCatalogItemQuery, template.Id));
                    IEnumerator<QueryResultAdminCatalogItemRecord> catalogItemRecords = adminCatalogItems.GetEnumerator();
                    catalogItemRecords.MoveNext();
                    if (catalogItemRecords.Current != null)
                    {
                        parentCatalogItemHref = catalogItemRecords.Current.Href;
                    }
                    
                }
                else
                {
                    var catalogItems = Client.QueryService.GetHrefRecords<QueryResultCatalogItemRecord>(
                            string.Format(VappTemplateCatalogItemQuery, template.Id));
                    IEnumerator<QueryResultCatalogItemRecord> catalogItemRecords = catalogItems.GetEnumerator();
                    catalogItemRecords.MoveNext();
                    if (catalogItemRecords.Current != null)
                    {
                        parentCatalogItemHref = catalogItemRecords.Current.Href;
                    }
                }
                if (parentCatalogItemHref != null)
                {
                    catalogItem = Client.ConnectivityService.ViewClient.GetView<Views.CatalogItem>(parentCatalogItemHref);
                }
            }
            catch (Exception e)
            {
                throw new CIException(
                    "CloudImpl_VAppTemplateServiceImpl_RemoveVAppTemplate_ParentCatalogNotFound",
                    ErrorCategory.ObjectNotFound,
                    String.Format(Strings.CloudImpl_VAppTemplateServiceImpl_RemoveVAppTemplate_ParentCatalogNotFound, template.Name),
                    VimExceptionSeverity.SEVERITY_FATAL, null, e, null,
                    Client.ConnectionId);
            }
            // When no catalog item references the template, only the template is deleted.
            if (catalogItem != null)
            {
                try
                {
                    catalogItem.Delete();
                }
                catch (Exception e)
                {
                    throw new CIException(
                        "CloudImpl_VAppTemplateServiceImpl_RemoveVAppTemplate_CatalogItemDeleteFailed",
                        ErrorCategory.ObjectNotFound,
                        String.Format(Strings.CloudImpl_VAppTemplateServiceImpl_RemoveVAppTemplate_CatalogItemDeleteFailed, template.Name, catalogItem.Name),
                        VimExceptionSeverity.SEVERITY_FATAL, null, e, null,
                        Client.ConnectionId);
                }
            }
            try
            {
                // Errors from deleting the template are converted with the cleanup error id, even
                // when the catalog item was already deleted.
                template.Delete();
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, "CloudImpl_VAppTemplateServiceImpl_CleanUpBadImport_DeleteTemplate",
                                                     Client.ConnectionId);
            }
        }

        /// <summary>
        /// Runs RemoveVAppTemplate inside a client-side task named after the template. The task
        /// result is null.
        /// </summary>
        private TaskInterop RemoveVAppTemplateAsync(VAppTemplate template)
        {
            string operationName = string.Format(Strings.CloudImpl_VAppTemplateServiceImpl_RemoveVapp, template.Name);
            return EvteTo.VimAutomation.Sdk.Util10.Task.ClientSideTaskImpl.Run(operationName, operationName,
                                                         (task, taskResult) =>
                                                         {
                                                             RemoveVAppTemplate(template);
                                                             return null;
                                                         });
        }

        /// <summary>
        /// Refreshes the view before editing, so the fields not being changed keep their server
        /// values. A null or empty name or description leaves that field unchanged.
        /// </summary>
        public CIVAppTemplate ModifyVAppTemplate(CIVAppTemplate vAppTemplate, string name, string description)
        {
            CIVAppTemplate vAppTemplateReturn = null;
            VAppTemplate vAppTemplateView = (VAppTemplate)vAppTemplate.ExtensionData;
            vAppTemplateView.UpdateViewData();
            if (!string.IsNullOrEmpty(name))
            {
                vAppTemplateView.Name = name;
            }
            if (!string.IsNullOrEmpty(description))
            {
                vAppTemplateView.Description = description;
            }
            List<OvfEnvelopeSection> section = null;
            section = vAppTemplateView.Section != null ?
                new List<OvfEnvelopeSection>(vAppTemplateView.Section) : new List<OvfEnvelopeSection>();
            if (section.Count != 0)
            {
                vAppTemplateView.Section = section.ToArray();
            }
            // After the change is sent, the template is read again by id, so the returned object
            // shows the server's state.
            vAppTemplateView.UpdateServerData();
            using (IEnumerator<CIVAppTemplateInterop> vAppEnumerator =
                GetCloudVAppTemplate(new[] {vAppTemplate.Id}).GetEnumerator())
            {
                vAppEnumerator.MoveNext();
                vAppTemplateReturn = vAppEnumerator.Current;
            }
            return vAppTemplateReturn;
        }

        /// <summary>
        /// A storage lease that was given explicitly as null sets 0 seconds. Otherwise the lease
        /// (possibly null) goes through GetIntegralLeaseSecs.
        /// </summary>
        public CIVAppTemplate UpdateVAppTemplateStorageLease(
            CIVAppTemplate vAppTemplate, TimeSpan? storageLease, bool isStorageLeaseSpecified)
        {
            VAppTemplate vAppTemplateView = (VAppTemplate)vAppTemplate.ExtensionData;
            LeaseSettingsSection leaseSettingsSection = vAppTemplateView.GetLeaseSettingsSection();
            leaseSettingsSection.UpdateViewData();

            if (!storageLease.HasValue && isStorageLeaseSpecified)
            {
                leaseSettingsSection.StorageLeaseInSeconds = 0;
            }
            else
            {
                leaseSettingsSection.StorageLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(storageLease);
            }
            leaseSettingsSection.UpdateServerData();
            return GetCloudVAppTemplateById(vAppTemplate.Id);
        }

        /// <summary>
        /// Cloud API operation that converts a vApp from deployed and/or suspended VMs 
        /// to a template of non-deployed VMs. 
        /// </summary>
        /// <param name="name">Name of the new template.</param>
        /// <param name="vApp">The vApp.</param>
        /// <param name="orgVdc">The org VDC.</param>
        /// <param name="catalog">The Catalog.</param>
        /// <param name="customizeOnInstantiate">if set to <c>true</c> [customize on instantiate].</param>
        /// <param name="description">The description.</param>
        /// <param name="storageLease">Storage lease for the template.</param>
        public TaskInterop NewTemplateFromVApp(string name,
           CIVAppInterop vApp, 
            OrgVdcInterop orgVdc, CatalogInterop catalog, bool customizeOnInstantiate, 
            string description, TimeSpan? storageLease)
        {
            if (vApp == null)
            {
                throw new ArgumentNullException("vApp");
            }
            // The capture request names the template and points at the source vApp's href.
            var captureVAppParams = new CaptureVAppParams
                                    {
                                        Name = name, Description = description,
                                        Source = new Reference(vApp.Href)
                                    };
            var ovfSections = new List<OvfEnvelopeSection>();
            // A customization section is added only when customizeOnInstantiate is set. Otherwise
            // Section stays unset on the request.
            if (customizeOnInstantiate)
            {
                var customSection = new CustomizationSection
                                    {
                                        Info = new OvfMsg(),
                                        CustomizeOnInstantiate = true
                                    };
                ovfSections.Add(customSection);
            }
            if (ovfSections.Count > 0)
            {
                captureVAppParams.Section = ovfSections.ToArray();
            }
            var operationName = string.Format(Strings.CloudImpl_VAppTemplateServiceImpl_NewTemplateFromVApp,
                name, vApp.Name);
            
            Vdc organizationVdcView = null;
            // Without an orgVdc, the VDC is taken from the vApp's "up" link with the VDC media
            // type.
            if (orgVdc == null)
            {
                Views.VApp vAppView = (Views.VApp) vApp.ExtensionData;
                Link vdcLink = LinkUtil.GetLink(vAppView.Link, "up", "application/vnd.evteto.vcloud.vdc+xml");
                organizationVdcView = new Vdc(vdcLink.Href, Client.ConnectivityService.ViewClient);
            }
            else
            {
                organizationVdcView = (Vdc)orgVdc.ExtensionData;
            }
            // The server returns the new template right away, together with any tasks it started.
            VAppTemplate initialVAppTemplate = organizationVdcView.CaptureVApp(captureVAppParams);

            // Find if the object has a started/queue task that we can use to monitor the progress.
            // You can't create a task for an object that doesn't have a Task Monitor, so operations 
            // like that will have no task for us to attach clientside progress to.
            EvteTo.VimAutomation.Cloud.Views.Task captureTask = null;
            if (initialVAppTemplate.Tasks != null && !CommonUtil.IsEmpty(initialVAppTemplate.Tasks.Task))
            {
                captureTask = Array.Find(initialVAppTemplate.Tasks.Task,
                                          element => element.OperationName == "vdcCaptureTemplate");
            }

            TaskInterop clientSideTask = null;
            // A client-side task is created only when a "vdcCaptureTemplate" task exists.
            // Otherwise this method returns null.
            if (captureTask != null)
            {
                // The client task follows the server capture task. When that task completes, the
                // callback sets the lease, adds the template to the catalog and re-reads it.
                clientSideTask = EvteTo.VimAutomation.Sdk.Util10.Task.ClientSideTaskImpl.Run(operationName,
                                        Client.TaskService.GetTaskById(captureTask.Id), null,
                                        CaptureVAppTemplateCallback(name, catalog, customizeOnInstantiate, description,
                                        storageLease, initialVAppTemplate));
            }
            
            return clientSideTask;
        }

        private TaskCompletedCallback CaptureVAppTemplateCallback(string name, CatalogInterop catalog,
            bool customizeOnInstantiate, string description, TimeSpan? storageLease, VAppTemplate initialVAppTemplate)
        {
            // The callback uses the template view captured at request time, not a refreshed one.
            return (task, taskResult) =>
            {
                if (storageLease.HasValue)
                {
                    // The template is created first and inherits the owner's default storage lease.
                    // If a storage lease was specified, it is updated next; then the template is moved into the catalog.
                    LeaseSettingsSection leaseSection = initialVAppTemplate.GetLeaseSettingsSection();
                    leaseSection.StorageLeaseInSeconds = CloudCommonUtil.GetIntegralLeaseSecs(storageLease);
                    try
                    {
                        leaseSection.UpdateServerData();
                    }
                    catch (Exception e)
                    {
                        // A failed lease update goes to ProcessCloudError. If that call returns,
                        // the catalog step still runs.
                        ExceptionUtil.ProcessCloudError(e, "CloudImpl_VAppTemplateServiceImpl_CaptureVAppTemplateCallback_UpdateLease", Client.ConnectionId);
                    }
                }

                if (catalog != null)
                {
                    var organizationCatalogView = (Catalog) catalog.ExtensionData;
                    // The catalog item takes the requested name and description, not values read
                    // back from the server.
                    MoveToCatalog(name, description, initialVAppTemplate.Href, organizationCatalogView);
                }
                return Client.VAppTemplateService.GetCloudVAppTemplateById(initialVAppTemplate.Id);
            };
        }

        /// <summary>
        /// Returns the first section that is of type T, including subclasses. It returns null when
        /// the list is null or has no such section.
        /// </summary>
        public static T FindSection<T>(IEnumerable<OvfEnvelopeSection> sectionList) where T : OvfEnvelopeSection
        {
            T foundSection = null;
            if (sectionList != null)
            {
                foreach (OvfEnvelopeSection thisSection in sectionList)
                {
                    if (thisSection is T)
                    {
                        foundSection = (T) thisSection;
                        break;
                    }
                }
            }

            return foundSection;
        }

        /// <summary>
        /// Throws when the view is null, then looks for the section in the template's own Section
        /// list.
        /// </summary>
        internal static T GetSection<T>(VAppTemplate viewData) where T : OvfEnvelopeSection
        {
            if (viewData == null)
            {
                throw new ArgumentNullException("viewData");
            }

           return FindSection<T>(viewData.Section);
        }

        /// <summary>
        /// Returns false when the template has no customization section. Otherwise it returns that
        /// section's flag.
        /// </summary>
        internal static bool IsCustomizeOnInstantiate(VAppTemplate viewData)
        {
            bool isCoOn = false;

            if (viewData == null)
            {
                throw new ArgumentNullException("viewData");
            }

            var customizationSection = GetSection<CustomizationSection>(viewData);

            if (customizationSection != null)
            {
                isCoOn = customizationSection.CustomizeOnInstantiate;

            }

            return isCoOn;
        }

        private static void MoveToCatalog(VAppTemplate template, Catalog catalogView)
        {
            MoveToCatalog(template.Name, template.Description, template.Href, catalogView);
        }

        /// <summary>
        /// Adds a catalog item pointing at the template href with the given name and description.
        /// Nothing happens when the catalog view is null.
        /// </summary>
        private static void MoveToCatalog(string templateName, string templateDescription, string templateHref, Catalog catalogView)
        {
            if (catalogView != null)
            {
                var catalogItem = new Views.CatalogItem();
                catalogItem.Entity = new Reference();
                catalogItem.Entity.Href = templateHref;

                catalogItem.Name = templateName;
                catalogItem.Description = templateDescription;
                catalogView.CreateCatalogItem(catalogItem);
            }
        }

        /// <summary>
        /// Each file whose Size differs from BytesTransferred is reported through the error
        /// service, and checking continues, so every mismatch is logged. The result is false if any
        /// file differs.
        /// </summary>
        private bool CheckFilesCompletelyUploaded(VAppTemplate template)
        {
            bool uploaded = true;
            if (template.Files != null && !CommonUtil.IsEmpty(template.Files.File))
            {
                foreach (Views.File file in template.Files.File)
                {
                    if (file.Size != file.BytesTransferred)
                    {
                        uploaded = false;
                        CoreServiceFactory.CoreService.ErrorService
                            .ProcessError(new ImportSourceCorruptException(
                                                          file.Name, file.Size ?? -1, file.BytesTransferred ?? -1,
                                                          "CloudImpl_VAppTemplateServiceImpl_AssertFilesCompletelyUploaded", Client.ConnectionId));
                    }
                }
            }
            return uploaded;
        }

        /// <summary>
        /// Resolved gives true and unresolved gives false. Any other status calls HandleTaskErrors,
        /// which either throws or returns, in which case the result is false.
        /// </summary>
        private bool CheckIfCompleted(VAppTemplate template)
        {
            bool isCompleted = false;
            switch (template.Status)
            {
                case VAppTemplateServiceImpl.ResolvedState:
                    isCompleted = true;
                    break;
                case VAppTemplateServiceImpl.UnresolvedState:
                    break;
                default:
                    HandleTaskErrors(template);
                    break;
            }
            return isCompleted;
        }

        /// <summary>
        /// A descriptor task error is thrown before a contents task error. If tasks exist but
        /// neither has an error, the method returns without throwing.
        /// </summary>
        private void HandleTaskErrors(VAppTemplate template)
        {
            if (template.Tasks != null && !CommonUtil.IsEmpty(template.Tasks.Task))
            {
                Views.Task ovfDescriptorTask = FindTaskByOperationName(template.Tasks,
                                                                 VAppTemplateServiceImpl.UploadOvfDescriptorOperationName);
                if (ovfDescriptorTask != null)
                {
                    ThrowTaskError(ovfDescriptorTask);
                }
                Views.Task ovfContentsTask = FindTaskByOperationName(template.Tasks,
                                                                 VAppTemplateServiceImpl.UploadOvfContentsOperationName);
                if (ovfContentsTask != null)
                {
                    ThrowTaskError(ovfContentsTask);
                }
            }
            else
            {
                // If we got this far, there was no error from the task, but the object isn't in 
                // a resolved state. We couldn't find a task error, but we can see we failed, so this
                // is a generic error.
                throw new CIException("CloudImpl_VAppTemplateServiceImpl_HandleTaskErrors_ImportFailed",
                           ErrorCategory.OperationStopped,
                           Strings.CloudImpl_VAppTemplateServiceImpl_HandleTaskErrors_ImportFailed,
                           VimExceptionSeverity.SEVERITY_FATAL, null, null, null,
                           Client.ConnectionId);
            }
        }

        /// <summary>
        /// Returns null when tasks is null. Otherwise it returns the first task whose operation
        /// name matches, ignoring case.
        /// </summary>
        private static EvteTo.VimAutomation.Cloud.Views.Task FindTaskByOperationName(TasksInProgress tasks, string operationName)
        {
            if (tasks == null)
            {
                return null;
            }

            return Array.Find(tasks.Task,
                              element => element.OperationName.Equals(operationName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Does nothing when the task has no error. Otherwise it throws a CloudException built from
        /// the server error, which ResumeVAppImport handles by deleting the template.
        /// </summary>
        private static void ThrowTaskError(EvteTo.VimAutomation.Cloud.Views.Task task)
        {
            if (task.Error != null)
            {
                throw new Views.Exceptions.CloudException(task.Error.Message, task.Error);
            }
        }

        /// <summary>
        /// Uploads the OVF descriptor of a partially imported vApp template.
        /// </summary>
        private void ResumeOvfDescriptor(VAppTemplate template, string ovfPath, CheckStoppingDelegate checkStopping, ProgressDelegate progress)
        {
            // The descriptor target is the first file entry that has an upload link. No files, or
            // no such entry, throws UnexpectedImportStateException.
            if (template.Files == null || CommonUtil.IsEmpty(template.Files.File))
            {
                throw new UnexpectedImportStateException();
            }
           
            var ovfDescriptorFile = Array.Find(template.Files.File,
                     element => !CommonUtil.IsEmpty(element.Link) &&
                     LinkUtil.GetLinkByRelation(element.Link, VAppTemplateServiceImpl.OvfUploadRel) != null);
            if (ovfDescriptorFile == null)
            {
                throw new UnexpectedImportStateException();
            }
            
            using (Stream ovfDescriptor = GetOvfDescriptor(ovfPath))
            {
                Link link = LinkUtil.GetLinkByRelation(ovfDescriptorFile.Link,
                                                 VAppTemplateServiceImpl.OvfUploadRel);
                // The server's BytesTransferred becomes the resume offset. An unknown size is
                // passed as -1, and the descriptor is sent as text/xml.
                long serverBytes = ovfDescriptorFile.BytesTransferred ?? 0;
                UploadStream(ovfDescriptorFile.Name,
                             ovfDescriptor, link.Href, serverBytes, ovfDescriptorFile.Size??-1,
                             Spring.Http.MediaType.TEXT_XML.ToString(), checkStopping, progress);
            }
        }
        private Stream GetOvfDescriptor(string ovfPath)
        {
            return System.IO.File.OpenRead(ovfPath);
        }
        private void ResumeFilesUpload(VAppTemplate template, string ovfPath, CheckStoppingDelegate checkStopping,
                                         ProgressDelegate progress)
        {
            // With no file entries there is nothing to upload, and the caller's completeness check
            // passes.
            if (template.Files == null || CommonUtil.IsEmpty(template.Files.File))
            {
                return;
            }

            // Since the OVF files are placed in a specified order, they need to be transferred over the network
            // in a certain order, so the host can reassemble the OVA. This order isn't actually very strict--
            // for instance, all of the VMDK files can be in any order relevant to one another. 
            // But the OVF descriptor must come before the VMDK files, and the .mf manifest must be last.
            //
            // We're using the relative size of the files for progress, so the eventual upload time estimates are 
            // as accurate as we can get them.

            long currentProgress = 0;
            const float fileContentsWeight = 0.9f;
            const float manifestFileWeight = 1.0f - fileContentsWeight;
            // The total includes every file with a known size of zero or more, including the
            // descriptor and the manifest, even though those are not counted in the loop below.
            long totalUploadSize = 0;
            Array.ForEach(template.Files.File,
                        file =>
                        {
                            if (file.Size != null && file.Size > -1)
                            {
                                totalUploadSize += (long) file.Size;
                            }
                        }
                );
            Views.File manifestFile = null;
            foreach (Views.File file in template.Files.File)
            {
                // The descriptor is skipped because it is uploaded separately. The manifest is
                // held back and sent after all the others.
                var ovfEntryExtension = Path.GetExtension(file.Name) ?? "";
                if (ovfEntryExtension.Equals(string.Format(".{0}", OvfDescriptorExtension), StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                if (ovfEntryExtension.Equals(string.Format(".{0}", OvfManifestExtension), StringComparison.InvariantCultureIgnoreCase))
                {
                    manifestFile = file;
                    continue;
                }
                using (Stream streamOut = GetOvfFileStream(file, ovfPath))
                {
                    Link link = LinkUtil.GetLinkByRelation(file.Link,
                                                           VAppTemplateServiceImpl.OvfUploadRel);
                    long serverBytes = file.BytesTransferred ?? 0;
                    // Example with sizes 10 (.ovf), 600, 380 and 10 (.mf), total 1000: the
                    // 600-byte file covers 0–0.54 and the 380-byte file covers 0.54–0.882. The
                    // manifest then covers 0.9–1.0.
                    float thisFileRatio = fileContentsWeight * (float) ((double)(file.Size ?? 0) / totalUploadSize);
                    float startProgress = fileContentsWeight * (float) ((double)currentProgress / totalUploadSize);
                    ProgressDelegate fileUploadProgress = GetProgressDelegate(startProgress, thisFileRatio, progress);
                    UploadStream(file.Name, streamOut, link.Href, serverBytes, file.Size ?? -1, null, checkStopping, fileUploadProgress);

                    // Progress advances by the declared size, not by the bytes actually sent, so a
                    // resumed file still moves the next file's starting point by its full size.
                    currentProgress += (long)(file.Size ?? 0);
                }
            }

            if (manifestFile != null)
            {
                // The manifest is always read from the local .mf file next to the descriptor and
                // sent from offset 0, whatever the server has already received.
                Stream manifestStream = GetOvfManifestStream(ovfPath);
                Link manifestLink = LinkUtil.GetLinkByRelation(manifestFile.Link,
                                                               VAppTemplateServiceImpl.OvfUploadRel);
                ProgressDelegate fileUploadProgress = GetProgressDelegate(fileContentsWeight, manifestFileWeight, progress);
                UploadStream(manifestFile.Name, manifestStream, manifestLink.Href, 0, manifestFile.Size??-1, null, checkStopping, fileUploadProgress);
            }
        }

        /// <summary>
        /// Changes the extension to ".mf", so "C:\pkg\app.ovf" opens "C:\pkg\app.mf".
        /// </summary>
        private static Stream GetOvfManifestStream(string ovfPath)
        {
            return System.IO.File.OpenRead(Path.ChangeExtension(ovfPath, String.Format(".{0}", OvfManifestExtension)));
        }
        /// <summary>
        /// Looks for the entry in the descriptor's folder. If it is missing, it checks for a
        /// chunked copy whose first part ends in a nine-digit zero index, such as
        /// "disk.vmdk.000000000". Otherwise it throws ObjectNotFound.
        /// </summary>
        private static Stream GetOvfFileStream(Views.File file, string ovfPath)
        {
            Stream streamOut;
            string ovfDirectory = Path.GetDirectoryName(ovfPath);
            string fileEntryLocation = Path.Combine(ovfDirectory, file.Name);
            if (System.IO.File.Exists(fileEntryLocation))
            {
                streamOut = System.IO.File.OpenRead(fileEntryLocation);
            }
            else
            {
                var firstChunkFile = string.Format("{0}.{1:D9}", fileEntryLocation, 0);
                if (System.IO.File.Exists(firstChunkFile))
                {
                    streamOut = new FileSystemChunkingStream(fileEntryLocation);
                }
                else
                {
                    throw new CIException("CloudImpl_VAppTemplateServiceImpl_GetOvfFileStream_OvfFileEntityNotFound",
                        ErrorCategory.ObjectNotFound,
                        String.Format(Strings.CloudImpl_VAppTemplateServiceImpl_GetOvfFileStream_OvfFileEntityNotFound, fileEntryLocation),
                        VimExceptionSeverity.SEVERITY_FATAL, null, null, null, null);
                }
            }
            return streamOut;
        }
        private void UploadStream(string ovfEntryName, Stream stream, string url, long offset, long size,
                                  string contentType, CheckStoppingDelegate checkStopping, ProgressDelegate reportProgress)
        {
            // Catch a logical mismatch between the size of the copied file we're uploading,
            // And the size reported by the original source VM/Desktop/vApp.
            //
            // This isn't very specific to OVF uploads--could also come from a bad VMDK.
            bool? sizeMismatch = false;

            // Every caller passes a freshly opened stream, so seeking from Current skips exactly
            // the bytes the server already holds.
            stream.Seek(offset, SeekOrigin.Current);
            
			var headerValues = new System.Collections.Specialized.NameValueCollection();
            long? total = null;
            if (size >= 0)
            {
                // total is the number of bytes left. Content-Range is added only when resuming,
                // that is, when offset is not 0.
                total = size - offset;

                if (offset != 0)
                {
                    headerValues.Add(ContentRangeHeader,
                        string.Format(ContentRangeHeaderValueFormat, offset, size, size));
                }
            }
            // The starting progress shows the bytes already uploaded. For example, 200 of 800
            // gives 0.25 before any data is sent.
            if (size > 0)
            {
                // We can't do anything about syncing the current file progress within an otherwise complete transfer
                float totalProgressRatio = offset / (float)size;
                reportProgress(totalProgressRatio);
            }

            long? totalBytesSent = offset;
            using (ReportingOutputStream progressStream = new ReportingOutputStream(stream, total, contentType, headerValues))
            {
                progressStream.OnRead += 
                    bytesToBeSent => 
                    {
                        // Progress is reported before the new bytes are counted, and the stop
                        // check runs on every read, so a stop request interrupts the PUT in the
                        // middle of the stream.
                        float fileProgressRatio = size <= 0 ? 0 : (float)(totalBytesSent.Value / (double)size);
                        reportProgress(fileProgressRatio);
                        AssertNotStopping(checkStopping);
                        totalBytesSent += bytesToBeSent;
                        // A read of 0 bytes marks the end of the source. If a known size differs
                        // from the running total, the local file does not match the server's
                        // expectation.
                        if (bytesToBeSent == 0 && size != -1 && size != totalBytesSent)
                        {
                            sizeMismatch = true;
                            throw new ImportSourceCorruptException(
                                ovfEntryName, size, ((long) totalBytesSent), 
                                "CloudImpl_VAppTemplateServiceImpl_AssertFilesCompletelyUploaded", Client.ConnectionId);
                        }
                    };
                try
                {
                    Client.ConnectivityService.ViewClient.RestClient.Put(url, progressStream);
                }
                catch
                {
                    // A size mismatch is raised again as ImportSourceCorruptException, however the
                    // PUT wrapped it. Otherwise a pending stop turns the failure into
                    // ImportStoppedException before the original error is rethrown.
                    if(sizeMismatch ?? false)
                    {
                        throw new ImportSourceCorruptException(ovfEntryName, size, 
                            (long) totalBytesSent, 
                            "CloudImpl_VAppTemplateServiceImpl_AssertFilesCompletelyUploaded", Client.ConnectionId);
                    }
                    AssertNotStopping(checkStopping);
                    throw;
                }
                // Reports 1 after a successful PUT, so each file's sub-range ends exactly at its
                // top.
                reportProgress(1);
            }
        }

        /// <summary>
        /// A null delegate means the operation is never stopped.
        /// </summary>
        private static void AssertNotStopping(CheckStoppingDelegate checkStopping)
        {
            if (checkStopping != null &&
                checkStopping())
            {
                throw new ImportStoppedException();
            }
        }
        /// <summary>
        /// Loads full views for the ids and turns each into an admin query record using its id and
        /// name, lazily, one view at a time.
        /// </summary>
        private IEnumerable<QueryResultAdminVAppTemplateRecord> GetVAppTemplateSysAdminById(string[] ids)
        {
            IEnumerable<SchemaConvertable> views = Client.ViewService.GetCiView(ids);
            foreach (var view in views)
            {
                var vAppTemplateView = (VAppTemplate)view;
                var vAppTemplateRecord = Client.QueryService.GetHrefRecordByView<QueryResultAdminVAppTemplateRecord>(
                    vAppTemplateView.Id, vAppTemplateView.Name, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName);
                yield return vAppTemplateRecord;
            }
        }
        private IEnumerable<QueryResultVAppTemplateRecord> GetVAppTemplateById(string[] ids)
        {
            // Same as the admin version, but views are requested at record level and turned into
            // user query records.
            IEnumerable<SchemaConvertable> views = Client.ViewService.GetCiView(ids, CIViewLevel.Record);
            foreach (var view in views)
            {
                var vAppTemplateView = (VAppTemplate)view;
                var vAppTemplateRecord = Client.QueryService.GetHrefRecordByView<QueryResultVAppTemplateRecord>(
                                vAppTemplateView.Id, vAppTemplateView.Name, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName);
                yield return vAppTemplateRecord;
            }
        }
    }
}
