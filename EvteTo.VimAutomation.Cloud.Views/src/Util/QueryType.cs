namespace EvteTo.VimAutomation.Cloud.Views.Util
{
   /// <summary>
   /// Types of records the query service returns. CloudServer.Query sends the name that ToString
   /// gives, with its first letter lowercased ("adminVApp"). The names in the second block are
   /// other spellings that share a value with a name of the first block; the members are declared
   /// so that ToString gives the spelling of the API (vm, vApp, catalogItem, adminCatalogItem,
   /// adminOrgVdc, virtualCenter).
   /// </summary>
   public enum QueryType
   {
      AdminAllocatedExternalAddress,
      AdminCatalog,
      AdminCatalogitem,
      AdminGroup,
      AdminMedia,
      AdminOrgNetwork,
      AdminVdc,
      AdminShadowVM,
      AdminTask,
      AdminUser,
      AdminVApp,
      AdminVAppNetwork,
      AdminVAppTemplate,
      AdminVM,
      AllocatedExternalAddress,
      BlockingTask,
      Catalog,
      CatalogItem,
      Cell,
      Datastore,
      DatastoreProviderVdcRelation,
      DvSwitch,
      Event,
      ExternalNetwork,
      Group,
      Host,
      Media,
      NetworkPool,
      Organization,
      OrgNetwork,
      OrgVdc,
      OrgVdcResourcePoolRelation,
      Portgroup,
      ProviderVdc,
      ProviderVdcResourcePoolRelation,
      ResourcePool,
      Right,
      Role,
      StrandedUser,
      Task,
      User,
      Vapp,
      VAppNetwork,
      VAppOrgNetworkRelation,
      VAppTemplate,
      Datacenter,
      Vm,

      AdminCatalogItem = AdminCatalogitem,
      AdminOrgVdc = AdminVdc,
      Catalogitem = CatalogItem,
      VirtualCenter = Datacenter,
      VApp = Vapp,
      VM = Vm
   }
}
