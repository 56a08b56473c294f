/*
 * Represents one connection to a vSphere server. It stores the name, port, session id and client
 * given at construction, and answers the remaining properties by asking the client's connectivity
 * service. Equality and hashing rest on the connection, so two instances for the same connection
 * compare equal. ExtensionData loads the server's ServiceInstance view on the first read made
 * while updates are unlocked, and keeps that view afterwards.
 */
using System;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using View = EvteTo.Vim.ServiceInstance;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   public class VIServerImpl :
      VersionedObjectImpl,
      VIServerInterop,
      EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData,
      EvteTo.VimAutomation.ViCore.Types.V1.VIServer
   {
      internal const string SERVICE_INSTANCE_NAME = "ServiceInstance";

      //
      // Properties
      //
      protected readonly string _name;
      protected readonly int _port;
      protected readonly string _sessionId;

      protected readonly string _connectionId;
      protected readonly string _uid;
      protected readonly VIAutomation _client;

      internal VIServerImpl(string name, int port, string sessionId,
         VIAutomation client, View extensionData)
      {
         _name = name;
         _port = port;
         _connectionId = client.ConnectionId;

         _sessionId = sessionId;

         // Uid and Id are both taken from the client's connection id, so they return the same
         // value.
         _uid = client.ConnectionId;
         _client = client;

         // This value is returned only while updates are locked before any load; the first
         // unlocked read of ExtensionData replaces it with a freshly fetched view.
         _extensionData = extensionData;
      }

      #region Properties

      public Boolean IsConnected
      {
         get { return _client.ConnectivityService.IsConnected; }
      }

      public String Id
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _connectionId; }
      }

      public Uri ServiceUri
      {
         get
         {
            var connectivityService = (Service.ConnectivityServiceImpl)_client.ConnectivityService;
            // Requires the connectivity service to be a ConnectivityServiceImpl; the URI is parsed
            // from the URL of the underlying vim service.
            return new Uri(connectivityService.ViNetClient.VimService.Url);
         }
      }
      
      public string SessionSecret
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _sessionId; }
      }

      public virtual String Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      public int Port
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _port; }
      }

      public String SessionId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _sessionId; }
      }

      public String User
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return ((VIObjectCoreInterop)this).Client.ConnectivityService.LoggedInUser; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         // Looks up the client through the client manager by connection id on every access. User,
         // Version, Build, ProductLine, Equals and GetHashCode go through this lookup, while
         // IsConnected, ServiceUri and RefCount use the stored _client.
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      public string Version
      {
         get { return ((VIObjectCoreInterop)this).Client.ConnectivityService.ApiVersion; }
      }

      public string Build
      {
         get { return ((VIObjectCoreInterop)this).Client.ConnectivityService.BuildVersion; }
      }

      public string ProductLine
      {
         get { return ((VIObjectCoreInterop)this).Client.ConnectivityService.ProductLine; }
      }

      /// <summary>
      /// UUID of the vCenter Server instance
      /// </summary>
      public string InstanceUuid
      {
         // Lower-cased with the current culture, so a value beginning "ABC" is returned as "abc…".
         get { return ((VIObjectCoreInterop)this).Client.ConnectivityService.InstanceUuid.ToLower(); }
      }

      /// <summary>
      /// Reference count of the underlying client.
      /// </summary>
      public int RefCount
      {
         get { return _client.RefCount; }
      }
      
      #endregion

      public override bool Equals(object obj)
      {
         var rc = false;

         var lhs = obj as VIServerImpl;
         if (!ReferenceEquals(lhs, null))
         {
            // Compares the other instance's resolved client connection id with this instance's
            // stored id; null or any object that is not a VIServerImpl gives false.
            rc = ((VIObjectCoreInterop)lhs).Client.ConnectionId.Equals(_connectionId);
         }

         return rc;
      }

      public override int GetHashCode()
      {
         // Hashes the client resolved by connection id, so instances on the same connection share
         // a hash code whenever the client manager returns the same client object for that id.
         return
            ((VIObjectCoreInterop)this).Client.GetHashCode();
      }

      public static bool operator ==(VIServerImpl lhs, VIServerImpl rhs)
      {
         if (ReferenceEquals(lhs, null))
         {
            if (ReferenceEquals(rhs, null))
            {
               // null == null = true
               return true;
            }
            // Only the left side is null
            return false;
         }
         // Equals handles the case of null on right side
         return lhs.Equals(rhs);
      }

      public static bool operator !=(VIServerImpl lhs, VIServerImpl rhs)
      {
         return !(lhs == rhs);
      }

      public override string ToString()
      {
         return Name;
      }

      #region ExtensionData

      /// <summary>
      /// Set by LockUpdates and cleared by UnlockUpdates; while true, the getter skips loading and
      /// returns whatever _extensionData holds.
      /// </summary>
      private bool _lock;

      private object _extensionData;
      private bool _extensionDataUpdated;

      /// <summary>
      /// ExtensionData provides direct access to the vSphere API.
      /// </summary>
      public object ExtensionData
      {
         get
         {
            // The data is retrieved lazily: it is updated only the first time the property is accessed,
            // and not at all while updates are locked.
            lock (this)
            {
               if ((!this._extensionDataUpdated) && (!this._lock))
               {
                  this._extensionData = UpdateExtensionData();
                  // The flag is never reset, so after one successful load the same view is
                  // returned, even across later lock and unlock calls.
                  this._extensionDataUpdated = true;
               }

               return _extensionData;
            }
         }
      }

      
      void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates()
      {
         lock (this)
         {
            this._lock = true;
         }
      }

      void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates()
      {
         lock (this)
         {
            this._lock = false;
         }
      }

      private object UpdateExtensionData()
      {
         EvteTo.Vim.VimClient vimNetClient = ((Service.ConnectivityServiceImpl)_client.ConnectivityService).ViNetClient;

         // A reference whose type and value are both "ServiceInstance" points at the root service
         // instance object of the vSphere API.
         var moRef = new ManagedObjectReference();
         moRef.Type = SERVICE_INSTANCE_NAME;
         moRef.Value = SERVICE_INSTANCE_NAME;

         View extensionData = new View(vimNetClient, moRef);
         try
         {
            extensionData.UpdateViewData();
         }
         catch (Exception e)
         {
            // A failed fetch is converted by the client's error service and rethrown; the getter
            // then exits before the updated flag is set, so the next read tries again.
            throw ((VIObjectCoreInterop)this).Client.ErrorService.ConvertRawServerException(
               "Client20_FolderImpl_UpdateExtensionData_ViError", e);
         }

         return extensionData;
      }

      #endregion
   }
}
