/*
 * AdminOrgImpl adds admin-level flags, quotas and counts to an organization object and loads them
 * lazily. Each property getter calls Initialize. On first use, Initialize fetches the organization
 * by Id through the client's OrganizationService and casts the result to AdminOrgImpl. It then
 * copies the inherited fields and the admin fields into this instance and marks it initialized.
 * The full constructor takes every value up front, while the short one leaves the admin fields at
 * their defaults until a property is read.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using Views;
   using Interop.V1;

   using Types.V1;

   /// <summary>
   /// Inherits name, full name, extension data and lazy loading from OrgImpl, and keeps its own
   /// copy of the admin values.
   /// </summary>
   internal class AdminOrgImpl : OrgImpl, AdminOrgInterop
   {
      private Boolean _enabled;
      private Boolean _canPublish;
      /// <summary>
      /// Nullable quota values are stored and returned exactly as passed, so a null stays null.
      /// </summary>
      private Int32? _deployedVMQuota;
      private Int32? _storedVMQuota;
      private Int32 _vDCCount;
      private Int32 _catalogCount;
      private Int32 _vApps;

      #region Constructors

      public AdminOrgImpl(String id, String name, String fullName, String description, Int32 vDcCount, Int32 catalogCount, Int32 vAppsCount,
         Boolean enabled, Boolean canPublish, Int32? deployedVMQuota, Int32? storedVMQuota, String href, String type, CIClient client, Views.AdminOrg extensionData)
         : base(id, name, fullName, description, href, type, client, extensionData)
      {
         _vDCCount = vDcCount;
         _storedVMQuota = storedVMQuota;
         _deployedVMQuota = deployedVMQuota;
         _canPublish = canPublish;
         _enabled = enabled;
         _vApps = vAppsCount;
         _catalogCount = catalogCount;
      }

      /// <summary>
      /// The base constructor marks the object as not initialized, so the first admin property read
      /// fetches the full data.
      /// </summary>
      public AdminOrgImpl(String id, String name, CIClient client) : base(id, name, client)
      {
         
      }

      #endregion Constructors

      #region CloudResource - Overridable Method Implementation

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         // The cast throws if the service returns a non-null organization that is not an
         // AdminOrgImpl.
         var result = (AdminOrgImpl) CIClient.OrganizationService.GetOrganization(Id);
         Initialize(result);

         // Set only after copying, so if the fetch or cast throws, the object stays unloaded and
         // the next property read tries again.
         IsInitialized = true;
      }

      /// <summary>
      /// The OrgImpl overload runs first so the inherited fields are filled before the admin fields
      /// are copied from the same source.
      /// </summary>
      protected void Initialize(AdminOrgImpl org)
      {
         base.Initialize(org);
         // Implemented type initializes it's own properties
         CopyData(org);
      }

      private void CopyData(AdminOrgImpl result)
      {
         _enabled = result._enabled;
         _canPublish = result._canPublish;
         _deployedVMQuota = result._deployedVMQuota;
         _storedVMQuota = result._storedVMQuota;
         _vDCCount = result._vDCCount;
         _catalogCount = result._catalogCount;
         _vApps = result._vApps;

      }

      #endregion CloudResource - Overridable Method Implementation

      #region Useful Attributes

      public Boolean Enabled { get { Initialize(); return _enabled; } }
      public Boolean CanPublish { get { Initialize(); return _canPublish; } }
      public Int32? DeployedVMQuota { get { Initialize(); return _deployedVMQuota; } }
      public Int32? StoredVMQuota { get { Initialize(); return _storedVMQuota; } }
      public Int32 VdcCount { get { Initialize(); return _vDCCount; } }
      public Int32 CatalogCount { get { Initialize(); return _catalogCount; } }
      public Int32 VAppCount { get { Initialize(); return _vApps; } }

      #endregion Useful Attributes
   }
   
}
