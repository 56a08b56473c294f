/*
 * Gathers the XML media-type strings as compile-time constants, so code such as
 * TaskResultConverter can use them as switch case labels when matching a reference's Type. Values
 * under the "admin" and "vcloud" prefixes are distinct strings even where the last segment
 * matches, as with Catalog and AdminCatalog, and any comparison against them is exact and
 * case-sensitive.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using System;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
    public static class CITypeList
    {
        public const String CatalogItem = "application/vnd.evteto.vcloud.catalogItem+xml";
        public const String AdminCatalog = "application/vnd.evteto.admin.catalog+xml";
        public const String AdminNetwork = "application/vnd.evteto.admin.network+xml";
        public const String AdminOrganization = "application/vnd.evteto.admin.organization+xml";
        public const String AdminVdc = "application/vnd.evteto.admin.vdc+xml";
        public const String Catalog = "application/vnd.evteto.vcloud.catalog+xml";
        public const String Entity = "application/vnd.evteto.vcloud.entity+xml";
        public const String Organization = "application/vnd.evteto.vcloud.org+xml";
        public const String OrgList = "application/vnd.evteto.vcloud.orgList+xml";
        public const String OrgNetwork = "application/vnd.evteto.vcloud.orgNetwork+xml";
        /// <summary>
        /// Same string as VAppNetwork, so a value equal to one equals the other, and the two can't
        /// both be case labels in one switch.
        /// </summary>
        public const String Network = "application/vnd.evteto.vcloud.network+xml";
        public const String ProviderVdcList = "application/vnd.evteto.admin.vellatroProviderVdcReferences+xml";
        public const String QueryList = "application/vnd.evteto.vcloud.query.queryList+xml";
        public const String QueryResultRecord = "application/vnd.evteto.vcloud.query.records+xml";
        public const String Vdc = "application/vnd.evteto.vcloud.vdc+xml";
        public const String VCloud = "application/vnd.evteto.admin.vcloud+xml";
        /// <summary>
        /// TaskResultConverter compares a task owner's Type against this value to choose the VM
        /// lookup.
        /// </summary>
        public const String VM = "application/vnd.evteto.vcloud.vm+xml";
        public const String VAppTemplate = "application/vnd.evteto.vcloud.vAppTemplate+xml";
        /// <summary>
        /// Despite the member name, the value is the session media type.
        /// </summary>
        public const String CloudServer = "application/vnd.evteto.vcloud.session+xml";
        public const String VellatroExtension = "application/vnd.evteto.admin.vellatroExtension+xml";
        public const String VellatroExternalNetwork = "application/vnd.evteto.admin.vmwexternalnet+xml";
        public const String VellatroProviderVdc = "application/vnd.evteto.admin.vmwprovidervdc+xml";
        public const String VellatroVirtualCenter = "application/vnd.evteto.admin.vmwvirtualcenter+xml";
        public const String Role = "application/vnd.evteto.admin.role+xml";
        public const String User = "application/vnd.evteto.admin.user+xml";
        public const String Group = "application/vnd.evteto.admin.group+xml";
        /// <summary>
        /// Matched by TaskResultConverter to choose the vApp lookup for power and deploy tasks.
        /// </summary>
        public const String VApp = "application/vnd.evteto.vcloud.vApp+xml";
        public const String VAppNetwork = "application/vnd.evteto.vcloud.network+xml";
        public const String Task = "application/vnd.evteto.vcloud.task+xml";
        public const String Datastore = "application/vnd.evteto.admin.datastore+xml";
    }
}
