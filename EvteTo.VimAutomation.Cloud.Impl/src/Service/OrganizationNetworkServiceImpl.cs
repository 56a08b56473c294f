/*
 * Finds, creates, updates and deletes organization networks through the cloud's query and view
 * services, and returns SDK interop objects and tasks. Lookups enter through the public
 * GetCloudOrganizationNetwork. It picks one search path by which filter is present: VMs, then
 * network pools, then organizations, then external networks, else ids or names. Each path then
 * splits by IsSysAdmin into an admin-record variant or an org-user-record variant. Every path ends
 * in one of two query loops that fetch records, apply the remaining filters on the client side and
 * turn each record into an OrgNetworkImpl, reporting a failure on one record to the error service
 * and going on with the next. The lookup paths end in iterators, so no query runs until the result
 * is enumerated; create and update send an edited OrgNetwork view to the server and wrap the
 * server task in a client-side task whose result re-reads the network by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Views;
using Task = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using ClientSideTask = EvteTo.VimAutomation.Sdk.Interop.V1.Task.ClientSideTask;
using TaskState = EvteTo.VimAutomation.Sdk.Types.V1.TaskState;
using OrgNetwork = EvteTo.VimAutomation.Cloud.Views.OrgNetwork;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using CIEntityNotFoundException = EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIEntityNotFoundException;


namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// Declares no instance fields. Every method works through Client and IsSysAdmin, which it
   /// inherits from BaseServiceImpl, so calls on one instance share no lookup state with each
   /// other.
   /// </summary>
   internal class OrganizationNetworkServiceImpl : BaseServiceImpl, OrganizationNetworkService
   {
      #region string Constants

      /// <summary>
      /// Serves two purposes: it is the query field in filters such as 'networkPool==p1', and it is
      /// the parameter name in the ArgumentNullException thrown when a network pool argument is
      /// null.
      /// </summary>
      const string NetworkPoolFieldName = "networkPool";
      /// <summary>
      /// Names the attribute on query records that holds the name of the linked external network.
      /// QueryServiceImpl.GetRecordAttribute reads it, and it is also used as a query field, as in
      /// 'linkNetworkName==Ext1'.
      /// </summary>
      const string LinkNetworkNameAttrName = "linkNetworkName";
      /// <summary>
      /// Query field for the owning organization, as in 'org==o1', and also the parameter name
      /// reported for a null org argument. It is internal, so code elsewhere in the assembly can
      /// read it.
      /// </summary>
      internal const string OrgFieldName = "org";
      #endregion

      public OrganizationNetworkServiceImpl(CIClientImpl client) : base(client) { }

      /// <summary>
      /// Returns a collection of organization networks.
      /// </summary>
      /// <param name="id">The unique identifier of the organization network(s) to get.</param>
      /// <returns>A collection of <see cref="OrgNetworkInterop"/> objects.</returns>
      /// <exception cref="CIException">The user is not logged-in to the Cloud.</exception>
      public IEnumerable<OrgNetworkInterop> GetCloudOrganizationNetwork(string[] id)
      {
         // Binds to the (id, name) overload with an empty name array. Only the ids select networks
         // here: the query loop looks each id up by view and then checks that the record id is in
         // the list.
         return GetCloudOrganizationNetwork(id, new string[] { });
      }

      /// <summary>
      /// Returns a collection of organization networks.
      /// </summary>
      /// <param name="name">Name(s) of the organization network to get. It is possible to use wildcarding characters for example: "My?Network" or "My*Network"</param>
      /// <param name="orgs">Collection of organization objects to get their networks.</param>
      /// <param name="externalNetworks">Collection of external/provider virtual networks to get their organization networks. The networks are used as a parent networks by the organization ones.</param>
      /// <param name="vms">Collection of virtual machines to get their networks.</param>
      /// <param name="networkPool">Collection of network pools to get the organization networks that are managed by them.</param>
      /// <returns>A collection of <see cref="OrgNetworkInterop"/> objects.</returns>
      /// <exception cref="CIException">The user is not logged-in to the Cloud.</exception>
      public IEnumerable<OrgNetworkInterop> GetCloudOrganizationNetwork(string[] name, OrgInterop[] orgs, ExternalNetworkInterop[] externalNetworks, CIVMInterop[] vms, NetworkPoolInterop[] networkPool)
      {
         // Only the first non-empty filter in this order picks the path, and the later filters are
         // still applied inside it. For example, with orgs and externalNetworks both given, the
         // org path runs one query per org and keeps only records linked to one of the external
         // networks. With all four collections empty, only names are used, and with no names every
         // network is returned.
         if (!CommonUtil.IsEmpty(vms))
         {
            return GetCloudOrganizationNetworkByVM(name, orgs, externalNetworks, networkPool, vms);
         }
         if (!CommonUtil.IsEmpty(networkPool))
         {
            return GetCloudOrganizationNetwork(name, orgs, externalNetworks, networkPool);
         }
         if (!CommonUtil.IsEmpty(orgs))
         {
            return GetCloudOrganizationNetwork(name, orgs, externalNetworks);
         }
         if (!CommonUtil.IsEmpty(externalNetworks))
         {
            return GetCloudOrganizationNetwork(name, externalNetworks);
         }
         return GetCloudOrganizationNetwork(null, name);
      }

      /// <summary>
      /// For each VM, collects the network names in the NetworkConnectionSection of its extension
      /// data and groups them by the VM's organization. Then, for each name that passes the
      /// wildcard filter, it runs one server query for that org and that exact name. The orgs,
      /// external networks and pools are not part of the server query; the predicate checks them on
      /// each record.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkByVM(string[] nameFilter, OrgInterop[] orgs,
         ExternalNetworkInterop[] externalNetworks, NetworkPoolInterop[] networkPool, CIVM[] vmList
      )
      {
         var vmNetworkMap = new Dictionary<string, List<string>>();
         foreach (CIVM vm in vmList)
         {
            // The cast expects ExtensionData to hold a full Vm view, because the network
            // connections are read from its Section list.
            Vm fullVmView = (Vm)vm.ExtensionData;
            if (fullVmView.Section != null)
            {
               foreach (OvfEnvelopeSection ovfEnvelopeSection in fullVmView.Section)
               {
                  // A section of any other kind gives null from the as cast and adds nothing.
                  NetworkConnectionSection networkSection = ovfEnvelopeSection as NetworkConnectionSection;
                  List<string> networkIds = null;
                  if ((networkSection != null) && (networkSection.NetworkConnection != null))
                  {
                     foreach (NetworkConnection networkConnection in networkSection.NetworkConnection)
                     {
                        networkIds = null;
                        // Networks are keyed by vm.Org.Id, so the VMs of one organization add to a
                        // single list. Each org is later queried only with the network names of
                        // its own VMs.
                        if (!vmNetworkMap.ContainsKey(vm.Org.Id))
                        {
                           networkIds = new List<string>();
                           vmNetworkMap.Add(vm.Org.Id, networkIds);
                        }
                        else
                        {
                           networkIds = vmNetworkMap[vm.Org.Id];
                        }
                        // Network holds the network's name, not an id; it is later compared with
                        // record.Name.
                        networkIds.Add(networkConnection.Network);
                     }
                  }
               }
            }
         }

         foreach (KeyValuePair<string, List<string>> kvp in vmNetworkMap)
         {
            string orgId = kvp.Key;
            List<string> networkNames = kvp.Value;
            foreach (string netName in networkNames)
            {
               // Checks the wildcard name filter on the client side first, so a name that fails it
               // sends no query.
               if (FilterUtil.CheckNameFilter(netName, nameFilter))
               {
                  // For org id 'o1' and network 'net1', this builds 'org==o1;name==net1'. The name
                  // passes through FilterUtil.ExpandQueryServiceChars before it is placed in the
                  // filter.
                  string serverSideFilter = string.Format
                  (
                     "{0}=={1};{2}=={3}", OrgFieldName,
                     orgId, "name", FilterUtil.ExpandQueryServiceChars(netName)
                  );
                  IEnumerable<OrgNetworkInterop> currentPage = null;

                  // The name and id filters are passed as null because the server filter already
                  // fixes the org and the name. The predicate keeps a record only if its name
                  // equals netName exactly and it passes the organization, external network and
                  // network pool checks.
                  if (IsSysAdmin)
                  {
                     currentPage = GetCloudOrganizationNetworkForSysAdmin(serverSideFilter, null, null,
                     delegate(QueryResultAdminOrgNetworkRecord record)
                     {
                        return record.Name == netName && OrganizationFilter(record, orgs) &&
                        ExternalNetworkFilter(record, externalNetworks) &&
                        FilterUtil.FilterContainsEntry(record.NetworkPool, networkPool);
                     }
                     );
                  }
                  else
                  {
                     currentPage = GetCloudOrganizationNetworkForOrgUser(serverSideFilter, null, null,
                     delegate(QueryResultOrgNetworkRecord record)
                     {
                        return record.Name == netName && OrganizationFilter(record, orgs) &&
                        ExternalNetworkFilter(record, externalNetworks) &&
                        FilterUtil.FilterContainsEntry(record.NetworkPool, networkPool);
                     }
                     );
                  }

                  foreach (OrgNetworkInterop orgNetwork in currentPage)
                  {
                     yield return orgNetwork;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns a collection of organization networks.
      /// </summary>
      /// <param name="nameFilter">Name(s) of the organization network(s) to get. It is possible to use wildcarding characters for example: "My?Network" or "My*Network"</param>
      /// <param name="organizations">Collection of organization objects to get their networks.</param>
      /// <param name="externalNetworks">Collection of external/provider virtual networks to get their organization networks. The networks are used as a parent networks by the organization ones.</param>
      /// <param name="networkPools">Collection of network pools to get the organization networks that are managed by them.</param>
      /// <returns>A collection of <see cref="OrgNetworkInterop"/> objects.</returns>
      /// <exception cref="CIException">The user is not logged-in to the Cloud.</exception>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetwork(string[] nameFilter, OrgInterop[] organizations,
         ExternalNetworkInterop[] externalNetworks, NetworkPoolInterop[] networkPools)
      {
         // Only picks a variant by role here; the per-pool loops do the querying.
         if (IsSysAdmin)
         {
            return GetCloudOrganizationNetworkForSysAdmin(/*id*/null, nameFilter, organizations,
               externalNetworks, networkPools);
         }
         return GetCloudOrganizationNetworkForOrgUser(/*id*/null, nameFilter, organizations,
            externalNetworks, networkPools);
      }

      /// <summary>
      /// Runs one server query per pool with 'networkPool==&lt;id&gt;'. A pool whose Id is 'p1'
      /// gives 'networkPool==p1', because the format string places argument 1 first. The
      /// organization and external network checks run in the predicate, and the name and id checks
      /// run in the shared loop. Results come pool by pool, in the order the pools were given.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForOrgUser(string[] idFilter, string[] nameFilter, OrgInterop[] organizations,
         ExternalNetworkInterop[] externalNetworks, NetworkPoolInterop[] networkPools)
      {
         //no need to compare against null, as we've checked this is not empty before invoking this method
         foreach (NetworkPoolInterop networkPool in networkPools)
         {
            //there are no other filtering expression available to build network pool related ones
            //without adding them as query service parameters
            string serverSideFilter = string.Format("{1}=={0}", networkPool.Id, NetworkPoolFieldName);
            // nameFilter and idFilter are passed in this order to fit the shared loop's signature,
            // which is the reverse of this method's own parameter order.
            IEnumerable<OrgNetworkInterop> currentPage = GetCloudOrganizationNetworkForOrgUser(serverSideFilter,
               nameFilter, idFilter,
            delegate(QueryResultOrgNetworkRecord record)
            {
               return OrganizationFilter(record, organizations) &&
               ExternalNetworkFilter(record, externalNetworks);
            }
            );

            foreach (OrgNetworkInterop orgNetwork in currentPage)
            {
               yield return orgNetwork;
            }
         }
      }

      /// <summary>
      /// The same per-pool query as the org-user variant, but over admin records, so each result is
      /// built by the admin creation path.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForSysAdmin(string[] idFilter, string[] nameFilter, OrgInterop[] organizations,
         ExternalNetworkInterop[] externalNetworks, NetworkPoolInterop[] networkPools)
      {
         //no need to compare against null, as we've checked this is not empty before invoking this method
         foreach (NetworkPoolInterop networkPool in networkPools)
         {
            //there are no other filtering expression available to build network pool related ones
            //without adding them as query service parameters
            string serverSideFilter = string.Format("{1}=={0}", networkPool.Id, NetworkPoolFieldName);
            IEnumerable<OrgNetworkInterop> currentPage = GetCloudOrganizationNetworkForSysAdmin(serverSideFilter,
               nameFilter, idFilter,
            delegate(QueryResultAdminOrgNetworkRecord record)
            {
               return OrganizationFilter(record, organizations) &&
               ExternalNetworkFilter(record, externalNetworks);
            }
            );

            foreach (OrgNetworkInterop orgNetwork in currentPage)
            {
               yield return orgNetwork;
            }
         }
      }

      /// <summary>
      /// Serves id lookups and the plain name search. With id null, the query loop falls back to a
      /// wildcard name query or to all networks. With ids given, it looks them up by view and still
      /// applies any name filter.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetwork(string[] id, string[] name)
      {
         if (IsSysAdmin)
         {
            // The four arguments bind to the query-loop overload: a null server filter, the names,
            // the ids and no predicate.
            return GetCloudOrganizationNetworkForSysAdmin(null, name, id, null);
         }
         return GetCloudOrganizationNetworkForOrgUser(null, name, id, null);
      }

      /// <summary>
      /// Returns a collection of organization networks.
      /// </summary>
      /// <param name="nameFilter">Name(s) of the organization network(s) to get. It is possible to use wildcarding characters for example: "My?Network" or "My*Network"</param>
      /// <param name="externalNetworks">Collection of external/provider virtual networks to get their organization networks. The networks are used as a parent networks by the organization ones.</param>
      /// <returns>A collection of <see cref="OrgNetworkInterop"/> objects.</returns>
      /// <exception cref="CIException">The user is not logged-in to the Cloud.</exception>
      private IEnumerable<OrgNetworkInterop> GetCloudOrganizationNetwork(string[] nameFilter,
         IEnumerable<ExternalNetworkInterop> externalNetworks)
      {
         // Reached only when VMs, pools and orgs are all empty. The external networks and names
         // are therefore the only filters on this path.
         if (IsSysAdmin)
         {
            return GetCloudOrganizationNetworkForSysAdmin(/*idFilter*/null, nameFilter, externalNetworks);
         }
         return GetCloudOrganizationNetworkForOrgUser(/*idFilter*/null, nameFilter, externalNetworks);
      }

      /// <summary>
      /// Runs one query per external network on linkNetworkName; for an external network named
      /// 'Ext1' the filter is 'linkNetworkName==Ext1'. The server filter uses the escaped name, but
      /// the predicate compares the record attribute with the raw name, so only exact matches are
      /// kept.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForSysAdmin(string[] idFilter, string[] nameFilter, IEnumerable<ExternalNetworkInterop> externalNetworks)
      {
         //no need to compare against null, as we've checked this is not empty before invoking this method
         foreach (ExternalNetworkInterop extNetwork in externalNetworks)
         {
            // The predicate below captures this local, which holds the current external network's
            // name for this pass of the loop.
            string extNetworkName = extNetwork.Name;
            //there are no other filtering expression available to build network pool related ones
            //without adding them as query service parameters
            string serverSideFilter = string.Format("{1}=={0}",
               FilterUtil.ExpandQueryServiceChars(extNetworkName), LinkNetworkNameAttrName);
            IEnumerable<OrgNetworkInterop> currentPage = GetCloudOrganizationNetworkForSysAdmin(
               serverSideFilter, nameFilter, idFilter,
            delegate(QueryResultAdminOrgNetworkRecord record)
            {
               return (QueryServiceImpl.GetRecordAttribute(record, LinkNetworkNameAttrName) == extNetworkName);
            }
            );

            foreach (OrgNetworkInterop orgNetwork in currentPage)
            {
               yield return orgNetwork;
            }
         }
      }

      /// <summary>
      /// The org-user counterpart of the admin loop above. The name and id filters are applied
      /// afterwards in the shared loop.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForOrgUser(string[] idFilter, string[] nameFilter, IEnumerable<ExternalNetworkInterop> externalNetworks)
      {
         //no need to compare against null, as we've checked this is not empty before invoking this method
         foreach (ExternalNetworkInterop extNetwork in externalNetworks)
         {
            string extNetworkName = extNetwork.Name;
            //there are no other filtering expression available to build network pool related ones
            //without adding them as query service parameters
            string serverSideFilter = string.Format("{1}=={0}",
               FilterUtil.ExpandQueryServiceChars(extNetworkName), LinkNetworkNameAttrName);
            IEnumerable<OrgNetworkInterop> currentPage = GetCloudOrganizationNetworkForOrgUser(
               serverSideFilter, nameFilter, idFilter,
            delegate(QueryResultOrgNetworkRecord record)
            {
               return QueryServiceImpl.GetRecordAttribute(record, LinkNetworkNameAttrName) == extNetworkName;
            }
            );

            foreach (OrgNetworkInterop orgNetwork in currentPage)
            {
               yield return orgNetwork;
            }
         }
      }

      /// <summary>
      /// Returns a collection of organization networks.
      /// </summary>
      /// <param name="name">Name(s) of the organization network to get. It is possible to use wildcarding characters for example: "My?Network" or "My*Network"</param>
      /// <param name="orgs">Collection of organization objects to get their networks.</param>
      /// <param name="externalNetworks">Collection of external/provider virtual networks to get their organization networks. The networks are used as a parent networks by the organization ones.</param>
      /// <returns>A collection of <see cref="OrgNetworkInterop"/> objects.</returns>
      /// <exception cref="CIException">The user is not logged-in to the Cloud.</exception>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetwork(string[] name, OrgInterop[] orgs, ExternalNetworkInterop[] externalNetworks)
      {
         // Reached when orgs is non-empty and VMs and pools are empty. Any external networks given
         // become a per-record filter inside each org's query.
         if (IsSysAdmin)
         {
            return GetCloudOrganizationNetworkForSysAdmin(/*idFilter*/null, name, orgs, externalNetworks);
         }
         return GetCloudOrganizationNetworkForOrgUser(/*idFilter*/null, name, orgs, externalNetworks);
      }

      /// <summary>
      /// Runs one query per organization with 'org==&lt;id&gt;', for example 'org==o1'. The
      /// predicate keeps only records linked to one of externalNetworks, and keeps every record
      /// when that array is empty.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForOrgUser(string[] idFilter, string[] nameFilter, OrgInterop[] orgs, ExternalNetworkInterop[] externalNetworks)
      {
         foreach (OrgInterop org in orgs)
         {
            //there are no other filtering expression available to build network pool related ones
            //without adding them as query service parameters
            string serverSideFilter = string.Format("{1}=={0}", org.Id, OrgFieldName);
            IEnumerable<OrgNetworkInterop> currentPage = GetCloudOrganizationNetworkForOrgUser(serverSideFilter,
               nameFilter, idFilter,
            delegate(QueryResultOrgNetworkRecord record)
            {
               return ExternalNetworkFilter(record, externalNetworks);
            }
            );

            foreach (OrgNetworkInterop orgNetwork in currentPage)
            {
               yield return orgNetwork;
            }
         }
      }

      /// <summary>
      /// The admin counterpart of the per-org loop; only the record type and the query loop it
      /// calls are different.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForSysAdmin(string[] idFilter, string[] nameFilter, OrgInterop[] organizations,
         ExternalNetworkInterop[] externalNetworks)
      {
         //no need to compare against null, as we've checked this is not empty before invoking this method
         foreach (OrgInterop org in organizations)
         {
            //there are no other filtering expression available to build network pool related ones
            //without adding them as query service parameters
            string serverSideFilter = string.Format("{1}=={0}", org.Id, OrgFieldName);
            IEnumerable<OrgNetworkInterop> currentPage = GetCloudOrganizationNetworkForSysAdmin(serverSideFilter,
               nameFilter, idFilter,
            delegate(QueryResultAdminOrgNetworkRecord record)
            {
               return ExternalNetworkFilter(record, externalNetworks);
            }
            );

            foreach (OrgNetworkInterop orgNetwork in currentPage)
            {
               yield return orgNetwork;
            }
         }
      }

      /// <summary>
      /// Returns true when no organizations are given. Otherwise it returns true only if some
      /// organization's Id equals the record's Org. For example, orgs with Ids 'o1' and 'o2' keep a
      /// record whose Org is 'o2' and drop one whose Org is 'o3'.
      /// </summary>
      private bool OrganizationFilter(QueryResultAdminOrgNetworkRecord record,
         OrgInterop[] organizations)
      {
         if (!CommonUtil.IsEmpty(organizations))
         {
            if (!Array.Exists<OrgInterop>(organizations,
                  delegate(OrgInterop org) { return org.Id == record.Org; })
            )
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// The same check as above, written for the org-user record type.
      /// </summary>
      private bool OrganizationFilter(QueryResultOrgNetworkRecord record,
         OrgInterop[] organizations)
      {
         if (!CommonUtil.IsEmpty(organizations))
         {
            if (!Array.Exists<OrgInterop>(organizations,
                  delegate(OrgInterop org) { return org.Id == record.Org; })
            )
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// Takes the base QueryResultRecord, so one method serves both record types. An empty array
      /// keeps every record. Otherwise, the record's linkNetworkName attribute must equal the Name
      /// of one of the given external networks exactly.
      /// </summary>
      private bool ExternalNetworkFilter(QueryResultRecord record,
         ExternalNetworkInterop[] externalNetworks)
      {
         if (!CommonUtil.IsEmpty(externalNetworks))
         {
            string linkNetworkName = QueryServiceImpl.GetRecordAttribute(record, LinkNetworkNameAttrName);
            if (!Array.Exists<ExternalNetworkInterop>(externalNetworks,
                  delegate(ExternalNetworkInterop extNet) { return extNet.Name == linkNetworkName; })
            )
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// The shared query loop for org users. It chooses the record source in this order: the
      /// server filter if given, else lookups by id, else a wildcard name query, else all org
      /// network records. Whatever the source, each record is checked again against the name
      /// filter, the id filter and the predicate. For example, a pool filter together with the name
      /// 'web*' yields only the networks of that pool whose names match 'web*'.
      /// </summary>
      private IEnumerable<OrgNetworkInterop> GetCloudOrganizationNetworkForOrgUser(
         string serverSideQueryFilter, string[] nameFilter, string[] idFilter,
         Predicate<QueryResultOrgNetworkRecord> criteria)
      {
         IEnumerable<QueryResultOrgNetworkRecord> records;
         if (!string.IsNullOrEmpty(serverSideQueryFilter))
         {
            records = Client.QueryService.GetIdRecords<QueryResultOrgNetworkRecord>(serverSideQueryFilter);
         }
         else if (!CommonUtil.IsEmpty(idFilter))
         {
            records = GetCloudNetworkPoolById(idFilter);
         }
         else if (!CommonUtil.IsEmpty(nameFilter))
         {
            records = Client.QueryService.GetIdRecordsByWildcardNames<QueryResultOrgNetworkRecord>(nameFilter);
         }
         else
         {
            records = Client.QueryService.GetIdRecords<QueryResultOrgNetworkRecord>(null);
         }
         foreach (QueryResultOrgNetworkRecord record in records)
         {
            // The name check uses MatchAny from the Util10Ps CommonUtil, not from the aliased
            // Sdk.Util10 CommonUtil that supplies IsEmpty.
            if (!CommonUtil.IsEmpty(nameFilter) && !EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(nameFilter, record.Name))
            {
               continue;
            }

            if (!CommonUtil.IsEmpty(idFilter))
            {
               string netId = record.Id;
               // Ids are compared with ==, so an id matches only if its text is exactly equal to
               // record.Id.
               if (!Array.Exists<string>(idFilter,
                  delegate(string id) { return netId == id; }))
               {
                  continue;
               }
            }

            // With a null predicate, every record that passes the name and id checks is kept.
            if ((criteria != null) && (!criteria(record))) continue;

            OrgNetworkInterop orgNetwork = null;

            // A failure while building one network does not end the enumeration. An error that is
            // not a CIException is first converted with the connection id, then the error goes to
            // ErrorService.ProcessError, and once that returns the loop continues with the next
            // record.
            try
            {
               orgNetwork = CreateOrganizationNetwork(record);
            }
            catch (Exception e)
            {
               if (!(e is CIException))
               {
                  e = ExceptionUtil.ConvertException(e,
                     "CloudImpl_OrganizationNetworkkServiceImpl_GetCloudOrganizationNetwork",
                     Client.ConnectionId);
               }
               CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)e);
               continue;
            }
            // CreateOrganizationNetwork returns null when the entity lookup gives no view; such a
            // record is skipped without any report.
            if (orgNetwork == null) continue;

            yield return orgNetwork;
         }
      }

      /// <summary>
      /// The admin counterpart of the loop above. It differs only in its record type and in using
      /// GetCloudNetworkPoolForSysAdminById for id lookups.
      /// </summary>
      private IEnumerable<OrgNetworkInterop>
         GetCloudOrganizationNetworkForSysAdmin(string serverSideQueryFilter, string[] nameFilter, string[] idFilter,
         Predicate<QueryResultAdminOrgNetworkRecord> criteria)
      {
         IEnumerable<QueryResultAdminOrgNetworkRecord> records;
         if (!string.IsNullOrEmpty(serverSideQueryFilter))
         {
            records = Client.QueryService.GetIdRecords<QueryResultAdminOrgNetworkRecord>(serverSideQueryFilter);
         }
         else if (!CommonUtil.IsEmpty(idFilter))
         {
            records = GetCloudNetworkPoolForSysAdminById(idFilter);
         }
         else if (!CommonUtil.IsEmpty(nameFilter))
         {
            records = Client.QueryService.GetIdRecordsByWildcardNames<QueryResultAdminOrgNetworkRecord>(nameFilter);
         }
         else
         {
            records = Client.QueryService.GetIdRecords<QueryResultAdminOrgNetworkRecord>(null);
         }
         foreach (QueryResultAdminOrgNetworkRecord record in records)
         {
            if (!CommonUtil.IsEmpty(nameFilter) && !EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(nameFilter, record.Name))
            {
               continue;
            }

            if (!CommonUtil.IsEmpty(idFilter))
            {
               string netId = record.Id;
               if (!Array.Exists<string>(idFilter,
                  delegate(string id) { return netId == id; }))
               {
                  continue;
               }
            }

            if ((criteria != null) && (!criteria(record))) continue;

            OrgNetworkInterop orgNetwork = null;

            try
            {
               orgNetwork = CreateOrganizationNetwork(record);
            }
            catch (Exception e)
            {
               if (!(e is CIException))
               {
                  e = ExceptionUtil.ConvertException(e,
                     "CloudImpl_OrganizationNetworkServiceImpl_GetCloudOrganizationNetwork",
                     Client.ConnectionId);
               }
               CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)e);
               continue;
            }
            if (orgNetwork == null) continue;

            yield return orgNetwork;
         }
      }


      /// <summary>
      /// Turns the given ids into admin org network records. It fetches the views with a null view
      /// level, casts each one to OrgNetwork and asks the query service for the record that matches
      /// the view's Id and Name. Each record is yielded as its view is read.
      /// </summary>
      private IEnumerable<QueryResultAdminOrgNetworkRecord>
         GetCloudNetworkPoolForSysAdminById(string[] ids)
      {
         IEnumerable<SchemaConvertable> views = Client.ViewService.GetCiView(ids, null);
         foreach (var view in views)
         {
            OrgNetwork orgNetworkView = (OrgNetwork)view;
            QueryResultAdminOrgNetworkRecord orgNetworkRecord =
               Client.QueryService.GetIdRecordByView<QueryResultAdminOrgNetworkRecord>(orgNetworkView.Id, orgNetworkView.Name);
            yield return orgNetworkRecord;
         }
      }

      /// <summary>
      /// The org-user version of the id lookup. It requests views at CIViewLevel.GroupView instead
      /// of a null level; each view must be an OrgNetwork, or the cast throws.
      /// </summary>
      private IEnumerable<QueryResultOrgNetworkRecord>
         GetCloudNetworkPoolById(string[] ids)
      {
         IEnumerable<SchemaConvertable> views = Client.ViewService.GetCiView(ids, CIViewLevel.GroupView);
         foreach (var view in views)
         {
            OrgNetwork orgNetworkView = (OrgNetwork)view;
            QueryResultOrgNetworkRecord orgNetworkRecord =
               Client.QueryService.GetIdRecordByView<QueryResultOrgNetworkRecord>(orgNetworkView.Id, orgNetworkView.Name);
            yield return orgNetworkRecord;
         }
      }

      private OrgNetworkInterop CreateOrganizationNetwork(QueryResultOrgNetworkRecord record)
      {
         Entity orgNetworkView = null;
         try
         {
            // A CIException from the lookup goes to ExceptionUtil.SkipAccessViolationException. If
            // that returns, orgNetworkView is still null and the method returns null, so the query
            // loop skips the record.
            orgNetworkView = Client.QueryService.GetEntityById(record.Id);
         }
         catch (CIException e)
         {
            ExceptionUtil.SkipAccessViolationException(e);
         }

         if (orgNetworkView == null)
         {
            return null;
         }

         // The admin network media type is tried before the plain vcloud network type, and the
         // Href of the link found becomes the network's href. If neither link is present,
         // CIEntityNotFoundException is thrown; the query loop catches it, reports it and skips
         // the record.
         Link networkLink = LinkUtil.GetLinkByType(orgNetworkView.Link, "application/vnd.evteto.admin.network+xml");
         if (networkLink == null)
         {
            networkLink = LinkUtil.GetLinkByType(orgNetworkView.Link, "application/vnd.evteto.vcloud.network+xml");
            if (networkLink == null)
            {
               throw new CIEntityNotFoundException(record.Id);
            }
         }
         // TryParse leaves the address null when the record's text is empty or malformed. A
         // missing gateway or DNS value therefore becomes null instead of raising an error.
         IPAddress gateway;
         IPAddress.TryParse(record.Gateway, out gateway);
         IPAddress dns1;
         IPAddress.TryParse(record.Dns1, out dns1);
         IPAddress dns2;
         IPAddress.TryParse(record.Dns2, out dns2);
         // GetNetworkType throws if the linkType or isLinked text does not parse; the catch in the
         // query loop handles that case.
         OrgNetworkType orgNetworkType = GetNetworkType(record);

         // The org-user path passes Client.ConnectivityService.Org as the second argument, where
         // the admin path passes record.OrgName.
         OrgImpl org = Client.OrganizationService.GetOrganization(record.Org, Client.ConnectivityService.Org);
         string extNetworkName = QueryServiceImpl.GetRecordAttribute(record, LinkNetworkNameAttrName);
         ExternalNetworkImpl extNetwork = null;
         // An external network object is built only when the record names a linked network, and a
         // pool object only when the record has a pool id; otherwise both stay null.
         if (!string.IsNullOrEmpty(extNetworkName))
         {
            extNetwork = Client.ExternalNetworkService.CreateExternalNetworkByExactName(extNetworkName);
         }
         NetworkPoolImpl networkPool = null;
         if (!string.IsNullOrEmpty(record.NetworkPool))
         {
            networkPool =
               new NetworkPoolImpl(record.NetworkPool, record.NetworkPoolName, Client);
         }

         // The type argument is always the orgNetwork media type, whichever of the two link types
         // was found.
         return new OrgNetworkImpl(record.Id, record.Name, networkLink.Href, "application/vnd.evteto.vcloud.orgNetwork+xml",
                        gateway, dns1, dns2, record.Netmask, org, extNetwork, networkPool, orgNetworkType, Client);
      }

      /// <summary>
      /// Reads linkType and isLinked from the record's extra XML attributes and passes over all
      /// other attributes. If an attribute is missing, linkType stays -1 and isLinked stays false.
      /// For example, linkType '2' and isLinked 'true' give GetOrganizationNetworkType(2, true).
      /// </summary>
      private OrgNetworkType GetNetworkType(QueryResultRecord record)
      {
         bool isLinked = false;
         int linkType = -1;
         foreach (System.Xml.XmlAttribute attribute in record.AnyAttr)
         {
            switch (attribute.Name)
            {
               case "linkType":
                  linkType = Int32.Parse(attribute.Value);
                  break;
               case "isLinked":
                  isLinked = Boolean.Parse(attribute.Value);
                  break;
               default:
                  continue;
            }
         }

         return EnumConvertionUtil.GetOrganizationNetworkType(linkType, isLinked);
      }

      private OrgNetworkInterop CreateOrganizationNetwork(QueryResultAdminOrgNetworkRecord record)
      {
         Entity orgNetworkView = null;
         try
         {
            orgNetworkView = Client.QueryService.GetEntityById(record.Id);
         }
         catch (CIException e)
         {
            ExceptionUtil.SkipAccessViolationException(e);
         }

         if (orgNetworkView == null)
         {
            return null;
         }

         Link networkLink = null;
         // The first choice is an 'alternate' link whose Href contains '/extension/'. Failing
         // that, the method takes the alternate link returned by LinkUtil.GetLinkByRelation. If
         // there is no alternate link at all, the network is reported as not found.
         foreach (Link item in orgNetworkView.Link)
         {
            if (item.Rel == "alternate" && item.Href.Contains("/extension/"))
            {
               networkLink = item;
               break;
            }
         }

         if (networkLink == null)
         {
            networkLink = LinkUtil.GetLinkByRelation(orgNetworkView.Link, "alternate"); ;
         }

         if (networkLink == null)
         {
            throw new CIEntityNotFoundException(record.Id);
         }
         IPAddress gateway;
         IPAddress.TryParse(record.Gateway, out gateway);
         IPAddress dns1;
         IPAddress.TryParse(record.Dns1, out dns1);
         IPAddress dns2;
         IPAddress.TryParse(record.Dns2, out dns2);
         OrgNetworkType orgNetworkType = GetNetworkType(record);

         // Admin records carry the organization's name, so record.OrgName goes straight to
         // GetOrganization.
         OrgImpl org = Client.OrganizationService.GetOrganization(record.Org, record.OrgName);
         string extNetworkName = QueryServiceImpl.GetRecordAttribute(record, LinkNetworkNameAttrName);
         ExternalNetworkImpl extNetwork = null;
         if (!string.IsNullOrEmpty(extNetworkName))
         {
            extNetwork = Client.ExternalNetworkService.CreateExternalNetworkByExactName(extNetworkName);
         }
         NetworkPoolImpl networkPool = null;
         if (!string.IsNullOrEmpty(record.NetworkPool))
         {
            networkPool =
               new NetworkPoolImpl(record.NetworkPool, record.NetworkPoolName, Client);
         }

         return new OrgNetworkImpl(record.Id, record.Name, networkLink.Href, "application/vnd.evteto.vcloud.orgNetwork+xml",
                        gateway, dns1, dns2, record.Netmask, org, extNetwork, networkPool, orgNetworkType, Client);
      }

      #region OrganizationsService Helper methods

      /// <summary>
      /// Fetches the full OrgNetwork view at href. A CIException goes to
      /// ExceptionUtil.HandleAccessViolationExceptionTerminating, and if that returns, the method
      /// returns null.
      /// </summary>
      internal OrgNetwork GetExtensionData(string href, string type)
      {
         OrgNetwork orgNetwork = null;
         try
         {
            orgNetwork =
               Client.ConnectivityService.ViewClient.GetView<OrgNetwork>(href);
         }
         catch (CIException e)
         {
            ExceptionUtil.HandleAccessViolationExceptionTerminating(e);
         }

         return orgNetwork;
      }

      /// <summary>
      /// Builds an OrgNetworkImpl from the id and the name alone; this method makes no server call.
      /// </summary>
      internal OrgNetworkImpl CreateSmartLazyOrgNetwork(string id, string name)
      {
         return new OrgNetworkImpl(id, name, Client);
      }

      internal OrgNetworkImpl CreateSmartLazyOrgNetwork(Reference orgNetworkReference)
      {
         // Takes the id out of the reference's Href, using the id type name from
         // OrgNetworkImpl.ApiTypeInfo.
         return new OrgNetworkImpl(IdUtil.GetIdFromUrl(orgNetworkReference.Href, OrgNetworkImpl.ApiTypeInfo.IdTypeName),
                                   orgNetworkReference.Name, Client);
      }
      #endregion OrganizationsService Helper methods

      /// <summary>
      /// Creates a bridged network whose parent is the given external network, with no IP scope and
      /// no pool. The null checks run first, then the sysadmin check, and only after both does
      /// anything reach the server.
      /// </summary>
      public Task
         NewDirectOrgNetwork(string name, string description, OrgInterop org,
         ExternalNetworkInterop externalNetwork)
      {
         if (org == null) throw new ArgumentNullException(OrgFieldName);
         if (externalNetwork == null) throw new ArgumentNullException("externalNetwork");

         Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrganizationNetworkServiceImpl_NewOrgNetworkOperationName);

         AdminOrg orgView = TryGetOrgView(org);

         OrgNetwork orgNetwork = new OrgNetwork();
         orgNetwork.Name = name;
         orgNetwork.Description = description;
         orgNetwork.Configuration = new NetworkConfiguration();
         orgNetwork.Configuration.FenceMode = "bridged";
         orgNetwork.Configuration.ParentNetwork = new Reference(externalNetwork.Href);
         return CreateOrgNetwork(orgView, orgNetwork);
      }

      /// <summary>
      /// Creates an isolated network with its own IP scope on the given network pool. The gateway
      /// and netmask are required. A null DNS server is left unset, and a null or empty
      /// staticIPPool gives no IP ranges.
      /// </summary>
      public Task
         NewInternalOrgNetwork(string name, string description, string dnsSuffix,
         IPAddress gateway, IPAddress netmask, IPAddress dns1, IPAddress dns2,
         IPRangeList staticIPPool, NetworkPoolInterop networkPool, OrgInterop org)
      {
         if (org == null) throw new ArgumentNullException(OrgFieldName);
         if (networkPool == null) throw new ArgumentNullException(NetworkPoolFieldName);
         if (netmask == null) throw new ArgumentNullException("netmask");
         if (gateway == null) throw new ArgumentNullException("gateway");

         Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrganizationNetworkServiceImpl_NewOrgNetworkOperationName);

         AdminOrg orgView = TryGetOrgView(org);
         IpRanges staticIPPoolView = ConvertIPRangeListToIpRangesView(staticIPPool);

         OrgNetwork createSpec = new OrgNetwork
         {
            Name = name,
            Description = description,
            Configuration = new NetworkConfiguration
            {
               FenceMode = "isolated",
               IpScope = new IpScope
               {
                  Dns1 = dns1 != null ? dns1.ToString() : null,
                  Dns2 = dns2 != null ? dns2.ToString() : null,
                  DnsSuffix = dnsSuffix,
                  Gateway = gateway.ToString(),
                  Netmask = netmask.ToString(),
                  IpRanges = staticIPPoolView
               }
            },
            NetworkPool = new Reference(networkPool.Href)
         };

         return CreateOrgNetwork(orgView, createSpec);
      }

      /// <summary>
      /// Creates a natRouted network with the external network as its parent and an explicit IP
      /// scope. IsInherited is set to false, and the spec carries a reference to the given pool.
      /// The argument and role checks run in the same order as for the other two network kinds.
      /// </summary>
      public Task
         NewRoutedOrgNetwork(string name, string description, string dnsSuffix,
         IPAddress gateway, IPAddress netmask, IPAddress dns1, IPAddress dns2,
         IPRangeList staticIPPool, NetworkPoolInterop networkPool,
         ExternalNetworkInterop externalNetwork, OrgInterop org)
      {
         if (org == null) throw new ArgumentNullException(OrgFieldName);
         if (externalNetwork == null) throw new ArgumentNullException("externalNetwork");
         if (networkPool == null) throw new ArgumentNullException(NetworkPoolFieldName);
         if (netmask == null) throw new ArgumentNullException("netmask");
         if (gateway == null) throw new ArgumentNullException("gateway");

         Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrganizationNetworkServiceImpl_NewOrgNetworkOperationName);

         AdminOrg orgView = TryGetOrgView(org);
         IpRanges staticIPPoolView = ConvertIPRangeListToIpRangesView(staticIPPool);
         OrgNetwork createSpec = new OrgNetwork
         {
            Name = name,
            Description = description,
            Configuration = new NetworkConfiguration
            {
               FenceMode = "natRouted",
               ParentNetwork = new Reference(externalNetwork.Href),
               IpScope = new IpScope
               {
                  IsInherited = false,
                  Dns1 = dns1 != null ? dns1.ToString() : null,
                  Dns2 = dns2 != null ? dns2.ToString() : null,
                  DnsSuffix = dnsSuffix,
                  Gateway = gateway.ToString(),
                  Netmask = netmask.ToString(),
                  IpRanges = staticIPPoolView
               }
            },
            NetworkPool = new Reference(networkPool.Href)
         };

         return CreateOrgNetwork(orgView, createSpec);
      }

      internal static IpRanges ConvertIPRangeListToIpRangesView(IPRangeList staticIPPool)
      {
         IpRanges staticIPPoolView = null;
         if (!CommonUtil.IsEmpty(staticIPPool))
         {
            staticIPPoolView = new IpRanges();
            staticIPPoolView.IpRange = new IpRange[staticIPPool.Count];
            for (int i = 0; i < staticIPPool.Count; i++)
            {
               staticIPPoolView.IpRange[i] = new IpRange();
               staticIPPoolView.IpRange[i].StartAddress = staticIPPool[i].FirstAddress.ToString();
               staticIPPoolView.IpRange[i].EndAddress = staticIPPool[i].LastAddress.ToString();
            }
         }
         return staticIPPoolView;
      }

      /// <summary>
      /// Turns IpRanges back into an IPRangeList. A null ipRanges or a null IpRange array gives an
      /// empty list, never null. An address whose text does not parse becomes null in its IPRange,
      /// because TryParse sets the address to null on failure.
      /// </summary>
      internal static IPRangeList GetStaticIPPool(IpRanges ipRanges)
      {
         List<IPRange> staticIPPool = new List<IPRange>();
         if (ipRanges != null && ipRanges.IpRange != null)
         {
            IPAddress start, end;
            foreach (IpRange range in ipRanges.IpRange)
            {
               IPAddress.TryParse(range.StartAddress, out start);
               IPAddress.TryParse(range.EndAddress, out end);

               staticIPPool.Add(new IPRange(start, end));
            }
         }
         return new IPRangeList(staticIPPool);
      }

      /// <summary>
      /// Loads the AdminOrg view from the org's Href. Any exception is converted with the
      /// connection id and rethrown, and a null view throws CIEntityNotFoundException with the
      /// org's id.
      /// </summary>
      private AdminOrg TryGetOrgView(OrgInterop org)
      {
         AdminOrg orgView = null;
         try
         {
            orgView = Client.ConnectivityService.ViewClient.GetView<AdminOrg>(org.Href);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationNetworkServiceImpl_TryGetOrgView_CIError", Client.ConnectionId);
         }
         if (orgView == null)
         {
            throw new CIEntityNotFoundException(org.Id);
         }
         return orgView;
      }

      /// <summary>
      /// Sends the spec through the AdminOrg view and returns a client-side task right away. When
      /// the returned view lists a create task, that task is looked up by id so the result delegate
      /// can wait on it and report its progress.
      /// </summary>
      private Task CreateOrgNetwork(AdminOrg orgView, OrgNetwork createSpec)
      {
         OrgNetwork orgNetworkView;

         try
         {
            orgNetworkView = orgView.CreateNetwork(createSpec);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationNetworkServiceImpl_CreateOrgNetwork_CIError", Client.ConnectionId);
         }

         //No new entity will be returned to us when we create an org network. But in 2.5 there
         //is a server side task that we can track. We track the NetworkTaskCreateOrgNetwork,
         //because we need the user facing entity not just gneric task object to build the network class.
         Views.Task taskView = null;
         // Picks the first task whose operation name is 'networkCreateOrgNetwork'. If there is
         // none, serverSideTask stays null and no server task is waited on.
         if (orgNetworkView.Tasks != null && !CommonUtil.IsEmpty(orgNetworkView.Tasks.Task))
         {
            taskView = Array.Find(orgNetworkView.Tasks.Task, delegate (Views.Task element)
            {
               return element.OperationName == "networkCreateOrgNetwork";
            }
            );
         }

         Task serverSideTask = null;
         if (taskView != null)
         {
            serverSideTask = Client.TaskService.GetTaskById(taskView.Id);
         }

         // The client-side task has no waited task of its own. Its result delegate calls
         // GetNewlyCreatedOrgNetwork, which does the waiting on the server task.
         return ClientSideTaskImpl.Run(Strings.CloudImpl_OrganizationNetworkServiceImpl_NewOrgNetworkOperationName,
            /*waitedTask*/null, /*taskPercentAsProcentage*/null,
            delegate (ClientSideTask task, object taskResult)
            {
               return GetNewlyCreatedOrgNetwork(orgNetworkView, task, serverSideTask);
            });
      }

      /// <summary>
      /// Waits for the server task, copies its progress into the client-side task, reports a failed
      /// server task, and then looks the network up by the id of the view returned by the create
      /// call.
      /// </summary>
      private object GetNewlyCreatedOrgNetwork(OrgNetwork orgNetworkView,
         ClientSideTask task, Task serverSideTask)
      {
         if (serverSideTask != null)
         {
            //wait only for the server side task
            CoreServiceFactory.CoreService.TaskService.WaitForTask(new Task[] { serverSideTask },
               delegate (Task waitedTask, object result, bool writeResultToScreen)
               {
                  ((ClientSideTaskImpl)task).SetPercentComplete(serverSideTask.PercentComplete);
                  // Replacing the captured serverSideTask with the waited one means the State
                  // check below sees the task as the wait last reported it.
                  serverSideTask = waitedTask;
               });

            // A failed server task is reported through ErrorService. Once ProcessError returns,
            // the lookup below still runs.
            if ((serverSideTask.State == TaskState.Error))
            {
               Error error = ((CITaskImpl)serverSideTask).ViewData.Error;
               CIException exception =
                  ExceptionUtil.CreateCiException("CloudImpl_OrganizationNetworkServiceImpl_CreateOrgNetwork_ServerSideTaskError", Client.ConnectionId, error, null);
               CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
            }
         }

         // The result is a lazy enumerable, so the query by id runs only when the caller
         // enumerates it.
         return GetCloudOrganizationNetwork(new string[] { orgNetworkView.Id });
      }

      /// <summary>
      /// Loads the current view, overlays only the values that were given and sends the whole view
      /// back. The returned task waits on the server's update task and then yields the re-read
      /// network.
      /// </summary>
      public Task UpdateOrgNetwork(OrgNetworkInterop orgNetwork, string name, string description, string dnsSuffix, IPAddress dns1, IPAddress dns2, IPRangeList staticIPPool)
      {
         // Validation runs before any server call. For a Direct network, it also ensures that none
         // of the IpScope writes below runs.
         TryValidateUpdateOrgNetworkParams(orgNetwork, dnsSuffix, dns1, dns2, staticIPPool);

         OrgNetwork orgNetworkView = null;

         try
         {
            orgNetworkView =
               (OrgNetwork)Client.ConnectivityService.ViewClient.GetView(orgNetwork.Id, CIViewLevel.WithReferencesView);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationNetworkServiceImpl_UpdateOrgNetwork_CIError", Client.ConnectionId);
         }

         if (orgNetworkView == null)
         {
            throw new CIEntityNotFoundException(orgNetwork.Id);
         }

         // A null name or description keeps the current value.
         if (name != null)
         {
            orgNetworkView.Name = name;
         }
         if (description != null)
         {
            orgNetworkView.Description = description;
         }


         if (dnsSuffix != null) orgNetworkView.Configuration.IpScope.DnsSuffix = dnsSuffix;
         if (dns1 != IPAddress.None) orgNetworkView.Configuration.IpScope.Dns1 = dns1 != null ? dns1.ToString() : "";
         if (dns2 != IPAddress.None) orgNetworkView.Configuration.IpScope.Dns2 = dns2 != null ? dns2.ToString() : "";
         // A non-null pool replaces all the ranges. An empty pool converts to null, so IpRanges is
         // set to null.
         if (staticIPPool != null)
         {
            orgNetworkView.Configuration.IpScope.IpRanges = ConvertIPRangeListToIpRangesView(staticIPPool);
         }
         Views.Task updateTask;
         try
         {
            updateTask = orgNetworkView.UpdateServerData_Task();
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationNetworkServiceImpl_UpdateOrgNetwork_CIError", Client.ConnectionId);
         }

         Task serverSideTask = null;
         // If the update returns no task, the client-side task has nothing to wait on.
         if (updateTask != null)
         {
            serverSideTask = Client.TaskService.GetTaskById(updateTask.Id);
         }

         // The result delegate re-reads the network by id, so the caller gets a fresh interop
         // object built from query records, not the edited view.
         return ClientSideTaskImpl.Run(Strings.CloudImpl_OrganizationNetworkServiceImpl_SetOrgNetworkOperationName,
            serverSideTask, /*taskPercentAsProcentage*/null,
            delegate (ClientSideTask task, object taskResult)
            {
               return GetCloudOrganizationNetwork(new string[] { orgNetworkView.Id });
            });
      }

      /// <summary>
      /// Throws ArgumentNullException for a null network. For any network type other than Direct,
      /// every combination of values passes.
      /// </summary>
      private void TryValidateUpdateOrgNetworkParams(OrgNetworkInterop orgNetwork, string dnsSuffix, IPAddress dns1, IPAddress dns2, IPRangeList staticIPPool)
      {
         if (orgNetwork == null) throw new ArgumentNullException("orgNetwork");

         if (orgNetwork.NetworkType == OrgNetworkType.Direct)
         {
            // Direct networks take their IP settings from their external network, so they reject
            // the DNS and IP pool settings. IPAddress.None marks a DNS
            // server as "not given", so only null, a real address or a non-null pool counts as an
            // attempt to change them. A non-null dnsSuffix counts too, and the first one found
            // throws InvalidArgument.
            if ((dnsSuffix != null) || (dns1 != IPAddress.None) || (dns2 != IPAddress.None) || (staticIPPool != null))
            {
               // The message is formatted with the network's name, and the error carries the
               // connection id.
               CIException error = new InvalidArgument("CloudImpl_OrgNetworkService_TryValidateUpdateOrgNetworkParams_ParameterNotApplicable",
                  String.Format(Strings.CloudImpl_OrgNetworkService_TryValidateUpdateOrgNetworkParams_ParameterNotApplicable,
                  orgNetwork.Name), "OrgNetwork", Client.ConnectionId);
               throw error;
            }
         }
      }

      /// <summary>
      /// Requires a sysadmin and loads the network's view before deleting. Unlike create and
      /// update, it returns the server's delete task directly instead of a client-side task.
      /// </summary>
      public Task DeleteOrgNetwork(OrgNetworkInterop orgNetwork)
      {
         if (orgNetwork == null) throw new ArgumentNullException("orgNetwork");

         Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrganizationNetworkServiceImpl_DeleteOrgNetworkOperationName);

         OrgNetwork orgNetworkView = null;

         try
         {
            orgNetworkView =
               (OrgNetwork)Client.ConnectivityService.ViewClient.GetView(orgNetwork.Id, CIViewLevel.WithReferencesView);
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationNetworkServiceImpl_DeleteOrgNetwork_CIError", Client.ConnectionId);
         }

         if (orgNetworkView == null)
         {
            throw new CIEntityNotFoundException(orgNetwork.Id);
         }

         Views.Task deleteTask;

         try
         {
            deleteTask = orgNetworkView.Delete_Task();
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationNetworkServiceImpl_DeleteOrgNetwork_CIError", Client.ConnectionId);
         }

         return Client.TaskService.GetTaskById(deleteTask.Id);
      }
   }
}
