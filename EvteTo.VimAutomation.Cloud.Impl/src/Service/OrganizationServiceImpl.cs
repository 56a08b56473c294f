using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Views;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using Org = EvteTo.VimAutomation.Cloud.Views.Org;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class OrganizationServiceImpl : BaseServiceImpl, OrganizationService
   {

      private OrganizationCache _organizationCache;
      private string _systemOrganizationId;

      /// <summary>
      /// Organization Service default constructor
      /// </summary>
      /// <param name="client">The Cloud Object Model client object</param>
      public OrganizationServiceImpl(CIClientImpl client)
         : base(client)
      {
         _organizationCache = new OrganizationCache(client);
      }

      /// <summary>
      /// Gets the ID of the system organization
      /// </summary>
      public string SystemOrganizationId
      {
         get
         {
            // Attempt to get it from the REST API
            if ((_systemOrganizationId == null) && IsSysAdmin)
               _systemOrganizationId = GetSystemOrganizationId();

            return _systemOrganizationId;
         }
      }

      /// <summary>
      /// Get the list of organizations in the system.
      /// The organization is filtered by the name(s) passed in the Url. 
      /// System administrators will receive organizations with
      /// detailed information
      /// </summary>
      /// <param name="nameFilter">Array of organization name filters. Full names or wildcard (*) patterns are supported.</param>
      /// <returns>A list of organizations that match the query specification</returns>
      public IEnumerable<OrgInterop> GetCloudOrganization(string[] nameFilter)
      {
         //Query for all organizations and their metadata
         var orgReferences = GetOrgReferences();
         // A null list means the reference request failed and the handler returned instead of
         // throwing. The listing then yields nothing rather than failing.
         if (orgReferences == null)
            yield break;

         foreach (var orgReference in orgReferences)
         {
            OrgInterop organization = null;
            // This is an iterator, so view requests and error reports happen only as the caller
            // enumerates, one organization at a time.
            try
            {
               //Dont populate organization if it does not match the filter
               if (!Sdk.Util10.CommonUtil.IsEmpty(nameFilter) && !Sdk.Util10Ps.CommonUtil.MatchAny(nameFilter, orgReference.Name))
                  continue;

               organization = GetOrganization(orgReference);
            }
            catch (CIEntityNotFoundException e)
            {
               // The organization was deleted in the middle of the query
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               // A per-organization error is reported and the loop moves on, so one bad
               // organization does not stop the listing.
               continue;
            }
            catch (Exception e)
            {
               // Other errors are converted with this listing's error ID before reporting, then
               // skipped like a missing organization.
               var exception = ExceptionUtil.ConvertException(
                  e, "CloudImpl_OrganizationServiceImpl_GetCloudOrganization", Client.ConnectionId);
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
               continue;
            }

            if (organization != null)
               yield return organization;
         }
      }

      /// <summary>
      /// Get the list of organizations in the system.
      /// The organization is filtered by the ID(s) passed in the Url 
      /// Sytem Admins will receive back organizations with 
      /// detailed information
      /// </summary>
      /// <param name="idFilter">Array of organization ID filters.</param>
      /// <returns>A list of organizations that match the query specification</returns>
      public IEnumerable<OrgInterop> GetCloudOrganizationById(string[] idFilter)
      {
         // Each ID costs one view request, and IDs are returned in the given order. A duplicate ID
         // is fetched and yielded again.
         foreach (var orgId in idFilter)
         {
            OrgInterop organization = null;
            try
            {
               organization = GetOrganization(orgId);
            }
            catch (CIEntityNotFoundException e)
            {
               // The organization was deleted in the middle of the query
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               continue;
            }
            catch (Exception e)
            {
               // Same handling as the name listing, but with its own error ID so the failing path
               // can be told apart.
               var exception = ExceptionUtil.ConvertException(
                  e, "CloudImpl_OrganizationServiceImpl_GetCloudOrganization_FilterById", Client.ConnectionId);
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
               continue;
            }

            if (organization != null)
               yield return organization;
         }
      }

      #region Helper Methods

      /// <summary>
      /// Gets the list of organzation references the user has access to
      /// </summary>
      /// <returns>The list of organzation references</returns>
      private IEnumerable<Reference> GetOrgReferences()
      {
         IEnumerable<Reference> _orgReferenceList = null;
         try
         {
            _orgReferenceList = Client.ConnectivityService.ViewClient.GetView<OrgList>(((Reference)Client.ConnectivityService.OrgListLink).Href).Org;
         }
         catch (CIException ciException)
         {
            // Access violations are handled here. The list stays null if the handler returns.
            ExceptionUtil.HandleAccessViolationExceptionTerminating(ciException);
         }

         return _orgReferenceList;
      }

      /// <summary>
      /// Returns the OrgImpl containing minimalistic information about the org
      /// that the user has access to. The Url of the org is built based on the 
      /// name and its reference is passed in the CloudObject element of the OrgImpl.
      /// </summary>
      /// <param name="reference">Organization reference</param>
      /// <returns>OrgImpl with its CloudObject element referencing the specified org</returns>
      public OrgInterop GetOrganization(Reference reference)
      {
         // The organization ID is taken from the reference's Href. A full view is then fetched for
         // it.
         return GetOrganization(IdUtil.GetIdFromUrl(reference.Href, OrgImpl.ApiTypeInfo.IdTypeName));
      }

      /// <summary>
      /// Returns the list of organizations based on the logged in user's visibility
      /// </summary>
      /// <returns>A list of organizations in the system</returns>
      public IEnumerable<OrgInterop> GetOrganizations()
      {
         IEnumerable<QueryResultOrgRecord> orgs = Client.QueryService.GetIdRecords<QueryResultOrgRecord>();
         // Items may be null for non-administrators when GetOrganization finds no visible entity.
         foreach (var org in orgs)
         {
            yield return GetOrganization(org.Id, org.Name);
         }
      }

      #endregion Helper Methods

      /// <summary>
      /// Get the cloud organization that correpsonds to the provided id.
      /// </summary>
      /// <param name="id">The id of the organization 
      /// to get.</param>
      /// <exception cref="CloudException">If an error occurs while
      /// retrieving the cloud organization with the given id.</exception>
      /// <returns>The cloud organization that corresponds to the 
      /// provided id.</returns>
      public OrgInterop GetOrganization(string id)
      {
         OrgImpl lazyOrganization = null;
         // A null view level requests the default view. Whether the returned object is an AdminOrg
         // depends on the caller's permissions.
         SchemaConvertable organizationView = Client.ConnectivityService.ViewClient.GetView(id, (CIViewLevel?) null);
         lazyOrganization = CreateOrganizationObject((Org) organizationView);

         return lazyOrganization;
      }

      /// <summary>
      /// Creates an OrgImpl or AdminOrgImpl object, based on the type of the Org view.
      /// </summary>
      /// <param name="orgView">The Org view from which to create the object</param>
      private OrgImpl CreateOrganizationObject(Org orgView)
      {
         OrgImpl lazyOrganization = null;

         // A null view yields null, which the listing methods filter out.
         if (orgView != null)
         {
            // Object being instantiated depends on user permissions
            if (orgView is AdminOrg)
            {
               lazyOrganization = CreateAdminOrganizationObject((AdminOrg) orgView);
            }
            else
            {
               lazyOrganization = CreateUserOrganizationObject(orgView);
            }
         }

         return lazyOrganization;
      }

      private AdminOrgImpl CreateAdminOrganizationObject(AdminOrg org)
      {
         // If org view object, query for additional information
         var queryOrgRecord = Client.QueryService.GetHrefRecordByView<QueryResultOrgRecord>(
            org.Id, org.Name, OrgImpl.ApiTypeInfo.IdTypeName);

         // The view exists but the query record is missing, for example when the organization was
         // removed between the two requests. This is reported as not found so listings skip it.
         if (queryOrgRecord == null)
         {
            throw new CIEntityNotFoundException(org.Id);
         }

         // Construct organization from params
         AdminOrgImpl lazyOrganization = new AdminOrgImpl(
               org.Id, queryOrgRecord.Name, org.FullName, org.Description,
               queryOrgRecord.NumberOfVdcs ?? -1, queryOrgRecord.NumberOfCatalogs ?? -1,
               queryOrgRecord.NumberOfVApps ?? -1, queryOrgRecord.IsEnabled ?? false, queryOrgRecord.CanPublishCatalogs ?? false,
               queryOrgRecord.DeployedVMQuota, queryOrgRecord.StoredVMQuota, org.Href, org.Type, Client, org);

         return lazyOrganization;
      }

      private OrgImpl CreateUserOrganizationObject(Org org)
      {
         OrgImpl lazyOrganization = new OrgImpl(
            org.Id, org.Name, org.FullName, org.Description, org.Href, org.Type, Client, org);

         return lazyOrganization;
      }

      /// <summary>
      /// Returns the organization OrgImpl from resourceList organizations, based on a 
      /// given name. The Url of the organization is built based on the 
      /// name and is returned in the OrgImpl object.
      /// </summary>
      /// <returns>OrgImpl object fromt eh resourceList organizations, based on a 
      /// given name or null if not found</returns>
      internal OrgImpl GetOrganization(string orgId, string name)
      {
         OrgImpl org;

         // For system administrators no server request is made here, and every organization is
         // built as an admin organization.
         if (this.IsSysAdmin)
         {
            // Assume that all queried Org objects are adminorgs
            org = new AdminOrgImpl(orgId, name, Client);
         }
         else
         {
            // Lazy loaded object needs a cached HREF in its core object
            Entity orgEntity = null;
            try
            {
               orgEntity = Client.QueryService.GetEntityById(orgId);
            }
            catch (CIException e)
            {
               ExceptionUtil.SkipAccessViolationException(e);
            }

            // No entity, including the case where an access violation was skipped above, means the
            // user cannot see the organization. Null is returned and listing callers drop it.
            if (orgEntity == null)
               return null;

            // Get the link type by the type name of the view
            Link implLink = LinkUtil.GetLinkByType(orgEntity.Link, "application/vnd.evteto.admin.organization+xml");
            // The link media type decides the object type: an admin link gives an admin
            // organization. With neither an admin link nor a user link, the organization is
            // treated as not found.
            if (implLink != null)
            {
               org = new AdminOrgImpl(orgId, name, Client);
            }
            else
            {
               Link orgLink = LinkUtil.GetLinkByType(orgEntity.Link, "application/vnd.evteto.vcloud.org+xml");
               if (orgLink == null)
               {
                  throw new CIEntityNotFoundException(orgId);
               }
               org = new OrgImpl(orgId, name, Client);
            }
         }

         return org;
      }

      /// <summary>
      /// Gets the organization that the cloud user is currently connected to.
      /// </summary>
      /// <returns>The currently connected OrgImpl.</returns>
      public OrgInterop GetConnectedOrganization()
      {
         return GetOrganization(Client.ConnectivityService.ConnectedOrgId, Client.ConnectivityService.Org);
      }

      /// <summary>
      /// Create new org
      /// </summary>
      /// <param name="name">Short name</param>
      /// <param name="fullName">Long name</param>
      /// <param name="descritpion">Org description</param>
      /// <returns></returns>
      public OrgInterop NewOrg(string name, string fullName, string descritpion)
      {
         // org creation is allowed only for sysadmins
         Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrgServiceImpl_NewOrg_OperationName);
         OrgImpl org = null;

         // use sysadmin level
         VCloud vcloud = Client.ConnectivityService.ViewCloudServer.GetAdmin();
         // create org view for the new peration and store data inside.
         AdminOrg createOrg = new AdminOrg();
         createOrg.Name = name;
         createOrg.FullName = fullName;
         // A null description is sent as an empty string.
         createOrg.Description = descritpion ?? "";
         createOrg.Settings = new OrgSettings();

         // creat the view on the server
         try
         {
            createOrg = vcloud.CreateOrg(createOrg);
            // A new organization is enabled right after creation. A failure in either step is
            // converted to the same error, so a failed Enable can leave a created but disabled
            // organization on the server.
            createOrg.Enable();
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationServiceImpl_NewCloudOrganization", Client.ConnectionId);
         }

         org = CreateOrganizationObject(createOrg);

         // return the new org object
         return org;
      }

      /// <summary>
      /// Modifies an existing organization
      /// </summary>
      /// <param name="org">an organization to be modified</param>
      /// <param name="name">new organization name</param>
      /// <param name="fullName">new organization full name</param>
      /// <param name="description">new organization description</param>
      /// <param name="enabled">new organization enabled status</param>
      /// <returns>an updated organization</returns>
      public OrgInterop SetOrg(OrgInterop org, string name, string fullName, string description, bool? enabled)
      {
         // validate user access over the specified organization
         ValidateAdminOrgAccess(org);

         // Operations like org enable/disable or setting a new name are administrative operations.
         // Perform validation of the user permissions. Note that we allow modification of the
         // org full name and description to non-administrative operations.

         if (enabled != null || !String.IsNullOrEmpty(name))
         {
            // Only a rename or an enable/disable change requires a system administrator. Full name
            // and description may be changed by any user who passed the admin-org check above.
            Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrgServiceImpl_SetOrg_SettingOrgNameOrEnabled);
         }
         OrgInterop updatedOrg = null;

         // Create new admin org view object corresponging to the
         // specified organization.
         AdminOrg adminOrg = new AdminOrg(org.Href, Client.ConnectivityService.ViewClient);

         try
         {
            // Get the latest modification of the org object and proceed with 
            // changes.
            adminOrg.UpdateViewData();

            // process name, full name and description
            if (!String.IsNullOrEmpty(name) || !String.IsNullOrEmpty(fullName) || description != null)
            {
               // modifications needed            
               adminOrg.Name = name ?? adminOrg.Name;
               // A null argument keeps the value just read from the server, so only the supplied
               // fields change.
               adminOrg.FullName = fullName ?? adminOrg.FullName;
               adminOrg.Description = description ?? adminOrg.Description;
               adminOrg.UpdateServerData();
            }

            // process org enabled status
            if (enabled != null && enabled != adminOrg.IsEnabled)
            {
               // modification needed
               if (enabled.Value)
                  adminOrg.Enable();
               else
                  adminOrg.Disable();
            }
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationServiceImpl_SetOrg_CIError", Client.ConnectionId);
         }
         // retrieve the modified organization 
         updatedOrg = this.GetOrganization(adminOrg.Id, adminOrg.Name);

         return updatedOrg;
      }

      /// <summary>
      /// Removes the sepcified organization. If the force flag is
      /// specified, the organizaiton is disabled first.
      /// </summary>
      /// <param name="org">Organization object</param>
      /// <param name="force">The org is disabled prior to deletion</param>
      public void RemoveOrg(OrgInterop org, bool force)
      {
         bool orgDisabled = false;

         // org deletion is allowed only for sysadmins
         Client.ConnectivityService.AssertUserIsSysAdmin(Strings.CloudImpl_OrgServiceImpl_RemoveOrg_OperationName);

         AdminOrg adminOrg = null;

         // construct the admin org src object
         adminOrg = new AdminOrg(org.Href, Client.ConnectivityService.ViewClient);
         try
         {
            // get the latest data of the organization
            adminOrg.UpdateViewData();

            // disable org if enabled and has a request to force the operation
            if (adminOrg.IsEnabled != null && (bool)adminOrg.IsEnabled)
            {
               if (force)
               {
                  adminOrg.Disable();
                  orgDisabled = true;
               }
            }
            // perform deletion on the server
            adminOrg.Delete();
         }
         catch (Exception e)
         {
            // if the org was disabled in the beginning, try to enable it back
            if (orgDisabled)
               adminOrg.Enable();
            throw ExceptionUtil.ConvertException(e, "CloudImpl_OrganizationServiceImpl_RemoveOrg_CIError", Client.ConnectionId);
         }
      }

      private void ValidateAdminOrgAccess(OrgInterop org)
      {
         // Only admin organization objects may be modified. A plain organization is read-only for
         // this user, so access is refused before any server call.
         if (!(org is AdminOrgInterop))
         {
            // Org is a non-admin org; non-admin orgs are readonly
            throw new NoPermission(
               "CloudImpl_OrganizationServiceImpl_ValidateAdminOrgAccess_NotEnoughPermissions",
               VimException.ErrorCategory.PermissionError, Strings.CloudImpl_OrganizationServiceImpl_ValidateAdminOrgAccess_NotEnoughPermissions,
               VimException.VimExceptionSeverity.ErrorSevere,
               org,
               null,
               Strings.CloudImpl_OrganizationServiceImpl_ValidateAdminOrgAccess_TryMorePrivilegedUser,
               Client.ConnectionId, null, null, null, null, null, null);
         }
      }

      /// <summary>
      /// Builds and returns a OrgImpl object based on the passed parameter.
      /// The method retrieves the HREF link to the organization through the cache and links it to the
      /// OrgImpl's CloudObject property
      /// </summary>
      /// <param name="id">Organzation URN ID</param>
      /// <returns>OrgImpl object referencing the appropriate organization</returns>
      private OrgImpl GetOrganizationUsingCache(string id)
      {
         return _organizationCache.GetOrganization(id);
      }

      /// <summary>
      /// Gets an empty organization for a specified organization ID
      /// </summary>
      public OrgImpl GetLazyOrganization(string orgId)
      {
         // The connected organization is built directly from connection data. Every other ID goes
         // through the organization cache.
         return (orgId == Client.ConnectivityService.ConnectedOrgId) ?
                              GetOrganization(Client.ConnectivityService.ConnectedOrgId, Client.ConnectivityService.Org) :
                              GetOrganizationUsingCache(orgId);
      }

      /// <summary>
      /// Helper function to query for the ID of the system organization
      /// </summary>
      /// <returns>The uuid of the system organization, if found</returns>
      private string GetSystemOrganizationId()
      {
         string systemOrgId = null;

         // Query for the users that are logged in
         IEnumerable<QueryResultAdminUserRecord> loggedInUsers = Client.QueryService.GetHrefRecordsByExactName<QueryResultAdminUserRecord>(Client.ConnectivityService.LoggedInUser, true);
         // Every user record with the logged-in user's exact name is checked, and one Org view is
         // fetched per record until a match.
         foreach (var qUser in loggedInUsers)
         {
            // Get the organization of the system
            Org org = Client.ConnectivityService.ViewClient.GetView<Org>(qUser.Org);
            // The name comparison ignores case. The first match wins, and if no record matches,
            // null is returned.
            if (String.Equals(org.Name, SystemOrganizationName, StringComparison.OrdinalIgnoreCase))
            {
               systemOrgId = org.Id;
               break;
            }
         }

         return systemOrgId;
      }
   }
}
