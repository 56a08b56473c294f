/*
 * Holds six lookup tables that link the names found in the cloud API's XML to the .NET types that
 * stand for them: element name to schema type, schema type name to view type, media type to view
 * type, schema type to media type, media type to API level, and query type to query-result record
 * view. Each table lives in a volatile static field that stays null until its public property is
 * first read. The getter then takes that table's own lock, checks the field again, and stores the
 * dictionary returned by a private Init method. The tables never build one another, so calls can
 * come in any order. The tables chain because their keys and values line up: a schema Type gives a
 * media type, and that media type gives both a view type and an API level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views.Util {
	/// <summary>
	/// Every member is static, so all callers share the tables. Once a table is built, it is kept,
	/// and each later read returns that same dictionary instance. Each of the six tables has its
	/// own volatile field and its own lock object. Building one table therefore never waits on
	/// another table's lock.
	/// </summary>
	public static class StaticDataHelper {

      /// <summary>
      /// Maps query types to the view type of their query result record.
      /// Read access is safe without further synchronization because of the double-checked initialization.
      /// </summary>
      /// <remarks>
      /// Idea of safely initializing collection in a concurrent fashion was taken from here.
      /// https://msdn.microsoft.com/en-us/library/ff650316.aspx
      /// </remarks>
      public static Dictionary<QueryType, Type> QueryTypeToQueryResultRecordMap
      {
         // Lazy, double-checked getter: the first reader builds the query-type table, and every
         // later reader gets the stored instance without locking. The other five properties repeat
         // the same four steps: an unlocked check, the lock, a locked check, then build and store.
         get
         {
            // Fast path: once the field is non-null, no lock is taken. The backing field is
            // volatile, so this unlocked read sees the reference stored by whichever thread built
            // the table rather than a stale cached value.
            if (_queryTypeToQueryResultRecordMap == null)
            {
               // Only threads that saw null get here. They queue on a lock object used for this
               // table alone, so a slow build here does not hold up first readers of the other
               // five tables.
               lock (_queryTypeToQueryResultRecordMapSyncRoot)
               {
                  // Second check inside the lock. If two threads both passed the first test, the
                  // one that enters second finds the field already set and skips the build. At
                  // most one dictionary is ever stored, and every caller then sees that one
                  // instance.
                  if (_queryTypeToQueryResultRecordMap == null)
                  {
                     // InitQueryTypeMap fills its dictionary completely before returning, and only
                     // then is the reference written to the field, so no reader can observe a
                     // half-filled table. That method assigns through the indexer, so a QueryType
                     // listed twice keeps its last record type instead of throwing.
                     _queryTypeToQueryResultRecordMap = InitQueryTypeMap();
                  }
               }
            }
            // Returns the stored instance. A QueryType value that InitQueryTypeMap never assigns
            // is not a key: TryGetValue on it reports false, and the indexer throws
            // KeyNotFoundException.
            return _queryTypeToQueryResultRecordMap;
         }
      }

      /// <summary>
      /// Maps XML element tags for schema types to the schema type.
      /// For example
      /// Key: http://www.evteto.com/vcloud/v1.5 Task
      /// Value: EvteTo.VimAutomation.Cloud.Schema.TaskType
      /// </summary>
      public static Dictionary<string, Type> ElementNameToSchemaTypeMap
      {
         // Built on first read like the other tables. Each key is a namespace URI and a local
         // element name joined by one space, which is the format GetSchemaTypeByElementName
         // produces. Keys are compared with the default ordinal, case-sensitive string equality,
         // so a prefix or a change of case in either part makes the lookup miss.
         get
         {
            // Unlocked fast path: after the first successful build, every read returns here
            // without touching the lock.
            if (_elementNameToSchemaTypeMap == null)
            {
               // Per-table lock: first readers of this table wait here while one of them builds
               // it.
               lock (_elementNameToSchemaTypeMapSyncRoot)
               {
                  // Re-checked under the lock so that threads which raced past the first test do
                  // not each build and store their own copy.
                  if (_elementNameToSchemaTypeMap == null)
                  {
                     // The initializer adds entries one by one with Add, so an exact repeat of a
                     // namespace-plus-name key throws ArgumentException. The exception leaves
                     // through the lock, the field stays null, and the next reader runs the
                     // initializer again and meets the same exception.
                     _elementNameToSchemaTypeMap = InitElementNameToSchemaTypeMap();
                  }
               }
            }
            // Not every value is a generated schema class. The v1.5 element AllEULAsAccepted maps
            // to typeof(bool), and the common-namespace element DefaultValue maps to
            // typeof(string). A caller reading values from this table can therefore receive
            // System.Boolean or System.String and must not assume a schema type.
            return _elementNameToSchemaTypeMap;
         }
      }

      /// <summary>
      /// Maps XML schema type names to their corresponding view types.
      /// For example:
      /// Key: TaskType
      /// Value: Task
      /// </summary>
      public static Dictionary<string, Type> SchemaTypeNameToViewTypeMap
      {
         // Built lazily like the rest. Keys are bare type names with no CLR namespace, such as
         // "TaskType", and values are view types, so Task is the view for schema type TaskType.
         // Lookups go by a type's simple name string, not by Type identity.
         get
         {
            // No lock is taken once the table exists. The volatile field makes the stored
            // reference visible to this unlocked read on any thread.
            if (_schemaTypeNameToViewTypeMap == null)
            {
               // Lock object dedicated to the schema-name table, so its build does not delay
               // readers of the other tables.
               lock (_schemaTypeNameToViewTypeMapSyncRoot)
               {
                  // Inner null test: a thread that lost the race finds the table already built and
                  // falls through to the return below.
                  if (_schemaTypeNameToViewTypeMap == null)
                  {
                     // Names ending in a digit are separate keys from their twins without the
                     // digit. "ResourceType" gives Resource while "ResourceType1" gives
                     // CimRASDResource, and "Section_Type" gives OvfEnvelopeSection while
                     // "Section_Type1" gives OvfEnvironmentSection. The last pair lines up with
                     // the element table, which maps the envelope and environment Section elements
                     // to Section_Type and Section_Type1. A repeated key in the initializer throws
                     // ArgumentException, and the field stays null.
                     _schemaTypeNameToViewTypeMap = InitSchemaTypeNameToViewTypeMap();
                  }
               }
            }
            // Keys compare ordinally and case-sensitively, so keys that start in lower case, such
            // as "cimString" or "qualifierBoolean", must be looked up in exactly that casing.
            return _schemaTypeNameToViewTypeMap;
         }
      }

      /// <summary>
      /// Maps XML media types to their corresponding view types.
      /// For example:
      /// Key: (media type in xml)
      /// Value: Task
      /// </summary>
      public static Dictionary<string, Type> MediaTypeToViewTypeMap
      {
         // Built lazily. Keys are complete media type strings including the +xml suffix. The
         // lookup is exact, so a string with extra parameters after +xml, or with a different
         // letter case, does not match any key.
         get
         {
            // Unlocked first check on the volatile field; it skips the lock after the first build.
            if (_mediaTypeToViewTypeMap == null)
            {
               // Own lock object, independent of the API-level table even though both tables are
               // keyed by the same media type strings.
               lock (_mediaTypeToViewTypeMapSyncRoot)
               {
                  // Re-checked under the lock so that only one thread builds and stores the
                  // dictionary.
                  if (_mediaTypeToViewTypeMap == null)
                  {
                     // Built with Add semantics, so a repeated media type throws here and every
                     // later access fails the same way. Several media types deliberately share one
                     // view type: "networkPool" and "vellatroNetworkPool" both map to VELLATRONetworkPool,
                     // and three list media types map to References.
                     _mediaTypeToViewTypeMap = InitMediaTypeToViewTypeMap();
                  }
               }
            }
            // The table is many-to-one: several media types share a view type, so it cannot turn a
            // view type back into one media type. SchemaTypeToMediaTypeMap holds the single chosen
            // media type per schema type for that direction.
            return _mediaTypeToViewTypeMap;
         }
      }

      /// <summary>
      /// Maps XML schema types to media type.
      /// For example:
      /// Key: EvteTo.VimAutomation.Cloud.Schema.TaskType
      /// Value: (media type in xml)
      /// </summary>
      public static Dictionary<System.Type, string> SchemaTypeToMediaTypeMap
      {
         // This is the reverse direction of the media-type table, but it holds one media type per
         // schema type. Where several media types share a view type, only one of them appears
         // here. ReferencesType gives "query.references" and never the blockingTaskList or
         // datastoreList media types, and VELLATRONetworkPoolType gives "admin.networkPool" rather than
         // "admin.vellatroNetworkPool".
         get
         {
            // Unlocked first check; once the table is built, every read returns straight away.
            if (_schemaTypeToMediaTypeMap == null)
            {
               // Lock object reserved for the schema-type-to-media-type table.
               lock (_schemaTypeToMediaTypeMapSyncRoot)
               {
                  // Second test inside the lock, so a thread that waited behind the builder does
                  // not build again.
                  if (_schemaTypeToMediaTypeMap == null)
                  {
                     // Keys are Type objects, and Dictionary matches them by equality with no walk
                     // up the inheritance chain. A type that is not listed misses, even if it
                     // derives from a listed type. For example, AdminCatalogType and CatalogType
                     // are separate keys, giving the admin.catalog and vcloud.catalog media types.
                     _schemaTypeToMediaTypeMap = InitSchemaTypeToMediaTypeMap();
                  }
               }
            }
            // Returns the stored instance. A media type found here can be fed into
            // MediaTypeToViewTypeMap or MediaTypeToApiTypeMap. For example, typeof(TaskType) gives
            // the vcloud.task media type, which maps to view Task and level User.
            return _schemaTypeToMediaTypeMap;
         }
      }

      /// <summary>
      /// Maps XML media types to their corresponding API levels.
      /// </summary>
      public static Dictionary<string, CIViewLevel> MediaTypeToApiTypeMap {
         // Built lazily like the others. Values are CIViewLevel, and the entries use three levels:
         // User, Admin and Extension.
         get {
            // Unlocked check; no lock is taken after the first successful build.
            if (_mediaTypeToApiTypeMap == null) {
               // Lock object used only for the API-level table.
               lock (_mediaTypeToApiTypeMapSyncRoot) {
                  // Re-checked under the lock so a thread that raced past the first test does not
                  // build a second dictionary.
                  if (_mediaTypeToApiTypeMap == null) {
                     // InitMediaTypeToApiTypeMap uses Add semantics. A repeated media type would
                     // throw here and leave the field null, so the next reader would retry and
                     // fail again.
                     _mediaTypeToApiTypeMap = InitMediaTypeToApiTypeMap();
                  }
               }
            }
            // A level cannot be inferred from the media type prefix. Most admin.* types are
            // Extension or Admin, yet admin.orgNetwork, admin.publishCatalogParams,
            // admin.blockingTaskList, admin.datastoreList and admin.taskOperationList are all
            // User. Every vcloud.* entry is User, and admin.vcloud is Admin. Callers have to
            // consult this table for each media type.
            return _mediaTypeToApiTypeMap;
         }
      }

      /// <summary>
      /// Get schema type by xml element name. This is useful for determining what the schema type is, for a given element name.
      /// For example there is no "Task" complex type in the schema but there is an element named Task that is of type TaskType.
      /// </summary>
      /// <param name="elementName">The XML element name.</param>
      /// <param name="namespaceURI">The XML namespace of the element.</param>
      /// <returns>Schema type of for an element name in a given namespace.  Null if the combination is not found.</returns>
      public static Type GetSchemaTypeByElementName(string elementName, string namespaceURI) {
         // Starts as null so that a miss returns null; TryGetValue also writes the default value,
         // null, when the key is absent.
         Type foundSchemaType = null;
         // Builds the same space-joined key the element table uses. For element Task in the vcloud
         // v1.5 namespace, the key is that namespace URI, a space, then Task, which yields
         // TaskType. A null namespace formats as an empty string, so the key starts with a space,
         // no entry matches, and the result is null. The first call also triggers the lazy build
         // of the element table.
         ElementNameToSchemaTypeMap.TryGetValue(String.Format("{0} {1}", namespaceURI, elementName), out foundSchemaType);
         // Returns null for any unknown combination, including a known name in a namespace where
         // it is not listed, such as Task under the extension namespace. Otherwise it returns the
         // mapped Type, which for a few elements is a primitive such as bool rather than a schema
         // class.
         return foundSchemaType;
      }
      /// <summary>
      /// Fills in the XML element name to schema type map.
      /// </summary>
      /// <returns>The initialized XML element name to XML schema type map.</returns>
      static Dictionary<string, Type> InitElementNameToSchemaTypeMap() {
         // Entries are grouped by namespace prefix. The same element name may appear once per
         // namespace, as "BlockingTaskReferences", "DatastoreReferences",
         // "VELLATROProviderVdcReferences" and "Section" do, and the mapped types can differ between
         // namespaces. Any exact repeat of namespace plus name makes Add throw on first access.
         return new Dictionary<string, Type>() {
            { "http://www.evteto.com/vcloud/v1.5 AdminAllocatedExternalAddressRecord" , typeof(QueryResultAdminAllocatedExternalAddressRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminCatalog" , typeof(AdminCatalogType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminCatalogItemRecord" , typeof(QueryResultAdminCatalogItemRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminCatalogRecord" , typeof(QueryResultAdminCatalogRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminGroupRecord" , typeof(QueryResultAdminGroupRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminMediaRecord" , typeof(QueryResultAdminMediaRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminOrg" , typeof(AdminOrgType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminOrgNetworkRecord" , typeof(QueryResultAdminOrgNetworkRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminShadowVMRecord" , typeof(QueryResultAdminShadowVMRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminTaskRecord" , typeof(QueryResultAdminTaskRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminUserRecord" , typeof(QueryResultAdminUserRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVAppNetworkRecord" , typeof(QueryResultAdminVAppNetworkRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVAppRecord" , typeof(QueryResultAdminVAppRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVAppTemplateRecord" , typeof(QueryResultAdminVAppTemplateRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVMRecord" , typeof(QueryResultAdminVMRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVdc" , typeof(AdminVdcType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVdcRecord" , typeof(QueryResultAdminVdcRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVdcReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 AdminVdcReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 AllEULAsAccepted" , typeof(bool) },
            { "http://www.evteto.com/vcloud/v1.5 AllocatedExternalAddressRecord" , typeof(QueryResultAllocatedExternalAddressRecordType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 AmqpSettings" , typeof(AmqpSettingsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 AmqpSettingsTest" , typeof(AmqpSettingsTestType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 AnnotationSection" , typeof(AnnotationSection_Type) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BlockingTask" , typeof(BlockingTaskType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BlockingTaskOperationParams" , typeof(BlockingTaskOperationParamsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BlockingTaskOperations" , typeof(TaskOperationListType) },
            { "http://www.evteto.com/vcloud/v1.5 BlockingTaskRecord" , typeof(QueryResultBlockingTaskRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 BlockingTaskReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BlockingTaskReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 BlockingTaskReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BlockingTaskSettings" , typeof(BlockingTaskSettingsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BlockingTaskUpdateProgressParams" , typeof(BlockingTaskUpdateProgressParamsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 BrandingSettings" , typeof(BrandingSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 CaptureVAppParams" , typeof(CaptureVAppParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 Catalog" , typeof(CatalogType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogItem" , typeof(CatalogItemType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogItemRecord" , typeof(QueryResultCatalogItemRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogItemReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogItemReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogRecord" , typeof(QueryResultCatalogRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 CatalogReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 CellRecord" , typeof(QueryResultCellRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 CloneMediaParams" , typeof(CloneMediaParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 CloneVAppParams" , typeof(CloneVAppParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 CloneVAppTemplateParams" , typeof(CloneVAppTemplateParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 ComposeVAppParams" , typeof(ComposeVAppParamsType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 Content" , typeof(Content_Type) },
            { "http://www.evteto.com/vcloud/v1.5 ControlAccessParams" , typeof(ControlAccessParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 CustomizationSection" , typeof(CustomizationSectionType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 Datastore" , typeof(DatastoreType) },
            { "http://www.evteto.com/vcloud/v1.5 DatastoreProviderVdcRelationRecord" , typeof(QueryResultDatastoreProviderVdcRelationRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 DatastoreRecord" , typeof(QueryResultDatastoreRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 DatastoreReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 DatastoreReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 DatastoreReferences" , typeof(ReferencesType) },
            { "http://schemas.dmtf.org/wbem/wscim/1/common DefaultValue" , typeof(string) },
            { "http://www.evteto.com/vcloud/v1.5 DeployVAppParams" , typeof(DeployVAppParamsType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 DeploymentOptionSection" , typeof(DeploymentOptionSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 DhcpService" , typeof(DhcpServiceType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 DiskSection" , typeof(DiskSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 DvSwitchRecord" , typeof(QueryResultDvSwitchRecordType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 EmailSettings" , typeof(EmailSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 Entity" , typeof(EntityType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 Envelope" , typeof(EnvelopeType) },
            { "http://schemas.dmtf.org/ovf/environment/1 Environment" , typeof(Environment_Type) },
            { "http://www.evteto.com/vcloud/v1.5 Error" , typeof(ErrorType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 EulaSection" , typeof(EulaSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 EventRecord" , typeof(QueryResultEventRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 ExternalNetwork" , typeof(ExternalNetworkType) },
            { "http://www.evteto.com/vcloud/v1.5 File" , typeof(FileType) },
            { "http://www.evteto.com/vcloud/v1.5 FirewallService" , typeof(FirewallServiceType) },
            { "http://www.evteto.com/vcloud/v1.5 GeneralOrgSettings" , typeof(OrgGeneralSettingsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 GeneralSettings" , typeof(GeneralSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 Group" , typeof(GroupType) },
            { "http://www.evteto.com/vcloud/v1.5 GroupRecord" , typeof(QueryResultGroupRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 GroupReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 GroupReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 GuestCustomizationSection" , typeof(GuestCustomizationSectionType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 Host" , typeof(HostType) },
            { "http://www.evteto.com/vcloud/v1.5 HostRecord" , typeof(QueryResultHostRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 HostReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 HostReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ImportMediaParams" , typeof(ImportMediaParamsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ImportVmAsVAppParams" , typeof(ImportVmAsVAppParamsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ImportVmAsVAppTemplateParams" , typeof(ImportVmAsVAppTemplateParamsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ImportVmIntoExistingVAppParams" , typeof(ImportVmIntoExistingVAppParamsType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 InstallSection" , typeof(InstallSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 InstantiateOvfParams" , typeof(InstantiateOvfParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 InstantiateVAppTemplateParams" , typeof(InstantiateVAppTemplateParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 IpsecVpnLocalPeer" , typeof(IpsecVpnLocalPeerType) },
            { "http://www.evteto.com/vcloud/v1.5 IpsecVpnPeer" , typeof(IpsecVpnPeerType) },
            { "http://www.evteto.com/vcloud/v1.5 IpsecVpnRemotePeer" , typeof(IpsecVpnRemotePeerType) },
            { "http://www.evteto.com/vcloud/v1.5 IpsecVpnService" , typeof(IpsecVpnServiceType) },
            { "http://www.evteto.com/vcloud/v1.5 IpsecVpnThirdPartyPeer" , typeof(IpsecVpnThirdPartyPeerType) },
            { "http://www.evteto.com/vcloud/v1.5 Item" , typeof(RASD_Type) },
            { "http://www.evteto.com/vcloud/extension/v1.5 LdapSettings" , typeof(LdapSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 LeaseSettingsSection" , typeof(LeaseSettingsSectionType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 License" , typeof(LicenseType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 LicensingReport" , typeof(LicensingReportType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 LicensingReports" , typeof(LicensingReportListType) },
            { "http://www.evteto.com/vcloud/v1.5 Link" , typeof(LinkType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ManagedServer" , typeof(LicensingManagedServerType) },
            { "http://www.evteto.com/vcloud/v1.5 Media" , typeof(MediaType) },
            { "http://www.evteto.com/vcloud/v1.5 MediaInsertOrEjectParams" , typeof(MediaInsertOrEjectParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 MediaRecord" , typeof(QueryResultMediaRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 MediaReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 MediaReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 Metadata" , typeof(MetadataType) },
            { "http://www.evteto.com/vcloud/v1.5 MetadataValue" , typeof(MetadataValueType) },
            { "http://www.evteto.com/vcloud/v1.5 NatService" , typeof(NatServiceType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkAssignment" , typeof(NetworkAssignmentType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkConfigSection" , typeof(NetworkConfigSectionType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkConnection" , typeof(NetworkConnectionType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkConnectionSection" , typeof(NetworkConnectionSectionType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkPoolRecord" , typeof(QueryResultNetworkPoolRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkPoolReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkPoolReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkRecord" , typeof(QueryResultNetworkRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkReferences" , typeof(ReferencesType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 NetworkSection" , typeof(NetworkSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 NetworkService" , typeof(NetworkServiceType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 Notification" , typeof(NotificationType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 NotificationsSettings" , typeof(NotificationsSettingsType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 OperatingSystemSection" , typeof(OperatingSystemSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 Org" , typeof(OrgType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgEmailSettings" , typeof(OrgEmailSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgLdapSettings" , typeof(OrgLdapSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgList" , typeof(OrgListType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgNetwork" , typeof(OrgNetworkType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgNetworkRecord" , typeof(QueryResultOrgNetworkRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgNetworkReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgNetworkReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgPasswordPolicySettings" , typeof(OrgPasswordPolicySettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgRecord" , typeof(QueryResultOrgRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgSettings" , typeof(OrgSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgVAppTemplateLeaseSettings" , typeof(OrgVAppTemplateLeaseSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgVdcRecord" , typeof(QueryResultOrgVdcRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgVdcReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgVdcReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 OrgVdcResourcePoolRelationRecord" , typeof(QueryResultOrgVdcResourcePoolRelationRecordType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 OrganizationResourcePoolSet" , typeof(OrganizationResourcePoolSetType) },
            { "http://www.evteto.com/vcloud/v1.5 Owner" , typeof(OwnerType) },
            { "http://schemas.dmtf.org/ovf/environment/1 PlatformSection" , typeof(PlatformSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 PortgroupRecord" , typeof(QueryResultPortgroupRecordType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 PrepareHostParams" , typeof(PrepareHostParamsType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 ProductSection" , typeof(ProductSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 ProductSectionList" , typeof(ProductSectionListType) },
            { "http://schemas.dmtf.org/ovf/environment/1 PropertySection" , typeof(PropertySection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 ProviderVdc" , typeof(ProviderVdcType) },
            { "http://www.evteto.com/vcloud/v1.5 ProviderVdcResourcePoolRelationRecord" , typeof(QueryResultProviderVdcResourcePoolRelationRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 PublishCatalogParams" , typeof(PublishCatalogParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 QueryList" , typeof(QueryListType) },
            { "http://www.evteto.com/vcloud/v1.5 QueryResultRecords" , typeof(QueryResultRecordsType) },
            { "http://www.evteto.com/vcloud/v1.5 RasdItemsList" , typeof(RasdItemsListType) },
            { "http://www.evteto.com/vcloud/v1.5 RecomposeVAppParams" , typeof(RecomposeVAppParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 Record" , typeof(QueryResultRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 Reference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 References" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 RegisterVimServerParams" , typeof(RegisterVimServerParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 RelocateParams" , typeof(RelocateParamsType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 ResourceAllocationSection" , typeof(ResourceAllocationSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 ResourceEntity" , typeof(ResourceEntityType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ResourcePoolList" , typeof(ResourcePoolListType) },
            { "http://www.evteto.com/vcloud/v1.5 ResourcePoolRecord" , typeof(QueryResultResourcePoolRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 Right" , typeof(RightType) },
            { "http://www.evteto.com/vcloud/v1.5 RightRecord" , typeof(QueryResultRightRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 RightReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 RightReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 Role" , typeof(RoleType) },
            { "http://www.evteto.com/vcloud/v1.5 RoleRecord" , typeof(QueryResultRoleRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 RoleReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 RoleReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 RuntimeInfoSection" , typeof(RuntimeInfoSectionType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 Sample" , typeof(LicensingReportSampleType) },
            { "http://www.evteto.com/vcloud/v1.5 ScreenTicket" , typeof(ScreenTicketType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 Section" , typeof(Section_Type) },
            { "http://schemas.dmtf.org/ovf/environment/1 Section" , typeof(Section_Type1) },
            { "http://www.evteto.com/vcloud/v1.5 SerialPortConfigType" , typeof(SerialPortConfigType) },
            { "http://www.evteto.com/vcloud/v1.5 Session" , typeof(SessionType) },
            { "http://www.evteto.com/vcloud/v1.5 ShadowVMReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 ShieldManager" , typeof(ShieldManagerType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 StartupSection" , typeof(StartupSection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 StaticRoutingService" , typeof(StaticRoutingServiceType) },
            { "http://www.evteto.com/vcloud/v1.5 StrandedUserRecord" , typeof(QueryResultStrandedUserRecordType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 Strings" , typeof(Strings_Type) },
            { "http://www.evteto.com/vcloud/extension/v1.5 SystemPasswordPolicySettings" , typeof(SystemPasswordPolicySettingsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 SystemSettings" , typeof(SystemSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 Task" , typeof(TaskType) },
            { "http://www.evteto.com/vcloud/v1.5 TaskRecord" , typeof(QueryResultTaskRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 TaskReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 TaskReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 TasksList" , typeof(TasksListType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 UberAdminSettings" , typeof(UberAdminSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 UndeployVAppParams" , typeof(UndeployVAppParamsType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 UpdateResourcePoolSetParams" , typeof(UpdateResourcePoolSetParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 UploadVAppTemplateParams" , typeof(UploadVAppTemplateParamsType) },
            { "http://www.evteto.com/vcloud/v1.5 User" , typeof(UserType) },
            { "http://www.evteto.com/vcloud/v1.5 UserRecord" , typeof(QueryResultUserRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 UserReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 UserReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 VApp" , typeof(VAppType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppLeaseSettings" , typeof(OrgLeaseSettingsType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppNetwork" , typeof(VAppNetworkType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppNetworkRecord" , typeof(QueryResultVAppNetworkRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppNetworkReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppNetworkReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppOrgNetworkRelationRecord" , typeof(QueryResultVAppOrgNetworkRelationRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppOrgNetworkRelationReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppOrgNetworkRelationReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppRecord" , typeof(QueryResultVAppRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppTemplate" , typeof(VAppTemplateType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppTemplateRecord" , typeof(QueryResultVAppTemplateRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppTemplateReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 VAppTemplateReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 VCloud" , typeof(VCloudType) },
            { "http://www.evteto.com/vcloud/v1.5 VMRecord" , typeof(QueryResultVMRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VMReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 VMReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROExtension" , typeof(VELLATROExtensionType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROExternalNetwork" , typeof(VELLATROExternalNetworkType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROExternalNetworkReferences" , typeof(VELLATROExternalNetworkReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROHostReferences" , typeof(VELLATROHostReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATRONetworkPool" , typeof(VELLATRONetworkPoolType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATRONetworkPoolReferences" , typeof(VELLATRONetworkPoolReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROProviderVdc" , typeof(VELLATROProviderVdcType) },
            { "http://www.evteto.com/vcloud/v1.5 VELLATROProviderVdcRecord" , typeof(QueryResultVELLATROProviderVdcRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VELLATROProviderVdcReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROProviderVdcReferences" , typeof(VELLATROProviderVdcReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 VELLATROProviderVdcReferences" , typeof(ReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROProviderVdcResourcePoolSet" , typeof(VELLATROProviderVdcResourcePoolSetType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VELLATROVimServerReferences" , typeof(VELLATROVimServerReferencesType) },
            { "http://www.evteto.com/vcloud/v1.5 Vdc" , typeof(VdcType) },
            { "http://www.evteto.com/vcloud/v1.5 VdcReferences" , typeof(VdcReferencesType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VimObjectRef" , typeof(VimObjectRefType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VimObjectRefList" , typeof(VimObjectRefListType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VimServer" , typeof(VimServerType) },
            { "http://www.evteto.com/vcloud/v1.5 VirtualCenterRecord" , typeof(QueryResultVirtualCenterRecordType) },
            { "http://www.evteto.com/vcloud/v1.5 VirtualCenterReference" , typeof(ReferenceType) },
            { "http://www.evteto.com/vcloud/v1.5 VirtualCenterReferences" , typeof(ReferencesType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 VirtualHardwareSection" , typeof(VirtualHardwareSection_Type) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VirtualMachine" , typeof(LicensingVirtualMachineType) },
            { "http://schemas.dmtf.org/ovf/envelope/1 VirtualSystem" , typeof(VirtualSystem_Type) },
            { "http://schemas.dmtf.org/ovf/envelope/1 VirtualSystemCollection" , typeof(VirtualSystemCollection_Type) },
            { "http://www.evteto.com/vcloud/v1.5 Vm" , typeof(VmType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VmObjectRefsList" , typeof(VmObjectRefsListType) },
            { "http://www.evteto.com/vcloud/v1.5 VmPendingQuestion" , typeof(VmPendingQuestionType) },
            { "http://www.evteto.com/vcloud/v1.5 VmQuestionAnswer" , typeof(VmQuestionAnswerType) },
            { "http://www.evteto.com/vcloud/extension/v1.5 VmVimInfo" , typeof(VmVimInfoType) }
         };
      }
      /// <summary>
      /// Fills in the schema type to view type map.
      /// </summary>
      /// <returns>The initialized schema type to XML view map.</returns>
      static Dictionary<string, Type> InitSchemaTypeNameToViewTypeMap() {
         // Collection initializer with Add semantics, so a repeated type name throws
         // ArgumentException on first access of SchemaTypeNameToViewTypeMap. Keys include the
         // schema type names found among the element table's values, such as "AdminOrgType", which
         // gives AdminOrg. They also include names of nested and inherited schema types, some of
         // which map to a type with the identical name, such as "ProductSection_TypeIcon" and
         // "FirewallRuleTypeProtocols".
         return new Dictionary<string, Type> {
            { "CIM_VirtualSystemSettingData_Type", typeof(CimVirtualSystemSettingData) },
            { "CIM_ResourceAllocationSettingData_Type", typeof(CimResourceAllocationSettingData) },
            { "cimDateTime", typeof(CimDateTime) },
            { "RASD_Type", typeof(OvfRASD) },
            { "VSSD_Type", typeof(OvfVSSD) },
            // Inherited
            { "ResourceType1", typeof(CimRASDResource) },
            { "ChangeableType", typeof(CimChangeable) },
            { "Caption", typeof(CimCaption) },
            { "ConsumerVisibility", typeof(CimConsumerVisibility) },
            { "MappingBehavior", typeof(CimMappingBehavior) },
            { "AutomaticRecoveryAction", typeof(CimAutomaticRecoveryAction) },
            { "AutomaticShutdownAction", typeof(CimAutomaticShutdownAction) },
            { "AutomaticStartupAction", typeof(CimAutomaticStartupAction) },
            { "Caption1", typeof(CimVSSDCaption) },
            { "ChangeableType1", typeof(CimVSSDChangeable) },
            // Attributes
            { "LicensingReportSampleType", typeof(LicensingReportSample) },
            { "FirewallRuleTypeProtocols", typeof(FirewallRuleTypeProtocols) },
            // Generated Schemas
            { "AnnotationSection_Type", typeof(OvfAnnotationSection) },
            { "Content_Type", typeof(OvfContent) },
            { "DeploymentOptionSection_Type", typeof(OvfDeploymentOptionSection) },
            { "DeploymentOptionSection_TypeConfiguration", typeof(DeploymentOptionSection_TypeConfiguration) },
            { "DiskSection_Type", typeof(OvfDiskSection) },
            { "EnvelopeType", typeof(Envelope) },
            { "EulaSection_Type", typeof(OvfEulaSection) },
            { "File_Type", typeof(OvfFile) },
            { "InstallSection_Type", typeof(OvfInstallSection) },
            { "Msg_Type", typeof(OvfMsg) },
            { "NetworkSection_Type", typeof(OvfNetworkSection) },
            { "NetworkSection_TypeNetwork", typeof(NetworkSection_TypeNetwork) },
            { "OperatingSystemSection_Type", typeof(OvfOperatingSystemSection) },
            { "ProductSection_Type", typeof(OvfProductSection) },
            { "ProductSection_TypeIcon", typeof(ProductSection_TypeIcon) },
            { "ProductSection_TypeProperty", typeof(ProductSection_TypeProperty) },
            { "PropertyConfigurationValue_Type", typeof(OvfPropertyConfigurationValue) },
            { "References_Type", typeof(OvfReferences) },
            { "ResourceAllocationSection_Type", typeof(OvfResourceAllocationSection) },
            { "Section_Type", typeof(OvfEnvelopeSection) },
            { "StartupSection_Type", typeof(OvfStartupSection) },
            { "StartupSection_TypeItem", typeof(StartupSection_TypeItem) },
            { "Strings_Type", typeof(OvfStrings) },
            { "Strings_TypeMsg", typeof(Strings_TypeMsg) },
            { "VirtualDiskDesc_Type", typeof(OvfVirtualDiskDesc) },
            { "VirtualHardwareSection_Type", typeof(OvfVirtualHardwareSection) },
            { "VirtualSystemCollection_Type", typeof(OvfVirtualSystemCollection) },
            { "VirtualSystem_Type", typeof(OvfVirtualSystem) },
            { "Entity_Type", typeof(OvfEntity) },
            { "Environment_Type", typeof(OvfEnvironment) },
            { "PlatformSection_Type", typeof(OvfPlatformSection) },
            { "PropertySection_Type", typeof(OvfPropertySection) },
            { "PropertySection_TypeProperty", typeof(PropertySection_TypeProperty) },
            { "Section_Type1", typeof(OvfEnvironmentSection) },
            { "cimAnySimpleType", typeof(CimAnySimple) },
            { "cimBoolean", typeof(CimBoolean) },
            { "cimChar16", typeof(CimChar16) },
            { "cimReference", typeof(CimReference) },
            { "cimString", typeof(CimString) },
            { "cimUnsignedInt", typeof(CimUnsignedInt) },
            { "cimUnsignedLong", typeof(CimUnsignedLong) },
            { "cimUnsignedShort", typeof(CimUnsignedShort) },
            { "qualifierBoolean", typeof(QualifierBoolean) },
            { "qualifierSArray", typeof(QualifierSArray) },
            { "qualifierString", typeof(QualifierString) },
            { "qualifierUInt32", typeof(QualifierUInt32) },
            { "AmqpSettingsTestType", typeof(AmqpSettingsTest) },
            { "AmqpSettingsType", typeof(AmqpSettings) },
            { "BlockingTaskOperationParamsType", typeof(BlockingTaskOperationParams) },
            { "BlockingTaskSettingsType", typeof(BlockingTaskSettings) },
            { "BlockingTaskType", typeof(BlockingTask) },
            { "BlockingTaskUpdateProgressParamsType", typeof(BlockingTaskUpdateProgressParams) },
            { "BrandingSettingsType", typeof(BrandingSettings) },
            { "DatastoreType", typeof(Datastore) },
            { "EmailSettingsType", typeof(EmailSettings) },
            { "FencePoolType", typeof(FencePool) },
            { "GeneralSettingsType", typeof(GeneralSettings) },
            { "HostType", typeof(Host) },
            { "ImportMediaParamsType", typeof(ImportMediaParams) },
            { "ImportVmAsVAppParamsType", typeof(ImportVmAsVAppParams) },
            { "ImportVmAsVAppTemplateParamsType", typeof(ImportVmAsVAppTemplateParams) },
            { "ImportVmIntoExistingVAppParamsType", typeof(ImportVmIntoExistingVAppParams) },
            { "LdapGroupAttributesType", typeof(LdapGroupAttributes) },
            { "LdapSettingsType", typeof(LdapSettings) },
            { "LdapUserAttributesType", typeof(LdapUserAttributes) },
            { "LicenseMetricsInfoType", typeof(LicenseMetricsInfo) },
            { "LicenseType", typeof(License) },
            { "LicensingManagedServerType", typeof(LicensingManagedServer) },
            { "LicensingReportListType", typeof(LicensingReportList) },
            { "LicensingReportType", typeof(LicensingReport) },
            { "LicensingVirtualMachineType", typeof(LicensingVirtualMachine) },
            { "NotificationType", typeof(Notification) },
            { "NotificationsSettingsType", typeof(NotificationsSettings) },
            { "NumericRangeType", typeof(NumericRange) },
            { "OrganizationResourcePoolSetType", typeof(OrganizationResourcePoolSet) },
            { "PortGroupPoolType", typeof(PortGroupPool) },
            { "PrepareHostParamsType", typeof(PrepareHostParams) },
            { "RegisterVimServerParamsType", typeof(RegisterVimServerParams) },
            { "ResourcePoolListType", typeof(ResourcePoolList) },
            { "ResourcePoolType", typeof(ResourcePool) },
            { "ServerType", typeof(Server) },
            { "ShieldManagerType", typeof(ShieldManager) },
            { "SmtpSettingsType", typeof(SmtpSettings) },
            { "SystemPasswordPolicySettingsType", typeof(SystemPasswordPolicySettings) },
            { "SystemSettingsType", typeof(SystemSettings) },
            { "UberAdminSettingsType", typeof(UberAdminSettings) },
            { "UpdateResourcePoolSetParamsType", typeof(UpdateResourcePoolSetParams) },
            { "VELLATROExtensionType", typeof(VELLATROExtension) },
            { "VELLATROExternalNetworkReferencesType", typeof(VELLATROExternalNetworkReferences) },
            { "VELLATROExternalNetworkType", typeof(VELLATROExternalNetwork) },
            { "VELLATROHostReferencesType", typeof(VELLATROHostReferences) },
            { "VELLATRONetworkPoolReferencesType", typeof(VELLATRONetworkPoolReferences) },
            { "VELLATRONetworkPoolType", typeof(VELLATRONetworkPool) },
            { "VELLATROProviderVdcReferencesType", typeof(VELLATROProviderVdcReferences) },
            { "VELLATROProviderVdcResourcePoolSetType", typeof(VELLATROProviderVdcResourcePoolSet) },
            { "VELLATROProviderVdcResourcePoolType", typeof(VELLATROProviderVdcResourcePool) },
            { "VELLATROProviderVdcType", typeof(VELLATROProviderVdc) },
            { "VELLATROVimServerReferencesType", typeof(VELLATROVimServerReferences) },
            { "VimObjectRefListType", typeof(VimObjectRefList) },
            { "VimObjectRefType", typeof(VimObjectRef) },
            { "VimServerType", typeof(VimServer) },
            { "VlanPoolType", typeof(VlanPool) },
            { "VmObjectRefType", typeof(VmObjectRef) },
            { "VmObjectRefsListType", typeof(VmObjectRefsList) },
            { "VmVimInfoType", typeof(VmVimInfo) },
            { "AbstractVAppType", typeof(AbstractVApp) },
            { "AccessSettingType", typeof(AccessSetting) },
            { "AccessSettingsType", typeof(AccessSettings) },
            { "AdminCatalogType", typeof(AdminCatalog) },
            { "AdminOrgType", typeof(AdminOrg) },
            { "AdminVdcType", typeof(AdminVdc) },
            { "AvailableNetworksType", typeof(AvailableNetworks) },
            { "CapabilitiesType", typeof(Capabilities) },
            { "CapacityType", typeof(Capacity) },
            { "CapacityWithUsageType", typeof(CapacityWithUsage) },
            { "CaptureVAppParamsType", typeof(CaptureVAppParams) },
            { "CatalogItemType", typeof(CatalogItem) },
            { "CatalogItemsType", typeof(CatalogItems) },
            { "CatalogType", typeof(Catalog) },
            { "CatalogsListType", typeof(CatalogsList) },
            { "CloneMediaParamsType", typeof(CloneMediaParams) },
            { "CloneVAppParamsType", typeof(CloneVAppParams) },
            { "CloneVAppTemplateParamsType", typeof(CloneVAppTemplateParams) },
            { "ComposeVAppParamsType", typeof(ComposeVAppParams) },
            { "ComputeCapacityType", typeof(ComputeCapacity) },
            { "ContainerType", typeof(Container) },
            { "ControlAccessParamsType", typeof(ControlAccessParams) },
            { "CustomOrgLdapSettingsType", typeof(CustomOrgLdapSettings) },
            { "CustomizationSectionType", typeof(CustomizationSection) },
            { "DeployVAppParamsType", typeof(DeployVAppParams) },
            { "DhcpServiceType", typeof(DhcpService) },
            { "EntityLinkType", typeof(EntityLink) },
            { "EntityReferenceType", typeof(EntityReference) },
            { "EntityType", typeof(Entity) },
            { "ErrorType", typeof(Error) },
            { "ExternalNetworkType", typeof(ExternalNetwork) },
            { "FileType", typeof(File) },
            { "FilesListType", typeof(FilesList) },
            { "FirewallRuleType", typeof(FirewallRule) },
            { "FirewallServiceType", typeof(FirewallService) },
            { "GroupType", typeof(Group) },
            { "GroupsListType", typeof(GroupsList) },
            { "GuestCustomizationSectionType", typeof(GuestCustomizationSection) },
            { "InstantiateOvfParamsType", typeof(InstantiateOvfParams) },
            { "InstantiateVAppParamsType", typeof(InstantiateVAppParams) },
            { "InstantiateVAppTemplateParamsType", typeof(InstantiateVAppTemplateParams) },
            { "InstantiationParamsType", typeof(InstantiationParams) },
            { "IpAddressesType", typeof(IpAddresses) },
            { "IpRangeType", typeof(IpRange) },
            { "IpRangesType", typeof(IpRanges) },
            { "IpScopeType", typeof(IpScope) },
            { "IpsecVpnLocalPeerType", typeof(IpsecVpnLocalPeer) },
            { "IpsecVpnManagedPeerType", typeof(IpsecVpnManagedPeer) },
            { "IpsecVpnPeerType", typeof(IpsecVpnPeer) },
            { "IpsecVpnRemotePeerType", typeof(IpsecVpnRemotePeer) },
            { "IpsecVpnServiceType", typeof(IpsecVpnService) },
            { "IpsecVpnThirdPartyPeerType", typeof(IpsecVpnThirdPartyPeer) },
            { "IpsecVpnTunnelType", typeof(IpsecVpnTunnel) },
            { "IpsecVpnUnmanagedPeerType", typeof(IpsecVpnUnmanagedPeer) },
            { "LeaseSettingsSectionType", typeof(LeaseSettingsSection) },
            { "LinkType", typeof(Link) },
            { "MediaInsertOrEjectParamsType", typeof(MediaInsertOrEjectParams) },
            { "MediaType", typeof(Media) },
            { "MetadataEntryType", typeof(MetadataEntry) },
            { "MetadataType", typeof(Metadata) },
            { "MetadataValueType", typeof(MetadataValue) },
            { "NatOneToOneBasicRuleType", typeof(NatOneToOneBasicRule) },
            { "NatOneToOneVmRuleType", typeof(NatOneToOneVmRule) },
            { "NatPortForwardingRuleType", typeof(NatPortForwardingRule) },
            { "NatRuleType", typeof(NatRule) },
            { "NatServiceType", typeof(NatService) },
            { "NatVmRuleType", typeof(NatVmRule) },
            { "NetworkAssignmentType", typeof(NetworkAssignment) },
            { "NetworkConfigSectionType", typeof(NetworkConfigSection) },
            { "NetworkConfigurationType", typeof(NetworkConfiguration) },
            { "NetworkConnectionSectionType", typeof(NetworkConnectionSection) },
            { "NetworkConnectionType", typeof(NetworkConnection) },
            { "NetworkPoolReferencesType", typeof(NetworkPoolReferences) },
            { "NetworkPoolType", typeof(NetworkPool) },
            { "NetworkServiceType", typeof(NetworkService) },
            { "NetworkType", typeof(Network) },
            { "NetworksType", typeof(Networks) },
            { "OrgEmailSettingsType", typeof(OrgEmailSettings) },
            { "OrgGeneralSettingsType", typeof(OrgGeneralSettings) },
            { "OrgLdapGroupAttributesType", typeof(OrgLdapGroupAttributes) },
            { "OrgLdapSettingsType", typeof(OrgLdapSettings) },
            { "OrgLdapUserAttributesType", typeof(OrgLdapUserAttributes) },
            { "OrgLeaseSettingsType", typeof(OrgLeaseSettings) },
            { "OrgListType", typeof(OrgList) },
            { "OrgNetworkType", typeof(OrgNetwork) },
            { "OrgPasswordPolicySettingsType", typeof(OrgPasswordPolicySettings) },
            { "OrgSettingsType", typeof(OrgSettings) },
            { "OrgType", typeof(Org) },
            { "OrgVAppTemplateLeaseSettingsType", typeof(OrgVAppTemplateLeaseSettings) },
            { "OrganizationReferenceType", typeof(OrganizationReference) },
            { "OrganizationReferencesType", typeof(OrganizationReferences) },
            { "OwnerType", typeof(Owner) },
            { "ParamsType", typeof(Params) },
            { "ProductSectionListType", typeof(ProductSectionList) },
            { "PropertyType", typeof(Property) },
            { "ProviderVdcCapacityType", typeof(ProviderVdcCapacity) },
            { "ProviderVdcReferencesType", typeof(ProviderVdcReferences) },
            { "ProviderVdcType", typeof(ProviderVdc) },
            { "PublishCatalogParamsType", typeof(PublishCatalogParams) },
            { "QueryListType", typeof(QueryList) },
            { "QueryResultAdminAllocatedExternalAddressRecordType", typeof(QueryResultAdminAllocatedExternalAddressRecord) },
            { "QueryResultAdminCatalogItemRecordType", typeof(QueryResultAdminCatalogItemRecord) },
            { "QueryResultAdminCatalogRecordType", typeof(QueryResultAdminCatalogRecord) },
            { "QueryResultAdminGroupRecordType", typeof(QueryResultAdminGroupRecord) },
            { "QueryResultAdminMediaRecordType", typeof(QueryResultAdminMediaRecord) },
            { "QueryResultAdminOrgNetworkRecordType", typeof(QueryResultAdminOrgNetworkRecord) },
            { "QueryResultAdminShadowVMRecordType", typeof(QueryResultAdminShadowVMRecord) },
            { "QueryResultAdminTaskRecordType", typeof(QueryResultAdminTaskRecord) },
            { "QueryResultAdminUserRecordType", typeof(QueryResultAdminUserRecord) },
            { "QueryResultAdminVAppNetworkRecordType", typeof(QueryResultAdminVAppNetworkRecord) },
            { "QueryResultAdminVAppRecordType", typeof(QueryResultAdminVAppRecord) },
            { "QueryResultAdminVAppTemplateRecordType", typeof(QueryResultAdminVAppTemplateRecord) },
            { "QueryResultAdminVMRecordType", typeof(QueryResultAdminVMRecord) },
            { "QueryResultAdminVdcRecordType", typeof(QueryResultAdminVdcRecord) },
            { "QueryResultAllocatedExternalAddressRecordType", typeof(QueryResultAllocatedExternalAddressRecord) },
            { "QueryResultBlockingTaskRecordType", typeof(QueryResultBlockingTaskRecord) },
            { "QueryResultCatalogItemRecordType", typeof(QueryResultCatalogItemRecord) },
            { "QueryResultCatalogRecordType", typeof(QueryResultCatalogRecord) },
            { "QueryResultCellRecordType", typeof(QueryResultCellRecord) },
            { "QueryResultDatastoreProviderVdcRelationRecordType", typeof(QueryResultDatastoreProviderVdcRelationRecord) },
            { "QueryResultDatastoreRecordType", typeof(QueryResultDatastoreRecord) },
            { "QueryResultDvSwitchRecordType", typeof(QueryResultDvSwitchRecord) },
            { "QueryResultEventRecordType", typeof(QueryResultEventRecord) },
            { "QueryResultGroupRecordType", typeof(QueryResultGroupRecord) },
            { "QueryResultHostRecordType", typeof(QueryResultHostRecord) },
            { "QueryResultMediaRecordType", typeof(QueryResultMediaRecord) },
            { "QueryResultNetworkPoolRecordType", typeof(QueryResultNetworkPoolRecord) },
            { "QueryResultNetworkRecordType", typeof(QueryResultNetworkRecord) },
            { "QueryResultOrgNetworkRecordType", typeof(QueryResultOrgNetworkRecord) },
            { "QueryResultOrgRecordType", typeof(QueryResultOrgRecord) },
            { "QueryResultOrgVdcRecordType", typeof(QueryResultOrgVdcRecord) },
            { "QueryResultOrgVdcResourcePoolRelationRecordType", typeof(QueryResultOrgVdcResourcePoolRelationRecord) },
            { "QueryResultPortgroupRecordType", typeof(QueryResultPortgroupRecord) },
            { "QueryResultProviderVdcResourcePoolRelationRecordType", typeof(QueryResultProviderVdcResourcePoolRelationRecord) },
            { "QueryResultRecordType", typeof(QueryResultRecord) },
            { "QueryResultRecordsType", typeof(QueryResultRecords) },
            { "QueryResultResourcePoolRecordType", typeof(QueryResultResourcePoolRecord) },
            { "QueryResultRightRecordType", typeof(QueryResultRightRecord) },
            { "QueryResultRoleRecordType", typeof(QueryResultRoleRecord) },
            { "QueryResultStrandedUserRecordType", typeof(QueryResultStrandedUserRecord) },
            { "QueryResultTaskRecordType", typeof(QueryResultTaskRecord) },
            { "QueryResultType", typeof(QueryResult) },
            { "QueryResultUserRecordType", typeof(QueryResultUserRecord) },
            { "QueryResultVAppNetworkRecordType", typeof(QueryResultVAppNetworkRecord) },
            { "QueryResultVAppOrgNetworkRelationRecordType", typeof(QueryResultVAppOrgNetworkRelationRecord) },
            { "QueryResultVAppRecordType", typeof(QueryResultVAppRecord) },
            { "QueryResultVAppTemplateRecordType", typeof(QueryResultVAppTemplateRecord) },
            { "QueryResultVMRecordType", typeof(QueryResultVMRecord) },
            { "QueryResultVELLATROProviderVdcRecordType", typeof(QueryResultVELLATROProviderVdcRecord) },
            { "QueryResultVirtualCenterRecordType", typeof(QueryResultVirtualCenterRecord) },
            { "RasdItemsListType", typeof(RasdItemsList) },
            { "RecomposeVAppParamsType", typeof(RecomposeVAppParams) },
            { "ReferenceType", typeof(Reference) },
            { "ReferencesType", typeof(References) },
            { "RelocateParamsType", typeof(RelocateParams) },
            { "RequestOperationParamsType", typeof(RequestOperationParams) },
            { "ResourceEntitiesType", typeof(ResourceEntities) },
            { "ResourceEntityType", typeof(ResourceEntity) },
            { "ResourceReferenceType", typeof(ResourceReference) },
            { "ResourceType", typeof(Resource) },
            { "RightReferencesType", typeof(RightReferences) },
            { "RightType", typeof(Right) },
            { "RoleReferencesType", typeof(RoleReferences) },
            { "RoleType", typeof(Role) },
            { "RootComputeCapacityType", typeof(RootComputeCapacity) },
            { "RouterInfoType", typeof(RouterInfo) },
            { "RuntimeInfoSectionType", typeof(RuntimeInfoSection) },
            { "RuntimeInfoSectionTypeEvteToTools", typeof(RuntimeInfoSectionTypeEvteToTools) },
            { "ScreenTicketType", typeof(ScreenTicket) },
            { "SerialPortConfigType", typeof(SerialPortConfig) },
            { "SessionType", typeof(Session) },
            { "SmtpServerSettingsType", typeof(SmtpServerSettings) },
            { "SourcedCompositionItemParamType", typeof(SourcedCompositionItemParam) },
            { "StaticRouteType", typeof(StaticRoute) },
            { "StaticRoutingServiceType", typeof(StaticRoutingService) },
            { "SupportedHardwareVersionsType", typeof(SupportedHardwareVersions) },
            { "SyslogServerSettingsType", typeof(SyslogServerSettings) },
            { "TaskOperationListType", typeof(TaskOperationList) },
            { "TaskRequestBaseType", typeof(TaskRequestBase) },
            { "TaskType", typeof(Task) },
            { "TasksInProgressType", typeof(TasksInProgress) },
            { "TasksListType", typeof(TasksList) },
            { "UndeployVAppParamsType", typeof(UndeployVAppParams) },
            { "UploadVAppTemplateParamsType", typeof(UploadVAppTemplateParams) },
            { "UserType", typeof(User) },
            { "UsersListType", typeof(UsersList) },
            { "VAppChildrenType", typeof(VAppChildren) },
            { "VAppCreationParamsType", typeof(VAppCreationParams) },
            { "VAppNetworkConfigurationType", typeof(VAppNetworkConfiguration) },
            { "VAppNetworkType", typeof(VAppNetwork) },
            { "VAppTemplateChildrenType", typeof(VAppTemplateChildren) },
            { "VAppTemplateType", typeof(VAppTemplate) },
            { "VAppType", typeof(VApp) },
            { "VCloudExtensibleType", typeof(VCloudExtensible) },
            { "VCloudExtensionType", typeof(VCloudExtension) },
            { "VCloudType", typeof(VCloud) },
            { "VdcReferencesType", typeof(VdcReferences) },
            { "VdcType", typeof(Vdc) },
            { "VdcsType", typeof(Vdcs) },
            { "VmPendingQuestionType", typeof(VmPendingQuestion) },
            { "VmQuestionAnswerChoiceType", typeof(VmQuestionAnswerChoice) },
            { "VmQuestionAnswerType", typeof(VmQuestionAnswer) },
            { "VmType", typeof(Vm) }
         };
      }

      /// <summary>
      /// Fills in the media type to view type map.
      /// </summary>
      /// <returns>The initialized media type to XML view type map.</returns>
      static Dictionary<string, Type> InitMediaTypeToViewTypeMap() {
         // The media type names follow no single rule, so each mapping has to be read rather than
         // derived. For example, admin.vmwexternalnet gives VELLATROExternalNetwork,
         // admin.licenseSettings gives License, vcloud.controlAccess gives ControlAccessParams,
         // and vcloud.vmPendingAnswer gives VmQuestionAnswer. The trailing comma after the last
         // entry is allowed by C# initializer syntax.
         return new Dictionary<string, Type> {
            { "application/vnd.evteto.vcloud.rasdItem+xml", typeof(OvfRASD) },
            { "application/vnd.evteto.vcloud.networkSection+xml", typeof(OvfNetworkSection) },
            { "application/vnd.evteto.vcloud.operatingSystemSection+xml", typeof(OvfOperatingSystemSection) },
            { "application/vnd.evteto.vcloud.startupSection+xml", typeof(OvfStartupSection) },
            { "application/vnd.evteto.vcloud.virtualHardwareSection+xml", typeof(OvfVirtualHardwareSection) },
            { "application/vnd.evteto.admin.amqpSettingsTest+xml", typeof(AmqpSettingsTest) },
            { "application/vnd.evteto.admin.amqpSettings+xml", typeof(AmqpSettings) },
            { "application/vnd.evteto.admin.blockingTaskOperationParams+xml", typeof(BlockingTaskOperationParams) },
            { "application/vnd.evteto.admin.blockingTaskSettings+xml", typeof(BlockingTaskSettings) },
            { "application/vnd.evteto.admin.blockingTask+xml", typeof(BlockingTask) },
            { "application/vnd.evteto.admin.blockingTaskUpdateProgressOperationParams+xml", typeof(BlockingTaskUpdateProgressParams) },
            { "application/vnd.evteto.admin.brandingSettings+xml", typeof(BrandingSettings) },
            { "application/vnd.evteto.admin.datastore+xml", typeof(Datastore) },
            { "application/vnd.evteto.admin.emailSettings+xml", typeof(EmailSettings) },
            { "application/vnd.evteto.admin.generalSettings+xml", typeof(GeneralSettings) },
            { "application/vnd.evteto.admin.host+xml", typeof(Host) },
            { "application/vnd.evteto.admin.importMediaParams+xml", typeof(ImportMediaParams) },
            { "application/vnd.evteto.admin.importVmAsVAppParams+xml", typeof(ImportVmAsVAppParams) },
            { "application/vnd.evteto.admin.importVmAsVAppTemplateParams+xml", typeof(ImportVmAsVAppTemplateParams) },
            { "application/vnd.evteto.admin.importVmIntoExistingVAppParams+xml", typeof(ImportVmIntoExistingVAppParams) },
            { "application/vnd.evteto.admin.ldapSettings+xml", typeof(LdapSettings) },
            { "application/vnd.evteto.admin.licenseSettings+xml", typeof(License) },
            { "application/vnd.evteto.admin.licensingReportList+xml", typeof(LicensingReportList) },
            { "application/vnd.evteto.admin.licensingReport+xml", typeof(LicensingReport) },
            { "application/vnd.evteto.admin.notificationsSettings+xml", typeof(NotificationsSettings) },
            { "application/vnd.evteto.admin.OrganizationVdcResourcePoolSet+xml", typeof(OrganizationResourcePoolSet) },
            { "application/vnd.evteto.admin.prepareHostParams+xml", typeof(PrepareHostParams) },
            { "application/vnd.evteto.admin.registerVimServerParams+xml", typeof(RegisterVimServerParams) },
            { "application/vnd.evteto.admin.resourcePoolList+xml", typeof(ResourcePoolList) },
            { "application/vnd.evteto.admin.systemPasswordPolicySettings+xml", typeof(SystemPasswordPolicySettings) },
            { "application/vnd.evteto.admin.systemSettings+xml", typeof(SystemSettings) },
            { "application/vnd.evteto.admin.uberAdminSettings+xml", typeof(UberAdminSettings) },
            { "application/vnd.evteto.admin.resourcePoolSetUpdateParams+xml", typeof(UpdateResourcePoolSetParams) },
            { "application/vnd.evteto.admin.vellatroExtension+xml", typeof(VELLATROExtension) },
            { "application/vnd.evteto.admin.vellatroExternalNetworkReferences+xml", typeof(VELLATROExternalNetworkReferences) },
            { "application/vnd.evteto.admin.vmwexternalnet+xml", typeof(VELLATROExternalNetwork) },
            { "application/vnd.evteto.admin.vellatroHostReferences+xml", typeof(VELLATROHostReferences) },
            { "application/vnd.evteto.admin.vellatroNetworkPoolReferences+xml", typeof(VELLATRONetworkPoolReferences) },
            { "application/vnd.evteto.admin.networkPool+xml", typeof(VELLATRONetworkPool) },
            { "application/vnd.evteto.admin.vellatroNetworkPool+xml", typeof(VELLATRONetworkPool) },
            { "application/vnd.evteto.admin.vellatroProviderVdcReferences+xml", typeof(VELLATROProviderVdcReferences) },
            { "application/vnd.evteto.admin.vellatroProviderVdcResourcePoolSet+xml", typeof(VELLATROProviderVdcResourcePoolSet) },
            { "application/vnd.evteto.admin.vmwprovidervdc+xml", typeof(VELLATROProviderVdc) },
            { "application/vnd.evteto.admin.vellatroVimServerReferences+xml", typeof(VELLATROVimServerReferences) },
            { "application/vnd.evteto.admin.vimServerNetworks+xml", typeof(VimObjectRefList) },
            { "application/vnd.evteto.admin.vmwvirtualcenter+xml", typeof(VimServer) },
            { "application/vnd.evteto.admin.vmsObjectRefsList+xml", typeof(VmObjectRefsList) },
            { "application/vnd.evteto.admin.catalog+xml", typeof(AdminCatalog) },
            { "application/vnd.evteto.admin.organization+xml", typeof(AdminOrg) },
            { "application/vnd.evteto.admin.vdc+xml", typeof(AdminVdc) },
            { "application/vnd.evteto.vcloud.captureVAppParams+xml", typeof(CaptureVAppParams) },
            { "application/vnd.evteto.vcloud.catalogItem+xml", typeof(CatalogItem) },
            { "application/vnd.evteto.vcloud.catalog+xml", typeof(Catalog) },
            { "application/vnd.evteto.vcloud.cloneMediaParams+xml", typeof(CloneMediaParams) },
            { "application/vnd.evteto.vcloud.cloneVAppParams+xml", typeof(CloneVAppParams) },
            { "application/vnd.evteto.vcloud.cloneVAppTemplateParams+xml", typeof(CloneVAppTemplateParams) },
            { "application/vnd.evteto.vcloud.composeVAppParams+xml", typeof(ComposeVAppParams) },
            { "application/vnd.evteto.vcloud.controlAccess+xml", typeof(ControlAccessParams) },
            { "application/vnd.evteto.vcloud.customizationSection+xml", typeof(CustomizationSection) },
            { "application/vnd.evteto.vcloud.deployVAppParams+xml", typeof(DeployVAppParams) },
            { "application/vnd.evteto.vcloud.entity+xml", typeof(Entity) },
            { "application/vnd.evteto.admin.group+xml", typeof(Group) },
            { "application/vnd.evteto.vcloud.guestCustomizationSection+xml", typeof(GuestCustomizationSection) },
            { "application/vnd.evteto.vcloud.instantiateVAppTemplateParams+xml", typeof(InstantiateVAppTemplateParams) },
            { "application/vnd.evteto.vcloud.leaseSettingsSection+xml", typeof(LeaseSettingsSection) },
            { "application/vnd.evteto.vcloud.mediaInsertOrEjectParams+xml", typeof(MediaInsertOrEjectParams) },
            { "application/vnd.evteto.vcloud.media+xml", typeof(Media) },
            { "application/vnd.evteto.vcloud.metadata+xml", typeof(Metadata) },
            { "application/vnd.evteto.vcloud.metadata.value+xml", typeof(MetadataValue) },
            { "application/vnd.evteto.vcloud.networkConfigSection+xml", typeof(NetworkConfigSection) },
            { "application/vnd.evteto.vcloud.networkConnectionSection+xml", typeof(NetworkConnectionSection) },
            { "application/vnd.evteto.admin.organizationEmailSettings+xml", typeof(OrgEmailSettings) },
            { "application/vnd.evteto.admin.organizationGeneralSettings+xml", typeof(OrgGeneralSettings) },
            { "application/vnd.evteto.admin.organizationLdapSettings+xml", typeof(OrgLdapSettings) },
            { "application/vnd.evteto.admin.vAppLeaseSettings+xml", typeof(OrgLeaseSettings) },
            { "application/vnd.evteto.vcloud.orgList+xml", typeof(OrgList) },
            { "application/vnd.evteto.admin.orgNetwork+xml", typeof(OrgNetwork) },
            { "application/vnd.evteto.admin.organizationPasswordPolicySettings+xml", typeof(OrgPasswordPolicySettings) },
            { "application/vnd.evteto.admin.orgSettings+xml", typeof(OrgSettings) },
            { "application/vnd.evteto.vcloud.org+xml", typeof(Org) },
            { "application/vnd.evteto.admin.vAppTemplateLeaseSettings+xml", typeof(OrgVAppTemplateLeaseSettings) },
            { "application/vnd.evteto.vcloud.owner+xml", typeof(Owner) },
            { "application/vnd.evteto.vcloud.productSections+xml", typeof(ProductSectionList) },
            { "application/vnd.evteto.admin.providervdc+xml", typeof(ProviderVdc) },
            { "application/vnd.evteto.admin.publishCatalogParams+xml", typeof(PublishCatalogParams) },
            { "application/vnd.evteto.vcloud.rasdItemsList+xml", typeof(RasdItemsList) },
            { "application/vnd.evteto.vcloud.recomposeVAppParams+xml", typeof(RecomposeVAppParams) },
            { "application/vnd.evteto.admin.blockingTaskList+xml", typeof(References) },
            { "application/vnd.evteto.admin.datastoreList+xml", typeof(References) },
            { "application/vnd.evteto.vcloud.query.references+xml", typeof(References) },
            { "application/vnd.evteto.vcloud.relocateVmParams+xml", typeof(RelocateParams) },
            { "application/vnd.evteto.admin.right+xml", typeof(Right) },
            { "application/vnd.evteto.admin.role+xml", typeof(Role) },
            { "application/vnd.evteto.vcloud.runtimeInfoSection+xml", typeof(RuntimeInfoSection) },
            { "application/vnd.evteto.vcloud.screenTicket+xml", typeof(ScreenTicket) },
            { "application/vnd.evteto.vcloud.session+xml", typeof(Session) },
            { "application/vnd.evteto.admin.taskOperationList+xml", typeof(TaskOperationList) },
            { "application/vnd.evteto.vcloud.task+xml", typeof(Task) },
            { "application/vnd.evteto.vcloud.tasksList+xml", typeof(TasksList) },
            { "application/vnd.evteto.vcloud.undeployVAppParams+xml", typeof(UndeployVAppParams) },
            { "application/vnd.evteto.vcloud.uploadVAppTemplateParams+xml", typeof(UploadVAppTemplateParams) },
            { "application/vnd.evteto.admin.user+xml", typeof(User) },
            { "application/vnd.evteto.vcloud.vAppTemplate+xml", typeof(VAppTemplate) },
            { "application/vnd.evteto.vcloud.vApp+xml", typeof(VApp) },
            { "application/vnd.evteto.admin.vcloud+xml", typeof(VCloud) },
            { "application/vnd.evteto.admin.vdcReferences+xml", typeof(VdcReferences) },
            { "application/vnd.evteto.vcloud.vdc+xml", typeof(Vdc) },
            { "application/vnd.evteto.vcloud.vmPendingQuestion+xml", typeof(VmPendingQuestion) },
            { "application/vnd.evteto.vcloud.vmPendingAnswer+xml", typeof(VmQuestionAnswer) },
            { "application/vnd.evteto.vcloud.vm+xml", typeof(Vm) },
         };
      }

      /// <summary>
      /// Fills in the media type to API level map.
      /// </summary>
      /// <returns>The initialized media type to API level map.</returns>
      static Dictionary<string, CIViewLevel> InitMediaTypeToApiTypeMap() {
         // Keyed by the same media type strings as InitMediaTypeToViewTypeMap, in the same order,
         // so a media type that finds a view type also finds a level. Adding a media type to one
         // of these two tables but not the other breaks that pairing. Like the view table, this
         // one is built with Add, so a duplicate key throws on first access.
         return new Dictionary<string, CIViewLevel> {
            { "application/vnd.evteto.vcloud.rasdItem+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.networkSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.operatingSystemSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.startupSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.virtualHardwareSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.amqpSettingsTest+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.amqpSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.blockingTaskOperationParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.blockingTaskSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.blockingTask+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.blockingTaskUpdateProgressOperationParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.brandingSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.datastore+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.emailSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.generalSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.host+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.importMediaParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.importVmAsVAppParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.importVmAsVAppTemplateParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.importVmIntoExistingVAppParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.ldapSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.licenseSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.licensingReportList+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.licensingReport+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.notificationsSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.OrganizationVdcResourcePoolSet+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.prepareHostParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.registerVimServerParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.resourcePoolList+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.systemPasswordPolicySettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.systemSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.uberAdminSettings+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.resourcePoolSetUpdateParams+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroExtension+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroExternalNetworkReferences+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vmwexternalnet+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroHostReferences+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroNetworkPoolReferences+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.networkPool+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroNetworkPool+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroProviderVdcReferences+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroProviderVdcResourcePoolSet+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vmwprovidervdc+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vellatroVimServerReferences+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vimServerNetworks+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vmwvirtualcenter+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.vmsObjectRefsList+xml", CIViewLevel.Extension },
            { "application/vnd.evteto.admin.catalog+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.organization+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.vdc+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.captureVAppParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.catalogItem+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.catalog+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.cloneMediaParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.cloneVAppParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.cloneVAppTemplateParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.composeVAppParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.controlAccess+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.customizationSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.deployVAppParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.entity+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.group+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.guestCustomizationSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.instantiateVAppTemplateParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.leaseSettingsSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.mediaInsertOrEjectParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.media+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.metadata+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.metadata.value+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.networkConfigSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.networkConnectionSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.organizationEmailSettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.organizationGeneralSettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.organizationLdapSettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.vAppLeaseSettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.orgList+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.orgNetwork+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.organizationPasswordPolicySettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.orgSettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.org+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.vAppTemplateLeaseSettings+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.owner+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.productSections+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.providervdc+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.publishCatalogParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.rasdItemsList+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.recomposeVAppParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.blockingTaskList+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.datastoreList+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.query.references+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.relocateVmParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.right+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.role+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.runtimeInfoSection+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.screenTicket+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.session+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.taskOperationList+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.task+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.tasksList+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.undeployVAppParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.uploadVAppTemplateParams+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.user+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.vAppTemplate+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.vApp+xml", CIViewLevel.User },
            { "application/vnd.evteto.admin.vcloud+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.admin.vdcReferences+xml", CIViewLevel.Admin },
            { "application/vnd.evteto.vcloud.vdc+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.vmPendingQuestion+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.vmPendingAnswer+xml", CIViewLevel.User },
            { "application/vnd.evteto.vcloud.vm+xml", CIViewLevel.User },
         };
      }

      /// <summary>
      /// Fills in the schema type to media type map.
      /// </summary>
      /// <returns>The initialized schema type to media type map.</returns>
      static Dictionary<System.Type, string> InitSchemaTypeToMediaTypeMap() {
         // The reverse direction, with one media type per schema Type key, built with Add so that
         // a Type listed twice throws. Here is a round trip through the other tables.
         // typeof(OrgLeaseSettingsType) gives admin.vAppLeaseSettings, which
         // MediaTypeToViewTypeMap turns into OrgLeaseSettings and MediaTypeToApiTypeMap turns into
         // Admin. The element table also maps VAppLeaseSettings to OrgLeaseSettingsType, closing
         // the chain from element name to level.
         return new Dictionary<Type, string>  {
            { typeof(RASD_Type), "application/vnd.evteto.vcloud.rasdItem+xml" },
            { typeof(VELLATRONetworkPoolType), "application/vnd.evteto.admin.networkPool+xml" },
          { typeof(NetworkSection_Type), "application/vnd.evteto.vcloud.networkSection+xml" },
          { typeof(OperatingSystemSection_Type), "application/vnd.evteto.vcloud.operatingSystemSection+xml" },
          { typeof(StartupSection_Type), "application/vnd.evteto.vcloud.startupSection+xml" },
          { typeof(VirtualHardwareSection_Type), "application/vnd.evteto.vcloud.virtualHardwareSection+xml" },
          { typeof(AmqpSettingsTestType), "application/vnd.evteto.admin.amqpSettingsTest+xml" },
          { typeof(AmqpSettingsType), "application/vnd.evteto.admin.amqpSettings+xml" },
          { typeof(BlockingTaskOperationParamsType), "application/vnd.evteto.admin.blockingTaskOperationParams+xml" },
          { typeof(BlockingTaskSettingsType), "application/vnd.evteto.admin.blockingTaskSettings+xml" },
          { typeof(BlockingTaskType), "application/vnd.evteto.admin.blockingTask+xml" },
          { typeof(BlockingTaskUpdateProgressParamsType), "application/vnd.evteto.admin.blockingTaskUpdateProgressOperationParams+xml" },
          { typeof(BrandingSettingsType), "application/vnd.evteto.admin.brandingSettings+xml" },
          { typeof(DatastoreType), "application/vnd.evteto.admin.datastore+xml" },
          { typeof(EmailSettingsType), "application/vnd.evteto.admin.emailSettings+xml" },
          { typeof(GeneralSettingsType), "application/vnd.evteto.admin.generalSettings+xml" },
          { typeof(HostType), "application/vnd.evteto.admin.host+xml" },
          { typeof(ImportMediaParamsType), "application/vnd.evteto.admin.importMediaParams+xml" },
          { typeof(ImportVmAsVAppParamsType), "application/vnd.evteto.admin.importVmAsVAppParams+xml" },
          { typeof(ImportVmAsVAppTemplateParamsType), "application/vnd.evteto.admin.importVmAsVAppTemplateParams+xml" },
          { typeof(ImportVmIntoExistingVAppParamsType), "application/vnd.evteto.admin.importVmIntoExistingVAppParams+xml" },
          { typeof(LdapSettingsType), "application/vnd.evteto.admin.ldapSettings+xml" },
          { typeof(LicenseType), "application/vnd.evteto.admin.licenseSettings+xml" },
          { typeof(LicensingReportListType), "application/vnd.evteto.admin.licensingReportList+xml" },
          { typeof(LicensingReportType), "application/vnd.evteto.admin.licensingReport+xml" },
          { typeof(NotificationsSettingsType), "application/vnd.evteto.admin.notificationsSettings+xml" },
          { typeof(OrganizationResourcePoolSetType), "application/vnd.evteto.admin.OrganizationVdcResourcePoolSet+xml" },
          { typeof(PrepareHostParamsType), "application/vnd.evteto.admin.prepareHostParams+xml" },
          { typeof(RegisterVimServerParamsType), "application/vnd.evteto.admin.registerVimServerParams+xml" },
          { typeof(ResourcePoolListType), "application/vnd.evteto.admin.resourcePoolList+xml" },
          { typeof(SystemPasswordPolicySettingsType), "application/vnd.evteto.admin.systemPasswordPolicySettings+xml" },
          { typeof(SystemSettingsType), "application/vnd.evteto.admin.systemSettings+xml" },
          { typeof(UberAdminSettingsType), "application/vnd.evteto.admin.uberAdminSettings+xml" },
          { typeof(UpdateResourcePoolSetParamsType), "application/vnd.evteto.admin.resourcePoolSetUpdateParams+xml" },
          { typeof(VELLATROExtensionType), "application/vnd.evteto.admin.vellatroExtension+xml" },
          { typeof(VELLATROExternalNetworkReferencesType), "application/vnd.evteto.admin.vellatroExternalNetworkReferences+xml" },
          { typeof(VELLATROExternalNetworkType), "application/vnd.evteto.admin.vmwexternalnet+xml" },
          { typeof(VELLATROHostReferencesType), "application/vnd.evteto.admin.vellatroHostReferences+xml" },
          { typeof(VELLATRONetworkPoolReferencesType), "application/vnd.evteto.admin.vellatroNetworkPoolReferences+xml" },
          { typeof(VELLATROProviderVdcReferencesType), "application/vnd.evteto.admin.vellatroProviderVdcReferences+xml" },
          { typeof(VELLATROProviderVdcResourcePoolSetType), "application/vnd.evteto.admin.vellatroProviderVdcResourcePoolSet+xml" },
          { typeof(VELLATROProviderVdcType), "application/vnd.evteto.admin.vmwprovidervdc+xml" },
          { typeof(VELLATROVimServerReferencesType), "application/vnd.evteto.admin.vellatroVimServerReferences+xml" },
          { typeof(VimObjectRefListType), "application/vnd.evteto.admin.vimServerNetworks+xml" },
          { typeof(VimServerType), "application/vnd.evteto.admin.vmwvirtualcenter+xml" },
          { typeof(VmObjectRefsListType), "application/vnd.evteto.admin.vmsObjectRefsList+xml" },
          { typeof(AdminCatalogType), "application/vnd.evteto.admin.catalog+xml" },
          { typeof(AdminOrgType), "application/vnd.evteto.admin.organization+xml" },
          { typeof(AdminVdcType), "application/vnd.evteto.admin.vdc+xml" },
          { typeof(CaptureVAppParamsType), "application/vnd.evteto.vcloud.captureVAppParams+xml" },
          { typeof(CatalogItemType), "application/vnd.evteto.vcloud.catalogItem+xml" },
          { typeof(CatalogType), "application/vnd.evteto.vcloud.catalog+xml" },
          { typeof(CloneMediaParamsType), "application/vnd.evteto.vcloud.cloneMediaParams+xml" },
          { typeof(CloneVAppParamsType), "application/vnd.evteto.vcloud.cloneVAppParams+xml" },
          { typeof(CloneVAppTemplateParamsType), "application/vnd.evteto.vcloud.cloneVAppTemplateParams+xml" },
          { typeof(ComposeVAppParamsType), "application/vnd.evteto.vcloud.composeVAppParams+xml" },
          { typeof(ControlAccessParamsType), "application/vnd.evteto.vcloud.controlAccess+xml" },
          { typeof(CustomizationSectionType), "application/vnd.evteto.vcloud.customizationSection+xml" },
          { typeof(DeployVAppParamsType), "application/vnd.evteto.vcloud.deployVAppParams+xml" },
          { typeof(EntityType), "application/vnd.evteto.vcloud.entity+xml" },
          { typeof(GroupType), "application/vnd.evteto.admin.group+xml" },
          { typeof(GuestCustomizationSectionType), "application/vnd.evteto.vcloud.guestCustomizationSection+xml" },
          { typeof(InstantiateVAppTemplateParamsType), "application/vnd.evteto.vcloud.instantiateVAppTemplateParams+xml" },
          { typeof(LeaseSettingsSectionType), "application/vnd.evteto.vcloud.leaseSettingsSection+xml" },
          { typeof(MediaInsertOrEjectParamsType), "application/vnd.evteto.vcloud.mediaInsertOrEjectParams+xml" },
          { typeof(MediaType), "application/vnd.evteto.vcloud.media+xml" },
          { typeof(MetadataType), "application/vnd.evteto.vcloud.metadata+xml" },
          { typeof(MetadataValueType), "application/vnd.evteto.vcloud.metadata.value+xml" },
          { typeof(NetworkConfigSectionType), "application/vnd.evteto.vcloud.networkConfigSection+xml" },
          { typeof(NetworkConnectionSectionType), "application/vnd.evteto.vcloud.networkConnectionSection+xml" },
          { typeof(OrgEmailSettingsType), "application/vnd.evteto.admin.organizationEmailSettings+xml" },
          { typeof(OrgGeneralSettingsType), "application/vnd.evteto.admin.organizationGeneralSettings+xml" },
          { typeof(OrgLdapSettingsType), "application/vnd.evteto.admin.organizationLdapSettings+xml" },
          { typeof(OrgLeaseSettingsType), "application/vnd.evteto.admin.vAppLeaseSettings+xml" },
          { typeof(OrgListType), "application/vnd.evteto.vcloud.orgList+xml" },
          { typeof(OrgNetworkType), "application/vnd.evteto.admin.orgNetwork+xml" },
          { typeof(OrgPasswordPolicySettingsType), "application/vnd.evteto.admin.organizationPasswordPolicySettings+xml" },
          { typeof(OrgSettingsType), "application/vnd.evteto.admin.orgSettings+xml" },
          { typeof(OrgType), "application/vnd.evteto.vcloud.org+xml" },
          { typeof(OrgVAppTemplateLeaseSettingsType), "application/vnd.evteto.admin.vAppTemplateLeaseSettings+xml" },
          { typeof(OwnerType), "application/vnd.evteto.vcloud.owner+xml" },
          { typeof(ProductSectionListType), "application/vnd.evteto.vcloud.productSections+xml" },
          { typeof(ProviderVdcType), "application/vnd.evteto.admin.providervdc+xml" },
          { typeof(PublishCatalogParamsType), "application/vnd.evteto.admin.publishCatalogParams+xml" },
          { typeof(RasdItemsListType), "application/vnd.evteto.vcloud.rasdItemsList+xml" },
          { typeof(RecomposeVAppParamsType), "application/vnd.evteto.vcloud.recomposeVAppParams+xml" },
          { typeof(ReferencesType), "application/vnd.evteto.vcloud.query.references+xml" },
          { typeof(RelocateParamsType), "application/vnd.evteto.vcloud.relocateVmParams+xml" },
          { typeof(RightType), "application/vnd.evteto.admin.right+xml" },
          { typeof(RoleType), "application/vnd.evteto.admin.role+xml" },
          { typeof(RuntimeInfoSectionType), "application/vnd.evteto.vcloud.runtimeInfoSection+xml" },
          { typeof(ScreenTicketType), "application/vnd.evteto.vcloud.screenTicket+xml" },
          { typeof(SessionType), "application/vnd.evteto.vcloud.session+xml" },
          { typeof(TaskOperationListType), "application/vnd.evteto.admin.taskOperationList+xml" },
          { typeof(TaskType), "application/vnd.evteto.vcloud.task+xml" },
          { typeof(TasksListType), "application/vnd.evteto.vcloud.tasksList+xml" },
          { typeof(UndeployVAppParamsType), "application/vnd.evteto.vcloud.undeployVAppParams+xml" },
          { typeof(UploadVAppTemplateParamsType), "application/vnd.evteto.vcloud.uploadVAppTemplateParams+xml" },
          { typeof(UserType), "application/vnd.evteto.admin.user+xml" },
          { typeof(VAppTemplateType), "application/vnd.evteto.vcloud.vAppTemplate+xml" },
          { typeof(VAppType), "application/vnd.evteto.vcloud.vApp+xml" },
          { typeof(VCloudType), "application/vnd.evteto.admin.vcloud+xml" },
          { typeof(VdcReferencesType), "application/vnd.evteto.admin.vdcReferences+xml" },
          { typeof(VdcType), "application/vnd.evteto.vcloud.vdc+xml" },
          { typeof(VmPendingQuestionType), "application/vnd.evteto.vcloud.vmPendingQuestion+xml" },
          { typeof(VmQuestionAnswerType), "application/vnd.evteto.vcloud.vmPendingAnswer+xml" },
          { typeof(VmType), "application/vnd.evteto.vcloud.vm+xml" },
         };
      }

      /// <summary>
      /// Fills in the QueryType to QueryResultRecord view type map
      /// </summary>
      /// <returns>The initialized query type to query result record type map.</returns>
      static Dictionary<QueryType, System.Type> InitQueryTypeMap() {
         // Built with indexer assignments rather than an initializer, so a QueryType assigned
         // twice keeps its last value instead of throwing. Each record type stored here is also a
         // value in the schema-name table, under its own name with Type appended. The matching
         // record element, such as UserRecord, maps to that schema type in the element table.
         var map = new Dictionary<QueryType, System.Type>();
         // A User query yields QueryResultUserRecord. In XML, such rows arrive as element
         // UserRecord in the v1.5 namespace. The element table turns that into
         // QueryResultUserRecordType, and the schema-name table maps the name back to
         // QueryResultUserRecord.
         map[QueryType.User] = typeof(QueryResultUserRecord);
         // AdminVAppNetwork gets its own admin record type, distinct from the
         // QueryResultVAppNetworkRecord used for the plain VAppNetwork query. Switching a query to
         // its admin form therefore changes the view type returned.
         map[QueryType.AdminVAppNetwork] = typeof(QueryResultAdminVAppNetworkRecord);
         // AdminUser pairs with QueryResultAdminUserRecord, not with the QueryResultUserRecord
         // chosen for QueryType.User. The element AdminUserRecord resolves to the matching schema
         // type, QueryResultAdminUserRecordType.
         map[QueryType.AdminUser] = typeof(QueryResultAdminUserRecord);
         // BlockingTask rows use QueryResultBlockingTaskRecord. The element table lists
         // BlockingTaskRecord only in the v1.5 namespace, although BlockingTask itself is an
         // extension-namespace element that maps to BlockingTaskType.
         map[QueryType.BlockingTask] = typeof(QueryResultBlockingTaskRecord);
         // Cell has no admin counterpart in this map. Its record view is QueryResultCellRecord,
         // reached from element CellRecord through schema type QueryResultCellRecordType.
         map[QueryType.Cell] = typeof(QueryResultCellRecord);
         // Host queries give QueryResultHostRecord. The element table keeps HostRecord in v1.5,
         // while the Host element itself is in the extension namespace and maps to HostType, whose
         // view is Host.
         map[QueryType.Host] = typeof(QueryResultHostRecord);
         // AdminCatalogItem maps to the admin catalog item record. The plain CatalogItem query
         // further down maps to QueryResultCatalogItemRecord instead.
         map[QueryType.AdminCatalogItem] = typeof(QueryResultAdminCatalogItemRecord);
         // The enum member is spelled Vm, while the record type uses VM: QueryResultVMRecord, fed
         // by element VMRecord and schema name QueryResultVMRecordType. Ordinal string keys in the
         // other tables require that exact casing.
         map[QueryType.Vm] = typeof(QueryResultVMRecord);
         // AdminCatalog gives QueryResultAdminCatalogRecord; compare Catalog further down, which
         // gives QueryResultCatalogRecord.
         map[QueryType.AdminCatalog] = typeof(QueryResultAdminCatalogRecord);
         // Group queries use QueryResultGroupRecord, while AdminGroup further down uses
         // QueryResultAdminGroupRecord.
         map[QueryType.Group] = typeof(QueryResultGroupRecord);
         // AllocatedExternalAddress maps to its non-admin record; AdminAllocatedExternalAddress is
         // assigned separately, a few lines below.
         map[QueryType.AllocatedExternalAddress] = typeof(QueryResultAllocatedExternalAddressRecord);
         // Relation query: OrgVdcResourcePoolRelation yields
         // QueryResultOrgVdcResourcePoolRelationRecord, whose schema type is reached from element
         // OrgVdcResourcePoolRelationRecord.
         map[QueryType.OrgVdcResourcePoolRelation] = typeof(QueryResultOrgVdcResourcePoolRelationRecord);
         // AdminVApp gives the admin vApp record, while VApp further down gives
         // QueryResultVAppRecord.
         map[QueryType.AdminVApp] = typeof(QueryResultAdminVAppRecord);
         // DvSwitch queries use QueryResultDvSwitchRecord, reached in XML through element
         // DvSwitchRecord; there is no admin variant in this map.
         map[QueryType.DvSwitch] = typeof(QueryResultDvSwitchRecord);
         // The enum member is Organization, but the record is named Org: QueryResultOrgRecord,
         // matching element OrgRecord and schema name QueryResultOrgRecordType.
         map[QueryType.Organization] = typeof(QueryResultOrgRecord);
         // VAppTemplate gives QueryResultVAppTemplateRecord; its admin form, AdminVAppTemplate, is
         // set separately.
         map[QueryType.VAppTemplate] = typeof(QueryResultVAppTemplateRecord);
         // AdminAllocatedExternalAddress pairs with the admin allocated-address record, which is
         // distinct from the record used for AllocatedExternalAddress.
         map[QueryType.AdminAllocatedExternalAddress] = typeof(QueryResultAdminAllocatedExternalAddressRecord);
         // OrgNetwork uses QueryResultOrgNetworkRecord, and AdminOrgNetwork has its own admin
         // record further down.
         map[QueryType.OrgNetwork] = typeof(QueryResultOrgNetworkRecord);
         // Catalog queries give QueryResultCatalogRecord, the non-admin twin of the AdminCatalog
         // entry.
         map[QueryType.Catalog] = typeof(QueryResultCatalogRecord);
         // VirtualCenter queries yield QueryResultVirtualCenterRecord, reached from element
         // VirtualCenterRecord in the v1.5 namespace.
         map[QueryType.VirtualCenter] = typeof(QueryResultVirtualCenterRecord);
         // ResourcePool gives QueryResultResourcePoolRecord. The two resource pool relation
         // queries map to their own relation records.
         map[QueryType.ResourcePool] = typeof(QueryResultResourcePoolRecord);
         // Right queries use QueryResultRightRecord. The Right element itself maps to RightType,
         // whose view is Right, so a query row and the full object use different view types.
         map[QueryType.Right] = typeof(QueryResultRightRecord);
         // StrandedUser has its own record type, which is not shared with User or AdminUser.
         map[QueryType.StrandedUser] = typeof(QueryResultStrandedUserRecord);
         // Portgroup, spelled with a lowercase g, maps to QueryResultPortgroupRecord; element
         // PortgroupRecord keeps the same casing.
         map[QueryType.Portgroup] = typeof(QueryResultPortgroupRecord);
         // AdminVM writes VM in upper case in both the enum member and the record name, unlike the
         // plain Vm query above.
         map[QueryType.AdminVM] = typeof(QueryResultAdminVMRecord);
         // Media queries use QueryResultMediaRecord; AdminMedia has its own admin record.
         map[QueryType.Media] = typeof(QueryResultMediaRecord);
         // AdminVAppTemplate yields the admin template record rather than
         // QueryResultVAppTemplateRecord.
         map[QueryType.AdminVAppTemplate] = typeof(QueryResultAdminVAppTemplateRecord);
         // The enum member says OrgVdc, but the record is QueryResultAdminVdcRecord, matching
         // element AdminVdcRecord. No table here has a key that contains AdminOrgVdc.
         map[QueryType.AdminOrgVdc] = typeof(QueryResultAdminVdcRecord);
         // OrgVdc maps to QueryResultOrgVdcRecord, fed by element OrgVdcRecord.
         map[QueryType.OrgVdc] = typeof(QueryResultOrgVdcRecord);
         // CatalogItem gives the non-admin catalog item record, the twin of AdminCatalogItem
         // above.
         map[QueryType.CatalogItem] = typeof(QueryResultCatalogItemRecord);
         // Event queries have a single record type here, QueryResultEventRecord, with no admin
         // variant.
         map[QueryType.Event] = typeof(QueryResultEventRecord);
         // VApp yields QueryResultVAppRecord; AdminVApp above yields the admin variant.
         map[QueryType.VApp] = typeof(QueryResultVAppRecord);
         // AdminOrgNetwork pairs with the admin org network record, separate from the one used for
         // OrgNetwork.
         map[QueryType.AdminOrgNetwork] = typeof(QueryResultAdminOrgNetworkRecord);
         // VAppNetwork uses QueryResultVAppNetworkRecord, and AdminVAppNetwork uses the admin
         // variant set at the top of the method.
         map[QueryType.VAppNetwork] = typeof(QueryResultVAppNetworkRecord);
         // AdminShadowVM maps to QueryResultAdminShadowVMRecord; no non-admin shadow VM query is
         // assigned.
         map[QueryType.AdminShadowVM] = typeof(QueryResultAdminShadowVMRecord);
         // Datastore queries give QueryResultDatastoreRecord, whereas the extension-namespace
         // Datastore element maps to DatastoreType and view Datastore.
         map[QueryType.Datastore] = typeof(QueryResultDatastoreRecord);
         // ProviderVdc maps to the VELLATRO provider vdc record, not to a record named after
         // ProviderVdc.
         map[QueryType.ProviderVdc] = typeof(QueryResultVELLATROProviderVdcRecord);
         // DatastoreProviderVdcRelation gives its own relation record, reached from element
         // DatastoreProviderVdcRelationRecord.
         map[QueryType.DatastoreProviderVdcRelation] = typeof(QueryResultDatastoreProviderVdcRelationRecord);
         // AdminMedia uses the admin media record, the counterpart of Media above.
         map[QueryType.AdminMedia] = typeof(QueryResultAdminMediaRecord);
         // ExternalNetwork has no record named for it. It maps to QueryResultNetworkRecord, whose
         // element is NetworkRecord.
         map[QueryType.ExternalNetwork] = typeof(QueryResultNetworkRecord);
         // NetworkPool yields QueryResultNetworkPoolRecord, separate from the VELLATRONetworkPool
         // view that the networkPool media types map to.
         map[QueryType.NetworkPool] = typeof(QueryResultNetworkPoolRecord);
         // AdminGroup gives the admin group record, the counterpart of Group.
         map[QueryType.AdminGroup] = typeof(QueryResultAdminGroupRecord);
         // Task queries give QueryResultTaskRecord, while the full Task element maps to TaskType
         // and view Task.
         map[QueryType.Task] = typeof(QueryResultTaskRecord);
         // AdminTask uses the admin task record instead of QueryResultTaskRecord.
         map[QueryType.AdminTask] = typeof(QueryResultAdminTaskRecord);
         // VAppOrgNetworkRelation maps to its relation record. The element table also maps
         // VAppOrgNetworkRelationReference and VAppOrgNetworkRelationReferences to the general
         // ReferenceType and ReferencesType.
         map[QueryType.VAppOrgNetworkRelation] = typeof(QueryResultVAppOrgNetworkRelationRecord);
         // Role queries give QueryResultRoleRecord, while the full Role element maps to RoleType.
         map[QueryType.Role] = typeof(QueryResultRoleRecord);
         // ProviderVdcResourcePoolRelation yields the provider vdc resource pool relation record,
         // reached from the element with the same name plus Record.
         map[QueryType.ProviderVdcResourcePoolRelation] = typeof(QueryResultProviderVdcResourcePoolRelationRecord);
         // Returned fully populated. The getter stores it only after this method returns, so
         // readers never see a partial map.
         return map;
      }
      #region Members
      /// <summary>Maps XML element tags for schema types to the schema type. </summary>
      private static volatile Dictionary<string, System.Type> _elementNameToSchemaTypeMap = null;

      /// <summary>Maps XML schema types to their corresponding view types.</summary>
      private static volatile Dictionary<string, System.Type> _schemaTypeNameToViewTypeMap = null;

      /// <summary>Maps XML media types to their corresponding view types.</summary>
      private static volatile Dictionary<string, System.Type> _mediaTypeToViewTypeMap = null;

      /// <summary>
      /// Map of QueryTypes to the view type for the QueryResultRecord type.
      /// </summary>
      private static volatile Dictionary<QueryType, System.Type> _queryTypeToQueryResultRecordMap = null;

      /// <summary>
      /// Map of media types to their corresponding API levels.
      /// </summary>
      private static volatile Dictionary<string, CIViewLevel> _mediaTypeToApiTypeMap = null;

      /// <summary>Maps XML schema types to their corresponding media types.</summary>
      private static volatile Dictionary<System.Type, string> _schemaTypeToMediaTypeMap = null;

      /// <summary>
      /// Lock object for <see cref="QueryTypeToQueryResultRecordMap"/>.
      /// </summary>
      private static object _queryTypeToQueryResultRecordMapSyncRoot = new object();

      /// <summary>
      /// Lock object for <see cref="ElementNameToSchemaTypeMap"/>.
      /// </summary>
      private static object _elementNameToSchemaTypeMapSyncRoot = new object();

      /// <summary>
      /// Lock object for <see cref="SchemaTypeNameToViewTypeMap"/>.
      /// </summary>
      private static object _schemaTypeNameToViewTypeMapSyncRoot = new object();

      /// <summary>
      /// Lock object for <see cref="MediaTypeToViewTypeMap"/>.
      /// </summary>
      private static object _mediaTypeToViewTypeMapSyncRoot = new object();

      /// <summary>
      /// Lock object for <see cref="MediaTypeToApiTypeMap"/>.
      /// </summary>
      private static object _mediaTypeToApiTypeMapSyncRoot = new object();

      /// <summary>
      /// Lock object for <see cref="SchemaTypeToMediaTypeMap"/>.
      /// </summary>
      private static object _schemaTypeToMediaTypeMapSyncRoot = new object();
      #endregion
   }
}
