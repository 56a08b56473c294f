/*
 * CatalogImpl is a catalog object whose property getters load its data lazily. On the first
 * property read, Initialize asks the client's CatalogService for the catalog with this Id. It
 * takes the first result and copies the base fields and the catalog fields from it. The short
 * constructor builds an unloaded placeholder from id, href and name, while the full constructor
 * receives every value directly. ApiTypeInfo pairs this class with the name urn:vcloud:catalog.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using Views;
   using Interop.V1;

   using Types.V1;
   using Util10;

   /// <summary>
   /// Keeps its own copy of the catalog values, including the parent organization and owner
   /// objects, and returns them through getters that load on demand.
   /// </summary>
   internal class CatalogImpl : CIObjectImpl, CatalogInterop
   {
      private Boolean _published;
      private Boolean _shared;
      private DateTime _created;
      private Int32 _templateCount;
      private Int32 _mediaCount;
      private Views.Catalog _extensionData;
      private Types.V1.Org _org;
      private CIUser _owner;

      /// <summary>
      /// A single static instance shared by all catalogs, reached through the ApiTypeInfo property.
      /// </summary>
      static readonly ApiTypeInfo _apiTypeInfo = new ApiTypeInfo(typeof (CatalogImpl), "urn:vcloud:catalog"); 
		internal static ApiTypeInfo ApiTypeInfo { [DebuggerStepThrough] get { return _apiTypeInfo; } }

      /// <summary>
      /// Passes an empty description and type, and marks the object unloaded so the first property
      /// read fetches the full catalog.
      /// </summary>
      public CatalogImpl(String id, String href, String name, CIClient client)
         : base(id, name, "", "Catalog", href, "", client)
      {
         IsInitialized = false;
      }

      /// <summary>
      /// Takes every value directly, so no service call is needed to fill the catalog-specific
      /// fields.
      /// </summary>
      public CatalogImpl(String id, String name, String description, Boolean published, Boolean shared, DateTime createdOn, CIUser owner,
                          Int32 templateCount, Int32 mediaCount, String href, String type, Types.V1.Org parentOrganization, CIClientImpl client, Views.Catalog extensionData)
         : base(id, name, description, "Catalog", href, type, client)
      {
         _org = parentOrganization;
         _published = published;
         _extensionData = extensionData;
         _mediaCount = mediaCount;
         _templateCount = templateCount;
         _created = createdOn;
         _shared = shared;
         _owner = owner;
      }

      #region Useful Attributes

      public Boolean Published { get { Initialize(); return _published; } }
      public Boolean Shared { get { Initialize(); return _shared; } }
      public DateTime Created { get { Initialize(); return _created; } }
      public Types.V1.Org Org { get { Initialize(); return _org; } }
      public CIUser Owner { get { Initialize(); return _owner; } }
      public Int32 VAppTemplateCount { get { Initialize(); return _templateCount; } }
      public Int32 MediaCount { get { Initialize(); return _mediaCount; } }

      /// <summary>
		/// Object containing the additional data. 
		/// For type Views.Catalog 
		/// </summary>
		public object ExtensionData { get { Initialize(); return _extensionData; } }

      #endregion Useful Attributes

      #region Overridable Methods

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         CatalogImpl result = null;

         // The id is sent as a one-element array; only the first catalog returned is used, and any
         // others are ignored.
         IEnumerable<CatalogInterop> catalogResults = CIClient.CatalogService.GetCloudCatalog(new String[] {Id});
         foreach (var catalog in catalogResults)
         {           
            result = (CatalogImpl)catalog;
            break;
         }
         
         // This is true when we make the actual GetCatalog call - Checking for safety purposes
         if (result != null)
         {
            Initialize(result);
         }

         // Reached only when GetCloudCatalog and the cast did not throw; an exception leaves the
         // object unloaded so a later read retries.
         IsInitialized = true;
      }

      /// <summary>
      /// The base overload copies the inherited fields before the catalog fields are taken from the
      /// same source.
      /// </summary>
      protected void Initialize(CatalogImpl value)
      {
         base.Initialize(value);
         // Derived class initializes it's own properties
         CopyData(value);
      }

      private void CopyData(CatalogImpl value)
      {
         _org = value._org;
         _published = value._published;
         _extensionData = value._extensionData;
         _mediaCount = value._mediaCount;
         _templateCount = value._templateCount;
         _created = value._created;
         _shared = value._shared;
         _owner = value._owner;
      }

      #endregion Overridable Methods
   }
}
