/*
 * Renames a snapshot, changes its description, or both, for each snapshot passed in. The name
 * length is checked once before any record is processed, and DoWork refuses to run when neither
 * Name nor Description was given. Each snapshot gets its own confirmation prompt and its own error
 * handling, and each updated snapshot returned by the VM service is written to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Sets the name and/or description of an existing snapshot.</para>
   /// <para type="link">Get-Snapshot</para>
   /// </summary>
   [Cmdlet(VerbsCommon.Set, Utils.Cmdlets.Snapshot, ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class SetSnapshot : BaseCmdlet
   {
      private string _description;
      private string _name;
      private Snapshot[] _snapshot;

      /// <summary>
      /// <para type="description">Snapshot for which to set the name and/or description.</para>
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      public Snapshot[] Snapshot
      {
         get { return _snapshot; }
         set { _snapshot = value; }
      }

      /// <summary>
      /// <para type="description">The new name for the snapshot.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// <para type="description">The new description for the snapshot.</para>
      /// </summary>
      [ValidateNotNull]
      [Parameter]
      public string Description
      {
         get { return _description; }
         set { _description = value; }
      }

      /// <summary>
      /// Runs at begin-processing, so an over-long name fails before any snapshot is handled.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         SharedParameterHelper.TryValidateInventoryItemNameLength(_name);
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(Snapshot) }; }
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // The converted array is handed to the base class as the objects to act on, under the
         // Snapshot parameter name.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(Snapshot).ToArray();
         parameterName = Params.Snapshot;
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<VIObjectCoreInterop> moList
         )
      {
         // Both properties are ValidateNotNull, so null here means the parameter was not given;
         // with neither one there is nothing to change, and the whole call ends with a terminating
         // error.
         if (Name == null && Description == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               Core.SetSnapshot_DoWork_NoParameterSpecified,
               ErrorCategory.InvalidArgument,
               null, null, typeof(ViError),
               ResourceHelper.ResourceService,
               client.ConnectionId
               );
         }

         foreach (SnapshotInterop snapshot in moList)
         {
            // Joins the localized name and description messages, adding ", " only when both are
            // present; a missing part formats as empty, so setting only Description gives just the
            // description message.
            string actionMessage =
               String.Format("{0}{1}{2}",
                  (Name != null)
                     ? String.Format(ResourceHelper.ResourceService.GetString(Core.SetSnapshot_DoWork_ActionMessage_Name), Name)
                     : null,
                  (Name != null && Description != null) ? ", " : null,
                  (Description != null)
                     ? String.Format(ResourceHelper.ResourceService.GetString(Core.SetSnapshot_DoWork_ActionMessage_Description), Description)
                     : null
               );

            try
            {
               // The prompt is per snapshot and sits inside the try, so declining one snapshot
               // skips it while the remaining snapshots are still offered.
               if (ShouldProcess(snapshot.Id, actionMessage))
               {
                  SnapshotInterop updatedSnapshot;
                  // Only the rename call runs inside this error callback scope, which is disposed
                  // as soon as the call returns or throws.
                  using (new ErrorCallbackScope(
                     new StandardErrorCallback().SetTerminatingType(typeof (VimException))))
                  {
                     // When only one of Name or Description was given, the other is passed through
                     // as null.
                     updatedSnapshot = client.VmService.RenameSnapshot(snapshot, Name, Description);
                  }

                  WriteObject(updatedSnapshot);
               }
            }
            catch (VimException vimException)
            {
               // Failures are reported as non-terminating, so the loop continues with the next
               // snapshot; non-Vim exceptions are reported together with the client's connection
               // id.
               MessageHelper.WriteNonTerminatingError(vimException);
            }
            catch (Exception e)
            {
               MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
            }
         }
         // Results are written as they arrive, so no tasks are returned.
         return new List<TaskInterop>();
      }
   }
}
