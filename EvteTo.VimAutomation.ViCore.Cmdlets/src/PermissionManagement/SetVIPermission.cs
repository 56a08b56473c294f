/*
 * Changes the role, the propagation flag, or both on existing permissions, and writes out each
 * updated permission. Role and Propagate are both optional: a missing role reaches SetPermission
 * as null, and a Propagate that was never set reaches it as a null flag. DoWork first rejects a
 * role from another connection for the whole client. It then confirms and updates each permission
 * and reports VimException failures without stopping. The connections come from the Server
 * parameter through ConnectionListFromParameter.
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
      VerbsCommon.Set,
      "VIPermission",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVIPermission : BaseCmdlet
   {
      private Permission[] _permission;
      private Role _role;
      private VIServer[] _server;
      /// <summary>
      /// Nullable so that "not given" stays apart from false. It remains null unless the Propagate
      /// setter runs, and DoWork passes this field on, not the property.
      /// </summary>
      private bool? _propagate = null;

      public SetVIPermission()
         : base()
      {
         // Adds Propagate to _parameterBackupHelper's skip list when the cmdlet is built, before
         // any parameter is bound.
         this._parameterBackupHelper.SetPropertySkipList("Propagate");
      }

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public Permission[] Permission
      {
         get
         {
            return this._permission;
         }
         set
         {
            this._permission = value;
         }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Role), Critical = true)]
      public Role Role
      {
         get
         {
            return this._role;
         }
         set
         {
            this._role = value;
         }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public Boolean Propagate
      {
         // Reports false when no value was given. Callers that need to know whether the parameter
         // was given must read _propagate.
         get
         {
            return this._propagate.GetValueOrDefault();
         }
         set
         {
            this._propagate = value;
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

      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out String parameterName, 
         out Boolean isScalarCmdlet)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._permission);
         parameterName = "Permission";
         isScalarCmdlet = false;
      }

      /// <summary>
      /// Builds the connection list from the Server parameter through
      /// GetConnectionListFromParameter.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(this.Server);
         }
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Checked only when a role was given. A role whose Uid belongs to another connection
         // writes one InvalidArgument error and skips every permission for this client.
         if (this._role != null
             && DistinguishedName.GetConnectionDn(this._role.Uid) != client.ConnectionId)
         {
            this._messageHelper.WriteNonTerminatingError(
               ExceptionHelper.CreateClientSideException(
               "Core_SetVIPermission_DoWork_RoleFromDifferentServerSpecified",
               VimException.ErrorCategory.InvalidArgument,
               this._role,
               null,
               typeof(VimException.VimException),
               ResourceHelper.ResourceService,
               client.ConnectionId,
               new Object[0]));
            return new List<TaskInterop>();
         }

         string actionCaption = Resources.Strings.Core_SetVIPermission_DoWork_ActionCaption;
         foreach (PermissionInterop permission in moList)
         {
            // The message shows the new role name when one is given, and otherwise the
            // permission's current role, since that role stays in place.
            string confirmationmessage = string.Format(
               Resources.Strings.Core_SetVIPermission_DoWork_ActionMessage,
               permission.EntityId,
               permission.Principal,
               this._role == null ? permission.Role : this._role.Name);
            if (ShouldProcess(
               confirmationmessage,
               confirmationmessage,
               actionCaption))
            {
               Permission updatedPermission = null;
               try
               {
                  // A null role or a null propagate value goes through to SetPermission as it is.
                  // updatedPermission stays null if the call throws a VimException.
                  updatedPermission = client.InventoryService.SetPermission(
                     permission,
                     MoHelper.ConvertToVersion<RoleInterop>(this._role),
                     this._propagate);
               }
               catch (VimException.VimException e)
               {
                  this._messageHelper.WriteNonTerminatingError(e);
               }
               // Only a successful update is written, with enumeration turned on. A failed one has
               // already been reported by the catch above.
               if (updatedPermission != null)
               {
                  WriteObject(updatedPermission, true);
               }
            }
         }

         // The updates are direct calls, so no tasks are returned.
         return new List<TaskInterop>();
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
   }

}
