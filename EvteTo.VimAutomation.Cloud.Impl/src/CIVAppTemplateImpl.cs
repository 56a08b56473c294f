/*
 * Represents a vCloud vApp template. Its catalog, owner, VDC, status, publication flag,
 * gold-master flag, creation time and storage use are fixed at construction and returned
 * unchanged. The template view is loaded by Href on the first read of ExtensionData and cached.
 * CustomizeOnInstantiate, Description and StorageLease are derived from that view on each read, so
 * they cost a request only until the view has loaded.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using ResourceEntity = EvteTo.VimAutomation.Cloud.Views.ResourceEntity;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using System.Diagnostics;
   using Spring.Rest;
   internal class CIVAppTemplateImpl : CIObjectImpl, CIVAppTemplateInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo;
      private CIVAppStatus _status;
      private bool _published;
      private bool _isGoldMaster;
      private DateTime _created;
      private decimal _storageUsedGB;
      /// <summary>
      /// Catalog and VDC are readonly: set once by the constructor and never refreshed from the
      /// view.
      /// </summary>
      private readonly OrgVdc _orgVdc;
      private readonly Catalog _catalog;
      private CIUser _owner;
      private bool _customizeOnInstantiate;
      /// <summary>
      /// Null until the first successful load; while it is null, each ExtensionData read tries the
      /// fetch again.
      /// </summary>
      private VAppTemplate _extensionData;

      #region Static members
      [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Same reason as the one described for CIBookmark class.")]
      static CIVAppTemplateImpl()
      {
         _apiTypeInfo = new ApiTypeInfo(typeof(CIVAppTemplateImpl), "urn:vcloud:vapptemplate");
      }

      internal static ApiTypeInfo ApiTypeInfo
      {
         [DebuggerStepThrough]
         get { return _apiTypeInfo; }
      }
      #endregion

      public CIVAppTemplateImpl(string id, string name, string description,  string distinguishedNameKey, string href, string type,
         CIClient client, CIVAppStatus status, bool published, bool goldMaster,
         DateTime created, decimal storageUsedGB, Catalog catalog, CIUser owner, OrgVdc organizationVdc)
         : base( id, name, description, distinguishedNameKey, href, type, client )
      {
         _status = status;
         _storageUsedGB = storageUsedGB;
         _owner = owner;
         _catalog = catalog;
         _created = created;
         _isGoldMaster = goldMaster;
         _published = published;
         _orgVdc = organizationVdc;         
      }

      #region Properties

      public object ExtensionData
      {
         get
         {
            if (this._extensionData == null)
            {
               this.InitializeExtensionData();
            } //end if
            return this._extensionData;
         } //end get
      } //end property ExtensionData

      public CIVAppStatus Status
      {
         [DebuggerStepThrough]
         get { return _status; }
      }

      public bool Published
      {
         [DebuggerStepThrough]
         get { return _published; }
      }

      public bool IsGoldMaster
      {
         [DebuggerStepThrough]
         get { return _isGoldMaster; }
      }

      public DateTime Created
      {
         [DebuggerStepThrough]
         get { return _created; }
      }

      public decimal StorageUsedGB
      {
         [DebuggerStepThrough]
         get { return _storageUsedGB; }
      }

      public Catalog Catalog
      {
         [DebuggerStepThrough]
         get { return _catalog; }
      }

      public CIUser Owner
      {
         [DebuggerStepThrough]
         get { return _owner; }
      }

      public OrgVdc OrgVdc
      {
         [DebuggerStepThrough]
         get { return _orgVdc; }
      }

      public bool CustomizeOnInstantiate
      {
         get
         {
            // Recomputed from the view on every read; when the view cannot be loaded, the last
            // computed value, initially false, is returned.
            var vAppTemplate = (VAppTemplate) this.ExtensionData;
            if (vAppTemplate != null)
            {
               _customizeOnInstantiate = VAppTemplateServiceImpl.IsCustomizeOnInstantiate(vAppTemplate);
            }
            return _customizeOnInstantiate;
         } //end get
      } //end property CustomizeOnInstantiate

      /// <summary>
      /// Takes the description from the loaded view rather than the one passed to the constructor,
      /// and gives null when the view is unavailable.
      /// </summary>
      public override string Description
      {
         get 
         {
            string description = null;
            if (ExtensionData != null)
               description = ((VAppTemplate)ExtensionData).Description;
            return description; 
         }
      }

      public TimeSpan? StorageLease
      {
         get 
         {
            TimeSpan? storageLease = null; 
            if (ExtensionData != null)
            {
               // Scans the view's sections for the first lease section that carries a storage
               // lease.
               foreach (OvfEnvelopeSection section in ((VAppTemplate) ExtensionData).Section)
               {
                  LeaseSettingsSection lSectionTemp = section as LeaseSettingsSection;
                  if (lSectionTemp != null)
                  {
                     if (lSectionTemp.StorageLeaseInSeconds != null)
                     {
                        int storageLeaseSeconds = lSectionTemp.StorageLeaseInSeconds.Value;
                        // Here the form is TimeSpan(days, hours, minutes, seconds): 86400 seconds
                        // gives 1 day, and zero means no lease and gives null.
                        storageLease = (storageLeaseSeconds != 0 ? new TimeSpan(0, 0, 0, storageLeaseSeconds) : (TimeSpan?)null);
                        // The loop stops only after a storage value is found, so a lease section
                        // without one is passed over.
                        break;
                     }
                  }
               }
            }

            return storageLease; 
         }
      }
#endregion

      #region Methods
      /// <summary>
      /// Fetches the template view by Href. A CIException goes to the shared handler for lazily
      /// initialized objects; if that handler returns, _extensionData stays null and the next
      /// ExtensionData read tries again.
      /// </summary>
      private void InitializeExtensionData()
      {
         try
         {
            _extensionData = 
               CIClient.ConnectivityService.ViewClient.GetView<VAppTemplate>(this.Href);
         }
         catch (Types.V1.CIException e)
         {
            ExceptionUtil.HandleAccessViolationExeptionInLazyInitializedIObjects(e);
         }
      } //end method InitializeExtensionData
      #endregion
   } //end class CIVAppTemplateImpl
}
