/*
 * Creates one named role per targeted client, with an optional set of privileges, and writes the
 * new role out. The name length is checked before processing starts. The Server parameter, when
 * set, supplies the objects handed over from GetMoListFromCmdletParameter, and the cmdlet reports
 * itself as scalar. DoWork will not create the role on a client if any given privilege fails that
 * client's filter. Otherwise it creates the role after confirmation and reports a duplicate name
 * as a non-terminating error.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.PermissionManagement
{
   [Cmdlet(
      VerbsCommon.New,
      "VIRole",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Low)]
   public class NewVIRole : BaseCmdlet
   {
      private String _name;
      private Privilege[] _privilege;
      private VIServer[] _server;

      [Parameter(Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public String Name
      {
         get
         {
            return this._name;
         }
         set
         {
            this._name = value;
         }
      }

      [Parameter(Position = 1)]
      [ObnArgumentTransformation(typeof(Privilege), Critical = true)]
      public Privilege[] Privilege
      {
         get
         {
            return this._privilege;
         }
         set
         {
            this._privilege = value;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return this._server;
         }
         set
         {
            this._server = value;
         }
      }

      /// <summary>
      /// moList is null when Server is not given. The parameter name is "Server" and isScalarCmdlet
      /// is true, while the permission cmdlets pass the objects they act on and false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out String parameterName, 
         out Boolean isScalarCmdlet)
      {
         moList = this._server != null
                  ? MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._server)
                  : null;
         parameterName = "Server";
         isScalarCmdlet = true;
      }

      /// <summary>
      /// Checks the length of the role name through SharedParameterHelper before processing begins.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         SharedParameterHelper.TryValidateInventoryItemNameLength(
            this._name);
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Counts the privileges that FilterListByClient keeps for this client. The count is 0
         // when no privileges were passed.
         int validPrivilegesCount = this._privilege != null
                                    ? SharedParameterHelper.FilterListByClient(
                                       MoHelper.ConvertToVersion<PrivilegeInterop>(
                                          this._privilege), 
                                       client).Count
                                    : 0;
         // Any difference stops the work for this client. For example, 5 privileges with 4 kept
         // gives 4 against 5, so an error is written and no role is created. When Privilege is
         // null the check is skipped.
         if (this._privilege != null && validPrivilegesCount != this._privilege.Length)
         {
            // Some privileges are from another connection or are invalid
            this._messageHelper.WriteNonTerminatingError(
               ExceptionHelper.CreateClientSideException(
               "Core_NewVIRole_DoWork_PrivilegeFromDifferentServerSpecified",
               VimException.ErrorCategory.InvalidArgument,
               this._privilege,
               null,
               typeof(VimException.VimException),
               ResourceHelper.ResourceService,
               client.ConnectionId,
               new Object[0]));
            return new List<TaskInterop>();
         }

         String actionCaption = Resources.Strings.Core_NewVIRole_DoWork_ActionCaption;
         String confirmationMessage = String.Format(
            Resources.Strings.Core_NewVIRole_DoWork_ActionMessage,
            this._name,
            client.ServerUri);
         if (ShouldProcess(
            confirmationMessage,
            confirmationMessage,
            actionCaption))
         {
            try
            {
               // The privileges are filtered again before the call. After the count check above,
               // every given privilege passes, so the full set goes to NewRole.
               WriteObject(
                  client.InventoryService.NewRole(
                     this._name,
                     SharedParameterHelper.FilterListByClient(
                        MoHelper.ConvertToVersion<PrivilegeInterop>(
                           this._privilege), 
                        client)));
            }
            catch (DuplicateName e)
            {
               // Only a name clash is caught and reported here. Any other exception from NewRole
               // leaves DoWork unhandled.
               this._messageHelper.WriteNonTerminatingError(e);
            }
         }
         // The role is created directly, so no tasks are returned.
         return new List<TaskInterop>();
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
   }
}
