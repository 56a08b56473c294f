/*
 * Represents a cloud VM whose basic facts (status, deleted flag, guest OS, CPU count, memory,
 * hardware version) are fixed at construction, while related objects load on first access. Org,
 * OrgVdc and VApp each turn a stored href into an id with IdUtil.GetIdFromUrl, query the matching
 * CIClient service and keep the first result. These lookups run inside an ErrorCallbackScope whose
 * callback accepts every error, and any CIException goes to ExceptionUtil. ExtensionData fetches
 * the Vm view by Id and swallows any exception, leaving it null. Description and ToVirtualMachine
 * both read from that view.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal class CIVMImpl : CIObjectImpl, CIVMInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo =
         new ApiTypeInfo(typeof(CIVMImpl), "urn:vcloud:vm");



      /// <summary>
      /// The description goes to the base as null because the Description property reads it from
      /// the Vm view instead.
      /// </summary>
      public CIVMImpl(string id, string name, string href, string type, CIClient client,
         string organizationHref, Org organization, string organizationVdcHref, string vappHref,
         VMVersion hardwareVersion, CIVAppStatus status, bool isDeleted,
         string guestOsFullName, int cpuCount, decimal memoryMB)
         : base(id, name, null, "CIVM", href, type, client)
      {
         _organizationHref = organizationHref;
         _org = organization;
         _organizationVdcHref = organizationVdcHref;
         _vappHref = vappHref;
         _memoryMB = memoryMB;
         _cpuCount = cpuCount;
         _guestOsFullName = guestOsFullName;
         _deleted = isDeleted;
         _status = status;
         _hardwareVersion = hardwareVersion;
      }

      /// <summary>
      /// Reading Description triggers the view fetch on first access; it yields null when the fetch
      /// fails or finds nothing.
      /// </summary>
      public override string Description
      {
         get { Vm vm = (Vm)ExtensionData; return vm == null ? null : vm.Description; }
      }

      public object ExtensionData
      {
         get
         {
            // _extensionData is null both before the first fetch and after a failed or empty one,
            // so each access retries until a view is found.
            if (_extensionData == null)
            {
               InitializeExtensionData();
            }
            return _extensionData;
         }
      }

      public CIVAppStatus Status
      {
         get { return _status; }
      }

      public bool Deleted
      {
         get { return _deleted; }
      }

      public string GuestOsFullName
      {
         get { return _guestOsFullName; }
      }

      public int CpuCount
      {
         get { return _cpuCount; }
      }

      public decimal MemoryMB
      {
         get { return _memoryMB; }
      }

      public decimal MemoryGB
      {
         // Computed on each call from MemoryMB through UnitConverter; no GB value is stored.
         get { return UnitConverter.ConvertMBToGB(MemoryMB); }
      }

      public VMVersion VMVersion
      {
         get { return _hardwareVersion; }
      }

      public Org Org
      {
         get
         {
            // Same retry pattern: if the lookup finds nothing or an exception is handled, _org
            // stays null and the next access queries again.
            if (_org == null)
            {
               InitializeOrganization();
            }
            return _org;
         }
      }

      public OrgVdc OrgVdc
      {
         get
         {
            if (_orgVdc == null)
            {
               InitializeOrganizationVdc();
            }
            return _orgVdc;
         }
      }

      public CIVApp VApp
      {
         get
         {
            if (_vApp == null)
            {
               InitializeVApp();
            }
            return _vApp;
         }
      }

      private void InitializeOrganization()
      {
         try
         {
            // SkipErrorCallback returns true from ProcessError for every error, and the scope
            // installs it only for the duration of this lookup.
            using (new ErrorCallbackScope(new SkipErrorCallback()))
            {
               // The id is extracted from the organization href using the Org type's id name; the
               // break keeps only the first result and stops enumeration.
               foreach (Org result in
                  CIClient.OrganizationService.GetCloudOrganizationById(
                     new string[] { IdUtil.GetIdFromUrl(_organizationHref, OrgImpl.ApiTypeInfo.IdTypeName) }))
               {
                  _org = result;
                  break;
               }
            }
         }
         catch (CIException e)
         {
            // The exception goes to ExceptionUtil, and _org is left as it was unless the loop set
            // it before the throw.
            ExceptionUtil.HandleAccessViolationExeptionInLazyInitializedIObjects(e);
         }
      }

      private void InitializeOrganizationVdc()
      {
         try
         {
            using (new ErrorCallbackScope(new SkipErrorCallback()))
            {
               // Same shape as the organization lookup, using the OrgVdc type's id name on the
               // stored VDC href.
               foreach (OrgVdc result in CIClient.OrganizationVdcService.GetOrganizationVdc(
                  new string[] { IdUtil.GetIdFromUrl(_organizationVdcHref, OrgVdcImpl.ApiTypeInfo.IdTypeName) }))
               {
                  _orgVdc = result;
                  break;
               }
            }
         }
         catch (CIException e)
         {
            ExceptionUtil.HandleAccessViolationExeptionInLazyInitializedIObjects(e);
         }
      }

      private void InitializeVApp()
      {
         try
         {
            using (new ErrorCallbackScope(new SkipErrorCallback()))
            {
               // Same shape again, using the vApp type's id name on the stored vApp href.
               foreach (CIVApp result in
                  CIClient.VAppService.GetCloudVApp(new string[] { IdUtil.GetIdFromUrl(_vappHref, CIVAppImpl.ApiTypeInfo.IdTypeName) }))
               {
                  _vApp = result;
                  break;
               }
            }
         }
         catch (CIException e)
         {
            ExceptionUtil.HandleAccessViolationExeptionInLazyInitializedIObjects(e);
         }
      }

      private void InitializeExtensionData()
      {
         try
         {
            ViewServiceImpl viewService = CIClient.ViewService;
            // The view is looked up by this VM's Id, and the first result is kept. The empty catch
            // swallows every exception, so a failure leaves _extensionData unchanged.
            foreach (Vm result in viewService.GetCiView(new String[] {Id}))
            {
               _extensionData = result;
               break;
            }
         }
         catch (Exception)
         {
         }
      }

      #region VmRelatedObject implementation

      internal static ApiTypeInfo ApiTypeInfo
      {
         [System.Diagnostics.DebuggerStepThrough] get { return _apiTypeInfo; }
      }

      /// <summary>
      /// This is an iterator, so nothing runs until it is enumerated. It calls
      /// InitializeExtensionData unconditionally, refreshing the view even when one is cached, and
      /// yields nothing when no view is found.
      /// </summary>
      public IEnumerable<VirtualMachine> ToVirtualMachine()
      {
         InitializeExtensionData();
         if (_extensionData == null)
         {
            yield break;
         }
         // Reads the vSphere-side info from the view's VCloudExtension using the connectivity
         // service's view client.
         IList<VmVimInfo> vimInfos = VCloudExtensionUtil.GetVmVimInfo(_extensionData.VCloudExtension,
         CIClient.ConnectivityService.ViewClient);

         foreach (VmVimInfo vmVimInfo in vimInfos)
         {
            // Entries without an object reference are skipped; each remaining reference is
            // resolved through VIObjectInteropService, and every VM returned is yielded.
            if (vmVimInfo.VmVimObjectRef != null)
            {
               IEnumerable<VirtualMachine> viVms = CIClient.VIObjectInteropService.GetVirtualMachine(
                              new VimObjectRef[] { vmVimInfo.VmVimObjectRef });

               foreach (VirtualMachine virtualMachine in viVms)
               {
                  yield return virtualMachine;
               }
            }
         }
      }

      #endregion

      #region private

      /// <summary>
      /// The hrefs are set once in the constructor, while the lazily loaded objects beside them are
      /// not readonly, so they can be filled on first access.
      /// </summary>
      private readonly string _organizationHref;
      private Org _org;
      private readonly string _organizationVdcHref;
      private OrgVdc _orgVdc;
      private readonly string _vappHref;
      private CIVApp _vApp;
      private readonly VMVersion _hardwareVersion;

      private readonly CIVAppStatus _status;
      private readonly bool _deleted;
      private readonly string _guestOsFullName;
      private readonly int _cpuCount;
      private readonly decimal _memoryMB;

      private Vm _extensionData;

      /// <summary>
      /// ProcessError returns true for every VimException, whatever its content.
      /// </summary>
      private class SkipErrorCallback : ErrorCallback
      {
         public bool ProcessError(VimException ex)
         {
            return true;
         }
      }

      #endregion
   }
}
