using EvteTo.VimAutomation.Cloud.Interop.V1.Service;

namespace EvteTo.VimAutomation.Cloud.Interop.V1
{
   /// <summary>
   /// The client of one cloud server connection: one instance of every service, all working on
   /// that connection.
   /// </summary>
   public interface CIClient
   {
      string ConnectionId { get; }

      /// <summary>Number of server objects sharing this client; it is disconnected at zero.</summary>
      int RefCount { get; set; }

      AccessControlService AccessControlService { get; }
      ConnectivityService ConnectivityService { get; }
      OrganizationService OrganizationService { get; }
      TaskService TaskService { get; }
      CatalogService CatalogService { get; }
      MediaService MediaService { get; }
      VMService VMService { get; }
      ProviderVdcService ProviderVdcService { get; }
      OrganizationVdcService OrganizationVdcService { get; }
      NetworkAdapterService NetworkAdapterService { get; }
      VAppTemplateService VAppTemplateService { get; }
      ExternalNetworkService ExternalNetworkService { get; }
      ExtensionService ExtensionService { get; }
      OrganizationNetworkService OrganizationNetworkService { get; }
      NetworkPoolService NetworkPoolService { get; }
      VAppService VAppService { get; }
      QueryService QueryService { get; }
      UserService UserService { get; }
      RuntimeDataService RuntimeDataService { get; }
      ViewService ViewService { get; }
      RoleService RoleService { get; }
      DatastoreService DatastoreService { get; }
      VAppNetworkService VAppNetworkService { get; }
   }
}
