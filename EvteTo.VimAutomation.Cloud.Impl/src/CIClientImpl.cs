/*
 * CIClientImpl is the client object that owns one instance of each REST service and hands out
 * those same instances on request. The constructor creates every service and passes this client to
 * each one. Each service is exposed in two ways: explicit CIClient interface members typed as
 * interop service interfaces, and public properties that mostly return the concrete Impl types for
 * code in this assembly. The connection id is written only through SetConnectionId, and ToString
 * returns it. ServiceUri is read from the connectivity service on every call.
 */
using System;
using System.Diagnostics;
using InteropV1 = EvteTo.VimAutomation.Cloud.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using Service;
   using Service.Interop;

   internal class CIClientImpl : InteropV1.CIClient
   {
      /// <summary>
      /// Stays null until SetConnectionId is called, so ConnectionId and ToString return null
      /// before then.
      /// </summary>
      private String _connectionId;

      // The service layer, which interacts with the REST API.
      private readonly AccessControlServiceImpl _accessControlService;
      private readonly ConnectivityServiceImpl _connectivityService;
      private readonly OrganizationServiceImpl _organizationService;
      private readonly CatalogServiceImpl _catalogService;
      /// <summary>
      /// Declared as the interop interface although a MediaServiceImpl is stored in it, so the
      /// public MediaService property also exposes only the interface.
      /// </summary>
      private readonly InteropV1.Service.MediaService _mediaService;
      private readonly VMServiceImpl _vmService;
      private readonly ProviderVdcServiceImpl _providerVdcService;
      private readonly OrganizationVdcServiceImpl _organizationVdcService;
      private readonly VAppTemplateServiceImpl _vAppTemplateService;
      private readonly RoleServiceImpl _roleService;
      private readonly UserServiceImpl _userService;
      private readonly QueryServiceImpl _queryService;
      private readonly ExternalNetworkServiceImpl _externalNetworkService;
      private readonly ExtensionServiceImpl _extensionService;
      private readonly OrganizationNetworkServiceImpl _organizationNetworkService;
      private readonly NetworkPoolServiceImpl _networkPoolService;
      private readonly RuntimeDataServiceImpl _runtimeDataService;
      private readonly ViewServiceImpl _viewService;
      private readonly VAppServiceImpl _vappService;
      private readonly TaskServiceImpl _taskService;
      private readonly NetworkAdapterServiceImpl _networkAdapterService;
      private readonly VAppNetworkServiceImpl _vappNetworkService;
      private readonly DatastoreServiceImpl _datastoreServiceImpl;
      private readonly VIObjectInteropServiceImpl _viObjectInteropServiceImpl;

      /// <summary>
      /// A plain counter with no locking or bounds check, read and written only through the
      /// explicit CIClient.RefCount property.
      /// </summary>
      private Int32 _refCount;

      /// <summary>
      /// Services are created one after another while this client is still being built. If a
      /// service constructor read another service through this client, it would get null for every
      /// service created after it. For example, ConnectivityServiceImpl is built before
      /// OrganizationServiceImpl. Keep this in mind before reordering these lines.
      /// </summary>
      public CIClientImpl()
      {
         _accessControlService = new AccessControlServiceImpl(this);
         _connectivityService = new ConnectivityServiceImpl(this);
         _organizationService = new OrganizationServiceImpl(this);
         _catalogService = new CatalogServiceImpl(this);
         _providerVdcService = new ProviderVdcServiceImpl(this);
         // Created as the concrete MediaServiceImpl but kept only through the interface-typed
         // field.
         _mediaService = new MediaServiceImpl(this);
         _organizationVdcService = new OrganizationVdcServiceImpl(this);
         _vmService = new VMServiceImpl(this);
         _vAppTemplateService = new VAppTemplateServiceImpl(this);
         _roleService = new RoleServiceImpl(this);
         _userService = new UserServiceImpl(this);
         _queryService = new QueryServiceImpl(this);
         _externalNetworkService = new ExternalNetworkServiceImpl(this);
         _extensionService = new ExtensionServiceImpl(this);
         _organizationNetworkService = new OrganizationNetworkServiceImpl(this);
         _networkPoolService = new NetworkPoolServiceImpl(this);
         _runtimeDataService = new RuntimeDataServiceImpl(this);
         _viewService = new ViewServiceImpl(this);
         _vappService = new VAppServiceImpl(this);
         _taskService = new TaskServiceImpl(this);
         _networkAdapterService = new NetworkAdapterServiceImpl(this);
         _vappNetworkService = new VAppNetworkServiceImpl(this);
         _viObjectInteropServiceImpl = new VIObjectInteropServiceImpl(this);
         _datastoreServiceImpl = new DatastoreServiceImpl(this);
      }

      /// <summary>
      /// These public properties give code in this assembly the concrete Impl types, so it can use
      /// members that the interop interfaces do not expose.
      /// </summary>
      public AccessControlServiceImpl AccessControlService { [DebuggerStepThrough] get { return _accessControlService; } }
      public ConnectivityServiceImpl ConnectivityService { [DebuggerStepThrough] get { return _connectivityService; } }
      public TaskServiceImpl TaskService { [DebuggerStepThrough] get { return _taskService; } }
      public VIObjectInteropServiceImpl VIObjectInteropService { [DebuggerStepThrough] get { return _viObjectInteropServiceImpl; } }

      /// <summary>
      /// Explicit interface members are visible only when the client is used as InteropV1.CIClient,
      /// and each one returns the same instance as the matching public property.
      /// </summary>
      InteropV1.Service.AccessControlService InteropV1.CIClient.AccessControlService { [DebuggerStepThrough] get { return _accessControlService; } }
      InteropV1.Service.ConnectivityService InteropV1.CIClient.ConnectivityService { [DebuggerStepThrough] get { return _connectivityService; } }
      InteropV1.Service.OrganizationService InteropV1.CIClient.OrganizationService { [DebuggerStepThrough] get { return _organizationService; } }
      /// <summary>
      /// The public, concrete-typed counterpart of the explicit OrganizationService member above;
      /// both return the same instance.
      /// </summary>
      public OrganizationServiceImpl OrganizationService { [DebuggerStepThrough] get { return _organizationService; } } 
      InteropV1.Service.TaskService InteropV1.CIClient.TaskService { [DebuggerStepThrough] get { return _taskService; } }
      InteropV1.Service.CatalogService InteropV1.CIClient.CatalogService { [DebuggerStepThrough] get { return _catalogService; } }
      InteropV1.Service.MediaService InteropV1.CIClient.MediaService { [DebuggerStepThrough] get { return _mediaService; } }
      InteropV1.Service.VMService InteropV1.CIClient.VMService { [DebuggerStepThrough] get { return _vmService; } }
      InteropV1.Service.ProviderVdcService InteropV1.CIClient.ProviderVdcService { [DebuggerStepThrough] get { return _providerVdcService; } }
      InteropV1.Service.OrganizationVdcService InteropV1.CIClient.OrganizationVdcService { [DebuggerStepThrough] get { return _organizationVdcService; } }
      InteropV1.Service.NetworkAdapterService InteropV1.CIClient.NetworkAdapterService { [DebuggerStepThrough] get { return _networkAdapterService; } }
      InteropV1.Service.VAppTemplateService InteropV1.CIClient.VAppTemplateService { [DebuggerStepThrough] get { return _vAppTemplateService; } }
      InteropV1.Service.ExternalNetworkService InteropV1.CIClient.ExternalNetworkService { [DebuggerStepThrough] get { return _externalNetworkService; } }
      InteropV1.Service.ExtensionService InteropV1.CIClient.ExtensionService { [DebuggerStepThrough] get { return _extensionService; } }
      InteropV1.Service.OrganizationNetworkService InteropV1.CIClient.OrganizationNetworkService { [DebuggerStepThrough] get { return _organizationNetworkService; } }
      InteropV1.Service.NetworkPoolService InteropV1.CIClient.NetworkPoolService { [DebuggerStepThrough] get { return _networkPoolService; } }
      InteropV1.Service.VAppService InteropV1.CIClient.VAppService { [DebuggerStepThrough] get { return _vappService; } }
      InteropV1.Service.QueryService InteropV1.CIClient.QueryService { [DebuggerStepThrough] get { return _queryService; } }
      InteropV1.Service.UserService InteropV1.CIClient.UserService { [DebuggerStepThrough] get { return _userService; } }
      InteropV1.Service.RuntimeDataService InteropV1.CIClient.RuntimeDataService { [DebuggerStepThrough] get { return _runtimeDataService; } }
      InteropV1.Service.ViewService InteropV1.CIClient.ViewService { [DebuggerStepThrough] get { return _viewService; } }
      InteropV1.Service.RoleService InteropV1.CIClient.RoleService { [DebuggerStepThrough] get { return _roleService; } }
      /// <summary>
      /// Returns the same DatastoreServiceImpl instance as the public DatastoreService property
      /// below.
      /// </summary>
      InteropV1.Service.DatastoreService InteropV1.CIClient.DatastoreService { get { return _datastoreServiceImpl; } }
      InteropV1.Service.VAppNetworkService InteropV1.CIClient.VAppNetworkService { [DebuggerStepThrough] get { return _vappNetworkService; } }

      public ProviderVdcServiceImpl ProviderVdcService { [DebuggerStepThrough] get { return _providerVdcService; } }
      public OrganizationVdcServiceImpl OrganizationVdcService { [DebuggerStepThrough] get { return _organizationVdcService; } }
      public VAppTemplateServiceImpl VAppTemplateService { [DebuggerStepThrough] get { return _vAppTemplateService; } }
      public ExternalNetworkServiceImpl ExternalNetworkService { [DebuggerStepThrough] get { return _externalNetworkService; } }
      public ExtensionServiceImpl ExtensionService { [DebuggerStepThrough] get { return _extensionService; } }
      public CatalogServiceImpl CatalogService { [DebuggerStepThrough] get { return _catalogService; } }
      public InteropV1.Service.MediaService MediaService { [DebuggerStepThrough] get { return _mediaService; } }
      public NetworkAdapterServiceImpl NetworkAdapterService { [DebuggerStepThrough] get { return _networkAdapterService; } }
      public VMServiceImpl VMService { [DebuggerStepThrough] get { return _vmService; } }
      /// <summary>
      /// Typed as the interop interface even though the field holds a RoleServiceImpl, so callers
      /// of this property see only the interface members.
      /// </summary>
      public InteropV1.Service.RoleService RoleService { [DebuggerStepThrough] get { return _roleService; } }
      public UserServiceImpl UserService { [DebuggerStepThrough] get { return _userService; } }
      public QueryServiceImpl QueryService { [DebuggerStepThrough] get { return _queryService; } }
      public OrganizationNetworkServiceImpl OrganizationNetworkService { [DebuggerStepThrough] get { return _organizationNetworkService; } }
      public NetworkPoolServiceImpl NetworkPoolService { [DebuggerStepThrough] get { return _networkPoolService; } }
      public RuntimeDataServiceImpl RuntimeDataService { [DebuggerStepThrough] get { return _runtimeDataService; } }
      public ViewServiceImpl ViewService { [DebuggerStepThrough] get { return _viewService; } }
      public VAppServiceImpl VAppService { [DebuggerStepThrough] get { return _vappService; } }
      public VAppNetworkServiceImpl VAppNetworkService { [DebuggerStepThrough] get { return _vappNetworkService; } }
      public DatastoreServiceImpl DatastoreService { [DebuggerStepThrough] get { return _datastoreServiceImpl; } }

      /// <summary>
      /// Read-only here; the value changes only through SetConnectionId.
      /// </summary>
      public String ConnectionId { [DebuggerStepThrough] get { return _connectionId; } }

      /// <summary>
      /// Not cached on the client: each read returns the connectivity service's current ServiceUri.
      /// </summary>
      public String ServiceUri 
      { 
         get
         {
            return _connectivityService.ServiceUri;
         }
      }

      /// <summary>
      /// Reachable only through the interface, and values are stored as given, including zero or
      /// negative numbers.
      /// </summary>
      Int32 InteropV1.CIClient.RefCount
      {
         get
         {
            return _refCount;
         }
         set
         {
            _refCount = value;
         }
      }

      /// <summary>
      /// Internal, so only code in this assembly can set or replace the connection id; a later call
      /// overwrites the earlier value.
      /// </summary>
      internal void SetConnectionId(String connectionId)
      {
         _connectionId = connectionId;
      }

      /// <summary>
      /// Returns the connection id, so the result is null until SetConnectionId has run.
      /// </summary>
      public override string ToString()
      {
         return _connectionId;
      }
   }
}
