using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.Cloud.Interop.V1
{
   // Interop side of the cloud objects: each extends its Types.V1 interface with the client
   // (connection) it was read from.

   /// <summary>
   /// Root of every cloud object; Client is the client of the object's connection.
   /// </summary>
   public interface CIObjectCoreInterop : CIObjectCore, VIObjectCoreInterop
   {
      CIClient Client { get; }
   }

   public interface CIObjectInterop : CIObjectCoreInterop, CIObject, VIObjectInterop
   {
   }

   /// <summary>
   /// An object that carries the server view it was built from.
   /// </summary>
   public interface CIExtensionData
   {
      object ExtensionData { get; }
   }

   public interface AccessControlledEntityInterop : CIObjectInterop, AccessControlledEntity
   {
   }

   public interface CIAccessControlRuleInterop : CIObjectCoreInterop, CIAccessControlRule
   {
   }

   public interface CIServerInterop : CIObjectInterop, CIServer
   {
      /// <summary>Number of server objects sharing the client of this connection.</summary>
      int RefCount { get; }

      string Org { get; }

      int Port { get; }

      string Version { get; }

      string SessionId { get; }

      object ExtensionData { get; }
   }

   public interface OrgInterop : CIObjectInterop, Org
   {
      string FullName { get; }

      object ExtensionData { get; }
   }

   /// <summary>
   /// An organization as the system administrator sees it.
   /// </summary>
   public interface AdminOrgInterop : OrgInterop
   {
      bool Enabled { get; }
      bool CanPublish { get; }
      int? DeployedVMQuota { get; }
      int? StoredVMQuota { get; }
      int VdcCount { get; }
      int CatalogCount { get; }
      int VAppCount { get; }
   }

   public interface CIUserInterop : CIObjectInterop, CIUser
   {
   }

   public interface CIGroupInterop : CIObjectInterop, CIGroup
   {
   }

   public interface CIRightInterop : CIObjectInterop, CIRight
   {
   }

   public interface CIRoleInterop : CIObjectInterop, CIRole
   {
   }

   public interface CatalogInterop : AccessControlledEntityInterop, Catalog
   {
   }

   public interface MediaInterop : CIObjectInterop, Media
   {
   }

   public interface NetworkPoolInterop : CIObjectInterop, NetworkPool
   {
   }

   public interface ExternalNetworkInterop : CIObjectInterop, ExternalNetwork
   {
   }

   public interface CIVirtualCenterServerInterop : CIObjectInterop, CIVirtualCenterServer
   {
   }

   public interface CIDatastoreInterop : CIObjectInterop, CIDatastore
   {
   }

   public interface ProviderVdcInterop : CIObjectInterop, ProviderVdc
   {
   }

   public interface OrgVdcInterop : CIObjectInterop, OrgVdc
   {
   }

   public interface OrgNetworkInterop : CIObjectInterop, OrgNetwork
   {
   }

   public interface CIVAppInterop : AccessControlledEntityInterop, CIVApp
   {
   }

   public interface CIVAppTemplateInterop : CIObjectInterop, CIVAppTemplate
   {
   }

   public interface CIVMInterop : CIObjectInterop, CIVM
   {
   }

   public interface CIVAppNetworkInterop : CIObjectInterop, CIVAppNetwork
   {
   }

   public interface CINetworkAdapterInterop : CIObjectCoreInterop, CINetworkAdapter
   {
   }

   public interface CIVAppStartRuleInterop : CIObjectCoreInterop, CIVAppStartRule
   {
   }

   public interface CISearchResultInterop : CIObjectCoreInterop, CISearchResult
   {
      /// <summary>The returned properties by name.</summary>
      Dictionary<string, object> PropertyList { get; set; }
   }

   public interface CITaskInterop : CIObjectInterop, TaskInterop
   {
      object ExtensionData { get; }
   }

   /// <summary>
   /// A vSphere object (given by its managed object reference) that the cloud uses.
   /// </summary>
   public interface CIVSphereObjectReferenceInterop : CIObjectCoreInterop, VIObjectInterop
   {
      string VSphereMoRef { get; }

      CIVirtualCenterServer VCenterServer { get; }
   }

   public interface CIPortGroupReferenceInterop : CIVSphereObjectReferenceInterop
   {
      string PortGroupType { get; }

      ExternalNetwork Network { get; }

      CIPortGroupScopeType ScopeType { get; }
   }

   /// <summary>
   /// Kind of the user logged in to a cloud server.
   /// </summary>
   public enum CIUserType
   {
      Anonymous,
      Organization,
      CloudAdmin,
      CloudProvider
   }
}
