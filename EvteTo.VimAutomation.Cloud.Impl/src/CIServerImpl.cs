using System;

using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Types.V1;

using impl = EvteTo.VimAutomation.Cloud.Impl.Resources;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// This class defines the CIServerInterop class.
   /// </summary>
   internal class CIServerImpl : CIObjectImpl, CIServerInterop
   {
      /// <summary>
      /// Constructor for the CIServerImpl class.  
      /// </summary>
      /// <param name="name"> name of the server</param>
      /// <param name="client"> The client to be used</param>
      /// <param name="extensionData">The session extension data</param>
      public CIServerImpl(string name, CIClient client, CloudServer extensionData)
         : base(client.ConnectionId, name, impl.Strings.Cloud_CloudServerImpl_CloudServerDescription, "CIServer", client.ConnectivityService.ServiceUri, "application/vnd.evteto.vcloud.session+xml", client)
      {
         // Port, version, org and session key are captured once at construction. Later changes in
         // the connectivity service are not reflected in these properties.
         _client = client;
         _port = client.ConnectivityService.Port;
         _version = client.ConnectivityService.Version;
         _organization = client.ConnectivityService.Org;
         _sessionId = client.ConnectivityService.SessionKey;
         _extensionData = extensionData;
      }

      #region Implementation of the CIServerInterop interface
      /// <summary>
      /// Gets the active server connection.
      /// </summary>
      public bool IsConnected
      {
         get
         {
            // Unlike the captured fields, connection state is read live from the client.
            return _client.ConnectivityService.IsConnected;
         }
      }

      /// <summary>
      /// Gets the service Uri for the connection.
      /// </summary>
      public Uri ServiceUri
      {
         get
         {
            // This is parsed on every read, so a malformed service URI throws here rather than at
            // construction.
            return new Uri(CIClient.ServiceUri);
         }
      }

      /// <summary>
      /// Gets the session id of  the current session logged into the back end server.
      /// </summary>
      public string SessionId
      {
         get
         {
            return _sessionId;
         }
      }
      
      /// <summary>
      /// Gets the user for the current session.
      /// </summary>
      public string User
      {
         get
         {
            // The user is read live from the connectivity service, not captured.
            return CIClient.ConnectivityService.LoggedInUser;
         }
       }

      /// <summary>
      /// Gets the ref count on the connection.
      /// </summary>
      public int RefCount
      {
         get
         {
            return _client.RefCount;
         }
      }

      /// <summary>
      /// Gets the organization for this server.
      /// </summary>
      public string Org
      {
         get
         {
            return _organization;
         } 
      }


      /// <summary>
      /// Gets the port for this server.
      /// </summary>
      public int Port
      {
         get
         {
            return _port;
         }
      }


      /// <summary>
      /// Gets the version for this server.
      /// </summary>
      public string Version
      {
         get
         {
            return _version;
         }
      }
      #endregion

      #region Implementation of the VIConnection interface
      /// <summary>
      /// Gets the sessionId of the vCloud object.
      /// </summary>
      string VIConnection.SessionSecret
      {
         get
         {
            // The session secret is the same session key captured at construction.
            return _sessionId;
         }
      }
      #endregion

      #region Hidden Properties

      /// <summary>
      /// These private members hide the inherited Description and Href when the instance is
      /// accessed as CIServerImpl, while base-typed access still reaches the base members.
      /// </summary>
      private string Description { get { return base.Description; } }

      private string Href { get { return base.Href; } }

      #endregion

      #region Definition of CIServerImpl specific methods

      /// <summary>
      /// Defines whether 2 CIServerImpl objects are equal
      /// </summary>
      /// <param name="obj"></param>
      /// <returns>True if the co connaection objects are the same. False otherwise.</returns>
      public override bool Equals(object obj)
      {
          bool isEqual = false;
          var serverObject = obj as CIServerImpl;

          // A null argument or one that is not a CIServerImpl gives false. Otherwise servers are
          // equal when their clients share a connection id, not when they are the same instance.
          if (!ReferenceEquals(serverObject, null))
          {
              isEqual = ((CIObjectCoreInterop)serverObject).Client.ConnectionId.Equals(_connectionId);
          }

          return isEqual;
        }

        /// <summary>
        /// Returns the server code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
          // This hashes the client object while Equals compares connection ids. Two servers with
          // different client instances for the same id are equal but can hash differently.
          return ((CIObjectCoreInterop)this).Client.GetHashCode();
        }

      /// <summary>
      /// Equality operator overload
      /// </summary>
      /// <param name="lhs"></param>
      /// <param name="rhs"></param>
      /// <returns>Yes is the objects are equal. False otherwise.</returns>
      public static bool operator ==(CIServerImpl lhs, CIServerImpl rhs)
      {
          bool isEqual;
          // ReferenceEquals is used so these null checks do not call this operator recursively.
          if (ReferenceEquals(lhs, null))
          {
              if (ReferenceEquals(rhs, null))
              {
                  isEqual = true;
              }
              else
              {
                  isEqual = false;
              }
          }
          else
          {
              // A null right-hand side is handled here, so Equals is only called when both sides
              // are present.
              isEqual = (ReferenceEquals(rhs, null)) ? false : lhs.Equals(rhs);
          }

          return isEqual;
      }

      /// <summary>
      /// Impliments the != operator 
      /// </summary>
      /// <param name="lhs">server object</param>
      /// <param name="rhs">server object</param>
      /// <returns>True if the servers are not the same, false otherwise</returns>
      public static bool operator !=(CIServerImpl lhs, CIServerImpl rhs)
      {
         return !(lhs == rhs);
      }

      /// <summary>
      /// Overide of the ToString method.  
      /// </summary>
      /// <returns>A string representation of this object.</returns>
      public override string ToString()
      {
         // Shows the server name, as given to the constructor, in output.
         return Name;
      }
      #endregion

      #region Data Accessor

      /// <summary>
      /// Gets the the elements of type 'Object'.
      /// </summary>
      public object ExtensionData { get { return _extensionData; } }
      #endregion

      #region Private members
      private readonly string _sessionId;
      private readonly string _organization;
      private readonly CIClient _client;
      private readonly string _version;
      private readonly int _port;

      private readonly CloudServer _extensionData;

      #endregion
   }
}
