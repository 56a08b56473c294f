/*
 * VimClient builds one instance of each of many service implementations, passing itself to each
 * constructor, and exposes every one twice: through public typed properties and through explicit
 * VIAutomation properties that return the same objects. Only the alarm and dynamic type manager
 * services are registered with the shared ViCoreService. The constructor registers them and the
 * finalizer unregisters them. SetConfig stores a VimClientConfig and derives the connection id and
 * server URI from its ServiceUrl. Equality, hashing, ConnectionId and ServerUri all depend on that
 * call. VimClientConfig carries the connection parameters, built either from a username and
 * password or from a SOAP session id.
 */
using System;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Equals and GetHashCode dereference _config, so both throw a NullReferenceException on any
   /// client that has not yet had SetConfig called.
   /// </summary>
   public class VimClient : VIAutomation
   {
      private readonly AlarmServiceImpl _alarmService;
      private readonly ConnectivityServiceImpl _connectivityService;
      private readonly InventoryServiceImpl _inventoryService;
      private readonly MoCacheServiceImpl _moCacheService;
      private readonly MoServiceImpl _moService;
      private readonly RuntimeDataServiceImpl _runtimeDataService;
      private readonly StorageServiceImpl _storageService;
      private readonly Impl.V1.Service.SystemManagementServiceImpl _systemManagementService;
      private readonly TaskServiceImpl _taskService;
      private readonly VirtualDeviceServiceImpl _virtualDeviceService;
      private readonly VirtualNetworkServiceImpl _virtualNetworkService;
      private readonly VmGuestServiceImpl _vmGuestService;
      /// <summary>
      /// Holds the compute resource service, which both ComputeResourceService properties return
      /// despite this field's name.
      /// </summary>
      private readonly ComputeResourceServiceImpl _vmHostService;
      private readonly VmServiceImpl _vmService;
      private readonly VappServiceImpl _vappService;
      private readonly DatastoreServiceImpl _datastoreService;
      private readonly QueryServiceImpl _queryService;
      private readonly StaticDataServiceImpl _staticDataService;
      private readonly DynamicTypeManagerServiceImpl _dynamicTypeManagerService;
      private VimClientConfig _config;
      private string _serverUri;
      private string _connectionId;
      /// <summary>
      /// Not readonly, unlike the other services, because the public ErrorService setter can
      /// replace it.
      /// </summary>
      private ErrorServiceImpl _errorService;
      /// <summary>
      /// Starts at 1 in the constructor. It is read and written only through the explicit
      /// VIAutomation.RefCount property, and nothing in this class changes it on its own.
      /// </summary>
      private int _refCount;

      public VimClient()
      {
         _alarmService = new AlarmServiceImpl(this);
         // Registration is keyed by this client and the interop interface type. The finalizer must
         // pass the same client, type and instance triple to undo it.
         ViCoreServiceFactory.ViCoreService.RegisterClientService(this, typeof(Interop.V1.Service.AlarmService), _alarmService);

         _moCacheService = new MoCacheServiceImpl(this);
         _moService = new MoServiceImpl(this);
         _taskService = new TaskServiceImpl(this);
         _vmService = new VmServiceImpl(this);
         _vappService = new VappServiceImpl(this);
         _vmGuestService = new VmGuestServiceImpl(this);
         _vmHostService = new ComputeResourceServiceImpl(this);
         _inventoryService = new InventoryServiceImpl(this);
         _runtimeDataService = new RuntimeDataServiceImpl(this);
         _storageService = new StorageServiceImpl(this);
         _connectivityService = new ConnectivityServiceImpl(this);
         _virtualDeviceService = new VirtualDeviceServiceImpl(this);
         _virtualNetworkService = new VirtualNetworkServiceImpl(this);
         _systemManagementService = new Impl.V1.Service.SystemManagementServiceImpl(this);
         _datastoreService = new DatastoreServiceImpl(this);
         _queryService = new QueryServiceImpl(this);
         _staticDataService = new StaticDataServiceImpl(this);
         _dynamicTypeManagerService = new DynamicTypeManagerServiceImpl(this);
         // Only this service and the alarm service are registered; the remaining services are
         // reachable only through this client's properties.
         ViCoreServiceFactory.ViCoreService.RegisterClientService(this, typeof(Interop.V1.Service.DynamicTypeManagerService), _dynamicTypeManagerService);

         _refCount = 1;
         // Created after the other services and outside the registered set, so the finalizer does
         // not unregister it.
         _errorService = new ErrorServiceImpl(this);
      }

      /// <summary>
      /// Runs only when the garbage collector finalizes the client, so the two registrations stay
      /// in ViCoreService until then. There is no deterministic release here.
      /// </summary>
      ~VimClient()
      {
         ViCoreServiceFactory.ViCoreService.UnregisterClientService(this, typeof(Interop.V1.Service.AlarmService), _alarmService);
         ViCoreServiceFactory.ViCoreService.UnregisterClientService(this, typeof(Interop.V1.Service.DynamicTypeManagerService), _dynamicTypeManagerService);
      }

      internal VimClientConfig Config
      {
         get { return _config; }
      }

      public string ConnectionId
      {
         get { return _connectionId; }
      }

      /// <summary>
      /// An explicit implementation, so it is visible only through a VIAutomation reference. Any
      /// value is accepted without checks.
      /// </summary>
      int VIAutomation.RefCount
      {
         get { return _refCount; }
         set { _refCount = value; }
      }

      public MoCacheServiceImpl MoCacheService
      {
         get { return _moCacheService; }
      }

      public MoServiceImpl MoService
      {
         get { return _moService; }
      }

      public TaskServiceImpl TaskService
      {
         get { return _taskService; }
      }

      public VmServiceImpl VmService
      {
         get { return _vmService; }
      }

      public VappServiceImpl VappService
      {
         get { return _vappService; }
      }

      public ComputeResourceServiceImpl ComputeResourceService
      {
         get { return _vmHostService; }
      }

      public VmGuestServiceImpl VmGuestService
      {
         get { return _vmGuestService; }
      }

      public StorageServiceImpl StorageService
      {
         get { return _storageService; }
      }

      public InventoryServiceImpl InventoryService
      {
         get { return _inventoryService; }
      }

      public RuntimeDataServiceImpl RuntimeDataService
      {
         get { return _runtimeDataService; }
      }

      public ConnectivityServiceImpl ConnectivityService
      {
         get { return _connectivityService; }
      }

      public VirtualDeviceServiceImpl VirtualDeviceService
      {
         get { return _virtualDeviceService; }
      }

      public VirtualNetworkServiceImpl VirtualNetworkService
      {
         get { return _virtualNetworkService; }
      }

      public SystemManagementServiceImpl SystemManagementService
      {
         get { return _systemManagementService; }
      }

      public DatastoreServiceImpl DatastoreService
      {
         get { return _datastoreService; }
      }

      public QueryServiceImpl QueryService
      {
         get { return _queryService; }
      }

      public StaticDataServiceImpl StaticDataService
      {
         get { return _staticDataService; }
      }

      /// <summary>
      /// These explicit implementations return the same objects as the public typed properties, so
      /// both views share state.
      /// </summary>
      Interop.V1.Service.MoCacheService VIAutomation.MoCacheService
      {
         get { return _moCacheService; }
      }

      Interop.V1.Service.MoService VIAutomation.MoService
      {
         get { return _moService; }
      }

      Interop.V1.Service.TaskService VIAutomation.TaskService
      {
         get { return _taskService; }
      }

      Interop.V1.Service.VmService VIAutomation.VmService
      {
         get { return _vmService; }
      }

      Interop.V1.Service.VappService VIAutomation.VappService
      {
         get { return _vappService; }
      }

      Interop.V1.Service.ComputeResourceService VIAutomation.ComputeResourceService
      {
         get { return _vmHostService; }
      }

      Interop.V1.Service.VmGuestService VIAutomation.VmGuestService
      {
         get { return _vmGuestService; }
      }

      Interop.V1.Service.StorageService VIAutomation.StorageService
      {
         get { return _storageService; }
      }

      Interop.V1.Service.InventoryService VIAutomation.InventoryService
      {
         get { return _inventoryService; }
      }

      Interop.V1.Service.RuntimeDataService VIAutomation.RuntimeDataService
      {
         get { return _runtimeDataService; }
      }

      Interop.V1.Service.ConnectivityService VIAutomation.ConnectivityService
      {
         get { return _connectivityService; }
      }

      Interop.V1.Service.VirtualDeviceService VIAutomation.VirtualDeviceService
      {
         get { return _virtualDeviceService; }
      }

      Interop.V1.Service.VirtualNetworkService VIAutomation.VirtualNetworkService
      {
         get { return _virtualNetworkService; }
      }

      Interop.V1.Service.SystemManagementService VIAutomation.SystemManagementService
      {
         get { return _systemManagementService; }
      }

      Interop.V1.Service.DatastoreService VIAutomation.DatastoreService
      {
         get { return _datastoreService; }
      }

      /// <summary>
      /// Reads the same field as the public ErrorService property, so a value assigned through that
      /// setter is also what VIAutomation callers get.
      /// </summary>
      Interop.V1.Service.ErrorService VIAutomation.ErrorService
      {
         get { return _errorService; }
      }

      public ErrorServiceImpl ErrorService
      {
         get { return _errorService; }
         set { _errorService = value; }
      }

      public string ServerUri
      {
         get { return _serverUri; }
      }

      /// <summary>
      /// The config is assigned before the derived values are computed. If ServiceUrl is not a
      /// valid absolute URI, Uri throws a UriFormatException, leaving the new config stored but
      /// ConnectionId and ServerUri unchanged.
      /// </summary>
      internal void SetConfig(VimClientConfig config)
      {
         _config = config;
         _connectionId = GetConnectionIdByConfig(_config);
         _serverUri = GetServerUriStringByConfig(_config);
      }

      /// <summary>
      /// Two clients are equal when ServiceUrl and Username match by ordinal, case-sensitive string
      /// comparison, so "Admin" and "admin" differ here even though the connection id lowercases
      /// the name. A null argument or a non-VimClient argument gives false.
      /// </summary>
      public override bool Equals(object obj)
      {
         var result = false;
         var client = obj as VimClient;
         if (!ReferenceEquals(client, null))
         {
            result = client._config.ServiceUrl == _config.ServiceUrl &&
                     client._config.Username == _config.Username;
         }
         return result;
      }

      public override int GetHashCode()
      {
         // Only ServiceUrl is hashed. This stays consistent with Equals, because equal clients
         // always share ServiceUrl.
         return _config.ServiceUrl.GetHashCode();
      }

      public static bool operator ==(VimClient lhs, VimClient rhs)
      {
         bool result;
         // ReferenceEquals is used instead of == so the null checks do not recurse into this
         // operator. Two nulls are equal, and exactly one null is unequal.
         if (ReferenceEquals(lhs, null))
         {
            result = ReferenceEquals(rhs, null);
         }
         else
         {
            // Both sides are non-null here, so the comparison defers to Equals.
            result = ReferenceEquals(rhs, null) ? false : lhs.Equals(rhs);
         }
         return result;
      }

      public static bool operator !=(VimClient lhs, VimClient rhs)
      {
         return !(lhs == rhs);
      }

      /// <summary>
      /// The id depends on the state of the config when SetConfig runs. Setting
      /// VimClientConfig.Username later does not change an id that was already computed.
      /// </summary>
      private static string GetConnectionIdByConfig(VimClientConfig config)
      {
         var url = new Uri(config.ServiceUrl);
         return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientConnectionId(
            url.Host,
            url.Port,
            config.Username != null ? config.Username.ToLower() : string.Empty
            );
      }

      private static string GetServerUriStringByConfig(VimClientConfig config)
      {
         var url = new Uri(config.ServiceUrl);
         return url.Port + "@" + url.Host;
      }
   }

   /// <summary>
   /// The two constructors are mutually exclusive on credentials: one leaves the session id null,
   /// and the other leaves the username and password null.
   /// </summary>
   public class VimClientConfig
   {
      private string _serviceUrl;
      private string _server;
      private int _port;
      private string _username;
      private string _password;
      private string _soapSessionId;
      private int _timeout;
      private Interop.V1.Certificate.IViServerCertificateValidationManager _certificateValidationCallback;
      /// <summary>
      /// Neither constructor sets this, so it stays Invalid until a caller assigns it.
      /// </summary>
      private AuthenticationType _authenticationType = AuthenticationType.Invalid;

      public VimClientConfig(string serviceUrl, string server, int port, string username, string password, Interop.V1.Certificate.IViServerCertificateValidationManager certificateValidationCallback)
      {
         _serviceUrl = serviceUrl;
         _server = server;
         _port = port;
         _username = username;
         _password = password;
         // Timeout has no setter, so it stays -1 in both constructors.
         _timeout = -1;
         _soapSessionId = null;
         _certificateValidationCallback = certificateValidationCallback;
      }

      /// <summary>
      /// This is the session-based form. Username is null here, so VimClient derives its connection
      /// id with an empty user name, and two session-based clients with the same ServiceUrl compare
      /// equal.
      /// </summary>
      public VimClientConfig(string serviceUrl, string server, int port, string soapSessionId, Interop.V1.Certificate.IViServerCertificateValidationManager certificateValidationCallback)
      {
         _serviceUrl = serviceUrl;
         _server = server;
         _port = port;
         _soapSessionId = soapSessionId;
         _username = null;
         _password = null;
         _timeout = -1;
         _certificateValidationCallback = certificateValidationCallback;
      }

      public string ServiceUrl
      {
         get { return _serviceUrl; }
      }

      public string Server
      {
         get { return _server; }
      }

      public int Port
      {
         get { return _port; }
      }

      public string Username
      {
         get { return _username; }
         // This setter changes what VimClient.Equals compares immediately, but it does not update
         // a connection id already derived by SetConfig.
         set { _username = value; }
      }

      public string Password
      {
         get { return _password; }
      }

      public int Timeout
      {
         get { return _timeout; }
      }

      public string SoapSessionId
      {
         get { return _soapSessionId; }
      }

      public AuthenticationType AuthenticationType
      {
         get { return _authenticationType; }
         // The only way to move this value off its Invalid default.
         set { _authenticationType = value; }
      }

      public Interop.V1.Certificate.IViServerCertificateValidationManager CertificateValidationCallback
      {
         get { return _certificateValidationCallback; }
      }
   }
}
