/*
 * Lists, adds, changes and removes access control rules (sharing settings) on catalogs and vApps.
 * Reading builds a lazy stream: target entities come either from the given entities or from
 * discovery driven by the users, each entity's ControlAccessParams is fetched and turned into rule
 * objects, and the rules are filtered by level and user. Every write goes through
 * EditAccessControlRulesOnEntity. It checks org scope, fetches the entity's current
 * ControlAccessParams, rewrites them in memory for the chosen EditAccessControlRuleMode, sends the
 * complete sharing state back and builds the returned rule. The fetch must precede the write
 * because edits are merged into what was fetched.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using CIAccessControlRuleAlreadyExistsException = EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIAccessControlRuleAlreadyExistsException;
using CIAccessControlRuleNotFoundException = EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIAccessControlRuleNotFoundException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    /// <summary>
    /// Holds no state of its own; Client and IsSysAdmin are not declared here and so come from
    /// BaseServiceImpl, and every server call goes through Client's services or the view client of
    /// Client.ConnectivityService.
    /// </summary>
    internal class AccessControlServiceImpl : BaseServiceImpl, AccessControlService
    {
        public AccessControlServiceImpl(CIClientImpl client) : base(client)
        {
        }

        /// <summary>
        /// Iterator method: nothing runs, not even building the user filter, until the caller
        /// enumerates. With an empty entity array, entities are discovered from users; otherwise
        /// only the given catalogs and vApps are read. An entity whose rules fail to load with a
        /// CIException is reported through the error service and skipped, so one failing entity
        /// does not end the stream for the others.
        /// </summary>
        public IEnumerable<CIAccessControlRuleInterop> GetAccessControlRuleStream(
            AccessControlledEntityInterop[] entity,
            AccessLevel? accessLevel,
            CIObjectInterop[] users)
        {
            // Keyed by object id so each rule's user is matched by a dictionary lookup;
            // Dictionary.Add throws ArgumentException if users holds two objects with the same Id.
            Dictionary<string, CIObjectInterop> userFilter =
                new Dictionary<string, CIObjectInterop>();

            if(!CommonUtil.IsEmpty(users))
            {
                foreach (CIObjectInterop ciObject in users)
                {
                    userFilter.Add(ciObject.Id, ciObject);
                }
            }

            // Predicate for FindAll: a rule passes when its level is not below the requested one
            // and, if users were given, its user's id is in userFilter. With no accessLevel and no
            // users, every rule passes.
            bool FindRule(CIAccessControlRuleImpl rule)
            {
                // Lifted nullable comparison on the enum values: a rule is dropped only when a
                // level was requested and the rule's level has a lower value, so asking for a
                // level returns rules at that level or at any higher-valued one.
                if (accessLevel != null && rule.AccessLevel < accessLevel)
                {
                    return false;
                }

                if (!CommonUtil.IsEmpty(users))
                {
                    return userFilter.ContainsKey(rule.User.Id);
                }

                return true;
            }

            IEnumerable<AccessControlledEntityInterop> accessControlledEntityStream;

            // With no explicit entities the users steer discovery; users may be null here, and the
            // users overload only reads it on the system-admin path after a null check.
            if (CommonUtil.IsEmpty(entity))
            {
                accessControlledEntityStream = GetAccessControlledEntityStream(users);
            }
            else
            {
                accessControlledEntityStream = GetAccessControlledEntityStream(entity);
            }

            foreach (AccessControlledEntityInterop itEntity in accessControlledEntityStream)
            {
                // Stays null when loading fails, which is how the check below knows to skip this
                // entity.
                List<CIAccessControlRuleImpl> entityRules = null;
                try
                {
                    entityRules = GetEntityRules(itEntity);
                }
                catch (CIException ciException)
                {
                    // Reported instead of rethrown so enumeration moves on to the next entity.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(ciException);
                }

                if (entityRules == null)
                {
                    continue;
                }

                IEnumerable<CIAccessControlRuleImpl> filteredRules =
                    entityRules.FindAll(FindRule);

                foreach(CIAccessControlRuleImpl filteredRule in filteredRules)
                {
                    yield return filteredRule;
                }
            }
        }

        /// <summary>
        /// With force, an existing rule for the same subject is overwritten (AddOrModify). Without
        /// it, an existing rule makes the call throw CIAccessControlRuleAlreadyExistsException
        /// (AddNew).
        /// </summary>
        public CIAccessControlRuleInterop NewAccessControlRule(
            AccessControlledEntityInterop entity, AccessLevel accessLevel, 
            CIObjectInterop user, bool force)
        {

            return EditAccessControlRulesOnEntity(entity, accessLevel, user, false,
                force ? EditAccessControlRuleMode.AddOrModify : EditAccessControlRuleMode.AddNew);
        }

        /// <summary>
        /// Shares the entity with everyone in its org: a null user with everyoneInOrg true skips
        /// org-scope validation and edits the org-wide share flag instead of a per-subject setting.
        /// </summary>
        public CIAccessControlRuleInterop NewOrgAccessControlRule(
            AccessControlledEntityInterop entity, AccessLevel accessLevel, bool force)
        {
            return EditAccessControlRulesOnEntity(entity, accessLevel, null, true, 
                force ? EditAccessControlRuleMode.AddOrModify : EditAccessControlRuleMode.AddNew);
        }

        /// <summary>
        /// Rebuilds entity and subject from the existing rule and uses Modify, so it throws
        /// CIAccessControlRuleNotFoundException if the rule is no longer on the server. A rule
        /// whose subject is an org becomes an org-wide edit in PrepareAccessControlRuleParams.
        /// </summary>
        public CIAccessControlRuleInterop SetAccessControlRule(
            CIAccessControlRuleInterop ruleInterop, AccessLevel accessLevel)
        {
            return EditAccessControlRulesOnEntity(
                ruleInterop.Entity.ConvertToVersion<AccessControlledEntityInterop>(), accessLevel, 
                ruleInterop.User.ConvertToVersion<CIObjectInterop>(), false, EditAccessControlRuleMode.Modify);
        }

        /// <summary>
        /// Passes a null level, which works because Remove never reads the level and the edit
        /// methods return null instead of building a rule.
        /// </summary>
        public void RemoveAccessControlRule(
            CIAccessControlRuleInterop ruleInterop)
        {
            EditAccessControlRulesOnEntity(
                ruleInterop.Entity.ConvertToVersion<AccessControlledEntityInterop>(), null, 
                ruleInterop.User.ConvertToVersion<CIObjectInterop>(), false, EditAccessControlRuleMode.Remove);
        }

        /// <summary>
        /// Splits the given entities by type into catalog ids and vApp ids, fetches each kind with
        /// one call, and concatenates the two streams as AccessControlledEntityInterop; entities of
        /// any other type are ignored.
        /// </summary>
        private IEnumerable<AccessControlledEntityInterop> GetAccessControlledEntityStream(
            AccessControlledEntityInterop[] entity)
        {
            List<string> catalogList = new List<string>();
            List<string> vAppList = new List<string>();

            foreach (AccessControlledEntityInterop itEntity in entity)
            {
                if (itEntity is CatalogInterop)
                {
                    catalogList.Add((itEntity as CatalogInterop).Id);
                }
                else if (itEntity is CIVAppInterop)
                {
                    vAppList.Add((itEntity as CIVAppInterop).Id);
                }
            }

            IEnumerable<CatalogInterop> catalogStream = null;
            IEnumerable<CIVAppInterop> vAppStream = null;

            // Each kind is fetched only when at least one id of that kind was given, so an empty
            // id array is never sent to a service.
            if (!CommonUtil.IsEmpty(catalogList))
            {
                catalogStream = Client.CatalogService.GetCloudCatalog(catalogList.ToArray());
            }

            if (!CommonUtil.IsEmpty(vAppList))
            {
                vAppStream = Client.VAppService.GetCloudVApp(vAppList.ToArray());
            }

            return EvteTo.VimAutomation.Cloud.Util10.CommonUtil.ConcatenateIterators(
                catalogStream.UpcastStream<CatalogInterop, AccessControlledEntityInterop>(),
                vAppStream.UpcastStream<CIVAppInterop, AccessControlledEntityInterop>());
        }

        /// <summary>
        /// Reads the sharing settings of one catalog or vApp and converts them to rule objects; any
        /// other entity type yields an empty list. Server errors are converted with
        /// ExceptionUtil.ConvertException using an id that tells the catalog path from the vApp
        /// path.
        /// </summary>
        private List<CIAccessControlRuleImpl> GetEntityRules(
            AccessControlledEntityInterop accessControlledEntity)
        {
            List<CIAccessControlRuleImpl> retVal = new List<CIAccessControlRuleImpl>();
            if (accessControlledEntity is CatalogInterop)
            {
                CatalogInterop catalog = (accessControlledEntity as CatalogInterop);
                // Catalog control access is read through the owning org, so without the org's href
                // the settings cannot be reached and access is reported as denied, naming the
                // catalog.
                if (catalog.Org.Href == null)
                {
                    throw new AccessDeniedException(
                        "CloudImpl_AccessControlService_GetEntityRules_AccessDenied",
                        ErrorCategory.PermissionDenied,
                        string.Format(Strings.CloudImpl_AccessControlService_GetEntityRules_AccessDenied, catalog.Name),
                        VimExceptionSeverity.Error,
                        null,
                        null,
                        null,
                        Client.ConnectionId);
                }
                
                Views.Org org = new Views.Org(catalog.Org.Href, Client.ConnectivityService.ViewClient);
                ControlAccessParams accessParam = null;

                try
                {
                    accessParam = org.GetCatalogControlAccess(catalog.Id);
                }
                catch (Exception ex)
                {
                    throw ExceptionUtil.ConvertException(ex, 
                        "CloudImpl_AccessControlService_GetEntityRules_FromCatalog",
                        Client.ConnectionId);
                }

                // The catalog's org supplies the id for the everyone-in-org rule that
                // GetAccessControlRulesFromAccessParam may create.
                retVal = GetAccessControlRulesFromAccessParam((OrgImpl)catalog.Org, catalog, accessParam);
            }
            else if (accessControlledEntity is CIVAppInterop)
            {
                CIVAppInterop vApp = (accessControlledEntity as CIVAppInterop);
                // A vApp's control access is read from the vApp itself by its href, unlike a
                // catalog's, which goes through its org.
                Views.VApp cloudVApp = new Views.VApp(vApp.Href, Client.ConnectivityService.ViewClient);
                ControlAccessParams accessParam = null;

                try
                {
                    accessParam = cloudVApp.GetControlAccess();
                }
                catch (Exception ex)
                {
                    throw ExceptionUtil.ConvertException(ex, 
                        "CloudImpl_AccessControlService_GetEntityRules_FromVApp",
                        Client.ConnectionId);
                }

                retVal = GetAccessControlRulesFromAccessParam((OrgImpl)vApp.Org, vApp, accessParam);
            }

            return retVal;
        }

        /// <summary>
        /// Chooses which catalogs and vApps to scan when no entities were given. For a system
        /// admin, the orgs behind the given users (an org itself, or a user's org) narrow both the
        /// catalog and the vApp query; with no such orgs, neither query gets an org filter. Other
        /// callers ask for catalogs visible to them, and their vApp query gets no org filter.
        /// </summary>
        private IEnumerable<AccessControlledEntityInterop> GetAccessControlledEntityStream(
            CIObjectInterop[] users)
        {
            IEnumerable<CatalogInterop> catalogStream;

            // Keyed by org id so an org reached several times is queried once. Example: users [org
            // A, a user in A, a user in B] leave two entries, A and B, so orgFilter has two orgs.
            Dictionary<string, OrgInterop> orgDiscovery =
                new Dictionary<string, OrgInterop>();

            List<OrgInterop> orgFilter =
                new List<OrgInterop>();
            // if the user is a system admin, we will first try to discover all entities from the user
            // and the orgs they reside
            if (IsSysAdmin)
            {
                if (users != null)
                {
                    foreach (CIObjectInterop user in users)
                    {
                        if (user is OrgInterop)
                        {
                            if (!orgDiscovery.ContainsKey(user.Id))
                            {
                                orgDiscovery.Add(user.Id, (OrgInterop)user);
                            }
                        }
                        else if (user is CIUserInterop)
                        {
                            // A user whose org converts to null adds no filter entry.
                            OrgInterop org = (user as CIUserInterop).Org.ConvertToVersion<OrgInterop>();
                            if (org != null && 
                                !orgDiscovery.ContainsKey(org.Id))
                            {
                                orgDiscovery.Add(org.Id, org);
                            }
                        }
                    }
                }

                foreach(KeyValuePair<string, OrgInterop> orgItem in orgDiscovery)
                {
                    orgFilter.Add(orgItem.Value);
                }

                // An empty filter is sent as null rather than as an empty array.
                catalogStream = Client.CatalogService.GetCloudCatalog(
                    null,
                    orgFilter.Count == 0 ? null : orgFilter.UpcastList<OrgInterop, Types.V1.Org>().ToArray(), 
                    false);
            }
            else
            {
                catalogStream = Client.CatalogService.GetCloudCatalog(null, null, true); // only return the user visible entities
            }

            // orgFilter is only filled on the system-admin path, so for other callers the vApp
            // query gets a null org filter.
            IEnumerable<CIVAppInterop> vAppStream = Client.VAppService.GetCloudVApp(null, orgFilter.Count == 0 ? null : orgFilter.ToArray(), null, null, null, null);
            return EvteTo.VimAutomation.Cloud.Util10.CommonUtil.ConcatenateIterators(
                catalogStream.UpcastStream<CatalogInterop, AccessControlledEntityInterop>(),
                vAppStream.UpcastStream<CIVAppInterop, AccessControlledEntityInterop>());
        }

        /// <summary>
        /// Turns one ControlAccessParams into rules: an org-wide share becomes a rule whose subject
        /// is the lazy org, and each AccessSetting becomes a rule for its subject. Example: shared
        /// to everyone plus two settings gives three rules, the org rule first.
        /// </summary>
        private List<CIAccessControlRuleImpl> GetAccessControlRulesFromAccessParam(
            OrgInterop org,
            AccessControlledEntityInterop entity,
            ControlAccessParams accessParam)
        {
            List<CIAccessControlRuleImpl> retVal = new List<CIAccessControlRuleImpl>();

            if (accessParam.IsSharedToEveryone)
            {
                retVal.Add(new CIAccessControlRuleImpl(
                    EnumConvertionUtil.ConvertToAccessLevel(accessParam.EveryoneAccessLevel),
                    entity,
                    Client.OrganizationService.GetLazyOrganization(org.Id),
                    Client));
            }

            if (accessParam.AccessSettings != null)
            {
                foreach (AccessSetting setting in accessParam.AccessSettings.AccessSetting)
                {
                    CIObject user = null;

                    // Only admin user and admin group subjects are resolved; a subject of any
                    // other media type yields a rule whose user is null.
                    if (setting.Subject.Type == PublicRestConstants.MediaType.ADMIN_USER)
                    {
                        // The id is parsed out of the subject's href using the user id type name,
                        // and the user is created lazily.
                        user = Client.UserService.GetLazyUserById(
                            IdUtil.GetIdFromUrl(setting.Subject.Href, CIUserImpl.ApiTypeInfo.IdTypeName));
                    }
                    else if (setting.Subject.Type == PublicRestConstants.MediaType.ADMIN_GROUP)
                    {
                        user = new CIGroupImpl(
                            IdUtil.GetIdFromUrl(setting.Subject.Href, CIGroupImpl.ApiTypeInfo.IdTypeName),
                            null,
                            Client);
                    }

                    retVal.Add(new CIAccessControlRuleImpl(
                        EnumConvertionUtil.ConvertToAccessLevel(setting.AccessLevel),
                        entity,
                        user,
                        Client));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Single entry point for all writes. Org scope is checked only for per-subject rules; the
        /// work is then dispatched by entity type, and any entity that is not a CatalogInterop
        /// takes the vApp path.
        /// </summary>
        private CIAccessControlRuleInterop EditAccessControlRulesOnEntity(
            AccessControlledEntityInterop entity,
            AccessLevel? accessLevel,
            CIObjectInterop user,
            bool everyoneInOrg,
            EditAccessControlRuleMode editMode)
        {
            if (!everyoneInOrg) // check if the entity belong to the user org
            {
                TryValidateOrgScope(entity, user);
            }

            CIAccessControlRuleInterop ruleInterop = (entity is CatalogInterop) ?
                EditAccessControlRulesOnCatalog(
                    (entity as CatalogInterop), accessLevel, user, everyoneInOrg, editMode) :
                EditAccessControlRulesOnVApp(
                    (entity as CIVAppInterop), accessLevel, user, everyoneInOrg, editMode);

            return ruleInterop;
        }

        /// <summary>
        /// Fetches the catalog's current sharing through its org, edits it in memory, and writes it
        /// back with ControlCatalogAccess. The write sends IsSharedToEveryone, EveryoneAccessLevel
        /// and all AccessSettings together, so the fetch is what keeps settings the edit does not
        /// touch.
        /// </summary>
        private CIAccessControlRuleInterop EditAccessControlRulesOnCatalog(
            CatalogInterop catalog,
            AccessLevel? accessLevel,
            CIObjectInterop user,
            bool everyoneInOrg,
            EditAccessControlRuleMode editMode)
        {
            CloudClient connection = Client.ConnectivityService.ViewClient;
            Views.Org org = new Views.Org(catalog.Org.Href, connection);
            ControlAccessParams accessParams;

            try
            {
                accessParams = org.GetCatalogControlAccess(catalog.Id);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, 
                    "CloudImpl_AccessControlService_EditAccessControlRulesOnCatalog_GetControlAccessParams",
                    Client.ConnectionId);
            }

            // everyoneInOrg is passed by ref because an org subject switches it to true; that
            // updated value then makes CreateLazyAccessControlUser return the org as the rule's
            // subject.
            PrepareAccessControlRuleParams(accessLevel, user, ref everyoneInOrg, editMode, 
                ref accessParams, catalog);

            try
            {
                org.ControlCatalogAccess(catalog.Id,
                    accessParams.IsSharedToEveryone,
                    accessParams.EveryoneAccessLevel,
                    accessParams.AccessSettings);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex,
                    "CloudImpl_AccessControlService_EditAccessControlRulesOnCatalog_UpdateControlAccessParams",
                    Client.ConnectionId);
            }

            CIObject lazyUser = CreateLazyAccessControlUser(everyoneInOrg, catalog.Org.Id, user);

            CIAccessControlRuleImpl retVal = null;
            // Remove returns null; the other modes need accessLevel to hold a value, since
            // Nullable.Value throws InvalidOperationException when it is empty.
            if (editMode != EditAccessControlRuleMode.Remove)
            {
                retVal = new CIAccessControlRuleImpl(
                    accessLevel.Value,
                    new CatalogImpl(catalog.Id, catalog.Href, catalog.Name, Client),
                    lazyUser,
                    Client);
            }

            return retVal;
        }

        /// <summary>
        /// Same fetch, edit and write sequence as the catalog path, but control access is read and
        /// written on the vApp itself, and the returned rule refers to a smart lazy vApp built from
        /// its id and name.
        /// </summary>
        private CIAccessControlRuleInterop EditAccessControlRulesOnVApp(
            CIVAppInterop vApp,
            AccessLevel? accessLevel,
            CIObjectInterop user,
            bool everyoneInOrg,
            EditAccessControlRuleMode editMode)
        {
            CloudClient connection = Client.ConnectivityService.ViewClient;
            VApp cloudVApp = new VApp(vApp.Href, connection);
            ControlAccessParams accessParams;

            try
            {
                accessParams = cloudVApp.GetControlAccess();
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, 
                    "CloudImpl_AccessControlService_EditAccessControlRulesOnVApp_GetControlAccessParams",
                Client.ConnectionId);
            }

            PrepareAccessControlRuleParams(accessLevel, user, ref everyoneInOrg, editMode, 
                ref accessParams, vApp);

            try
            {
                cloudVApp.ControlAccess(accessParams.IsSharedToEveryone,
                    accessParams.EveryoneAccessLevel,
                    accessParams.AccessSettings);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, 
                    "CloudImpl_AccessControlService_EditAccessControlRulesOnVApp_UpdateControlAccessParams",
                    Client.ConnectionId);
            }

            CIObject lazyUser = CreateLazyAccessControlUser(everyoneInOrg, vApp.Org.Id, user);

            CIAccessControlRuleImpl retVal = null;
            if (editMode != EditAccessControlRuleMode.Remove)
            {
                retVal = new CIAccessControlRuleImpl(
                    accessLevel.Value,
                    Client.VAppService.CreateSmartLazyVApp(vApp.Id, vApp.Name),
                    lazyUser,
                    Client);
            }

            return retVal;
        }

        /// <summary>
        /// Builds the subject of a returned rule: the lazy org when the rule is org-wide, otherwise
        /// a lazy user or a group object; any other subject type yields null.
        /// </summary>
        private CIObjectImpl CreateLazyAccessControlUser(
            bool everyoneInOrg,
            String orgId,
            CIObjectInterop user)
        {
            CIObjectImpl retVal = null;
            if (everyoneInOrg)
            {
                retVal = Client.OrganizationService.GetLazyOrganization(orgId);
            }
            else if (user is CIUserInterop)
            {
                retVal = Client.UserService.GetLazyUserById(user.Id, user.Name);
            }
            else if (user is CIGroupInterop)
            {
                retVal = new CIGroupImpl(
                    user.Id, 
                    null, 
                    Client);
            }

            return retVal;
        }

        // the error checks in UI is not enough to catch all errors so we have to throw
        // when entity and user org scope is not aligned
        private void TryValidateOrgScope(
            AccessControlledEntityInterop entity,
            CIObjectInterop user)
        {
            // group is considered to be scopeless
            if (user is CIGroupInterop)
            {
                // early exit
                return;
            }


            // An org subject's scope is its own id, and a user's is its org's id. Example: a user
            // in org A given a catalog of org B throws InvalidArgument.
            String userOrgId = (user is OrgInterop) ? user.Id : (user as CIUserInterop).Org.Id;
            String entityOrgId = (entity is CatalogInterop) ?
                (entity as CatalogInterop).Org.Id : (entity as CIVAppInterop).Org.Id;

            if (userOrgId != entityOrgId)
            {
                throw new InvalidArgument(
                    "CloudImpl_AccessControlService_NewAccessControlRule_InvalidOrgScope", 
                    Strings.CloudImpl_AccessControlService_NewAccessControlRule_InvalidOrgScope, 
                    "Entity", Client.ConnectionId);
            }
        }

        /// <summary>
        /// Routes the edit either to the org-wide share flag or to the per-subject settings list.
        /// An OrgInterop subject always means the org-wide share, even when the caller passed
        /// everyoneInOrg false, and that change reaches the caller through ref.
        /// </summary>
        private void PrepareAccessControlRuleParams(
            AccessLevel? accessLevel,
            CIObjectInterop user,
            ref bool everyoneInOrg,
            EditAccessControlRuleMode editMode,
            ref ControlAccessParams accessParams,
            AccessControlledEntityInterop entity)
        {
            if (user is OrgInterop)
            {
                everyoneInOrg = true;
            }

            if (everyoneInOrg)
            {
                PrepareAccessControlRuleParamsForOrganization(
                    accessLevel, editMode, ref accessParams, entity);
            }
            else
            {
                PrepareAccessControlRuleParamsForUser(
                    accessLevel, user, editMode, ref accessParams, entity);
            }
        }

        /// <summary>
        /// Works on a List copy of the settings array so entries can be added or removed, then
        /// stores the result back into accessParams. A subject is matched by the id parsed from the
        /// setting's href, compared with user.Id.
        /// </summary>
        private void PrepareAccessControlRuleParamsForUser(
            AccessLevel? accessLevel,
            CIObjectInterop user,
            EditAccessControlRuleMode editMode,
            ref ControlAccessParams accessParams,
            AccessControlledEntityInterop entity)

        {
            // Both AccessSettings and its inner array may be null when nothing is shared per
            // subject; either case starts from an empty list.
            List<AccessSetting> existingRules = (accessParams.AccessSettings != null && 
                accessParams.AccessSettings.AccessSetting != null) ?
                new List<AccessSetting>(accessParams.AccessSettings.AccessSetting) : 
                new List<AccessSetting>();

            // Find returns the first match, so only one setting per subject is edited.
            AccessSetting existingRule = existingRules.Find(setting => {
                return GetAccessSettingSubjectId(setting.Subject) == user.Id; });

            switch (editMode)
            {
                // AddNew refuses a subject that already has a setting; the new setting refers to
                // the subject by href only.
                case EditAccessControlRuleMode.AddNew:
                    if (existingRule != null)
                    {
                        throw new CIAccessControlRuleAlreadyExistsException(
                            string.Format(
                                Strings.CloudImpl_CIAccessControlRule_AlreadyExists_ForUser,
                                entity.Name,
                                user.Name),
                            entity.Id,
                            Client.ConnectionId);
                    }

                    existingRule = new AccessSetting()
                    {
                        AccessLevel = EnumConvertionUtil.ConvertToApiAccessLevel(accessLevel.Value),
                        Subject = new EvteTo.VimAutomation.Cloud.Views.Reference(user.Href)
                    };

                    existingRules.Add(existingRule);
                    break;
                // AddOrModify creates the setting when it is missing and otherwise only changes
                // its level, so it raises neither the already-exists nor the not-found error.
                case EditAccessControlRuleMode.AddOrModify:
                    if (existingRule == null)
                    {
                        existingRule = new AccessSetting()
                        {
                            AccessLevel = EnumConvertionUtil.ConvertToApiAccessLevel(accessLevel.Value),
                            Subject = new EvteTo.VimAutomation.Cloud.Views.Reference(user.Href)
                        };

                        existingRules.Add(existingRule);
                    }
                    else
                    {
                        existingRule.AccessLevel = EnumConvertionUtil.ConvertToApiAccessLevel(accessLevel.Value);
                    }
                    break;
                // Modify needs an existing setting and changes only its level.
                case EditAccessControlRuleMode.Modify:
                    if (existingRule == null)
                    {
                        throw new CIAccessControlRuleNotFoundException(
                            string.Format(
                                Strings.CloudImpl_CIAccessControlRule_NotFound_ForUser,
                                entity.Name,
                                user.Name),
                            entity.Id,
                            Client.ConnectionId);
                    }

                    existingRule.AccessLevel =
                        EnumConvertionUtil.ConvertToApiAccessLevel(accessLevel.Value);
                    break;
                // Remove needs an existing setting; accessLevel is not read here, so it may be
                // null.
                case EditAccessControlRuleMode.Remove:
                    if (existingRule == null)
                    {
                        throw new CIAccessControlRuleNotFoundException(
                            string.Format(
                                Strings.CloudImpl_CIAccessControlRule_NotFound_ForUser,
                                entity.Name,
                                user.Name),
                            entity.Id,
                            Client.ConnectionId);
                    }

                    existingRules.Remove(existingRule);
                    break;
            }

            // An empty list is sent as a null AccessSettings rather than an empty container.
            // Example: removing the only setting leaves zero entries, so AccessSettings becomes
            // null.
            if (existingRules.Count == 0)
            {
                accessParams.AccessSettings = null;
            }
            else
            {
                // Reuses the fetched container when one exists and creates one only when the fetch
                // had none, as when the first setting is added to an entity.
                accessParams.AccessSettings = accessParams.AccessSettings ?? new AccessSettings();
                accessParams.AccessSettings.AccessSetting = existingRules.ToArray();
            }
        }

        /// <summary>
        /// Edits only IsSharedToEveryone and EveryoneAccessLevel; the per-subject settings in
        /// accessParams stay as fetched. The fetched share flag is saved first so the existence
        /// checks see the server's state.
        /// </summary>
        private void PrepareAccessControlRuleParamsForOrganization(
            AccessLevel? accessLevel,
            EditAccessControlRuleMode editMode,
            ref ControlAccessParams accessParams,
            AccessControlledEntityInterop entity)
        {
            bool everyoneIsOriginallyShared = accessParams.IsSharedToEveryone;
            switch (editMode)
            {
                case EditAccessControlRuleMode.AddNew:
                    if (everyoneIsOriginallyShared)
                    {
                        throw new CIAccessControlRuleAlreadyExistsException(
                            string.Format(Strings.CloudImpl_CIAccessControlRule_AlreadyExists_ForOrg,
                                entity.Name),
                            entity.Id,
                            Client.ConnectionId);
                    }

                    accessParams.IsSharedToEveryone = true;
                    accessParams.EveryoneAccessLevel = EnumConvertionUtil.ConvertToApiAccessLevel(
                        accessLevel.Value);
                    break;
                // AddOrModify sets the share and the level whether or not the entity was already
                // shared.
                case EditAccessControlRuleMode.AddOrModify:
                    accessParams.IsSharedToEveryone = true;
                    accessParams.EveryoneAccessLevel = EnumConvertionUtil.ConvertToApiAccessLevel(
                        accessLevel.Value);

                    break;
                case EditAccessControlRuleMode.Modify:
                    if (!everyoneIsOriginallyShared)
                    {
                        throw new CIAccessControlRuleNotFoundException(
                            string.Format(Strings.CloudImpl_CIAccessControlRule_NotFound_ForOrg,
                                entity.Name),
                            entity.Id,
                            Client.ConnectionId);
                    }

                    accessParams.IsSharedToEveryone = true;
                    accessParams.EveryoneAccessLevel = EnumConvertionUtil.ConvertToApiAccessLevel(
                        accessLevel.Value);

                    break;
                case EditAccessControlRuleMode.Remove:
                    if (!everyoneIsOriginallyShared)
                    {
                        throw new CIAccessControlRuleNotFoundException(
                            string.Format(Strings.CloudImpl_CIAccessControlRule_NotFound_ForOrg,
                                entity.Name),
                            entity.Id,
                            Client.ConnectionId);
                    }

                    // Remove clears only the flag; EveryoneAccessLevel keeps its fetched value.
                    accessParams.IsSharedToEveryone = false;
                    break;
            }
        }

        /// <summary>
        /// Maps the subject's media type to the id type name that IdUtil.GetIdFromUrl takes; media
        /// types other than admin user and admin group leave the type null.
        /// </summary>
        private static string GetAccessSettingSubjectId(EvteTo.VimAutomation.Cloud.Views.Reference reference)
        {
            string type = null;

            switch(reference.Type)
            {
                case PublicRestConstants.MediaType.ADMIN_USER:
                    type = CIUserImpl.ApiTypeInfo.IdTypeName;
                    break;

                case PublicRestConstants.MediaType.ADMIN_GROUP:
                    type = CIGroupImpl.ApiTypeInfo.IdTypeName;
                    break;
            }

            return IdUtil.GetIdFromUrl(reference.Href, type);
        }

        /// <summary>
        /// AddNew fails on an existing rule, Modify and Remove fail on a missing one, and
        /// AddOrModify does not check existence.
        /// </summary>
        private enum EditAccessControlRuleMode
        {
            AddNew,
            AddOrModify,
            Modify,
            Remove,
        }
    }
}
