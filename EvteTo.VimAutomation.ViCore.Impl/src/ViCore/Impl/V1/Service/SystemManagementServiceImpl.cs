using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Util10;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using PsCommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using ViCoreExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using NotSupported = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported;
using RuntimeFault = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.RuntimeFault;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class SystemManagementServiceImpl : SystemManagementService
    {
        private readonly VimClient _client;

        // Syslog related constants
        private const string SYSLOG_HOST_NAME = "Syslog.Remote.Hostname";
        private const string SYSLOG_HOST_PORT = "Syslog.Remote.Port";
        private const string ESXCLI_SYSLOG_CONFIG_ID = "ha-cli-handler-system-syslog-config";

        public SystemManagementServiceImpl(VimClient client)
        {
            _client = client;
        }

        #region Implementation of SystemManagementService


        #region GetVIAccount
        /// <summary>
        /// Get the VIAccount matching the parameters
        /// </summary>
        /// <param name="accountFullNameList">the account full name to match (domain\userid or userid@domain)</param>
        /// <param name="users">Whether to include users in the search</param>
        /// <param name="groups">Whether to include groups in the search</param>
        public VIAccountInterop[] GetVIAccount(string[] accountFullNameList, bool users, bool groups)
        {
            var accountList = new List<VIAccountInterop>();

            var searchString = String.Empty;
            var searchId = String.Empty;

            // Normalize params
            accountFullNameList = accountFullNameList ?? new[] { String.Empty };

            // Preprocess string parameter
            var domainMap = new Dictionary<string,List<string>>();
            var domainlessList = new List<string>();

            var allDomains = GetDomainList();
            foreach (var accountName in accountFullNameList)
            {
                // Parse name into domain/id
                SharedParameterHelper.ParseAccountFullName(accountName, out searchString, out searchId);
                // The domain part of the name may itself be a wildcard pattern. It expands to
                // every known domain it matches, and each of those domains gets this id.
                if (!String.IsNullOrEmpty(searchString))
                {
                    // Transform the searchString into a list of (Domain) that match
                    var domainList = FilterDomainList(allDomains, searchString);
                    foreach(var domain in domainList)
                    {
                        if (!domainMap.ContainsKey(domain))
                        {
                            domainMap[domain] = new List<string>();
                        }
                        domainMap[domain].Add(searchId);
                    }
                }
                else
                {
                    // Account did not include domain. Preserve old behavior -
                    // treat as though domain didn't exist.
                    // This may break down if the account resides on a different
                    // domain.
                    domainlessList.Add(searchId);
                }
            }

            if (domainlessList.Count > 0)
            {
                // Add domainless query to search
                accountList.AddRange(GetVIAccount(null, domainlessList.ToArray(), users, groups));
            }

            if (domainMap.Count > 0)
            {
                // One search per domain, each covering all the ids collected for that domain.
                foreach (var domain in domainMap.Keys)
                {
                    accountList.AddRange(GetVIAccount(domain, domainMap[domain].ToArray(), users, groups));
                }
            }
            return accountList.ToArray();
        }

        /// <summary>
        /// Get the VIAccount matching the parameters
        /// </summary>
        /// <param name="domain">(Optional) domain</param>
        /// <param name="idList">The list of user names to match</param>
        /// <param name="users">Whether to include users in the search</param>
        /// <param name="groups">Whether to include groups in the search</param>
        /// <remarks>
        /// Domain is an optional parameter, but is very handy for performance on high
        /// latency connections. If searching a domain too large for the server to search
        /// effectively, domain is necessary.
        /// </remarks>
        public VIAccountInterop[] GetVIAccount(string domain, string[] idList, bool users, bool groups)
        {
            List<VIAccountInterop> accountList = new List<VIAccountInterop>();

            bool isConnectedToEsx = _client.ConnectivityService.IsEsxSession();

            if (String.IsNullOrEmpty(domain))
            {
                // Require group support if connected to an ESX host and searching across all domains.
                // Domain is always empty on ESX, so this works out.
                if (isConnectedToEsx && groups && !users)
                {
                    // Group-only searches across all domains on an ESX session go through the host
                    // group version check first.
                    TryValidateEsxVersionSupportsGroups();
                }
            }

            List<string> domainList;
            if (!String.IsNullOrEmpty(domain))
            {
                domainList = GetDomainList(domain);
            }
            else
            {
                domainList = new List<string>();
                // A single null entry means one search with no domain. On an ESX session this is
                // the host's local account store.
                domainList.Add(null);
            }

            var filteredIdList = new List<string>();
            // Preprocess string parameters
            if (idList != null)
            {
                foreach (var id in idList)
                {
                    string filteredId = TrimWildcard(id);
                    if (!filteredIdList.Contains(filteredId))
                    {
                        filteredIdList.Add(filteredId);
                    }
                }
            }
            // An empty id asks the server for every account. Filtering against the original
            // patterns happens after the search.
            if (filteredIdList.Count == 0)
            {
                // If there are no names to query for, then just fetch them all.
                filteredIdList.Add("");
            }

            foreach (var searchDomain in domainList)
            {
                var searchResults = new Dictionary<string, VIAccountInterop>();
                foreach (var id in filteredIdList)
                {
                    var partialResults = RetrieveUserGroups(id, searchDomain, null, null, false, users, groups);

                    // Users *and* groups (even if identical names) can be returned. Do not add users/groups
                    // for searches of nonexistant user/group names.
                    bool supportMembershipQueries = true;
                    if (partialResults != null)
                    {
                        foreach (var partialResult in partialResults)
                        {
                            // Keyed by principal, so a name already found by an earlier id in the
                            // same domain is not added again. A user and a group with the same
                            // principal therefore yield only the first one returned.
                            if (searchResults.ContainsKey(partialResult.Principal))
                            {
                                continue;
                            }
                            // Results are kept only when the principal matches one of the caller's
                            // original patterns. The server was queried with wildcards trimmed (or
                            // with an empty id), so it can return names the pattern does not
                            // allow. For example, "adm*" is sent as "adm" and may return "sadmin",
                            // which is dropped here.
                            if (!PsCommonUtil.MatchAny(idList, partialResult.Principal))
                            {
                                // This is not the droid result we're looking for.
                                continue;
                            }
                            VIAccountInterop result = CreateVIAccount(partialResult, searchDomain, isConnectedToEsx, ref supportMembershipQueries);
                            searchResults.Add(partialResult.Principal, result);
                        }
                    }
                }
                accountList.AddRange(searchResults.Values);
            }

            return accountList.ToArray();
        }

        /// <summary>
        /// Builds the account object for one search result. Host-specific types, which carry
        /// membership lists and shell access, are used only for an ESX session searched without a
        /// domain. Every other case gets the plain directory account types.
        /// </summary>
        private VIAccountInterop CreateVIAccount(UserSearchResult searchResult, string searchDomain, bool isConnectedToEsx,
            ref bool supportMembershipQueries)
        {
            if (searchResult.Group)
            {
                if (isConnectedToEsx && String.IsNullOrEmpty(searchDomain))
                {
                    var memberList = new string[] {};
                    if (supportMembershipQueries)
                    {
                        try
                        {
                            memberList = GetUserListByGroup(searchDomain, searchResult);
                        }
                        catch (NotSupported)
                        {
                            // handle reduce chatter of unsupported exceptions.
                            supportMembershipQueries = false;
                        }
                    }
                    return new HostGroupAccountImpl(searchResult.Principal,
                        memberList,
                        searchResult.FullName, searchDomain, _client, searchResult);
                }
                else
                {
                    return new VIGroupAccountImpl(searchResult.Principal,
                        searchResult.FullName, searchDomain, _client, searchResult);
                }
            }
            else
            {
                if (isConnectedToEsx && String.IsNullOrEmpty(searchDomain))
                {
                    var memberList = new string[] { };
                    if (supportMembershipQueries)
                    {
                        try
                        {
                            memberList = GetGroupListByUser(searchDomain, searchResult);
                        }
                        catch (NotSupported)
                        {
                            // handle reduce chatter of unsupported exceptions.
                            supportMembershipQueries = false;
                        }
                    }
                    return new HostUserAccountImpl(searchResult.Principal, searchResult.FullName, memberList,
                        searchDomain, (searchResult is PosixUserSearchResult && ((PosixUserSearchResult) searchResult).ShellAccess != null) ? ((PosixUserSearchResult) searchResult).ShellAccess.Value : false, _client, searchResult);
                }
                else
                {
                    return new VIUserAccountImpl(searchResult.Principal,
                       searchResult.FullName, searchDomain, _client, searchResult);
                }
            }
        }

        /// <summary>
        /// Return the VMHost Users matching the idList
        /// </summary>
        /// <param name="idList">Array of ids to search for</param>
        /// <returns>Array of HostUserAccountInterop objects</returns>
        public HostUserAccountInterop[] GetVmHostUserAccount(string[] idList)
        {
            // Host accounts exist only on a direct ESX session.
            _client.ConnectivityService.TryValidateEsxConnection();

            // Users only. Every result in this search is a host user, because the session is ESX
            // and the domain is empty.
            return CommonUtil.DowncastList<VIAccountInterop, HostUserAccountInterop>(GetVIAccount(null, idList, true, false)).ToArray();
        }

        /// <summary>
        /// Return the VMHost Groups matching the idList
        /// </summary>
        /// <param name="idList">Array of ids to search for</param>
        /// <returns>Array of HostGroupAccountInterop objects</returns>
        public HostGroupAccountInterop[] GetVmHostGroupAccount(string[] idList)
        {
            _client.ConnectivityService.TryValidateEsxConnection();

            // Groups only. Every result in this search is a host group, for the same reason.
            return CommonUtil.DowncastList<VIAccountInterop, HostGroupAccountInterop>(GetVIAccount(null, idList, false, true)).ToArray();
        }

        /// <summary>
        /// Create a new Host User Account
        /// </summary>
        /// <param name="id">The user id</param>
        /// <param name="password">The password</param>
        /// <param name="description">The description</param>
        /// <param name="groupList">The groups the user will become a member off</param>
        /// <param name="grantShellAccess">Grant the user shellAccess</param>
        /// <returns>HostUserAccountInterop</returns>
        public HostUserAccountInterop NewVmHostUserAccount(string id, string password, string description, string[] groupList, bool grantShellAccess)
        {
            // The group version check runs before anything is created, so a rejected check leaves
            // no half-made user behind.
            if(!CommonUtil.IsEmpty(groupList))
            {
                TryValidateEsxVersionSupportsGroups();
            }

            // HostPosixAccountSpec is used only when shell access is granted. Otherwise a plain
            // spec is sent, and the server's default shell setting applies.
            HostAccountSpec spec;
            if (grantShellAccess)
            {
                spec = new HostPosixAccountSpec();
                spec.Id = id;
                spec.Password = password;
                spec.Description = description;
                ((HostPosixAccountSpec)spec).ShellAccess = grantShellAccess;
            }
            else
            {
                spec = new HostAccountSpec();
                spec.Id = id;
                spec.Password = password;
                spec.Description = description;
            }

            var manager = TryGetHostLocalAccountManager();
            try
            {
                manager.CreateUser(spec);
            }
            catch (Exception e)
            {
                var converted = _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_NewVmHostUserAccount_ViError", e);
                // Every RuntimeFault from user creation is reported as an invalid argument, with
                // the server error kept as the inner exception.
                if (converted is RuntimeFault)
                {
                    // this then was probably an *AlreadyExists exception,
                    // or as a workaround an invalid username/password exception.
                    throw ExceptionHelper.CreateServerWrapperException("Client20_SystemManagementServiceImpl_NewVmHostUserAccount_InvalidUserNameOrPassword",
                        VimException.ErrorCategory.InvalidArgument, null, converted,
                        typeof(RuntimeFault), ResourceHelper.ResourceService, _client.ConnectionId);
                }
                throw converted;
            }

            // Skip groups the user is already a member of
            var groupsToAssign = new List<string>();
            // Lists the groups the new user already belongs to, so those assignments are not
            // attempted again.
            var allGroups = RetrieveUserGroups("", null, null, id, false, false, true);
            if(groupList != null)
            {
                foreach(var group in groupList)
                {
                    bool found = allGroups != null && (Array.Find(allGroups, obj => obj.Principal == group) != null);
                    // Also removes duplicates from groupList, so each group is assigned once.
                    if(!groupsToAssign.Contains(group) && !found)
                    {
                        groupsToAssign.Add(group);
                    }
                }
            }

            // Assignment failures are reported as non-terminating errors. The user stays created
            // even if some group assignments fail.
            AssignUserToGroup(new string[] { id }, groupsToAssign.ToArray());
            // The account is read back from the server, so the returned object reflects the actual
            // memberships.
            var hostAccount = GetHostUserAccount(id);

            return hostAccount;
        }

        /// <summary>
        /// Create a new Host Group Account
        /// </summary>
        /// <param name="id">The group id</param>
        /// <param name="password">The password</param>
        /// <param name="description">The description</param>
        /// <param name="userList">The users to make members of the group</param>
        /// <returns>HostGroupAccountInterop</returns>
        public HostGroupAccountInterop NewVmHostGroupAccount(string id, string password, string description, string[] userList)
        {
            TryValidateEsxVersionSupportsGroups();

            var manager = TryGetHostLocalAccountManager();

            var spec = new HostAccountSpec();
            spec.Id = id;
            spec.Password = password;
            spec.Description = description;

            try
            {
                manager.CreateGroup(spec);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_NewVmHostGroupAccount_ViError", e);
            }
            // The group exists before members are added. A null userList adds no members.
            AssignUserToGroup(userList, new string[] { id });

            var hostAccount = GetHostGroupAccount(id);
            return hostAccount;
        }

        /// <summary>
        /// Modified a host User Account
        /// </summary>
        /// <param name="userAccount">User ccount to modify</param>
        /// <param name="password">New password</param>
        /// <param name="description">New description</param>
        /// <param name="assignGroupList">List of groups to make this user member of</param>
        /// <param name="unassignGroupList">List of groups this user should not be member of</param>
        /// <param name="grantShellAccess">Shell Access</param>
        /// <returns>HostUserAccountInterop</returns>
        public HostUserAccountInterop SetVmHostUserAccount(HostUserAccountInterop userAccount, string password,
            string description, string[] assignGroupList, string[] unassignGroupList,
            bool? grantShellAccess)
        {
            // The version check runs only when memberships change, and before any update is made.
            if (!CommonUtil.IsEmpty(assignGroupList) || !CommonUtil.IsEmpty(unassignGroupList))
            {
                TryValidateEsxVersionSupportsGroups();
            }

            // The account manager is only called when at least one account field changes. A
            // membership-only change makes no UpdateUser call.
            if (password != null || description != null || grantShellAccess != null)
            {
                var manager = TryGetHostLocalAccountManager();
                HostAccountSpec spec;
                // A POSIX spec is needed only to carry the shell access flag. A null
                // grantShellAccess leaves shell access unchanged.
                if (grantShellAccess != null)
                {
                    spec = new HostPosixAccountSpec();
                    ((HostPosixAccountSpec)spec).ShellAccess = grantShellAccess.Value;
                }
                else
                {
                    spec = new HostAccountSpec();
                }

                spec.Id = userAccount.Id;

                // Fields left null in the spec are not sent, so a null password or description
                // keeps the current value.
                if (password != null)
                {
                    spec.Password = password;
                }

                if (description != null)
                {
                    spec.Description = description;
                }

                try
                {
                    manager.UpdateUser(spec);
                }
                catch (Exception e)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_NewVmHostGroupAccount_ViError", e);
                }
            }

            // Groups are assigned before they are unassigned. A group listed in both lists
            // therefore ends without the user.
            AssignUserToGroup(new String[] { userAccount.Id }, assignGroupList);
            UnassignUserFromGroup(new String[] { userAccount.Id }, unassignGroupList);

            var vmHostUser = GetHostUserAccount(userAccount.Id);
            // The read-back is also how a missing account is detected. This applies when only
            // memberships were changed and no update call could fail.
            if (vmHostUser == null)
            {
                throw ViCoreExceptionHelper.NewInvalidArgument("Client20_SystemManagementServiceImpl_SetVmHostUserAccount_AccountDoesNotExist", "Id", new string[] { userAccount.Id });
            }
            return vmHostUser;
        }

        /// <summary>
        /// Modify the membership of a host group account
        /// </summary>
        /// <param name="groupAccount">Host Group Account</param>
        /// <param name="assignUserList">Users to make member of the group account</param>
        /// <param name="unassignUserList">Users to remove from the group account</param>
        /// <returns>HostGroupAccountInterop</returns>
        public HostGroupAccountInterop SetVmHostGroupAccount(HostGroupAccountInterop groupAccount, string[] assignUserList, string[] unassignUserList)
        {
            AssignUserToGroup(assignUserList, new String[] { groupAccount.Id });
            UnassignUserFromGroup(unassignUserList, new String[] { groupAccount.Id });

            return GetHostGroupAccount(groupAccount.Id);
        }


        /// <summary>
        /// Remove a host account
        /// </summary>
        /// <param name="hostAccount">The host account to remove</param>
        public void RemoveHostAccount(HostAccountInterop hostAccount)
        {
            try
            {
                var manager = TryGetHostLocalAccountManager();
                // An account of any other type is neither a group nor a user, and nothing is
                // removed.
                if (hostAccount is HostGroupAccountInterop)
                {
                    manager.RemoveGroup(hostAccount.Id);
                }
                else if (hostAccount is HostUserAccountInterop)
                {
                    manager.RemoveUser(hostAccount.Id);
                }
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_RemoveHostAccount_ViError", e);
            }
        }

        /// <summary>
        /// Assign host users to to host groups
        /// </summary>
        /// <param name="userList">UserList to make member of group list</param>
        /// <param name="groupList">Groups to add users to</param>
        private void AssignUserToGroup(IEnumerable<string> userList, IEnumerable<string> groupList)
        {
            // A null list on either side means there is nothing to assign. Each user and group
            // pair is tried on its own, so one failure does not stop the rest.
            if (userList != null && groupList != null)
            {
                foreach (var userId in userList)
                {
                    foreach (var groupId in groupList)
                    {
                        try
                        {
                            AssignUserToGroup(userId, groupId);
                        }
                        catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
                        {
                            CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assign a user to a host group
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="groupId">The group id</param>
        private void AssignUserToGroup(string userId, string groupId)
        {
            var manager = TryGetHostLocalAccountManager();

            manager.AssignUserToGroup(userId, groupId);
        }

        /// <summary>
        /// Unassign host users to to host groups
        /// </summary>
        /// <param name="userList">The users to unassign</param>
        /// <param name="groupList">Groups to remove users from</param>
        private void UnassignUserFromGroup(IEnumerable<string> userList, IEnumerable<string> groupList)
        {
            // Same pairing and error handling as assignment. A null list on either side does
            // nothing.
            if (userList != null && groupList != null)
            {
                foreach (var userId in userList)
                {
                    foreach (var groupId in groupList)
                    {
                        try
                        {
                            UnassignUserFromGroup(userId, groupId);
                        }
                        catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
                        {
                            CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unassign a host user from a group
        /// </summary>
        /// <param name="userId">The id of the user to unassign</param>
        /// <param name="groupId">The id of the group to unassign from</param>
        private void UnassignUserFromGroup(string userId, string groupId)
        {
            var manager = TryGetHostLocalAccountManager();

            manager.UnassignUserFromGroup(userId, groupId);
        }

        /// <summary>
        /// Get VMHost user account by user id
        /// </summary>
        /// <param name="id">Id of the user to return</param>
        /// <returns>HostUserAccountInterop Object</returns>
        private HostUserAccountInterop GetHostUserAccount(string id)
        {
            HostUserAccountInterop userAccount = null;

            var hostUserList = RetrieveUserGroups(id, null, null, null, true, true, false);
            // Exact-match search. Anything other than exactly one result gives null.
            if (hostUserList != null && hostUserList.Length == 1)
            {
                var principalName = hostUserList[0].Principal;
                var fullName = hostUserList[0].FullName;
                var groups = GetGroupListByUser(null, hostUserList[0]);
                var domain = null as string;
                var shellAccess = (hostUserList[0] is PosixUserSearchResult && ((PosixUserSearchResult)hostUserList[0]).ShellAccess != null) ? ((PosixUserSearchResult)hostUserList[0]).ShellAccess.Value : false;

                userAccount = new HostUserAccountImpl(principalName, fullName, groups, domain, shellAccess, _client, hostUserList[0]);
            }

            return userAccount;
        }

        /// <summary>
        /// Get VMHost group account by group id
        /// </summary>
        /// <param name="id">Id of the group to return</param>
        /// <returns>HostGroupAccountInterop</returns>
        private HostGroupAccountInterop GetHostGroupAccount(string id)
        {
            HostGroupAccountInterop groupAccount = null;

            var hostGroupList = RetrieveUserGroups(id, null, null, null, true, false, true);
            // Exact-match search by group id. The first result is used.
            if (hostGroupList != null)
            {
                var principalName = hostGroupList[0].Principal;
                var fullName = hostGroupList[0].FullName;
                var members = GetUserListByGroup(null, hostGroupList[0]);
                string domain = null;

                groupAccount = new HostGroupAccountImpl(principalName, members, fullName, domain, _client, hostGroupList[0]);
            }
            return groupAccount;
        }

        /// <summary>
        /// Get all users of a host group
        /// </summary>
        /// <param name="domain">Membership is contained within this domain</param>
        /// <param name="group">The group to list members off</param>
        /// <returns>Array of usernames</returns>
        private string[] GetUserListByGroup(string domain, UserSearchResult group)
        {
            List<string> userList = new List<string>();
            // Searches users that belong to the given group. An empty id means every member.
            var searchResult = RetrieveUserGroups("", domain, group.Principal/*id*/, null, false, true, false);

            if (searchResult != null)
            {
                foreach (var member in searchResult)
                {
                    userList.Add(member.Principal);
                }
            }

            return userList.ToArray();
        }


        /// <summary>
        /// Get all the groups the user is a member of
        /// </summary>
        /// <param name="domain">Membership is contained within this domain</param>
        /// <param name="user">User to retrieve group membership</param>
        /// <returns>Array of Groups</returns>
        private string[] GetGroupListByUser(string domain, UserSearchResult user)
        {
            UserSearchResult[] searchResult;
            try
            {
                // Searches groups that the given user belongs to. Duplicate group names in the
                // result are collapsed.
                searchResult = RetrieveUserGroups("", domain, null /*member*/, user.Principal/*id*/, false, false, true);
            }
            catch(NotSupported)
            {
                // If backing source does not support IDSync::IsMemberOfGroup, then ignore.
                // Customers have reported spammy exceptions when using this cmdlet otherwise.
                searchResult = null;
            }

            List<string> groupList = new List<string>();
            if (searchResult != null)
            {
                foreach (var group in searchResult)
                {
                    if (!groupList.Contains(group.Principal))
                    {
                        groupList.Add(group.Principal);
                    }
                }
            }

            return groupList.ToArray();
        }

        /// <summary>
        /// Every server failure is converted to the client error type. A null result is passed on
        /// as is, and callers check for null.
        /// </summary>
        internal UserSearchResult[] RetrieveUserGroups(string id, string domain, string belongsToGroup, string belongsToUser,
                                     bool exactMatch, bool findUsers, bool findGroups)
        {
            UserSearchResult[] result;
            var manager = TryGetUserDirectoryManager();
            try
            {
                result = manager.RetrieveUserGroups(domain, id, belongsToGroup, belongsToUser, exactMatch, findUsers, findGroups);

            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_RetrieveUserGroups_ViError", e);
            }
            return result;
        }

        private List<string> GetDomainList(String filter)
        {
            var filteredDomainList = new List<string>();

            filteredDomainList = GetDomainList();

            // An empty filter keeps every domain.
            if (!String.IsNullOrEmpty(filter))
            {
                filteredDomainList = FilterDomainList(filteredDomainList, filter);
            }

            return filteredDomainList;
        }

        private List<string> GetDomainList()
        {
            // Get domainList
            var allDomains = new List<string>();
            var manager = TryGetUserDirectoryManager();
            try
            {
                // There is a bug with SRM's proxy handling causing the domainList property to be inaccessible.
                // This would cause an uncatchable, silent failure (from powercli's perspective).
                // The manual update request as a workaround.
                manager.UpdateViewData("domainList");
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_RetrieveUserGroups_ViError", e);
            }

            // If no domains are reported, the list is empty. Every domain-qualified name then
            // matches nothing and adds no results.
            if(manager.DomainList != null)
            {
                allDomains.AddRange(manager.DomainList);
            }

            return allDomains;
        }

        private List<string> FilterDomainList(List<string> domainList, string filter)
        {
            // Filter domain list based on filter string
            var filteredDomainList = new List<string>();
            {
                foreach (var item in domainList)
                {
                    // The filter is used as a wildcard pattern, so "corp*" keeps every domain that
                    // starts with corp.
                    if(PsCommonUtil.MatchAny(new[] {filter}, item))
                    {
                        filteredDomainList.Add(item);
                    }
                }
            }
            return filteredDomainList;
        }

        private UserDirectory TryGetUserDirectoryManager()
        {
            var vimClient = _client.ConnectivityService.ViNetClient;
            // Connections without a user directory service fail here, before any search is
            // attempted.
            if (vimClient.ServiceContent.UserDirectory == null)
            {
                throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_TryGetUserDirectoryManager_NotFound", VimException.ErrorCategory.InvalidOperation, null, null,
                    typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId);
            }
            return new UserDirectory(vimClient, vimClient.ServiceContent.UserDirectory);
        }

        private HostLocalAccountManager TryGetHostLocalAccountManager()
        {
            var vimClient = _client.ConnectivityService.ViNetClient;
            // Only sessions that expose a local account manager can manage host accounts. On other
            // sessions this throws before any change is made.
            if (vimClient.ServiceContent.AccountManager == null)
            {
                throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_TryGetHostLocalAccountManager_NotConnectedToESX", VimException.ErrorCategory.InvalidOperation, null, null,
                    typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId);
            }

            return new HostLocalAccountManager(vimClient, vimClient.ServiceContent.AccountManager);
        }

        /// <summary>
        /// Removes at most one leading and one trailing '*' or '?', so that "*root*" is sent to the
        /// server as "root". If wildcard characters remain inside the id, the result is empty,
        /// which makes the server search return everything. The caller's pattern is then applied on
        /// the client side.
        /// </summary>
        private static string TrimWildcard(string accountId)
        {
            string filteredId = "";
            if (!String.IsNullOrEmpty(accountId))
            {
                if (accountId.StartsWith("*") || accountId.StartsWith("?")) accountId = accountId.Substring(1);
                if (accountId.EndsWith("*") || accountId.EndsWith("?")) accountId = accountId.Substring(0, accountId.Length - 1);
                if (!WildcardPattern.ContainsWildcardCharacters(accountId))
                    filteredId = accountId;
            }
            return filteredId;
        }

        private void TryValidateEsxVersionSupportsGroups()
        {
            // The group check runs against the API version reported by the connection. When it
            // throws, the calling operation stops before it contacts the account manager.
            if (_client.ConnectivityService.IsApiVersionSupported(5, 1))
            {
                throw ExceptionHelper.CreateClientSideException("Client20_SystemManagementServiceImpl_TryValidateEsxVersionSupportsGroups_Failed", VimException.ErrorCategory.InvalidOperation, null, null,
                    typeof(VimException.VimException), ResourceHelper.ResourceService, _client.ConnectionId);
            }
        }

        #endregion


        #region VmHostSnmp

        /// <summary>
        /// Sets the specified snmpAgent configuration
        /// </summary>
        /// <param name="hostSnmp">The snmpAgent of the host</param>
        /// <param name="enabled">Is an external agent enabled on the host or not</param>
        /// <param name="port">Port to communicate to external agent through</param>
        /// <param name="readOnlyCommunity">List of read-only communities</param>
        /// <param name="readOnlyCommunitySpecified">Whether the read-only communities were specified</param>
        /// <param name="targetCommunity">Community id of target to add</param>
        /// <param name="targetPort">Port of target to add</param>
        /// <param name="targetHost">Host of target to add</param>
        /// <param name="trapTargetToRemove">Trap target to remove</param>
        /// <param name="remove">Perform removal instead of adding new target</param>
        /// <returns>New configuration of the snmpAgent</returns>
        public VmHostSnmpInterop SetVmHostSnmp(VmHostSnmpInterop hostSnmp, bool? enabled, int? port,
            string[] readOnlyCommunity, bool readOnlyCommunitySpecified,
            string targetCommunity, int? targetPort, string targetHost, TrapTargetInterop trapTargetToRemove,
            bool remove)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            var sdkSnmpAgent = GetVMHostSnmpSystem(hostSnmp.VmHostId, true);

            var spec = new HostSnmpConfigSpec();
            // Unset options stay absent from the spec, so the agent keeps its current values for
            // them.
            if (enabled != null)
                spec.Enabled = enabled.Value;

            if (port != null)
                spec.Port = port.Value;

            if (readOnlyCommunitySpecified)
            {
                // Specifying no communities sends a single empty entry, so the server receives an
                // explicit list instead of treating the field as unset.
                if (readOnlyCommunity == null || readOnlyCommunity.Length == 0)
                    readOnlyCommunity = new[] { "" };
                spec.ReadOnlyCommunities = readOnlyCommunity;
            }

            // Trap targets are only rebuilt when a target argument is given. Otherwise the
            // existing targets stay untouched.
            if (targetCommunity != null || targetHost != null || targetPort != null || trapTargetToRemove != null)
            {
                spec.TrapTargets = InitTrapTargetList(sdkSnmpAgent, targetCommunity, remove, targetHost,
                                                      targetPort, trapTargetToRemove);
            }

            try
            {
                sdkSnmpAgent.ReconfigureSnmpAgent(spec);
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_SetVmHostSnmp_ViError", e);
            }

            // The configuration is reread after the change, so the caller sees what the agent
            // actually applied.
            return GetVmHostSnmp(sdkSnmpAgent, hostSnmp.VmHostId);
        }

        /// <summary>
        /// Returns the current VMHost SNMP configuration
        /// </summary>
        /// <param name="host">Host to return SNMP configuration from</param>
        /// <returns>Current SNMP configuration</returns>
        public VmHostSnmpInterop GetVmHostSnmp(VMHostInterop host)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            VmHostSnmpInterop snmpAgent = null;
            var sdkSnmpAgent = GetVMHostSnmpSystem(host.Id, false);

            // A host without an SNMP system returns null instead of throwing.
            if (sdkSnmpAgent != null)
            {
                snmpAgent = GetVmHostSnmp(sdkSnmpAgent, host.Id);
            }
            return snmpAgent;
        }

        /// <summary>
        /// Tests (sends traps to targets) current configuration
        /// </summary>
        /// <param name="hostSnmp">The snmpAgent of the host</param>
        /// <returns>Current SNMP configuration</returns>
        public VmHostSnmpInterop TestVmHostSnmp(VmHostSnmpInterop hostSnmp)
        {
            _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

            var sdkSnmpAgent = GetVMHostSnmpSystem(hostSnmp.VmHostId, false);

            try
            {
                // Sends test notifications to the configured trap targets. The configuration
                // itself is not changed.
                sdkSnmpAgent.SendTestNotification();
            }
            catch (Exception e)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_TestVmHostSnmp_ViError", e);
            }

            return GetVmHostSnmp(sdkSnmpAgent, hostSnmp.VmHostId);
        }

        #endregion

        #endregion
    }
}
