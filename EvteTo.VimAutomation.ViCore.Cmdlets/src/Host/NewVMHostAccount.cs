/*
 * Creates a local user or group account on a host through the client's system management service,
 * choosing which by the active parameter set. The User set binds the password, description, groups
 * and shell access; the Group set binds the users to assign. The base cmdlet takes target servers
 * from GetMoListFromCmdletParameter and then calls DoWork with a client. DoWork asks
 * ShouldProcess, makes the service call and writes the returned account. Service errors other than
 * InvalidArgument are reported as non-terminating, so processing continues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.New, "VMHostAccount", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class NewVMHostAccount : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// Parameter set names; DoWork compares ParameterSetName against USER_PARAMETER_SET to decide
      /// between the user and group service calls.
      /// </summary>
      private const string USER_PARAMETER_SET = "User";
      private const string GROUP_PARAMETER_SET = "Group";

      private string _id;
      private string _password;
      private string _description;
      private bool _groupAccount;
      private bool _userAccount;
      private string[] _assignUsers;
      private string[] _assignGroups;
      private bool _grantShellAccess;

      private VIServer[] _server;

      /// <summary>
      /// Id has no ParameterSetName, so it is mandatory in both the User and the Group set.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0)]
      public string Id
      {
         [DebuggerStepThrough]
         get { return _id; }
         set { _id = value; }
      }

      /// <summary>
      /// Mandatory only in the User set.
      /// </summary>
      [Parameter(Mandatory = true, Position = 1, ParameterSetName = USER_PARAMETER_SET)]
      public string Password
      {
         [DebuggerStepThrough]
         get { return _password; }
         set { _password = value; }
      }

      /// <summary>
      /// Rejects null and empty strings and anything longer than 255 characters at binding time.
      /// </summary>
      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      [ValidateLength(0, 255)]
      public string Description
      {
         [DebuggerStepThrough]
         get { return _description; }
         [DebuggerStepThrough]
         set { _description = value; }
      }

      [Parameter(ParameterSetName = GROUP_PARAMETER_SET)]
      public SwitchParameter GroupAccount
      {
         [DebuggerStepThrough]
         get { return _groupAccount; }
         set { _groupAccount = value; }
      }

      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      public SwitchParameter UserAccount
      {
         [DebuggerStepThrough]
         get { return _userAccount; }
         set { _userAccount = value; }
      }

      [Parameter(ParameterSetName = GROUP_PARAMETER_SET)]
      public string[] AssignUsers
      {
         [DebuggerStepThrough]
         get { return _assignUsers; }
         set { _assignUsers = value; }
      }

      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      public string[] AssignGroups
      {
         [DebuggerStepThrough]
         get { return _assignGroups; }
         set { _assignGroups = value; }
      }

      [Parameter(ParameterSetName = USER_PARAMETER_SET)]
      public SwitchParameter GrantShellAccess
      {
         [DebuggerStepThrough]
         get { return _grantShellAccess; }
         set { _grantShellAccess = value; }
      }

      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         [DebuggerStepThrough]
         set { _server = value; }
      }

      /// <summary>
      /// With -Server given, its servers become the object list under the name "Server"; without
      /// it, moList stays null and parameterName stays empty.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = null;
         parameterName = "";
         if (_server != null)
         {
           moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_server);
           parameterName = "Server";
         }
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes { get { return null; } }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string msg = Strings.Core_NewVmHostAccount_DoWork_ActionCaption;
         // The account kind in the prompt comes from the parameter set: any set other than User is
         // described as "group".
         string action = string.Format(Strings.Core_NewVmHostAccount_DoWork_ActionMessage, ParameterSetName == USER_PARAMETER_SET ? "user" : "group", _id);

         if (ShouldProcess(action, action, msg))
         {
            HostAccountInterop res = null;
            try
            {
               if (ParameterSetName == USER_PARAMETER_SET)
               {
                  res = client.SystemManagementService.NewVmHostUserAccount(_id, _password, _description, _assignGroups, _grantShellAccess);
               }
               else
               {  // group
                  res = client.SystemManagementService.NewVmHostGroupAccount(_id, _password, _description, _assignUsers);
               }
            }
            catch (Types.V1.ErrorHandling.InvalidArgument) { throw; }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            { _messageHelper.WriteNonTerminatingError(e); }
            catch (Exception e) { MessageHelper.WriteNonTerminatingError(e, client.ConnectionId); }
            // res is still null when the service call threw and the error was written as
            // non-terminating, so nothing is output for a failed creation.
            if (res != null)
            {
               WriteObject(res);
            }
         }
         // The account is written directly above, so no tasks are handed back to the base cmdlet.
         return new List<TaskInterop>();
      }
   }
}
