/*
 * OrgImpl is an organization object that loads its data lazily and is the base for AdminOrgImpl.
 * The FullName and ExtensionData getters, and the overridden Href and Type getters, all call
 * Initialize. On first use, Initialize fetches the organization by Id through the client's
 * OrganizationService and copies the base fields and own fields from the result. Setters store
 * values without loading.
 */
using System;
using System.Diagnostics;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using Views;
   using Interop.V1;

   using Types.V1;

   internal class OrgImpl : CIObjectImpl, OrgInterop
   {
      private String _fullName;
      private Views.Org _extensionData;

      /// <summary>
      /// Its name is used by OrganizationCache to pull organization ids out of hrefs.
      /// </summary>
      static readonly ApiTypeInfo _apiTypeInfo = new ApiTypeInfo(typeof(OrgImpl), "urn:vcloud:org"); 
      internal static ApiTypeInfo ApiTypeInfo { [DebuggerStepThrough] get { return _apiTypeInfo; } }

      // Inherited from CIObject
      public override string Href { get { Initialize(); return base.Href;  } internal set { base.Href = value; } }
      /// <summary>
      /// Reading Type can trigger a service fetch; setting it does not.
      /// </summary>
      internal override string Type { get { Initialize(); return base.Type;} set { base.Type = value; } }

      #region Useful Attributes

      public String FullName { get { Initialize(); return _fullName; } }
      public object ExtensionData { get { Initialize(); return _extensionData; } }

      #endregion Useful Attributes

      #region Constructors

      public OrgImpl(String id, String name, String fullName, String description, String href, String type, CIClient client, Views.Org extensionData)
         : base(id, name, description, "Org", href, type, client)
      {
         _fullName = fullName;
         _extensionData = extensionData;
      }

      /// <summary>
      /// Constructor for creating an uninitialized organization.
      /// </summary>
      public OrgImpl(String id, String name, CIClient client)
         : base(id, name, null, "Org", null, null, client)
      {
         IsInitialized = false;
      }

      /// <summary>
      /// Builds an organization known only by name, with a null id, description, href and type.
      /// </summary>
      public OrgImpl(String name, CIClientImpl client)
         : base(null, name, null, "Org", null, null, client)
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

         // The cast works only if the service returns an OrgImpl or a subclass such as
         // AdminOrgImpl; any other non-null type makes it throw.
         var result = (OrgImpl) CIClient.OrganizationService.GetOrganization(Id);
         Initialize(result);

         // Set after copying, so if the fetch throws, the object stays unloaded and the next read
         // tries again.
         IsInitialized = true;
      }

      protected void Initialize(OrgImpl organization)
      {
         base.Initialize(organization);
         // Derived class initializes it's own properties
         CopyData(organization);
      }

      private void CopyData(OrgImpl result)
      {
         _fullName = result._fullName;
         _extensionData = result._extensionData;
      }

      #endregion CloudResource - Overridable Method Implementation
   }
}
