/*
 * OrganizationCache maps organization ids to names taken from the org list view. GetOrganization
 * uses this map to build an organization from both values through the OrganizationService. Under a
 * lock, the map is rebuilt when it is more than 20 seconds old, and once more when the requested
 * id is missing. The system organization id is never looked up and always yields null.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views;


namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal class OrganizationCache
   {
      private const int CACHE_TIMEOUT_SECONDS = 20;

      /// <summary>
      /// MinValue makes the first lookup rebuild, because the age from that point is far beyond the
      /// timeout.
      /// </summary>
      private DateTime _lastRebuiltTime = DateTime.MinValue;
      private Dictionary<String, String> _organizationCache; 
      private CIClientImpl _client;
      
      // The purpose of having this lock is for thread safety when the cache is to be updated
      private readonly object _rebuildLock = new object();

      public OrganizationCache(CIClientImpl client)
      {
         _client = client;
      }

      private void RebuildOrganizationCache()
      {
         var organizationCache = new Dictionary<string, string>();
         // Fetches the current org list each time. The new map is built separately and swapped in
         // only at the end, so a failure keeps the previous map and rebuild time.
         var orgList = _client.ConnectivityService.ViewClient.GetView<OrgList>(_client.ConnectivityService.OrgListLink.Href);
         if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(orgList.Org))
         {
            foreach (var reference in orgList.Org)
            {
               string organizationId = IdUtil.GetIdFromUrl(reference.Href, OrgImpl.ApiTypeInfo.IdTypeName);
               // Add throws if two references give the same id.
               organizationCache.Add(organizationId, reference.Name);
            }
         }

         _organizationCache = organizationCache;
         _lastRebuiltTime = DateTime.Now;
      }

      public OrgImpl GetOrganization(String organizationId)
      {
         OrgImpl organization = null ;
         if (organizationId != _client.OrganizationService.SystemOrganizationId)
         {
            String organizationName = null;
            lock (_rebuildLock)
            {
               if ((DateTime.Now - _lastRebuiltTime).TotalSeconds > CACHE_TIMEOUT_SECONDS)
               {
                  RebuildOrganizationCache();
               }

               // Example: a call 5 seconds after a rebuild asks for an unknown id. The map is
               // rebuilt once more; if the id is still absent, organizationName stays null and the
               // method returns null.
               if (!_organizationCache.TryGetValue(organizationId, out organizationName))
               {
                  RebuildOrganizationCache();
                  _organizationCache.TryGetValue(organizationId, out organizationName);
               }
            }

            // Runs outside the lock, so other callers are not held up while the organization is
            // fetched.
            if (organizationName != null)
            {
               organization = _client.OrganizationService.GetOrganization(organizationId, organizationName);
            }
         }

         return organization;
      }
   }
}
