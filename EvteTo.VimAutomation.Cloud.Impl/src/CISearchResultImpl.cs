/*
 * Holds one search result tied to a connection, identified by a uid built from the connection id
 * and a fresh GUID. The client is looked up by connection id on each request, and the property
 * list is read and set through the search-result interface.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   public class CISearchResultImpl : VersionedObjectImpl, CISearchResultInterop
    {

      private readonly string _uid;
      protected readonly string _connectionId;

      private Dictionary<string, object> _propertyList;

      internal CISearchResultImpl(string connectionId)
      {
         _connectionId = connectionId;
         // A new GUID per instance means separately created results practically never share a uid,
         // so Equals holds only for the same result.
         _uid = DistinguishedName.AppendRdn(connectionId, "CISearchResult", Guid.NewGuid().ToString());
      }

      #region VIObjectCoreInterop interface
      string VIObjectCore.Uid { get { return _uid; } }

      #endregion

      #region CIObjectCoreInterop Interface
      CIClient CIObjectCoreInterop.Client { get { return CIClient; } }

      internal CIClientImpl CIClient
      {
         get
         {
          // Not cached: each access asks the client manager, so the result follows whichever
          // client is registered for the connection id at that moment.
          return (CIClientImpl)Cloud.Interop.V1.CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(_connectionId);

         }
      }

      #endregion

      Dictionary<string, object> CISearchResultInterop.PropertyList
      {
         get
         {
            // Null until a caller sets it through the interface.
            return _propertyList;
         }
         set
         {
            _propertyList = value;
         }
      }

      public override bool Equals(object obj)
      {
         return obj is VIObject && _uid == ((VIObject)obj).Uid;
      }

      public override int GetHashCode()
      {
         return _uid.GetHashCode();
      }
   }
}
