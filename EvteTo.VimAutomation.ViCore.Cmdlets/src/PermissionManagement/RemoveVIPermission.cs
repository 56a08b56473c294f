/*
 * Deletes each permission passed in or piped in after confirmation. With ConfirmImpact High,
 * PowerShell's default settings prompt before each deletion. The permissions are handed over
 * through GetMoListFromCmdletParameter, and DoWork removes its list one by one for the client it
 * runs with. A VimException on one permission is written as a non-terminating error and the loop
 * carries on with the rest.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security.Principal;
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
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.PermissionManagement
{
   [Cmdlet(
      VerbsCommon.Remove,
      "VIPermission",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVIPermission : BaseCmdlet
   {
      private Permission[] _permission;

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

      /// <summary>
      /// Supplies the Permission values, converted to the core interop type, as the objects to act
      /// on, with isScalarCmdlet false.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, 
         out String parameterName, 
         out Boolean isScalarCmdlet)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this._permission);
         parameterName = "Permisiion";
         isScalarCmdlet = false;
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         string actionCaption = Resources.Strings.Core_RemoveVIPermission_DoWork_ActionCaption;

         // Every item in moList is cast to PermissionInterop, since only permissions are passed
         // in.
         foreach (PermissionInterop permission in moList)
         {
            // The prompt names the entity id, principal and role of the permission, so the user
            // can tell which one is about to be deleted.
            string confirmationmessage = String.Format(
               Resources.Strings.Core_RemoveVIPermission_DoWork_ActionMessage,
               permission.EntityId,
               permission.Principal,
               permission.Role);
            if (ShouldProcess(
               confirmationmessage,
               confirmationmessage,
               actionCaption))
            {
               try
               {
                  // A failure here affects only this permission; the catch below lets the loop go
                  // on to the next one.
                  client.InventoryService.RemovePermission(permission);
               }
               catch (VimException.VimException e)
               {
                  this._messageHelper.WriteNonTerminatingError(e);
               }
            }
         }
         // Removal returns nothing to track, so the task list is empty.
         return new List<TaskInterop>();
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
   }
}
