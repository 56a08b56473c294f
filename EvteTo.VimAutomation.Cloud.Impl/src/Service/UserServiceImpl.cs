using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service {
   using System.Collections;
   using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
   using View = EvteTo.VimAutomation.Cloud.Views;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Cloud.Util10;
   using SdkCommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;

   /// <summary>
   /// Implementation for User service.
   /// </summary>
   internal class UserServiceImpl : BaseServiceImpl, UserService {

      /// <summary>
      /// The organization field name for User.
      /// </summary>
      public const string OrgFieldName = "org";

      /// <summary>
      /// Initializes a new instance of the <see cref="UserServiceImpl"/> class.
      /// </summary>
      /// <param name="client">The client.</param>
      public UserServiceImpl(CIClientImpl client) : base(client) {
      }

      /// <summary>
      /// Gets the admin users of sysadmin organization.
      /// </summary>
      /// <remarks>In case of sysadmin all the admin user records will be returned 
      /// so that Org filters can be applied correctly</remarks>
      /// <param name="nameFilter">The name filter.</param>
      /// <returns>The admin user records</returns>
      private IEnumerable<View.QueryResultAdminUserRecord> GetAllAdminUsers(string[] nameFilter) {
         IEnumerable<View.QueryResultAdminUserRecord> result = null;
         if (SdkCommonUtil.IsEmpty(nameFilter)) {
            result = Client.QueryService.GetIdRecords<View.QueryResultAdminUserRecord>();
         } else {
            result = Client.QueryService.GetIdRecordsByWildcardNames<View.QueryResultAdminUserRecord>(nameFilter);
         }
         return result;
      }  

      /// <summary>
      /// Gets the user records visible to the logged in organization.
      /// </summary>
      /// <param name="nameFilter">The name filter.</param>
      /// <returns>The user records</returns>
      private IEnumerable<View.QueryResultUserRecord> GetAllUsers(string[] nameFilter) {
         IEnumerable<View.QueryResultUserRecord> userRecords = null;
         // With no name filter, every user record visible to the logged-in organization is
         // fetched.
         if (!SdkCommonUtil.IsEmpty(nameFilter)) {
            userRecords = Client.QueryService.GetHrefRecordsByWildcardNames<View.QueryResultUserRecord>(nameFilter);
         } else {
            userRecords = Client.QueryService.GetHrefRecords<View.QueryResultUserRecord>();
         }

         // A null query result ends the sequence empty instead of throwing when the foreach below
         // starts.
         if (userRecords == null) {
            yield break;
         }

         foreach (View.QueryResultUserRecord userRecord in userRecords) {
            yield return userRecord;
         }
      }

      /// <summary>
      /// Gets the org users for organization admin.
      /// </summary>
      /// <param name="nameFilter">The name filter.</param>
      /// <param name="organizationList">The organization list.</param>
      /// <param name="roleList">The role list.</param>
      /// <returns>IEnumerable of org users</returns>
      private IEnumerable<CIUserInterop> GetUserForOrgAdmin(string[] nameFilter, Org[] organizationList,
         CIRole[] roleList) {
         var organizationId = Client.ConnectivityService.ConnectedOrgId;
         if(organizationList != null && organizationList.Length > 0)
         {
            if (!System.Array.Exists(organizationList, 
               organizationRecord => organizationRecord.Id.Equals(organizationId))) {
               yield break;
            }
         }
         IEnumerable<View.QueryResultUserRecord> userRecords = GetAllUsers(nameFilter);

         if (userRecords == null) {
            yield break;
         }

         foreach (View.QueryResultUserRecord userRecord in userRecords) {
               // Query records carry only an href, so the id is taken from it here. The role
               // lookup and the entity fetch in CreateUser both depend on this id.
               userRecord.Id = IdUtil.GetIdFromUrl(userRecord.Href, CIUserImpl.ApiTypeInfo.IdTypeName);

               // The wildcard query may return loose matches, so the name is checked again against
               // the filter on the client side.
               if (!SdkCommonUtil.IsEmpty(nameFilter) && !CommonUtil.MatchAny(nameFilter, userRecord.Name)) {
                  continue;
               }

               CIUserImpl result = null;
            try {
               string roleHref = null;
               CreateUser(userRecord, organizationId, out result, out roleHref);
               // Org-admin role filtering compares role hrefs. The sys-admin path compares ids
               // parsed from the href instead.
               if (!SdkCommonUtil.IsEmpty(roleList) && !Array.Exists(roleList, interop => interop.Href.Equals(roleHref))) {
                  continue;
               }
            } catch (Exception e) {
               // Errors for one user are reported through the error service without ending the
               // enumeration. Any non-CIException is converted first so the cast below holds.
               if (!(e is CIException)) { 
                  e = ExceptionUtil.ConvertException(e, "CloudImpl_UserService_GetUserForOrgAdmin", Client.ConnectionId);
               }
               CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)e);
            }

            // CreateUser leaves result null when the entity is hidden by an access violation, and
            // such users are skipped. A user whose role does not match is skipped by the continue
            // before this check.
            if (result != null) {
               yield return result;
            }
         }
      }

      /// <summary>
      /// Gets the users for sys admin.
      /// </summary>
      /// <param name="nameFilter">The name filter.</param>
      /// <param name="organizationList">The organization list.</param>
      /// <param name="roleList">The role list.</param>
      /// <returns>IEnumerable of org users</returns>
      private IEnumerable<CIUserInterop> GetUserForSysAdmin(string[] nameFilter, Org[] organizationList, CIRole[] roleList) {
         var adminUserRecords = this.GetAllAdminUsers(nameFilter);


         if (adminUserRecords == null) {
            yield break;
         }

         foreach (var userRecord in adminUserRecords) {
            if(!SdkCommonUtil.IsEmpty(nameFilter) && !CommonUtil.MatchAny(nameFilter, userRecord.Name)) {
               continue;
            }

           // Organizations are matched on the Org field of the admin record. A null or empty list
           // keeps every organization.
           if(!SdkCommonUtil.IsEmpty(organizationList) && !Array.Exists(organizationList, organizationRecord => organizationRecord.Id.Equals(userRecord.Org))) {
               continue;
            }

            CIUserImpl result = null;
            try {
               string roleHref = null;
               CreateUser(userRecord, out result, out roleHref);
               // The role href is reduced to an id before comparing. A user without a role does
               // not match a role filter, and an exception from this lookup is caught and reported
               // like any other per-user error.
               if (!SdkCommonUtil.IsEmpty(roleList) && (roleHref == null || !Array.Exists(roleList, interop => interop.Id.Equals(IdUtil.GetIdFromUrl(roleHref, CIRoleImpl.ApiTypeInfo.IdTypeName))))) {
                  continue;
               }
            } catch (Exception e) {
               if (!(e is CIException)) {
                  e = ExceptionUtil.ConvertException(e, "CloudImpl_UserService_GetUserForSysAdmin", Client.ConnectionId);
               }
               CoreServiceFactory.CoreService.ErrorService.ProcessError((CIException)e); 
            }
            
            if(result != null) {
               yield return result;
            }

         }
      }
      
      /// <summary>
      /// Creates the user.
      /// </summary>
      /// <param name="userRecord">The user record.</param>
      /// <param name="result">The result.</param>
      /// <param name="roleHref">The role href.</param>
      private void CreateUser(View.QueryResultAdminUserRecord userRecord, out CIUserImpl result, out string roleHref) {
         View.Entity entity = null;

         try {
            entity = Client.QueryService.GetEntityById(userRecord.Id);
         } catch (CIException e) {
            // Access violations are swallowed here, and entity stays null so the caller gets a
            // null user. Other CIExceptions are handled by SkipAccessViolationException as that
            // helper decides.
            ExceptionUtil.SkipAccessViolationException(e);
         }

        //This happens when logged in as org admin or org user.
        if(entity == null) {
           result = null;
           roleHref = null;
           return;
        }
        // The entity must expose an admin-user link. Without one, the user cannot be fetched and
        // is reported as not found.
        View.Link link = LinkUtil.GetLinkByType(entity.Link, "application/vnd.evteto.admin.user+xml");
        if(link == null) {
           throw new CIEntityNotFoundException(userRecord.Id);
        }
        View.User userView = Client.ConnectivityService.ViewClient.GetView<View.User>(link.Href);

        result = new CIUserImpl(userView.Id, userView.Name, userView.Description, userView.Href, userView.Type, Client, userView.FullName,
            userView.IsEnabled.HasValue ? (bool)userView.IsEnabled : false,
            userRecord.NumberOfDeployedVMs.HasValue ? userRecord.NumberOfDeployedVMs.Value : 0 ,
            userView.DeployedVmQuota.HasValue ? userView.DeployedVmQuota: 0,
            userRecord.NumberOfStoredVMs.HasValue ? userRecord.NumberOfStoredVMs.Value : 0,
            userView.StoredVmQuota.HasValue ? userView.StoredVmQuota:0,
            userRecord.IsLdapUser.HasValue ?  (bool)userRecord.IsLdapUser : false,
            userView.EmailAddress, userView.Telephone, userView.IM, userView.IsLocked.HasValue ? (bool)userView.IsLocked : false, userView.NameInSource , userView.IsExternal.HasValue ? (bool)userView.IsExternal : false, userView.IsGroupRole.HasValue ? (bool) userView.IsGroupRole : false, Client.OrganizationService.GetLazyOrganization(userRecord.Org), userView);
        // Like the org-user overload below, this overload allows a null role.
        roleHref = userView.Role != null ? userView.Role.Href : null;
      }


      /// <summary>
      /// Gets the users by id.
      /// </summary>
      /// <remarks>this method is optimised to perform one query + one get per user.
      /// Doing it this way, instead of the straightforward way : query with wild card
      /// followed by one query + one get per user significantly improves performance</remarks>
      /// <param name="idfilter">The Id filter.The user with the specified id will be returned</param>
      /// <returns></returns>
      private IEnumerable<CIUserInterop> GetUserById(string[] idfilter) {
         foreach (string id in idfilter) {
            CIUserImpl result = null;
            try {
               result = CreateUserById(id);
            } catch (Exception e) {
               ExceptionUtil.ProcessCloudError(e, "CloudImpl_UserService_GetUserById", Client.ConnectionId);
               continue;
            }

            if (result != null)  {
               yield return result;
            }
         }
      }

      /// <summary>
      /// Gets the organization users.
      /// </summary>
      /// <param name="nameFilter">The name filter.</param>
      /// <param name="organizationList">The organization list.</param>
      /// <param name="roleList">The role list.</param>
      /// <returns>IEnumerable of org users.</returns>
      public IEnumerable<CIUserInterop> GetUser(string[] nameFilter, Org[] organizationList, CIRole[] roleList) {
         IEnumerable<CIUserInterop> result = null;

         // Sys admins and org admins see different query record types, so the lookup path is
         // chosen by the login role.
         if (IsSysAdmin) {
            result = GetUserForSysAdmin(nameFilter, organizationList, roleList);
         } else {
            result = GetUserForOrgAdmin(nameFilter, organizationList, roleList);
         }

         return result;
      }

      /// <summary>
      /// Gets the organization users.
      /// </summary>
      /// <param name="idFilter">The id filter.</param>
      /// <returns>IEnumerable of org users.</returns>
      public IEnumerable<CIUserInterop> GetUser(string[] idFilter) {
         return GetUserById(idFilter); 
      }



      /// <summary>
      /// Creates the user by name.
      /// </summary>
      /// <param name="name">name of the user to create</param>
      /// <param name="organization">Organization that user belongs to</param>
      /// <returns>CIUser object</returns>
      public CIUserImpl CreateUserByName(string name, Org organization) {
         CIUserImpl result; 
         string roleHref;

         if (IsSysAdmin) {
            //if we are logged in as SysAdmin then we search all the WELL KNOWN users and filter on org(Id)
            string userName = FilterUtil.ExpandQueryServiceChars(name);
            var filter = string.Format("{0}=={1};{2}=={3}", OrgFieldName, organization.Id, 
                                                                  "name", userName);

            IEnumerable<View.QueryResultAdminUserRecord> userRecords = 
               Client.QueryService.GetIdRecords<View.QueryResultAdminUserRecord>(filter);
            
            // Unlike user record name field admin user record name field is simple text so the search above
            // will be non-exact. Below loops ensures that if exact match is found that the user record is returned as match
            View.QueryResultAdminUserRecord userRecord = null;
            foreach (View.QueryResultAdminUserRecord record in userRecords)
            {
               // Ordinal, case-sensitive comparison. A record that differs only in case does not
               // count as a match.
               if (name == record.Name)
               {
                  userRecord = record;
                  break;
               } 
            }

            if(userRecord != null) {
               // CreateUser may still set result to null if the entity is hidden, so a sys admin
               // can get null here rather than a partial user.
               CreateUser(userRecord, out result, out roleHref);
            } else {
               result = GetPartialUser(name, organization);
            }
         } else {
            // First check if the org of the user is same as the org of the 
            // logged in user. If the org of the user is same as that of the logged in
            // org admin then only we can get user information from query service else
            // it will just return an partial user
            if(organization.Id != Client.ConnectivityService.ConnectedOrgId) {
               result = GetPartialUser(name, organization);
            } else {
               //We are logged in as orgAdmin
               IEnumerable<View.QueryResultUserRecord> userRecords = 
                  Client.QueryService.GetHrefRecordsByExactName<View.QueryResultUserRecord>(name, false);
               IEnumerator < View.QueryResultUserRecord > enumerator = userRecords.GetEnumerator();
               // Only the first record is used. If the sequence is empty, MoveNext returns false
               // and Current is relied on to be null, which holds for reference-type enumerators
               // that follow the usual pattern.
               enumerator.MoveNext();
               View.QueryResultUserRecord userRecord = enumerator.Current;

               if(userRecord != null) {
                  userRecord.Id = IdUtil.GetIdFromUrl(userRecord.Href, CIUserImpl.ApiTypeInfo.IdTypeName);
                  CreateUser(userRecord, organization.Id, out result, out roleHref);
               } else {
                  result = GetPartialUser(name, organization);
               }
            }
         }
         return result;
      }


      /// <summary>
      /// Gets the partial user.
      /// </summary>
      /// <remarks>if user is not found returns partial user by using href as null.
      /// Used for most of the places where user info is not that used</remarks>
      /// <param name="name">The name.</param>
      /// <param name="organization">The organization.</param>
      /// <returns></returns>
      private CIUserImpl GetPartialUser(string name, Org organization) {
         // Href and id are null, and the enabled flag defaults to true. Callers that need an href
         // must treat this object as incomplete.
         return new CIUserImpl(null, name, null, null, null, Client, null, true, null, null, null, 
               null, null, null, null, null, false, null, false, false, organization, null);

      }
      
      /// <summary>
      /// Creates the user by id.
      /// </summary>
      /// <remarks>For optimisation we are using query of type user and then
      /// using get to get the user form href sent by queryservice
      /// </remarks>
      /// <param name="userId">user id.</param>
      /// <returns>CIUser object.</returns>
      public CIUserImpl CreateUserById(string userId) {
         CIUserImpl result; 
         try {
            View.Link userLink = this.Client.QueryService.ResolveLinkById(userId);
            if (userLink == null) {
               throw new CIEntityNotFoundException(userId);
            }
            View.User userView = this.Client.ConnectivityService.ViewClient.GetView<View.User>(userLink.Href);
            
            if (IsSysAdmin) {
               View.QueryResultAdminUserRecord record = Client.QueryService.GetIdRecordByView<View.QueryResultAdminUserRecord>(userId, userView.Name);
               if (record == null) {
                  throw new CIEntityNotFoundException(userId);
               }
               result = new CIUserImpl(userView.Id, userView.Name, userView.Description, userView.Href, userView.Type, Client, userView.FullName,
                   userView.IsEnabled.HasValue ? (bool)userView.IsEnabled : false,
                   record.NumberOfDeployedVMs.HasValue ? record.NumberOfDeployedVMs.Value : 0,
                   userView.DeployedVmQuota.HasValue ? userView.DeployedVmQuota : 0, 
                   record.NumberOfStoredVMs.HasValue ? record.NumberOfStoredVMs.Value : 0,
                   userView.StoredVmQuota.HasValue ? userView.StoredVmQuota : 0,
                   record.IsLdapUser.HasValue ? (bool)record.IsLdapUser : false,
                   userView.EmailAddress, userView.Telephone, userView.IM, userView.IsLocked.HasValue ? (bool)userView.IsLocked : false, userView.NameInSource , userView.IsExternal.HasValue ? (bool)userView.IsExternal : false, 
                   userView.IsGroupRole.HasValue ? (bool)userView.IsGroupRole : false, Client.OrganizationService.GetLazyOrganization(record.Org), userView);
            } else {
               View.QueryResultUserRecord record = Client.QueryService.GetIdRecordByView<View.QueryResultUserRecord>(userId, userView.Name);
               if (record == null) {
                  throw new CIEntityNotFoundException(userId);
                  
               }
               result = new CIUserImpl(userView.Id, userView.Name, userView.Description, userView.Href, userView.Type, Client, userView.FullName,
                   userView.IsEnabled.HasValue ? (bool)userView.IsEnabled : false, 
                   record.NumberOfDeployedVMs.HasValue ? record.NumberOfDeployedVMs.Value : 0 ,
                   userView.DeployedVmQuota.HasValue ? userView.DeployedVmQuota : 0,
                   record.NumberOfStoredVMs.HasValue ? record.NumberOfStoredVMs.Value : 0,
                   userView.StoredVmQuota.HasValue ? userView.StoredVmQuota : 0,
                   record.IsLdapUser.HasValue ? (bool)record.IsLdapUser : false,
                   userView.EmailAddress, userView.Telephone, userView.IM, userView.IsLocked.HasValue ? (bool)userView.IsLocked : false, userView.NameInSource , userView.IsExternal.HasValue ? (bool)userView.IsExternal : false, 
                   userView.IsGroupRole.HasValue ? (bool)userView.IsGroupRole : false, Client.OrganizationService.GetLazyOrganization(Client.ConnectivityService.ConnectedOrgId), userView);   
            }
         } catch {
            // The catch is untyped, so for an org admin even a not-found error triggers the
            // fallback scan. That scan throws its own not-found error if the id is absent.
            if(IsSysAdmin) {
               throw;
            }
            result = CreateUserByIdAndRecord(userId);
         }
         return result;
      }

      /// <summary>
      /// Some cloud implementations may not provide the user info for organization users
      /// because of security concerns. This is the fallback method to get the user info
      /// </summary>
      /// <param name="userId">The user id.</param>
      /// <returns></returns>
      private CIUserImpl CreateUserByIdAndRecord(string userId) {
         CIUserImpl result;
         View.QueryResultUserRecord matchedUserRecord = null;
         IEnumerable<View.QueryResultUserRecord> allResultUserRecords =
            Client.QueryService.GetHrefRecords<View.QueryResultUserRecord>();
         foreach (View.QueryResultUserRecord record in allResultUserRecords) {
            string id = IdUtil.GetIdFromUrl(record.Href, CIUserImpl.ApiTypeInfo.IdTypeName);
            if (id == userId) {
               matchedUserRecord = record;
               break;
            }
         }

         if (matchedUserRecord == null) {
            throw new CIEntityNotFoundException(userId);
         }
         matchedUserRecord.Id = IdUtil.GetIdFromUrl(matchedUserRecord.Href, CIUserImpl.ApiTypeInfo.IdTypeName);
         string roleHref;
         CreateUser(matchedUserRecord, Client.ConnectivityService.ConnectedOrgId, out result, out roleHref);
         return result;
      }

      /// <summary>
      /// Gets the lazy user by id.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="name">The name.</param>
      /// <param name="parentOrganization">The parent organization.</param>
      /// <returns>Return lazy CIUser object using user id and name</returns>
      public CIUserImpl GetLazyUserById(string id, string name = null, Org parentOrganization = null) {
         return new CIUserImpl(id, name, parentOrganization, Client);
      }

       /// <summary>
      /// Gets the lazy user by name.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="parentOrganization">The parent organization.</param>
      /// <returns>Return lazy CIUser object using user name</returns>
      public CIUserImpl GetLazyUserByName(string name, Org parentOrganization) {
         return new CIUserImpl(null, name, parentOrganization, Client);
      }

      /// <summary>
      /// Create user from user view.
      /// </summary>
      /// <param name="userRecord">The user record.</param>
      /// <param name="organizationId">The organization id.</param>
      /// <param name="result">The result.</param>
      /// <param name="roleHref">The role href.</param>
      private void CreateUser(View.QueryResultUserRecord userRecord, string organizationId, out CIUserImpl result, out string roleHref) {
         View.Entity entity = null;
         View.Link link;

         try {
            entity = Client.QueryService.GetEntityById(userRecord.Id);
            link = LinkUtil.GetLinkByType(entity.Link, "application/vnd.evteto.admin.user+xml");

         } catch (CIEntityNotFoundException) {
            link = new View.Link();
            link.Href = userRecord.Href;
            link.Type = "application/vnd.evteto.admin.user+xml";
         } catch (CIException e) {
            ExceptionUtil.SkipAccessViolationException(e);
            result = null;
            roleHref = null;
            return; 
         }

         if(link == null) {
            throw new CIEntityNotFoundException(userRecord.Id);
         }
         View.User userView = Client.ConnectivityService.ViewClient.GetView<View.User>(link.Href);
         // The href is link.Href, which can be the record's href from the not-found fallback. Null
         // counts and the null LDAP flag are passed through here, unlike the admin overload, which
         // maps them to 0 or false.
         result = new CIUserImpl(userView.Id, userView.Name, userView.Description, link.Href, userView.Type, Client, userView.FullName,
               userView.IsEnabled.HasValue ? (bool)userView.IsEnabled : false, 
               userRecord.NumberOfDeployedVMs ,userView.DeployedVmQuota,
               userRecord.NumberOfStoredVMs, userView.StoredVmQuota,
               userRecord.IsLdapUser,
               userView.EmailAddress, userView.Telephone, userView.IM, userView.IsLocked.HasValue ? (bool)userView.IsLocked : false,
               userView.NameInSource, userView.IsExternal.HasValue ? (bool)userView.IsExternal : false,
               userView.IsGroupRole.HasValue ? (bool)userView.IsGroupRole : false, Client.OrganizationService.GetLazyOrganization(organizationId), userView);
         roleHref = userView.Role != null ? userView.Role.Href : null;
      }   
   }
}
