/*
 * Looks up cloud VMs and runs power operations on them for one client connection. A lookup picks
 * one server-side query from the first non-empty criterion, in the order ids, names, vApps, VDCs,
 * organizations, networks, status. Every criterion after the chosen one is then applied as a
 * chained client-side filter; the else-if order guarantees the earlier ones are empty.
 * System-administrator sessions read admin VM records, while other sessions read user records and
 * attach an organization object. Every lookup and filter method is an iterator, so no query runs
 * until the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Cloud.Util10;
using SdkCommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using PsCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// VM Service Implementation
   /// </summary>
   internal class VMServiceImpl : BaseServiceImpl, VMService
   {
      // Represents cpu resource type in ovf description
      private const String CpuResourceType = "3";

      // Represents memory resource type in ovf description
      private const String MemoryResourceType = "4";

      /// <summary>
      /// All methods reach the query, view, task and organization services through the Client
      /// property set up by the base class from this client.
      /// </summary>
      public VMServiceImpl(CIClientImpl client)
         : base(client)
      {
      }

      #region Public methods of VMService

      /// <summary>
      /// Chooses the admin or user lookup path from IsSysAdmin and passes every criterion through
      /// unchanged. A null or empty criterion means it does not narrow the result. The returned
      /// sequence is lazy, so each query is sent only when the caller enumerates it.
      /// </summary>
      public IEnumerable<CIVMInterop> GetCloudVM(string[] ids = null, string[] names = null, Types.V1.CIVAppStatus[] status = null, List<OrgInterop> organizations = null, List<OrgNetworkInterop> organizationNetworks = null, List<OrgVdcInterop> organizationVdc = null, List<CIVAppInterop> vapps = null)
      {
         try
         {
            return (IsSysAdmin ?
                  GetCloudVMSysAdmin(ids, names, status, organizations, organizationNetworks, organizationVdc, vapps) :
                  GetCloudVMOrgUser(ids, names, status, organizations, organizationNetworks, organizationVdc, vapps)
               );
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_VMServiceImpl_GetCloudVM_Error", Client.ConnectionId);
         }
      }
      #endregion

      #region GetCloudVM Implementation

      /// <summary>
      /// Builds the user-session lookup chain. The first criterion that HasValue accepts picks the
      /// server query, and every later criterion wraps it as a client-side filter. Example: with
      /// ids {x}, names {"web*"} and status {PoweredOn}, the VM with id x is loaded and then kept
      /// only if its name matches "web*" and its status matches.
      /// </summary>
      private IEnumerable<CIVMInterop> GetCloudVMOrgUser(String[] ids, String[] names, Types.V1.CIVAppStatus[] status,
         List<OrgInterop> organizations, List<OrgNetworkInterop> organizationNetworks,
         List<OrgVdcInterop> organizationVdcs, List<CIVAppInterop> vapps)
      {
         // Replaced at each step by a wrapping iterator, so the final value is a chain of filters
         // over one query.
         IEnumerable<CIVMInterop> foundVms = null;

         if (CommonUtil.HasValue(ids))
         {
            // Ids are the narrowest criterion, so every other criterion can still apply and is
            // checked client-side below.
            foundVms = GetVMByIdOrgUser(ids);
            foundVms = FilterClientSideByName(foundVms, names);
            foundVms = FilterClientSideByVApp(foundVms, vapps);
            foundVms = FilterClientSideByOrgVdc(foundVms, organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(names))
         {
            // Ids are empty here, so name matching is done by the query itself and the name filter
            // is not applied again.
            foundVms = GetVMByNameOrgUser(names);
            foundVms = FilterClientSideByVApp(foundVms, vapps);
            foundVms = FilterClientSideByOrgVdc(foundVms, organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(vapps))
         {
            // The server query returns only VMs contained in the given vApps, so the vApp filter
            // is not repeated.
            foundVms = GetVMByVAppOrgUser(vapps);
            foundVms = FilterClientSideByOrgVdc(foundVms, organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(organizationVdcs))
         {
            // The server query is already limited to the given VDCs, so only organization, network
            // and status filters remain.
            foundVms = GetVMByOrgVdcOrgUser(organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(organizations))
         {
            // Only the network and status criteria can still narrow this result.
            foundVms = GetVMByOrganizationOrgUser(organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(organizationNetworks))
         {
            // Status is the only criterion left to check client-side.
            foundVms = GetVMByOrgNetworkOrgUser(organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(status))
         {
            // Status is the last criterion, so its query result is returned unfiltered.
            foundVms = GetVMByStatusOrgUser(status);
         }
         else
         {
            // With no criteria at all, every non-template VM visible to the session is returned.
            foundVms = GetVMWithoutFiltersOrgUser();
         }

         return foundVms;
      }
      /// <summary>
      /// Same priority order and filter chain as the user-session path. The difference is that it
      /// queries admin VM records, which carry the organization href of each VM.
      /// </summary>
      private IEnumerable<CIVMInterop> GetCloudVMSysAdmin(String[] ids, String[] names, Types.V1.CIVAppStatus[] status,
         List<OrgInterop> organizations, List<OrgNetworkInterop> organizationNetworks,
         List<OrgVdcInterop> organizationVdcs, List<CIVAppInterop> vapps)
      {
         IEnumerable<CIVMInterop> foundVms = null;

         if (CommonUtil.HasValue(ids))
         {
            foundVms = GetVMByIdSysAdmin(ids);
            foundVms = FilterClientSideByName(foundVms, names);
            foundVms = FilterClientSideByVApp(foundVms, vapps);
            foundVms = FilterClientSideByOrgVdc(foundVms, organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(names))
         {
            foundVms = GetVMByNameSysAdmin(names);
            foundVms = FilterClientSideByVApp(foundVms, vapps);
            foundVms = FilterClientSideByOrgVdc(foundVms, organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(vapps))
         {
            foundVms = GetVMByVAppSysAdmin(vapps);
            foundVms = FilterClientSideByOrgVdc(foundVms, organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(organizationVdcs))
         {
            foundVms = GetVMByOrgVdcSysAdmin(organizationVdcs);
            foundVms = FilterClientSideByOrganization(foundVms, organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(organizations))
         {
            foundVms = GetVMByOrganizationSysAdmin(organizations);
            foundVms = FilterClientSideByOrgNetwork(foundVms, organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(organizationNetworks))
         {
            foundVms = GetVMByOrgNetworkSysAdmin(organizationNetworks);
            foundVms = FilterClientSideByStatus(foundVms, status);
         }
         else if (CommonUtil.HasValue(status))
         {
            foundVms = GetVMByStatusSysAdmin(status);
         }
         else
         {
            foundVms = GetVMWithoutFiltersSysAdmin();
         }

         return foundVms;
      }

      //
      // SYSADMIN
      //

      private IEnumerable<CIVMInterop> GetVMByIdSysAdmin(String[] ids)
      {
         // Each view returned for the ids is cast to Vm, so an id of any other object type throws
         // here during enumeration. The view's id and name are then used to fetch the matching
         // admin query record, so results have the same shape as the other lookups.
         foreach (var view in Client.ViewService.GetCiView(ids))
         {
            var vmView = (Vm)view;
            var record = Client.QueryService.GetHrefRecordByView<QueryResultAdminVMRecord>(vmView.Id, vmView.Name, CIVMImpl.ApiTypeInfo.IdTypeName);
            var result = CreateCloudVM(record);
            yield return result;
         }
      }
      /// <summary>
      /// The matcher holds every name pattern and is built once. Each name then runs its own query,
      /// and the query result is checked again against all patterns before it is yielded.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByNameSysAdmin(String[] names)
      {
         var nameMatcher = PsCommonUtil.CreateMatcher(names);

         foreach (var name in names)
         {
            // Converts the name's wildcards to query-service form and escapes the query's special
            // characters before the name goes into the filter.
            var expandedName = FilterUtil.ExpandQueryServiceChars(FilterUtil.ExpandToCloudWildcard(name));
            // When the expanded pattern is longer than 3000 characters, the query falls back to
            // all non-template VMs. The matcher check below still keeps only names matching the
            // original patterns.
            if (expandedName.Length > 3000)
            {
               expandedName = "*";
            }
            var filter = GetVMFilter("name", expandedName);

            var records = Client.QueryService.GetHrefRecords<QueryResultAdminVMRecord>(filter);

            foreach (var record in records)
            {
               // The server match on the converted pattern may be looser than the original
               // pattern, so this check decides what is actually yielded.
               if (!PsCommonUtil.MatchAny(nameMatcher, record.Name))
               {
                  continue;
               }

               var result = CreateCloudVM(record);
               yield return result;
            }
         }
      }
      /// <summary>
      /// One query per vApp, matching the VM's container against the vApp id.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByVAppSysAdmin(List<CIVAppInterop> vapps)
      {
         foreach (var vapp in vapps)
         {
            var filter = GetVMFilter("container", vapp.Id);
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultAdminVMRecord>(filter))
            {
               var result = CreateCloudVM(record);
               yield return result;
            }
         }
      }
      /// <summary>
      /// One query per organization, with the record's org property matched against the
      /// organization id.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByOrganizationSysAdmin(List<OrgInterop> organizations)
      {
         foreach (var organization in organizations)
         {
            var filter = GetVMFilter("org", organization.Id);
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultAdminVMRecord>(filter))
            {
               var result = CreateCloudVM(record);
               yield return result;
            }
         }
      }
      /// <summary>
      /// Loads every VM of the network's owning organization. It keeps those whose
      /// NetworkConnectionSection has a connection whose network name equals this network's name.
      /// The VM's ExtensionData is read as a Vm view, so the VM objects must carry a view with
      /// sections.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByOrgNetworkSysAdmin(List<OrgNetworkInterop> organizationNetworks)
      {
         foreach (var orgNetwork in organizationNetworks)
         {
            // A one-item list lets the organization lookup be reused for this network's
            // organization only.
            var organizations = new List<OrgInterop>(1);
            organizations.Add((OrgInterop)orgNetwork.Org);

            foreach (var returnVM in GetVMByOrganizationSysAdmin(organizations))
            {
               var vm = (Vm)returnVM.ExtensionData;
               // A VM view without sections has no network connections and cannot match.
               if(vm.Section == null)
               {
                  continue;
               }
               // Only NetworkConnectionSection entries are examined. All other OVF sections and
               // sections with no connection array are skipped.
               foreach (OvfEnvelopeSection section in vm.Section)
               {
                  var networkSection = section as NetworkConnectionSection;
                  if (null == networkSection || null == networkSection.NetworkConnection)
                  {
                     continue;
                  }
                  foreach (var connection in networkSection.NetworkConnection)
                  {
                     // Plain string equality on the network name, so the comparison is
                     // case-sensitive.
                     if (connection.Network == orgNetwork.Name)
                     {
                        yield return returnVM;
                     }
                  }
               }
            }
         }
      }
      /// <summary>
      /// One query per VDC, matching the record's vdc against the VDC id.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByOrgVdcSysAdmin(List<OrgVdcInterop> organizationVdcs)
      {
         foreach (var orgVdc in organizationVdcs)
         {
            var filter = GetVMFilter("vdc", orgVdc.Id);
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultAdminVMRecord>(filter))
            {
               var result = CreateCloudVM(record);
               yield return result;
            }
         }
      }
      /// <summary>
      /// Each status becomes a separate query, and results are yielded in the order the statuses
      /// were given.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByStatusSysAdmin(Types.V1.CIVAppStatus[] statuses)
      {
         foreach (var status in statuses)
         {
            // The enum value must be converted into the status text the query service expects
            // before it goes into the filter.
            var filter = GetVMFilter("status", EnumConvertionUtil.ConvertCloudVAppStatusToQueryServiceFormat(status));
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultAdminVMRecord>(filter))
            {
               var result = CreateCloudVM(record);
               yield return result;
            }
         }
      }
      /// <summary>
      /// Uses only the base filter, so templates are still excluded.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMWithoutFiltersSysAdmin()
      {
         var filter = GetVMFilter(null, null);
         foreach (var record in Client.QueryService.GetHrefRecords<QueryResultAdminVMRecord>(filter))
         {
            var result = CreateCloudVM(record);
            yield return result;
         }
      }
      /// <summary>
      /// Converts an admin query record into a VM object. It passes the record's organization
      /// reference and leaves the organization object null.
      /// </summary>
      private CIVMInterop CreateCloudVM(QueryResultAdminVMRecord record)
      {
         // The id is derived from the record href using the VM id type name, so it matches ids
         // produced by the other conversions.
         var id = IdUtil.GetIdFromUrl(record.Href, CIVMImpl.ApiTypeInfo.IdTypeName);
         var name = record.Name;
         var href = record.Href;
         var type = record.Type;
         var connection = Client;
         var org = record.Org;
         // Admin records give the organization href; the organization object is resolved from it.
         EvteTo.VimAutomation.Cloud.Types.V1.Org orgObject = null;
         var orgVdc = record.Vdc;
         var vAppHref = record.Container;
         var hwVersion = EnumConvertionUtil.ConvertVMVersionFromQueryResult(record.HardwareVersion);
         CIVAppStatus status = EnumConvertionUtil.ConvertCloudVAppStatus(record.Status);
         // A record without IsDeleted is treated as not deleted.
         var isDeleted = record.IsDeleted.HasValue ? record.IsDeleted.Value : false;
         var guestOs = record.GuestOs;
         // A missing CPU count or memory size becomes -1, the same sentinel CreateVmByView uses
         // when hardware data is absent.
         var numOfCpus = record.NumberOfCpus.HasValue ? record.NumberOfCpus.Value : -1;
         var memMb = record.MemoryMB.HasValue ? record.MemoryMB.Value : -1;

         return new CIVMImpl(id, name, href, type, connection, org, orgObject, orgVdc, vAppHref, hwVersion, status, isDeleted,
            guestOs, numOfCpus, memMb);
      }

      //
      // ORGUSER
      //

      private IEnumerable<CIVMInterop> GetVMByIdOrgUser(String[] ids)
      {
         // The connected organization is fetched once, on first enumeration, and attached to every
         // VM this lookup produces.
         var organization = Client.OrganizationService.GetConnectedOrganization();
         foreach (var view in Client.ViewService.GetCiView(ids))
         {
            var vmView = (Vm)view;
            // Same view-to-record step as the admin path, but it reads user query records.
            var record = Client.QueryService.GetHrefRecordByView<QueryResultVMRecord>(vmView.Id, vmView.Name, CIVMImpl.ApiTypeInfo.IdTypeName);
            var result = CreateCloudVM(record, organization);
            yield return result;
         }
      }
      private IEnumerable<CIVMInterop> GetVMByNameOrgUser(String[] names)
      {
         // Same two-stage name match as the admin path: a server query per pattern, then a
         // client-side check against all patterns.
         var nameMatcher = PsCommonUtil.CreateMatcher(names);
         var organization = Client.OrganizationService.GetConnectedOrganization();

         foreach (var name in names)
         {
            // Converts wildcards to query-service form and escapes the query's special characters,
            // as the admin path does.
            var expandedName = FilterUtil.ExpandQueryServiceChars(FilterUtil.ExpandToCloudWildcard(name));
            // Overlong patterns fall back to "*"; the matcher below still limits the yielded VMs
            // to the original name patterns.
            if (expandedName.Length > 3000)
            {
               expandedName = "*";
            }
            var filter = GetVMFilter("name", expandedName);

            var records = Client.QueryService.GetHrefRecords<QueryResultVMRecord>(filter);

            foreach (var record in records)
            {
               if (!PsCommonUtil.MatchAny(nameMatcher, record.Name))
               {
                  continue;
               }

               var result = CreateCloudVM(record, organization);
               yield return result;
            }
         }
      }
      private IEnumerable<CIVMInterop> GetVMByVAppOrgUser(List<CIVAppInterop> vapps)
      {
         // The connected organization is attached to each VM, because user records are converted
         // without an organization reference.
         var organization = Client.OrganizationService.GetConnectedOrganization();
         foreach (var vapp in vapps)
         {
            var filter = GetVMFilter("container", vapp.Id);
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultVMRecord>(filter))
            {
               var result = CreateCloudVM(record, organization);
               yield return result;
            }
         }
      }
      /// <summary>
      /// The user query carries no organization term. For each listed organization it runs the base
      /// query and tags every returned record with that organization object.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByOrganizationOrgUser(List<OrgInterop> organizations)
      {
         foreach (var org in organizations)
         {
            var filter = GetVMFilter(null, null);
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultVMRecord>(filter))
            {
               var result = CreateCloudVM(record, org);
               yield return result;
            }
         }
      }
      /// <summary>
      /// Same network-name matching as the admin path, built on the user-session organization
      /// lookup.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByOrgNetworkOrgUser(List<OrgNetworkInterop> organizationNetworks)
      {
         foreach (var orgNetwork in organizationNetworks)
         {
            var organizations = new List<OrgInterop>(1);
            organizations.Add((OrgInterop)orgNetwork.Org);

            foreach (var returnVM in GetVMByOrganizationOrgUser(organizations))
            {
               // ExtensionData is read as a Vm view; the section checks below need it.
               var vm = (Vm)returnVM.ExtensionData;
               if (vm.Section == null)
               {
                  continue;
               }
               foreach (OvfEnvelopeSection section in vm.Section)
               {
                  var networkSection = section as NetworkConnectionSection;
                  if (null == networkSection || null == networkSection.NetworkConnection)
                  {
                     continue;
                  }
                  foreach (var connection in networkSection.NetworkConnection)
                  {
                     if (connection.Network == orgNetwork.Name)
                     {
                        yield return returnVM;
                     }
                  }
               }
            }
         }
      }
      /// <summary>
      /// One query per VDC; every VM found is tagged with the connected organization.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByOrgVdcOrgUser(List<OrgVdcInterop> organizationVdcs)
      {
         var organization = Client.OrganizationService.GetConnectedOrganization();
         foreach (var orgVdc in organizationVdcs)
         {
            var filter = GetVMFilter("vdc", orgVdc.Id);
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultVMRecord>(filter))
            {
               var result = CreateCloudVM(record, organization);
               yield return result;
            }
         }
      }
      /// <summary>
      /// Status values are converted to query-service text and queried one at a time, each VM
      /// tagged with the connected organization.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMByStatusOrgUser(Types.V1.CIVAppStatus[] statuses)
      {
         var organization = Client.OrganizationService.GetConnectedOrganization();
         foreach (var status in statuses)
         {
            var filter = GetVMFilter("status", EnumConvertionUtil.ConvertCloudVAppStatusToQueryServiceFormat(status));
            foreach (var record in Client.QueryService.GetHrefRecords<QueryResultVMRecord>(filter))
            {
               var result = CreateCloudVM(record, organization);
               yield return result;
            }
         }
      }
      /// <summary>
      /// Base filter only: all non-template VMs the user can see, each tagged with the connected
      /// organization.
      /// </summary>
      private IEnumerable<CIVMInterop> GetVMWithoutFiltersOrgUser()
      {
         var organization = Client.OrganizationService.GetConnectedOrganization();
         var filter = GetVMFilter(null, null);
         foreach (var record in Client.QueryService.GetHrefRecords<QueryResultVMRecord>(filter))
         {
            var result = CreateCloudVM(record, organization);
            yield return result;
         }
      }
      /// <summary>
      /// Builds the query filter text, which always excludes vApp templates. A property term is
      /// added only when both name and value are non-empty. Example: ("vdc", "v1") gives
      /// "isVAppTemplate==false;vdc==v1", while (null, null) or ("vdc", "") gives
      /// "isVAppTemplate==false".
      /// </summary>
      private String GetVMFilter(String propertyName, String propertyValue)
      {
         string filter = "isVAppTemplate==false";
         if (!String.IsNullOrEmpty(propertyName) && !String.IsNullOrEmpty(propertyValue))
         {
            filter = string.Format("isVAppTemplate==false;{0}=={1}", propertyName, propertyValue);
         }
         return filter;
      }
      /// <summary>
      /// Converts a user query record. It passes a null organization reference and uses the
      /// supplied organization object, which each caller takes from the connected organization or
      /// the organization it queried for.
      /// </summary>
      private CIVMInterop CreateCloudVM(QueryResultVMRecord record, Types.V1.Org organization)
      {
         var id = IdUtil.GetIdFromUrl(record.Href, CIVMImpl.ApiTypeInfo.IdTypeName);
         var name = record.Name;
         var href = record.Href;
         var type = record.Type;
         var connection = Client;
         var orgVdc = record.Vdc;
         var vAppHref = record.Container;
         var hwVersion = EnumConvertionUtil.ConvertVMVersionFromQueryResult(record.HardwareVersion);
         CIVAppStatus status = EnumConvertionUtil.ConvertCloudVAppStatus(record.Status);
         // Missing values get the same defaults as the admin conversion: not deleted, and -1 for
         // CPU count and memory.
         var isDeleted = record.IsDeleted.HasValue ? record.IsDeleted.Value : false;
         var guestOs = record.GuestOs;
         var numOfCpus = record.NumberOfCpus.HasValue ? record.NumberOfCpus.Value : -1;
         var memMb = record.MemoryMB.HasValue ? record.MemoryMB.Value : -1;

         return new CIVMImpl(id, name, href, type, connection, null, organization, orgVdc, vAppHref, hwVersion, status, isDeleted,
            guestOs, numOfCpus, memMb);
      }
      /// <summary>
      /// Keeps VMs whose Id matches any of the given patterns.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideById(IEnumerable<CIVMInterop> vms, String[] ids)
      {
         // Each client-side filter starts with this pass-through: when its criterion is empty, it
         // yields every VM unchanged, so filters can always be chained.
         if (SdkCommonUtil.IsEmpty(ids))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }

         // Built once per enumeration and reused for every VM.
         var idMatcher = PsCommonUtil.CreateMatcher(ids);
         foreach (var vm in vms)
         {
            if (!PsCommonUtil.MatchAny(idMatcher, vm.Id))
            {
               continue;
            }

            yield return vm;
         }
      }
      /// <summary>
      /// Keeps VMs whose Name matches any of the given patterns, using the same matcher utility as
      /// the name queries.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideByName(IEnumerable<CIVMInterop> vms, String[] names)
      {
         if (SdkCommonUtil.IsEmpty(names))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }

         var nameMatcher = PsCommonUtil.CreateMatcher(names);
         foreach (var vm in vms)
         {
            if (!PsCommonUtil.MatchAny(nameMatcher, vm.Name))
            {
               continue;
            }

            yield return vm;
         }
      }
      /// <summary>
      /// Keeps VMs whose organization Id equals the Id of any listed organization. When the filter
      /// is active, a VM with no Org is dropped.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideByOrganization(IEnumerable<CIVMInterop> vms, List<OrgInterop> organizations)
      {
         if (SdkCommonUtil.IsEmpty(organizations))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }

         foreach (var vm in vms)
         {
            if(null == vm.Org)
            {
               continue;
            }
            if(organizations.Exists(
               delegate(OrgInterop org) { return org.Id == vm.Org.Id; }
               ))
            {
               yield return vm;
            }
         }
      }
      /// <summary>
      /// Keeps VMs that have a network connection whose network name equals the Name of any listed
      /// network. It reads each VM's ExtensionData as a Vm view and skips views without sections.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideByOrgNetwork(IEnumerable<CIVMInterop> vms, List<OrgNetworkInterop> organizationNetworks)
      {
         if (SdkCommonUtil.IsEmpty(organizationNetworks))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }

         foreach (var vm in vms)
         {
            var vmView = (Vm)vm.ExtensionData;
            if(vmView.Section == null)
            {
               continue;
            }
            foreach (OvfEnvelopeSection section in vmView.Section)
            {
               var networkSection = section as NetworkConnectionSection;
               if (null == networkSection || null == networkSection.NetworkConnection)
               {
                  continue;
               }
               // Each connection is tested separately against the whole network list.
               foreach (var connection in networkSection.NetworkConnection)
               {
                  if(organizationNetworks.Exists(
                     delegate(OrgNetworkInterop interop) { return interop.Name == connection.Network; }
                     ))
                  {
                     yield return vm;
                  }
               }
            }
         }
      }
      /// <summary>
      /// Keeps VMs whose VDC Id equals the Id of any listed VDC. When the filter is active, a VM
      /// with no OrgVdc is dropped.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideByOrgVdc(IEnumerable<CIVMInterop> vms, List<OrgVdcInterop> organizationVdcs)
      {
         if (SdkCommonUtil.IsEmpty(organizationVdcs))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }
         
         foreach (var vm in vms)
         {
            if (null == vm.OrgVdc)
            {
               continue;
            }
            if (organizationVdcs.Exists(
               delegate(OrgVdcInterop orgVdc) { return orgVdc.Id == vm.OrgVdc.Id; }
               ))
            {
               yield return vm;
            }
         }
      }
      /// <summary>
      /// Keeps VMs whose Status equals any listed status, using enum equality.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideByStatus(IEnumerable<CIVMInterop> vms, Types.V1.CIVAppStatus[] status)
      {
         if (SdkCommonUtil.IsEmpty(status))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }

         foreach (var vm in vms)
         {
            if(Array.Exists(status,
               delegate(Types.V1.CIVAppStatus appStatus) { return appStatus == vm.Status; }
               ))
            {
               yield return vm;
            }
         }
      }
      /// <summary>
      /// Keeps VMs whose vApp Id equals the Id of any listed vApp. When the filter is active, a VM
      /// with no VApp is dropped.
      /// </summary>
      private IEnumerable<CIVMInterop> FilterClientSideByVApp(IEnumerable<CIVMInterop> vms, List<CIVAppInterop> vapps)
      {
         if (SdkCommonUtil.IsEmpty(vapps))
         {
            foreach (var vm in vms)
            {
               yield return vm;
            }
            yield break;
         }

         foreach (var vm in vms)
         {
            if (null == vm.VApp)
            {
               continue;
            }
            if (vapps.Exists(
               delegate(CIVAppInterop vapp) { return vapp.Id == vm.VApp.Id; }
               ))
            {
               yield return vm;
            }
         }
      }
      #endregion

      /// <summary>
      /// Returns the first section of the requested type, or null when there is no section array or
      /// none matches. Array.Find returns null for reference types when nothing matches.
      /// </summary>
      public static T GetSection<T>(AbstractVApp abstractVApp) where T : class
      {
         if (abstractVApp.Section == null)
         {
            return null;
         }
         return Array.Find(abstractVApp.Section, section => section is T) as T;
      }

      /// <summary>
      /// Builds a VM object from a full VM view and its parent vApp. Organization data comes from
      /// the vApp; CPU count, memory, hardware version, status and guest OS come from the view's
      /// OVF sections.
      /// </summary>
      internal CIVM CreateVmByView(Vm view, CIVApp vApp, VApp vAppView)
      {
         // Looks in the vApp view's links for the one with rel "up" and the VDC media type. Its
         // href is passed in the constructor slot that the record-based conversions fill with the
         // VDC; when no such link exists, null is passed.
         var vAppLink = LinkUtil.GetLink((Link[])vAppView.Link, "up", "application/vnd.evteto.vcloud.vdc+xml");

         // Set vm hardware version from virtualHardware section system element.

         VMVersion hwVersion = default(VMVersion);
         // Memory and CPU stay at -1, and the hardware version at its default, when the view has
         // no virtual hardware section or no matching item.
         decimal memoryMb = -1;
         int numCpus = -1;

         var hardwareSection = GetSection<OvfVirtualHardwareSection>(view);
         if (hardwareSection != null)
         {
            hwVersion = EnumConvertionUtil.ConvertVMVersionFromView(
               hardwareSection.System.VirtualSystemType.Value);
            
            // Takes the first hardware item whose resource type is the CPU type; the other items
            // are ignored.
            var cpuResourceItem = Array.Find(
               hardwareSection.Item,
               rasd => rasd.ResourceType.Value == CpuResourceType);

            if (cpuResourceItem != null)
            {
               // The item's virtual quantity is cast to int and used as the CPU count.
               numCpus = (int)cpuResourceItem.VirtualQuantity.Value;
            }

            // Get the memory section information.
            var memoryResourceItem = Array.Find(
               hardwareSection.Item,
               rasd => rasd.ResourceType.Value == MemoryResourceType);

            decimal memBytes;
            // TryGetBytes turns the item's quantity and allocation units into a byte count. When
            // it fails, memoryMb keeps -1. Example: a result of 2147483648 bytes divided by
            // 1048576 gives a memoryMb of 2048.
            if (memoryResourceItem != null && ProgrammaticUnitHelper.TryGetBytes(
               memoryResourceItem.AllocationUnits.Value,
               memoryResourceItem.VirtualQuantity.Value,
               out memBytes))
            {
               // Convert the memory to megabytes.
               memoryMb = memBytes / 1048576;
            }
         }

         // Status and Guest OS decriptions can disappear.
         CIVAppStatus status = CIVAppStatus.Unknown;
         // A view without a status value yields Unknown instead of attempting a conversion.
         if (view.Status != null)
         {
            status = EnumConvertionUtil.ConvertToCIVAppStatus(view.Status.Value);
         }

         // When there is no operating-system section, the guest OS description passed on is null.
         var osSection = GetSection<OvfOperatingSystemSection>(view);
         string guestOsDescription = null;
         if (osSection != null)
         {
            guestOsDescription = osSection.Description.Value;
         }

         // A VM built from a live view is always marked as not deleted. The organization href and
         // object both come from the vApp.
         var result = new CIVMImpl(view.Id, view.Name, view.Href,
            view.Type, Client, vApp.Org.Href, vApp.Org, vAppLink == null ? null : vAppLink.Href,
            vApp.Href, hwVersion, status, false, guestOsDescription, numCpus, memoryMb);

         return result;
      }

      /// <summary>
      /// Starts the VM by deploying it through a view bound to its href. It returns the SDK task
      /// found by the server task's id, so the caller can wait on the operation. A null VM throws
      /// before any request is made.
      /// </summary>
      public TaskInterop StartVM(CIVMInterop vm)
      {
         if (null == vm)
         {
            throw new NullReferenceException();
         }

         try
         {
            var view = new Vm(vm.Href, Client.ConnectivityService.ViewClient);
            
            var viewTask = view.Deploy_Task(true, null, null);

            TaskInterop task = Client.TaskService.GetTaskById(viewTask.Id);
            return task;
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VMServiceImpl.StartVM.Error", Client.ConnectionId);
         }
      }

      /// <summary>
      /// Resets the VM through its view and returns the SDK task for the reset.
      /// </summary>
      public TaskInterop RestartVM(CIVMInterop vm)
      {
         if (null == vm)
         {
            throw new NullReferenceException();
         }

         try
         {
            var view = new Vm(vm.Href, Client.ConnectivityService.ViewClient);
            
            var viewTask = view.Reset_Task();
            TaskInterop task = Client.TaskService.GetTaskById(viewTask.Id);

            return task;
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VMServiceImpl.RestartVM.Error", Client.ConnectionId);
         }
      }
      /// <summary>
      /// Undeploys the VM with the Suspend power action and returns the SDK task that tracks it.
      /// </summary>
      public TaskInterop SuspendVM(CIVMInterop vm)
      {
         if (null == vm)
         {
            throw new NullReferenceException();
         }

         try
         {
            var stopParams = new UndeployVAppParams();
            // The power action picks what undeploy does; the stop and guest-stop methods use the
            // same call with Default and Shutdown.
            stopParams.UndeployPowerAction = VAppServiceImpl.UndeployPowerAction.Suspend;

            var view = new Vm(vm.Href, Client.ConnectivityService.ViewClient);
            
            var viewTask = view.Undeploy_Task(stopParams);
            TaskInterop task = Client.TaskService.GetTaskById(viewTask.Id);

            return task;
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VMServiceImpl.SuspendVM.Error", Client.ConnectionId);
         }
      }
      /// <summary>
      /// Undeploys the VM with the Default power action and returns the SDK task that tracks it.
      /// </summary>
      public TaskInterop StopVM(CIVMInterop vm)
      {
         if (null == vm)
         {
            throw new NullReferenceException();
         }

         try
         {
            var stopParams = new UndeployVAppParams();
            stopParams.UndeployPowerAction = VAppServiceImpl.UndeployPowerAction.Default;

            var view = new Vm(vm.Href, Client.ConnectivityService.ViewClient);
            
            var viewTask = view.Undeploy_Task(stopParams);
            TaskInterop task = Client.TaskService.GetTaskById(viewTask.Id);

            return task;
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VMServiceImpl.StopVM.Error", Client.ConnectionId);
         }
      }

      /// <summary>
      /// Sends a reboot through the VM's view and returns the SDK task for it.
      /// </summary>
      public TaskInterop RestartVMGuest(CIVMInterop vm)
      {
         if (null == vm)
         {
            throw new NullReferenceException();
         }

         try
         {
            var view = new Vm(vm.Href, Client.ConnectivityService.ViewClient);
            
            var viewTask = view.Reboot_Task();
            TaskInterop task = Client.TaskService.GetTaskById(viewTask.Id);

            return task;
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VMServiceImpl.RestartVMGuest.Error", Client.ConnectionId);
         }
      }
      /// <summary>
      /// Undeploys the VM with the Shutdown power action and returns the SDK task that tracks it.
      /// </summary>
      public TaskInterop StopVMGuest(CIVMInterop vm)
      {
         if (null == vm)
         {
            throw new NullReferenceException();
         }

         try
         {
            var stopParams = new UndeployVAppParams();
            stopParams.UndeployPowerAction = VAppServiceImpl.UndeployPowerAction.Shutdown;

            var view = new Vm(vm.Href, Client.ConnectivityService.ViewClient);
            
            var viewTask = view.Undeploy_Task(stopParams);
            TaskInterop task = Client.TaskService.GetTaskById(viewTask.Id);

            return task;
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "EvteTo.VimAutomation.Cloud.Impl.VMServiceImpl.StopVMGuest.Error", Client.ConnectionId);
         }
      }
   }
}
