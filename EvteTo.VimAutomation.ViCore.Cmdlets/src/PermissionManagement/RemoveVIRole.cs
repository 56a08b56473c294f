/*
 * Deletes each given role after confirmation, which PowerShell's default settings ask for because
 * ConfirmImpact is High. The roles are handed over through GetMoListFromCmdletParameter. DoWork
 * calls RemoveRole for each one on the client it runs with and passes along whether Force was set.
 * A VimException for one role is written as a non-terminating error and the loop continues.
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
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.PermissionManagement
{
   [Cmdlet(
      VerbsCommon.Remove,
      "VIRole",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVIRole : BaseCmdlet
   {
      private Role[] _role;
      /// <summary>
      /// Passed to RemoveRole as IsPresent. When it is set, the confirmation text ends with "
      /// (forced!)".
      /// </summary>
      private SwitchParameter _force;
      private VIServer[] _server;

      /// <summary>
      /// Required through ViParameter and accepted from the pipeline. Role names are turned into
      /// Role objects by the transformation attribute.
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(Role))]
      public Role[] Role
      {
         get
         {
            return _role;
         }
         set
         {
            _role = value;
         }
      }

      [Parameter]
      public SwitchParameter Force
      {
         get
         {
            return _force;
         }
         set
         {
            _force = value;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out String parameterName, 
         out Boolean isScalarCmdlet)
      {
         // The roles, converted to the core interop type, are the objects to act on under the name
         // "Role", with isScalarCmdlet false.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._role);
         parameterName = "Role";
         isScalarCmdlet = false;
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         string actionCaption = Resources.Strings.Core_RemoveVIPermission_DoWork_ActionCaption;

         foreach (RoleInterop role in moList)
         {
            // The message holds the role name, the server URI and the force marker. For example,
            // with Force set the third argument is " (forced!)", and without it the argument is
            // empty.
            string confirmationmessage = string.Format(
               Resources.Strings.Core_RemoveVIRole_DoWork_ActionMessage,
               role.Name,
               client.ServerUri,
               (this._force ? " (forced!)" : ""));
            if (ShouldProcess(
               confirmationmessage,
               confirmationmessage,
               actionCaption))
            {
               try
               {
                  // Force.IsPresent is passed through unchanged. Whether removal goes ahead under
                  // Force is decided by the inventory service.
                  client.InventoryService.RemoveRole(role, this._force.IsPresent);
               }
               catch (VimException.VimException e)
               {
                  // Reports the failure for this role only and keeps the loop going for the
                  // others.
                  this._messageHelper.WriteNonTerminatingError(e);
               }
            }
         }
         return new List<TaskInterop>();
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
   }
}
