/*
 * Moves datastores into a folder, datacenter or datastore cluster given as the destination. The
 * base cmdlet gets the datastores from GetMoListFromCmdletParameter and the destination is checked
 * in TryValidateParameterListEx_OnProcessRecord. DoWork then receives a client and a list of
 * datastores and returns the move tasks it started. A failed move of one datastore is handed to
 * the error service and the rest still run. A missing destination turns into a terminating error
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// SupportsShouldProcess is what gives the ShouldProcess call in DoWork its -WhatIf and -Confirm
   /// behaviour, and the Medium impact is compared against the caller's confirm preference.
   /// </summary>
   [Cmdlet(VerbsCommon.Move, "Datastore", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class MoveDatastore : VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ObnArgumentTransformation(typeof(Datastore))]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = true)]
      public Datastore[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }
      /// <summary>
      /// The field starts as DefaultDatastoreValue.ArrayInstance rather than null, so it holds that
      /// value until a Datastore argument is bound.
      /// </summary>
      private Datastore[] _datastore = DefaultDatastoreValue.ArrayInstance;

      /// <summary>
      /// Unlike Datastore, this takes a single object, so every datastore in one call goes to the
      /// same destination.
      /// </summary>
      [Parameter(Position = 1)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Folder), typeof(Datacenter), typeof(DatastoreCluster), Critical = true)]
      [ViParameter(Mandatory = true)]
      public VIObject Destination
      {
         get { return _destination; }
         set { _destination = value; }
      }
      private VIObject _destination;

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }

      /// <summary>
      /// Only the destination container is checked here; the datastores themselves are resolved
      /// through GetMoListFromCmdletParameter.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The helper's return value is not used, and the method returns true whatever the helper
         // found.
         SharedParameterHelper.TryValidateDatastoreParentContainer(_destination.ConvertToVersion<VIObjectInterop>());
         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
           out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "Datastore";
         // The datastores are passed on as they are, and the base cmdlet works out their
         // connections from this list.
         moList = _datastore.ConvertToVersion<VIObjectCoreInterop>();
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         // Unlike GetAdvancedSetting, which returns null here, this names DatastoreInterop as the
         // type the command affects.
         get { return new Type[] { typeof(DatastoreInterop) }; }
      }

      /// <summary>
      /// Returns one task per datastore that was confirmed and whose move call succeeded; skipped
      /// or failed datastores add nothing.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();
         List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> toMove = moList.NullToDefault();

         string actionCaption = Strings.Core_MoveDatastore_DoWork_ActionCaption;

         // The cast assumes every entry is a DatastoreInterop; any other type throws
         // InvalidCastException.
         foreach (DatastoreInterop ds in toMove)
         {
            // The destination name is looked up inside the loop, once for each datastore.
            string destinationFriendlyName = GenericServerCallHelper.GetViObjectFriendlyName((VIObjectInterop)_destination);
            string actionMessage = String.Format(Strings.Core_MoveDatastore_DoWork_ActionMessage,
                                                 ds.Name, destinationFriendlyName);

            // With -WhatIf or a declined confirmation the datastore is skipped and no task is
            // created.
            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  // The destination is converted again for each datastore, and the task is added
                  // only when this call returns without throwing.
                  TaskInterop task = client.StorageService.MoveDatastore(ds, _destination.ConvertToVersion<VIObjectInterop>());

                  taskList.Add(task);
               }
               catch (DestinationNotFoundException dnfe)
               {
                  // This catch comes before the VimException one, so this exception type is
                  // handled here first. Rethrowing it as a terminating error ends the loop, and no
                  // tasks from this call are returned.
                  throw ExceptionHelper.MakeDistributedTerminatingError(dnfe);
               }
               catch (Sdk.Types.V1.ErrorHandling.VimException.VimException vimException)
               {
                  // Process any exceptions and move on to next item. This allows us to give outputs
                  // to caller containing all exceptions and results.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }
         // The list is empty when every datastore was skipped or failed, for example with -WhatIf.
         return taskList;
      }
   }
}
