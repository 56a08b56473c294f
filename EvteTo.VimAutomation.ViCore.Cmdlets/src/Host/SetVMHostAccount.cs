/*
 * Updates local accounts on a host, handling either user accounts or group accounts depending on
 * which parameter set the caller used. GetMoListFromCmdletParameter picks the account array that
 * belongs to the active set and reports its parameter name.
 * TryValidateParameterListEx_OnProcessRecord rejects conflicting assign and unassign lists. DoWork
 * asks for confirmation once for the whole batch, then calls the system management service for
 * each account in the list it receives and writes every non-null result to the pipeline. The
 * GrantShellAccess setter also records that the value was supplied, so DoWork can tell "not given"
 * apart from false.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet("Set", "VMHostAccount", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMHostAccount : BaseCmdlet
   {
      /// <summary>
      /// Parameter set names, used both in the Parameter attributes and to branch on
      /// ParameterSetName at run time.
      /// </summary>
      private const string USER_PARAMETER_SET = "User";
      private const string GROUP_PARAMETER_SET = "Group";

      private HostGroupAccount[] _groupAccount;
      private HostUserAccount[] _userAccount;
      private string _password;
      private string _description;
      private string[] _assignUsers;
      private string[] _unassignUsers;
      private string[] _assignGroups;
      private string[] _unassignGroups;
      private bool _grantShellAccess;
      /// <summary>
      /// Set only by the GrantShellAccess setter. It stays false when the parameter is omitted,
      /// which lets DoWork send null instead of the bool's default false.
      /// </summary>
      private bool _grantShellAccessSpecified;
      private VIServer[] _server;

      public SetVMHostAccount()
      {
         // Puts GrantShellAccess on the parameter backup helper's skip list. This property's
         // setter has the side effect of setting _grantShellAccessSpecified, unlike the plain
         // pass-through properties.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "GrantShellAccess" });
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Throws a client-side InvalidOperation exception whenever CommonUtil.Union of the assign
         // and unassign user lists has any entries. The resource key names the assign/unassign
         // user conflict.
         if (CommonUtil.Union(_assignUsers, _unassignUsers).Count > 0)
            throw ExceptionHelper.CreateClientSideException(
               "Core_SetVmHostAccount_TryValidateParameterList_AssignUnassignUser",
               ErrorCategory.InvalidOperation, null, null, typeof(VimException),
               ResourceHelper.ResourceService, null);

         // Same check for the group lists used by the User parameter set, with its own resource
         // key.
         if (CommonUtil.Union(_assignGroups, _unassignGroups).Count > 0)
            throw ExceptionHelper.CreateClientSideException(
               "Core_SetVmHostAccount_TryValidateParameterList_AssignUnassignGroup",
               ErrorCategory.InvalidOperation, null, null, typeof(VimException),
               ResourceHelper.ResourceService, null);

         // Reached only when neither check threw.
         return true;
      }

      /// <summary>User/Group account as cmdlet parameter</summary>
      [Parameter(ParameterSetName = GROUP_PARAMETER_SET, ValueFromPipeline = true,
         Position = 0), ViParameter(Mandatory = true), ObnArgumentTransformation(typeof (HostGroupAccount))]
      public HostGroupAccount[] GroupAccount
      {
         get { return _groupAccount; }
         set { _groupAccount = value; }
      }

      /// <summary>
      /// Pipeline and position-0 input for the User set. It is made mandatory through ViParameter
      /// rather than through Parameter.Mandatory.
      /// </summary>
      [ObnArgumentTransformation(typeof (HostUserAccount)), Parameter(ParameterSetName = USER_PARAMETER_SET,
         ValueFromPipeline = true,
         Position = 0), ViParameter(Mandatory = true)]
      public HostUserAccount[] UserAccount
      {
         get { return _userAccount; }
         set { _userAccount = value; }
      }

      /// <summary>Password of a local user account</summary>
      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      public string Password
      {
         get { return _password; }
         set { _password = value; }
      }

      /// <summary>Description roles of a local user account</summary>
      [Parameter(ParameterSetName = USER_PARAMETER_SET), ValidateLength(0, 255)]
      public string Description
      {
         get { return _description; }
         set { _description = value; }
      }

      /// <summary>Assign users of a local group account</summary>
      [Parameter(ParameterSetName = GROUP_PARAMETER_SET)]
      public string[] AssignUsers
      {
         get { return _assignUsers; }
         set { _assignUsers = value; }
      }

      /// <summary>Unassign users of a local group account</summary>
      [Parameter(ParameterSetName = GROUP_PARAMETER_SET)]
      public string[] UnassignUsers
      {
         get { return _unassignUsers; }
         set { _unassignUsers = value; }
      }

      /// <summary>Assign groups to a local user account</summary>
      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      public string[] AssignGroups
      {
         get { return _assignGroups; }
         set { _assignGroups = value; }
      }

      /// <summary>Unassign groups from a local user account</summary>
      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      public string[] UnassignGroups
      {
         get { return _unassignGroups; }
         set { _unassignGroups = value; }
      }

      /// <summary>Grant Shell Access to a local user account</summary>
      [Parameter(ParameterSetName = USER_PARAMETER_SET), ValidateNotNullOrEmpty]
      public bool GrantShellAccess
      {
         get { return _grantShellAccess; }
         // Any assignment marks the value as specified, including an explicit false.
         set
         {
            _grantShellAccess = value;
            _grantShellAccessSpecified = true;
         }
      }

      /// <summary>
      /// The vCenter/ESX server(s) upon which to operate.
      /// </summary>
      [Parameter, ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      ///    Returns a list of <see cref="VIConnection" /> objects from the <see cref="Server" /> cmdlet parameter.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return
               BaseCmdlet.GetConnectionListFromParameter(_server);
         }
      }

      /// <summary>
      /// Any parameter set other than User falls to the group branch. Either way the chosen array
      /// is converted to the core interop type, and the server parameter is not treated as
      /// name-only.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         if (ParameterSetName == USER_PARAMETER_SET)
         {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_userAccount);
            parameterName = "UserAccount";
         }
         else
         {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_groupAccount);
            parameterName = "GroupAccount";
         }

         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The message lists the IDs of every account passed in the parameter. For example, two
         // user accounts with IDs "a" and "b" give kind "user" and the list "a, b".
         string actionMessage = string.Format(
            Strings.Core_SetVmHostAccount_DoWork_ActionMessage,
            ParameterSetName == USER_PARAMETER_SET ? "user" : "group",
            string.Join(", ", ParameterSetName == USER_PARAMETER_SET ? GetUserIdList() : GetGroupIdList()));
         string actionCaption = Strings.Core_SetVmHostAccount_DoWork_ActionCaption;

         // A single ShouldProcess call covers every account. If it is declined, nothing is changed
         // and the empty task list is returned.
         if (ShouldProcess(actionMessage, actionMessage, actionCaption))
         {
            foreach (HostAccountInterop hostAccount in moList)
            {
               HostAccountInterop result = null;
               try
               {
                  // User accounts receive password, description, group membership and shell access
                  // changes. Group accounts receive only user membership changes. An item of
                  // neither type leaves result null, so nothing is written for it.
                  if (hostAccount is HostUserAccountInterop)
                  {
                     SystemManagementService systemManagementService = client.SystemManagementService;
                     HostUserAccountInterop userAccount = (HostUserAccountInterop) hostAccount;
                     string password = _password;
                     string description = _description;
                     string[] assignGroups = _assignGroups;
                     string[] unassignGroups = _unassignGroups;
                     // For example, -GrantShellAccess:$false passes false, while omitting the
                     // parameter passes null.
                     bool? grantShellAccess = _grantShellAccessSpecified ? _grantShellAccess : (bool?) null;

                     result = systemManagementService.SetVmHostUserAccount(userAccount,
                        password, description, assignGroups, unassignGroups, grantShellAccess);
                  }
                  else if (hostAccount is HostGroupAccountInterop)
                  {
                     result = client.SystemManagementService.SetVmHostGroupAccount(
                        (HostGroupAccountInterop) hostAccount,
                        _assignUsers, 
                        _unassignUsers);
                  }

                  // Only non-null results from the service are emitted.
                  if (result != null)
                     WriteObject(result);
               }
               catch (VimException vimException)
               {
                  // A VimException for one account becomes a non-terminating error, so the
                  // remaining accounts are still processed. Other exception types are not caught
                  // here.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // No tasks are returned; each result was already written inside the loop.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Collects the Id of each user account given in the parameter by casting it to
      /// HostAccountInterop. A null array yields an empty array, so the joined message part is
      /// empty.
      /// </summary>
      private string[] GetUserIdList()
      {
         List<string> idList = new List<string>();

         if (_userAccount != null)
         {
            HostAccountInterop accInterop;
            foreach (HostUserAccount userAccount in _userAccount)
            {
               accInterop = (HostAccountInterop) userAccount;
               idList.Add(accInterop.Id);
            }
         }

         return idList.ToArray();
      }

      /// <summary>
      /// Group counterpart of GetUserIdList, reading from _groupAccount with the same null
      /// handling.
      /// </summary>
      private string[] GetGroupIdList()
      {
         List<string> idList = new List<string>();

         if (_groupAccount != null)
         {
            HostAccountInterop accInterop;
            foreach (HostGroupAccount groupAccount in _groupAccount)
            {
               accInterop = (HostAccountInterop) groupAccount;
               idList.Add(accInterop.Id);
            }
         }

         return idList.ToArray();
      }
   }
}
