using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Impl;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// Network pools are only visible to system administrators.
   /// </summary>
   internal class NetworkPoolServiceImpl : BaseServiceImpl,
                                           EvteTo.VimAutomation.Cloud.Interop.V1.Service.NetworkPoolService
   {
      public NetworkPoolServiceImpl(CIClientImpl client) : base(client)
      {}

      #region NetworkPoolService Members

      /// <summary>
      /// Returns an empty list for non-administrators instead of throwing, unlike the overload
      /// below, which asserts the role.
      /// </summary>
      public IEnumerable<NetworkPoolInterop> GetCloudNetworkPool(String[] name)
      {
         // for non-sysadmins return empty collection
         if (!IsSysAdmin)
         {
            return new List<NetworkPoolInterop>();
         }

         // get all network pools
         var result = GetCloudNetworkPool(name, null, null);

         return result;
      }

      public
         IEnumerable<NetworkPoolInterop> GetCloudNetworkPool(String[] name, OrgVdcInterop[] orgVdcs,
                                                             ProviderVdcInterop[] providerVdcs)
      {
         // This is an iterator method, so the assertion only runs when the caller starts
         // enumerating.
         Client.ConnectivityService.AssertUserIsSysAdmin(Resources.Strings.CloudImpl_NetworkPoolServiceImpl_GetNetworkPool_OperationName);

         // list with the actual network pools hreds to be returned in the result
         var resultNetworkPoolHrefs = new List<String>();


         // if query by OrgVdc or by ProviderVdc we  need to get pool hrefs from the view so we can filter by them
         // (there is no efficitent way to query it on server as the  refrences are links and so are not part of the entity data)
         if (!CommonUtil.IsEmpty(providerVdcs) || !CommonUtil.IsEmpty(orgVdcs))
         {
            // Stays null when no provider VDCs are given. The org VDC step below uses null to mean
            // "don't intersect".
            Dictionary<string, Reference> pvdcPools = null;
            var networkPoolReferencesDict = new Dictionary<string, Reference>();
            // collect all pool references for pvdc (if any)
            if (!CommonUtil.IsEmpty(providerVdcs))
            {
               pvdcPools = GetNetworkPoolsFromProviderVdc(providerVdcs);
            }

            // collect all pool references for orgVdc (if any)
            // refresh view in case the user has changed orgVdc in the same pipeline
            if (!CommonUtil.IsEmpty(orgVdcs))
            {
               foreach (OrgVdcInterop orgVdc in orgVdcs)
               {
                  AdminVdc adminView = null;
                  try
                  {
                     // The view is fetched again instead of relying on the passed-in object, so
                     // changes made earlier in the same pipeline are seen.
                     adminView = Client.ConnectivityService.ViewClient.GetView<AdminVdc>(orgVdc.Href);
                  }
                  catch (CloudException fault)
                  {
                     // A missing org VDC is reported as a non-terminating error and skipped. The
                     // remaining VDCs are still processed.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        ExceptionUtil.ConvertException(fault, "CloudImpl_NetworkPoolServiceImpl_GetCloudNetworkPool_OrgVdcNotFound",
                                                       Client.ConnectionId));
                  }

                  Reference poolRef = null;
                  if (adminView != null)
                  {
                     poolRef = adminView.NetworkPoolReference;
                  }
                  if (poolRef != null)
                  {
                     string poolId = IdUtil.GetIdFromUrl(poolRef.Href, NetworkPoolImpl.ApiTypeInfo.IdTypeName);

                     // in case there are pvdcPool references as well, they are cut-off only to those in it
                     if (pvdcPools == null || pvdcPools.ContainsKey(poolId))
                     {
                        // add the pool 
                        networkPoolReferencesDict[poolId] = poolRef;
                     }
                  }
               }
            }
            else if (pvdcPools != null)
            {
               // With provider VDCs only, every pool they reference is used.
               networkPoolReferencesDict = pvdcPools;
            }


            // filter results by name if provided
            foreach (var item in networkPoolReferencesDict)
            {
               // Name matching here is done in memory on the reference names, because these pools
               // come from links and not from a query.
               if (CommonUtil.IsEmpty(name) || CommonUtil.MatchAny(name, item.Value.Name))
               {
                  resultNetworkPoolHrefs.Add(item.Value.Href);
               }
            }
         }
         // no org vdc or pvdc refs - cut off pool by name if provided  using QueryService
         else
         {
            IEnumerable<QueryResultNetworkPoolRecord> pools;
            if (!CommonUtil.IsEmpty(name))
            {
               pools = Client.QueryService.GetHrefRecordsByWildcardNames<QueryResultNetworkPoolRecord>(name);
            }
            else
            {
               pools = Client.QueryService.GetHrefRecords<QueryResultNetworkPoolRecord>();
            }
            foreach (var item in pools)
            {
               resultNetworkPoolHrefs.Add(item.Href);
            }
         }



         // One view request per pool, because the full pool object is needed to build the result.
         foreach (string hrefEntityType in resultNetworkPoolHrefs)
         {
            NetworkPool networkPool =
               Client.ConnectivityService.ViewClient.GetView<NetworkPool>(hrefEntityType);
            yield return CreateNetworkPoolObject(networkPool);
         }

      }
      // get the pools for each provider
      private Dictionary<String, Reference> GetNetworkPoolsFromProviderVdc(ProviderVdcInterop[] providerVdcs)
      {
         Dictionary<String, Reference> networkPoolReferencesDict = new Dictionary<string, Reference>();
         foreach (ProviderVdcInterop providerVdc in providerVdcs)
         {
            VELLATROProviderVdc view = null;
            try
            {
               view = Client.ConnectivityService.ViewClient.GetView<VELLATROProviderVdc>(providerVdc.Href);
            }
            catch (CloudException fault)
            {
               // A missing provider VDC is reported and skipped, so the returned dictionary covers
               // only the provider VDCs that were found.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  ExceptionUtil.ConvertException(fault, "CloudImpl_NetworkPoolServiceImpl_GetNetworkPoolsFromProviderVdc_ProviderVdcNotFound",
                                                 Client.ConnectionId));
            }

            Reference[] poolsRefs = null;
            // This dereference assumes NetworkPoolReferences is present whenever the view loaded.
            if (view != null) poolsRefs = ((ProviderVdc)view).NetworkPoolReferences.NetworkPoolReference;
            if (poolsRefs != null)
            {
               foreach (Reference poolRef in poolsRefs)
               {
                  string poolId = IdUtil.GetIdFromUrl(poolRef.Href, NetworkPoolImpl.ApiTypeInfo.IdTypeName);
                  // add the pool 
                  networkPoolReferencesDict[poolId] = poolRef;
               }
            }

         }

         return networkPoolReferencesDict;

      }
      /// <summary>
      /// The third count depends on the pool kind: the fence id count, the number of port group
      /// refs, or a total derived from the VLAN ranges.
      /// </summary>
      private NetworkPoolInterop CreateNetworkPoolObject(NetworkPool networkPool)
      {
         if (networkPool is FencePool)
         {
            var pool = (FencePool)networkPool;
            return new NetworkPoolImpl(pool.Id, pool.Name, pool.Description, pool.Href, pool.Type,
                pool.UsedNetworksCount, pool.FenceIdCount, Client, pool);
         }
         else if (networkPool is PortGroupPool)
         {
            var pool = (PortGroupPool)networkPool;
            return new NetworkPoolImpl(pool.Id, pool.Name, pool.Description, pool.Href, pool.Type,
                pool.UsedNetworksCount, pool.PortGroupRefs.VimObjectRef.Length, Client, pool);
         }
         else if (networkPool is VlanPool)
         {
            var pool = (VlanPool)networkPool;
            return new NetworkPoolImpl(pool.Id, pool.Name, pool.Description, pool.Href, pool.Type,
                pool.UsedNetworksCount, GetNetworkCountInVlanRange(pool.VlanRange),
                Client, pool);
         }
         // Any other pool kind gives null, and callers receive that null as an item.
         return null;
      }
      private int GetNetworkCountInVlanRange(NumericRange[] numericRange)
      {
         int count = 0;
         foreach (NumericRange range in numericRange)
         {
            // Each range adds End minus Start plus one, as both ends are inclusive. For example,
            // ranges 100-109 and 200-200 give 10 + 1 = 11.
            count += range.End - range.Start + 1;
         }
         return count;

      }

      /// <summary>
      /// Asserts administrator rights before fetching views. Every view is cast to NetworkPool,
      /// which throws for any other kind of view.
      /// </summary>
      public IEnumerable<NetworkPoolInterop> GetCloudNetworkPoolById(String[] ids)
      {
         Client.ConnectivityService.AssertUserIsSysAdmin(Resources.Strings.CloudImpl_NetworkPoolServiceImpl_GetNetworkPool_OperationName);
         IEnumerable<SchemaConvertable> networkPoolViews = Client.ViewService.GetCiView(ids);
         foreach (var view in networkPoolViews)
         {
            NetworkPool networkPool = (NetworkPool)view;
            yield return CreateNetworkPoolObject(networkPool);
         }
      }
      #endregion
   }
}
