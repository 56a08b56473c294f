/*
 * Joins each host in VMHostAuthentication to a domain, or removes it from one, with the JoinDomain
 * or LeaveDomain parameter set picking the action. Before any host is touched, begin-processing
 * validation for the join set rejects a Credential given together with Username or Password.
 * Otherwise it makes sure Credential holds a PSCredential, prompting for missing parts through
 * AssureCredentials. DoWork then reads only Credential, confirms each host through ShouldProcess,
 * and collects a task for each host whose call succeeds. A failure on one host is written as a
 * non-terminating error, and the loop carries on with the next host.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using VIErrorHanding = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// The Set-VMHostAuthentication cmdlet can be used to join a host to a domain or 
   /// to leave a domain.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "VMHostAuthentication", SupportsShouldProcess = true,
       ConfirmImpact = ConfirmImpact.High)]
   public class SetVMHostAuthentication : BaseCmdlet
   {
      #region Constants

      /// <summary>
      /// Parameter set names that both TryValidateParameterList_OnBeginProcessing and DoWork switch
      /// on through ParameterSetName, so the attributes and the switch cases must use the same
      /// values.
      /// </summary>
      private const string JOIN_DOMAIN_SET = "JoinDomain";
      private const string LEAVE_DOMAIN_SET = "LeaveDomain";

      #endregion

      #region Fields

      private string _domain;
      private string _username;
      private SecureString _password;
      /// <summary>
      /// Holds either the bound Credential parameter or the PSCredential that AssureCredentials
      /// builds from Username and Password; DoWork in the join set reads it without a null check.
      /// </summary>
      private PSCredential _credential;
      private SwitchParameter _joinDomain;
      private SwitchParameter _leaveDomain;
      private SwitchParameter _force;
      private VMHostAuthentication[] _vmHostAuthentication;

      #endregion

      #region Paramaters

      /// <summary>
      /// Domain that is to be joined.
      /// </summary>
      [Parameter(ParameterSetName = JOIN_DOMAIN_SET, Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Domain
      {
         get { return _domain; }
         set { _domain = value; }
      }

      /// <summary>
      /// The domain username parameter.
      /// </summary>
      [Parameter(ParameterSetName = JOIN_DOMAIN_SET, Position = 1)]
      [ValidateNotNullOrEmpty]
      public string Username
      {
         get { return _username; }
         set { _username = value; }
      }

      /// <summary>
      /// The domain password parameter.
      /// </summary>
      [Parameter(ParameterSetName = JOIN_DOMAIN_SET, Position = 2)]
      [ValidateNotNullOrEmpty]
      [SecureStringArgumentTransformation()]
      public SecureString Password
      {
         get { return _password; }
         set { _password = value; }
      }

      /// <summary>
      /// The Credential parameter combines the username and password as a PSCredential object.
      /// </summary>
      [Parameter(ParameterSetName = JOIN_DOMAIN_SET)]
      [ValidateNotNullOrEmpty]
      public PSCredential Credential
      {
         get { return _credential; }
         set { _credential = value; }
      }

      /// <summary>
      /// The join domain switch parameter
      /// </summary>
      [Parameter(ParameterSetName = JOIN_DOMAIN_SET, Mandatory = true)]
      public SwitchParameter JoinDomain
      {
         get { return _joinDomain; }
         set { _joinDomain = value; }
      }

      /// <summary>
      /// The force switch parameter.
      /// </summary>
      [Parameter(ParameterSetName = LEAVE_DOMAIN_SET)]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      /// <summary>
      /// The leave domain switch parameter
      /// </summary>
      [Parameter(ParameterSetName = LEAVE_DOMAIN_SET, Mandatory = true)]
      public SwitchParameter LeaveDomain
      {
         get { return _leaveDomain; }
         set { _leaveDomain = value; }
      }

      /// <summary>
      /// The hosts on which the configurationwill be performed.
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      public VMHostAuthentication[] VMHostAuthentication
      {
         get { return _vmHostAuthentication; }
         set { _vmHostAuthentication = value; }
      }

      #endregion

      #region BaseCmdlet Overridden Members

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHostAuthentication);
         parameterName = "VMHostAuthentication";
         isServerParameterObnOnly = false;
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         base.TryValidateParameterList_OnBeginProcessing();

         // Only the join set needs checks here; the leave set takes no credentials, so it has no
         // case and relies on the base validation alone.
         switch (ParameterSetName)
         {
            case JOIN_DOMAIN_SET:
            {
               // Credentials must come from one source; for example, -Credential $c together with
               // -Username admin stops the cmdlet with the TooManyCredentials terminating error
               // before any host is processed.
               if (_credential != null && (_username != null || _password != null))
               {
                  throw VIErrorHanding.ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                     VIErrorHanding.ExceptionHelper.CreateClientSideException("Core_SetVMHostAuthentication_TryValidateParameterList_TooManyCredentials",
                     Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Safe, null, null, typeof(ViError), ResourceHelper.ResourceService, null));
               }

               // With no Credential, AssureCredentials either builds one from Username and
               // Password or throws, so DoWork can read Credential.UserName and
               // Credential.Password directly.
               if (Credential == null)
               {                  
                  AssureCredentials();                  
               }
            }
            break;
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(VMHostAuthentication) }; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var tasks = new List<TaskInterop>();

         switch (ParameterSetName)
         {
            case JOIN_DOMAIN_SET:
            {
               foreach (var item in moList)
               {
                  // The same formatted text, naming the host and the target domain, serves as both
                  // the ShouldProcess description and its warning.
                  var action = String.Format(Strings.Core_SetVMHostAuthentication_DoWork_JoinDomain_ActionMessage,
                     ((VMHostAuthenticationInterop) item).VMHost.Name, Domain);

                  var actionCaption = Strings.Core_SetVMHostAuthentication_DoWork_JoinDomain_ActionCaption;

                  if (ShouldProcess(action, action, actionCaption))
                  {
                     try
                     {
                        // The domain and both credential parts come from the values validated at
                        // begin processing; ShouldRunAsync is forwarded with each call.
                        tasks.Add(client.SystemManagementService.JoinDomain(((VMHostAuthenticationInterop) item),
                           Domain, Credential.UserName, Credential.Password, ShouldRunAsync));
                     }
                     catch (VimException exception)
                     {
                        // A VimException is reported as it is, while any other exception is
                        // reported with the connection id; neither ends the loop, so the remaining
                        // hosts are still tried.
                        _messageHelper.WriteNonTerminatingError(exception);
                     }
                     catch (Exception exception)
                     {
                        _messageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
                     }
                  }
               }
               break;
            }

            case LEAVE_DOMAIN_SET:
            {
               foreach (var item in moList)
               {
                  // The host's current domain may be null, in which case the message shows an
                  // empty string in its place.
                  var action = String.Format(Strings.Core_SetVMHostAuthentication_DoWork_LeaveDomain_ActionMessage,
                     ((VMHostAuthenticationInterop) item).VMHost.Name, ((VMHostAuthenticationInterop) item).Domain ?? "");

                  var actionCaption = Strings.Core_SetVMHostAuthentication_DoWork_LeaveDomain_ActionCaption;

                  if (ShouldProcess(action, action, actionCaption))
                  {
                     try
                     {
                        // Force.IsPresent is false unless -Force was given, and it is passed
                        // straight through to the leave call.
                        var task =
                           client.SystemManagementService.LeaveDomain(((VMHostAuthenticationInterop) item),
                              Force.IsPresent, ShouldRunAsync);
                        tasks.Add(task);
                     }
                     catch (VimException exception)
                     {
                        _messageHelper.WriteNonTerminatingError(exception);
                     }
                     catch (Exception exception)
                     {
                        _messageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
                     }
                  }
               }
               break;
            }
         }

         // May be empty when every host was declined at the ShouldProcess prompt or failed with an
         // error.
         return tasks;
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Fills Credential when it was not bound. If Username or Password is missing,
      /// PromptForCredential may set _username and _password through its ref arguments. If either
      /// part is still missing afterwards, it throws the NoCredentials terminating error; otherwise
      /// both parts are wrapped into a new PSCredential. For example, Username admin with no
      /// Password leads to a prompt, and a filled-in password then yields the credential.
      /// </summary>
      private void AssureCredentials()
      {
         if (Credential == null)
         {
            if (Username == null || Password == null)
            {
               // Prompt
               SharedParameterHelper.PromptForCredential(ref _username, ref _password,
                  Strings.Core_SetVMHostAuthentication_AssureCredentials_CredentialsType,  Host.UI);
            }
         }

         // Checked again because the prompt above may have left Username or Password null.
         if (Credential == null)
         {
            if (Username == null || Password == null)
            {
               throw VIErrorHanding.ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                  VIErrorHanding.ExceptionHelper.CreateClientSideException("Core_SetVMHostAuthentication_TryValidateParameterList_NoCredentials",
                  Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Safe, null, null, typeof(ViError), ResourceHelper.ResourceService, null));
            }

            // Stored through the property so that later code has a single credential source,
            // whichever way the parts arrived.
            Credential = new PSCredential(Username, Password);
         }
      }

      #endregion
   }
}
