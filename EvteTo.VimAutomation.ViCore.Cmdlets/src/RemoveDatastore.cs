/*
 * Removes datastores from one host after the user confirms each removal. The base class gets the
 * datastore interops from the Datastore parameter and passes them to DoWork. DoWork first checks
 * that every datastore belongs to the same client connection as the VMHost. If any does not, it
 * throws before removing anything. It then builds a confirmation prompt for each datastore, adding
 * an extra warning for types other than nfs and cifs, and calls the storage service. Tasks are
 * returned to the base class only when -RunAsync is set.
 */
using System;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Remove-Datastore cmdlet removes the specified datastores from a VMHost.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "Datastore", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public class RemoveDatastore : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Constructors
      public RemoveDatastore()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveDatastore_Ctor_OperationName");
      }

      #endregion

      #region Constants

      /// <summary>
      /// These two type names are the ones that skip the extra removal warning in DoWork. The
      /// comparison ignores case.
      /// </summary>
      private const string DATASTORE_TYPE_NFS = "nfs";
      private const string DATASTORE_TYPE_CIFS = "cifs";

      #endregion

      #region Cmdlet Parameters

      /// <summary>
      /// The object(s) representing the datastore(s) that are to be removed.
      /// </summary>
      [ObnArgumentTransformation(typeof(Datastore))]
      [ViParameter(Mandatory = true)]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ValidateNotNull]
      public Datastore[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      /// <summary>
      /// Unlike the other parameters, this field starts as null. MoHelper.ConvertToVersion is
      /// applied to it as it stands in GetMoListFromCmdletParameter.
      /// </summary>
      private Datastore[] _datastore = null;

      /// <summary>
      /// The object representing the host on which the datastores reside.
      /// </summary>
      [EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.VmHostContextParameter]
      [ObnArgumentTransformation(typeof(VMHost))]
      [ValidateNotNull]
      [ViParameter(Mandatory = true)]
      [Alias("Host")]
      [Parameter(ValueFromPipeline = true, Position = 1)]
      public VMHost VMHost
      {
         get { return _host; }
         set { _host = value; }
      }

      /// <summary>
      /// The server(s) on which the datastore(s) being removed reside.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      private VIServer[] _server;
      private VMHost _host = null;

      /// <summary>
      /// Runs remove-datastore as a separate task that does not block the shell.
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      private bool _runAsync;

      #endregion

      #region cmdlet main logic implementation points

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // The converted datastores are copied into an array, and "Datastore" is reported as the
         // parameter name to the base class.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_datastore).ToArray();
         parameterName = "Datastore";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
          // The affected type listed here is VMHost, not Datastore.
          get { return new[] { typeof(VMHost) }; }
      }

      protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client,
                                                                System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The host is converted once, outside the loops, and that same interop is passed to every
         // RemoveDatastore call.
         var hostInterop = MoHelper.ConvertToVersion<VMHostInterop>(VMHost);

         // Validation runs over the whole list before the removal loop. One datastore from another
         // connection makes the cmdlet throw with InvalidArgument, and no datastore in the batch
         // is removed.
         foreach (DatastoreInterop item in moList)
         {
            if (!hostInterop.Client.Equals(item.Client))
            {
                throw ExceptionHelper.CreateClientSideException("Core_RemoveDatastore_DoWork_RequiredParameters", ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, client.ConnectionId);
            }
         }

         var returnValues = new System.Collections.Generic.List<TaskInterop>();
         foreach (DatastoreInterop datastore in moList)
         {
            // The prompt starts as the localized message filled with the operation name and the
            // datastore name.
            string actionQuestion = string.Format(Strings.Core_RemoveDatastore_DoWork_ActionMessage, _opName, datastore.Name);
            // A datastore of type "NFS" or "cifs" matches regardless of case and gets no extra
            // text. Any other type, for example "VMFS", has
            // Core_RemoveDatastore_DoWork_RemoveVmfsDatastoreWarning appended to the prompt.
            if (!datastore.Type.Equals(DATASTORE_TYPE_NFS, StringComparison.OrdinalIgnoreCase)
                && !datastore.Type.Equals(DATASTORE_TYPE_CIFS, StringComparison.OrdinalIgnoreCase))
            {
               actionQuestion += Strings.Core_RemoveDatastore_DoWork_RemoveVmfsDatastoreWarning;
            }

            // The same text is used for both the description and the warning, so the confirmation
            // and the -WhatIf output show the extra warning too.
            bool process = ShouldProcess(actionQuestion, actionQuestion, Strings.Core_RemoveDatastore_DoWork_ActionCaption);

            if (process)
            {
               try
               {
                  var task = client.StorageService.RemoveDatastore(datastore, hostInterop);
                  // Without -RunAsync, any task from the service is not added. The returned list
                  // is then empty even though removals were requested.
                  if (task != null && _runAsync)
                  {
                     returnValues.Add(task);
                  }
               }
               catch (VimException ex)
               {
                  // Only VimException is caught and handed to the error service, after which the
                  // loop continues. Any other exception type leaves DoWork and ends the remaining
                  // removals.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }
         }
         return returnValues;
      }

      #endregion
   }
}
