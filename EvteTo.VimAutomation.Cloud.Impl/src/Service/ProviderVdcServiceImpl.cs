/*
 * Fetches provider VDC records from the cloud server and turns each fetched view into a
 * ProviderVdcImpl, filtered by ids, names, organization VDCs and external networks. The public
 * overloads check for system administrator rights first and then delegate to the private
 * GetCloudProviderVdcByIdNameExtNetwork overloads. The three-argument private overload first
 * filters by id and name through the two-argument one, then fetches each item's view again to test
 * its external networks. When no ids are given, the full list is read from the view at
 * ProviderVdcLink, so that link must be set before that path runs. The private overloads are
 * iterators, so fetching, filtering and error reporting happen while the caller enumerates, not
 * when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using PsCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using EvteTo.VimAutomation.ViCore.Util10.Common;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    internal class ProviderVdcServiceImpl : BaseServiceImpl, ProviderVdcService
    {
        /// <summary>
        /// Its Href is the only source GetAllProviderVdc reads when no id filter is given; if it is
        /// still null there, the resulting NullReferenceException is caught, converted and reported
        /// like any other failure.
        /// </summary>
        private Link _providerVdcLink;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="client"></param>
        public ProviderVdcServiceImpl(CIClientImpl client)
            : base(client)
        {       
        }

        /// <summary>
        /// Getter and setter of the ProviderVdcLink.
        /// </summary>
        internal Link ProviderVdcLink
        {
            get { return _providerVdcLink; }
            set { _providerVdcLink = value; }
        }

        #region get

        /// <summary>
        /// Retrieving the List of <see cref="ProviderVdc"/>.
        /// </summary>
        /// <param name="nameFilter">Optional. Filter the <see cref="ProviderVdc"/> to retrieve only specified names.</param>
        /// <param name="externalNetwork">Optional. Filter the <see cref="ProviderVdc"/> to retrieve <see cref="ExternalNetwork"/> names.</param>
        /// <param name="organizationVdc">Optional. Filter the <see cref="ProviderVdc"/> to retrieve only specified<see cref="OrgVdc"/>.</param>
        /// <returns>An <see cref="IEnumerable{ProviderVdc}"/>.</returns>
        public IEnumerable<ProviderVdcInterop> GetProviderVdc(
            string[] nameFilter, 
            ExternalNetworkInterop[] externalNetwork,
            OrgVdc[] organizationVdc)
        {
            // Throws for non-administrators before any query runs, unlike
            // GetProviderVdcByIdNameExtNetwork, which returns an empty list instead.
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ProviderVdcServiceImpl_GetProviderVdc_OperationName);

            // Collects the provider VDC ids behind the given organization VDCs; an empty list
            // means no id filtering downstream, so every provider VDC is listed.
            var providerVdcIdFilter = new List<string>();
            if (!CommonUtil.IsEmpty(organizationVdc))
            {
                foreach (OrgVdc vdc in organizationVdc)
                {
                    // The cast requires every element to be an OrgVdcInterop, otherwise it throws
                    // InvalidCastException; organization VDCs without a ProviderVdc add no id.
                    var vdcInterop = (OrgVdcInterop)vdc;
                    if (vdcInterop.ProviderVdc != null)
                    {
                        providerVdcIdFilter.Add(vdcInterop.ProviderVdc.Id);
                    }
                }
            }
            // Only a non-empty network filter takes the slower path that fetches every candidate's
            // view a second time.
            if (!CommonUtil.IsEmpty(externalNetwork))
            {
                return GetCloudProviderVdcByIdNameExtNetwork(
                    providerVdcIdFilter.ToArray(), 
                    nameFilter, 
                    externalNetwork);
            }
            return GetCloudProviderVdcByIdNameExtNetwork(providerVdcIdFilter.ToArray(), nameFilter);
        }

        /// <summary>
        /// Gets the <see cref="ProviderVdc"/> by specified ids.
        /// </summary>
        /// <param name="idFilter">Required. Filter the <see cref="ProviderVdc"/> to retrieve only specified ids.</param>
        /// <returns>Returns an <see cref="IEnumerable{ProviderVdc}"/>.</returns>
        public IEnumerable<ProviderVdcInterop> GetProviderVdc(string[] idFilter)
        {
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_ProviderVdcServiceImpl_GetProviderVdc_OperationName);           
            // Passing null as the name filter keeps every name; an empty idFilter falls through to
            // listing all provider VDCs.
            return GetCloudProviderVdcByIdNameExtNetwork(idFilter, null);
        }

        /// <summary>
        /// Gets the <see cref="ProviderVdc"/> by specified ids, names and external networks.
        /// </summary>
        /// <param name="idFilter">Required. Filter the <see cref="ProviderVdc"/> to retrieve only specified ids.</param>
        /// <param name="nameFilter">Optional. Filter the <see cref="ProviderVdc"/> to retrieve only specified names.</param>
        /// <param name="externalNetwork">Optional. Filter the <see cref="ProviderVdc"/> to retrieve <see cref="ExternalNetwork"/> names.</param>
        /// <returns>Returns an <see cref="IEnumerable{ProviderVdc}"/>.</returns>
        public IEnumerable<ProviderVdcInterop> GetProviderVdcByIdNameExtNetwork(
            string[] idFilter, 
            string[] nameFilter,
            ExternalNetworkInterop[] externalNetwork)
        {
            // Non-administrators get an empty result here instead of an exception, so callers can
            // call this without checking rights first.
            if (!IsSysAdmin) {
                return new List<ProviderVdcInterop>();
            }
            if (!CommonUtil.IsEmpty(externalNetwork))
            {
                return GetCloudProviderVdcByIdNameExtNetwork(idFilter, nameFilter, externalNetwork);
            }
            return GetCloudProviderVdcByIdNameExtNetwork(idFilter, nameFilter);
        }

        #endregion get

        #region private

        private IEnumerable<ProviderVdcInterop> GetCloudProviderVdcByIdNameExtNetwork(
            string[] idFilter, 
            string[] nameFilter,
            ExternalNetworkInterop[] externalNetwork)
        {
            // Id and name filtering runs first, so the network check below only fetches views for
            // the remaining candidates.
            IEnumerable<ProviderVdcInterop> partiallyFilteredResult = GetCloudProviderVdcByIdNameExtNetwork(idFilter, nameFilter);
            foreach (ProviderVdcInterop providerVdc in partiallyFilteredResult)
            {
                // Prevalidate Provider Vdc if Network filter is specified
                try
                {
                    // The same view is also fetched inside CreateProviderVdc, so each candidate
                    // costs two view requests on this path.
                    var vellatroProviderVdc = Client.ConnectivityService.ViewClient.GetView<VELLATROProviderVdc>(providerVdc.Href);
                    if (!ExternalNetworkFilter(vellatroProviderVdc, externalNetwork))
                    {
                        // A provider VDC that offers none of the requested networks is dropped
                        // silently, without an error.
                        continue;
                    }
                }
                catch (CIException ciException)
                {
                    // No rights to view the resources should not be terminating error
                    ExceptionUtil.HandleAccessViolationExceptionNonTerminating(ciException);
                }

                // Also reached after a handled CIException from the view fetch, so an item whose
                // view could not be read is still returned unfiltered.
                yield return providerVdc;
            }
        }   

        /// <summary>
        /// Returns true when the filter is empty or when any requested network name equals any name
        /// in AvailableNetworks; for example, a filter of A and B against available B and C passes
        /// because of B.
        /// </summary>
        private bool ExternalNetworkFilter(VELLATROProviderVdc providerVdc, ExternalNetworkInterop[] externalNetwork)
        {
            if (!CommonUtil.IsEmpty(externalNetwork))
            {
                // A provider VDC with no available networks cannot match a non-empty filter.
                if (providerVdc.AvailableNetworks == null || CommonUtil.IsEmpty(providerVdc.AvailableNetworks.Network))
                {
                    return false;
                }

                // Names are compared with == as plain ordinal strings, so case must match exactly
                // and no wildcards apply.
                if (!Array.Exists(externalNetwork, network => Array.Exists(providerVdc.AvailableNetworks.Network, networkRef => networkRef.Name == network.Name)))
                {
                    return false;
                }
            }
            return true;
        }

        private IEnumerable<ProviderVdcInterop> GetCloudProviderVdcByIdNameExtNetwork(string[] idFilter, string[] nameFilter)
        {
            // A non-empty id list queries those entities directly; otherwise all references are
            // read from ProviderVdcLink.
            if (!CommonUtil.IsEmpty(idFilter))
            {
                // A null result from the query yields nothing instead of throwing.
                var entities = Client.QueryService.GetEntitiesByIds(idFilter);
                if (entities != null)
                {
                    foreach (Entity entity in entities)
                    {
                        // An entity is kept when no name filter is given or PsCommonUtil.MatchAny
                        // accepts its name against any pattern.
                        if (!CommonUtil.IsEmpty(nameFilter) && !PsCommonUtil.MatchAny(nameFilter, entity.Name))
                        {
                            continue;
                        }

                        ProviderVdcImpl providerVdc = null;
                        // The entity must carry an alternate link with the admin provider VDC
                        // media type; without it, a not-found error goes to the error service and
                        // the entity is skipped.
                        Link link = LinkUtil.GetLink(entity.Link, "alternate", "application/vnd.evteto.admin.vmwprovidervdc+xml");
                        if (link == null)
                        {
                            var ex = new CIEntityNotFoundException(entity.Id);
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                            continue;
                        }
                        try
                        {
                            providerVdc = CreateProviderVdc(link.Href, Client);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions that are not CIException are converted first, because
                            // ProcessError is called through a cast to CIException.
                            if (!(ex is CIException))
                            {
                                ex = ExceptionUtil.ConvertException(ex, 
                                    "CloudImpl_ProviderVdcServiceImpl_CreateProviderVdc", Client.ConnectionId);
                            }
                            CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)ex);
                        }
                        // Null when CreateProviderVdc caught an exception and returned nothing, or
                        // when the catch above ran; such items are skipped.
                        if (providerVdc == null)
                        {
                            continue;
                        }
                        yield return providerVdc;
                    } // end for
                } // end if
            }
            else
            {
                // A null list, such as after a handled access violation in GetAllProviderVdc,
                // yields an empty sequence.
                var references = GetAllProviderVdc();
                if (references != null)
                {
                    foreach (Reference reference in references)
                    {
                        // The name is checked on the reference before its view is fetched, so
                        // references that are filtered out cost no request.
                        if (!CommonUtil.IsEmpty(nameFilter) && !PsCommonUtil.MatchAny(nameFilter, reference.Name))
                        {
                            continue;
                        }

                        ProviderVdcImpl providerVdc = null;
                        try
                        {
                            // Uses the reference's Href directly, with no media type check as on
                            // the id path.
                            providerVdc = CreateProviderVdc(reference, Client);
                        }
                        catch (Exception ex)
                        {
                            if (!(ex is CIException))
                            {
                                ex = ExceptionUtil.ConvertException(ex, 
                                    "CloudImpl_ProviderVdcServiceImpl_CreateProviderVdc", Client.ConnectionId);
                            }
                            CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)ex);
                        }
                        if (providerVdc == null)
                        {
                            continue;
                        }

                        yield return providerVdc;
                    }
                }
            }
        }

        public ProviderVdcImpl CreateProviderVdc(Reference reference, CIClientImpl client)
        {
            // Needs a non-null reference; only its Href is used.
            return CreateProviderVdc(reference.Href, client);
        }

        public ProviderVdcImpl CreateProviderVdc(string href, CIClientImpl client)
        {
            ProviderVdcImpl providerVdc = null;
            try
            {
                // The view fetch, and any missing nested capacity object read below, can throw;
                // only CIException is caught here, so other exceptions reach the caller's
                // conversion.
                VELLATROProviderVdc vellatroProviderVdc = client.ConnectivityService.ViewClient.GetView<VELLATROProviderVdc>(href);

                // Entity
                string id = vellatroProviderVdc.Id;
                string name = vellatroProviderVdc.Name;
                string description = vellatroProviderVdc.Description;
                // CPU values are divided by 1000 with nullable arithmetic, so 2500 becomes 2.5 and
                // null stays null; memory and storage values go through ConvertMBToGB, while
                // IsEnabled.Value throws if IsEnabled is null.
                string type = vellatroProviderVdc.Type;
                // cpu allocation
                double? cpuAllocation = vellatroProviderVdc.ComputeCapacity.Cpu.Allocation / 1000d;
                // cpu total
                double cpuTotalAllocation = vellatroProviderVdc.ComputeCapacity.Cpu.Total / 1000d;
                // cpu overhead
                double? cpuOverhead = vellatroProviderVdc.ComputeCapacity.Cpu.Overhead / 1000d;
                // cpu used
                double? cpuUsed = vellatroProviderVdc.ComputeCapacity.Cpu.Used / 1000d;
                // HighestSupportedHardwareVersion
                var highestSupportedHardwareVersion = EnumConvertionUtil.ConvertToVMVersion(vellatroProviderVdc.HighestSupportedHardwareVersion);
                // isEnabled
                bool? isEnabled = vellatroProviderVdc.IsEnabled.Value;
                // Memory Allocation
                var memoryAllocation = UnitConverter.ConvertMBToGB((vellatroProviderVdc.ComputeCapacity.Memory.Allocation));
                // Memory Total Allocation
                decimal memoryTotalAllocation = UnitConverter.ConvertMBToGB(vellatroProviderVdc.ComputeCapacity.Memory.Total);
                // Memory Overhead
                var memoryOverhead = UnitConverter.ConvertMBToGB(vellatroProviderVdc.ComputeCapacity.Memory.Overhead);
                // Memory Used
                var memoryUsed = UnitConverter.ConvertMBToGB(vellatroProviderVdc.ComputeCapacity.Memory.Used);
                // Status
                ProviderVdcStatus status = EnumConvertionUtil.ConvertIntToCloudCloudProviderVdcStatus(vellatroProviderVdc.Status);

                // Storage Allocation
                var storageAllocation = UnitConverter.ConvertMBToGB(vellatroProviderVdc.StorageCapacity.Allocation);
                // Storage Total Allocation
                decimal storageTotalAllocation = UnitConverter.ConvertMBToGB(vellatroProviderVdc.StorageCapacity.Total);
                // Storage Overhead
                var storageOverhead = UnitConverter.ConvertMBToGB(vellatroProviderVdc.StorageCapacity.Overhead);
                // Storage Used
                var storageUsed = UnitConverter.ConvertMBToGB(vellatroProviderVdc.StorageCapacity.Used);

                // The raw view is passed along with the derived values, so the new object keeps
                // the full server data.
                providerVdc = new ProviderVdcImpl(
                    id,
                    name,
                    description,
                    href,
                    type,
                    client,
                    cpuAllocation,
                    cpuTotalAllocation,
                    cpuOverhead,
                    cpuUsed,
                    highestSupportedHardwareVersion,
                    isEnabled,
                    memoryAllocation,
                    memoryTotalAllocation,
                    memoryOverhead,
                    memoryUsed,
                    status,
                    storageAllocation,
                    storageTotalAllocation,
                    storageOverhead,
                    storageUsed,
                    vellatroProviderVdc);
            }
            catch (CIException ciException)
            {
                // No rights to view the resources should not be terminating error
                ExceptionUtil.SkipAccessViolationException(ciException);
            }
            // Null when a CIException was caught and SkipAccessViolationException returned
            // normally.
            return providerVdc;
        }

        /// <summary>
        /// Extract the <see cref="ProviderVdc"/> links.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<Reference> GetAllProviderVdc()
        {
            // Stays null on any failure, so callers must accept a null result.
            IEnumerable<Reference> results = null;
            try
            {
                // ProviderVdcLink must be assigned before this call.
                VELLATROProviderVdcReferences providerVdcReferences = Client.ConnectivityService.ViewClient.
                    GetView<VELLATROProviderVdcReferences>(_providerVdcLink.Href);
                results = providerVdcReferences.ProviderVdcReference;
            }
            catch (Exception ex)
            {
                if (!(ex is CIException))
                {
                    ex = ExceptionUtil.ConvertException(ex, "CloudImpl_ProviderVdcServiceImpl_GetAllProviderVdc", Client.ConnectionId);
                }
                // An access violation that the handler treats as non-terminating returns null
                // without going to the error service.
                if (ExceptionUtil.HandleAccessViolationExceptionNonTerminating((CIException)ex))
                {
                    return results;
                }
                // Other failures go to the error service; if that returns, the method still
                // returns null.
                CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)ex);
            }
            return results;
        }
        #endregion private
    }
}
