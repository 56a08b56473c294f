/*
 * Implements Get-DatastoreCluster. The cmdlet gathers its Location, VM, Template and Datastore
 * arguments into one object list. Before that, per-record validation strips Location down to
 * folders and datacenters. For each connection it builds a GetDatastoreClusterWorker that gets the
 * ids, the names and the downcast object list. The worker runs up to two streamed queries, one by
 * id and then one by objects or by name alone, and writes each cluster to the shared output. At
 * the end of processing, names and ids that matched no output are reported as not-found errors.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorCategory = System.Management.Automation.ErrorCategory;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "DatastoreCluster", ConfirmImpact = ConfirmImpact.None)]
   public class GetDatastoreCluster : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Parameters

      /// <summary>
      /// Besides feeding the id query, whether Id is empty decides whether the worker also runs its
      /// object and name query.
      /// </summary>
      [Parameter(ValueFromPipelineByPropertyName = false)]
      [ValidateNotNullOrEmpty]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }
      private string[] _id;

      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string[] _name;

      [Parameter(ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new[] { typeof(Folder), typeof(Datacenter) }, Critical = true)]
      public VIContainer[] Location
      {
         get { return _location; }
         set { _location = value; }
      }
      private VIContainer[] _location;

      [Parameter(ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new[] { typeof(VirtualMachine) }, Critical = true)]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }
      private VirtualMachine[] _vm;

      [Parameter(ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new[] { typeof(Template) }, Critical = true)]
      public Template[] Template
      {
         get { return _template; }
         set { _template = value; }
      }
      private Template[] _template;

      [Parameter(ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new[] { typeof(Datastore) }, Critical = true)]
      public Datastore[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }
      private Datastore[] _datastore;

      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(Types.V1.VIServer) }, Critical = true)]
      public Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private Types.V1.VIServer[] _server;

      /// <summary>
      /// Returns a list of VIConnection objects which correspond to the Server 
      /// parameter of the cmdlet or the current default connections
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }
      #endregion

      #region Overrides of BaseCmdlet

      /// <summary>
      /// Collects objects in a fixed order: Location, VM, Template, Datastore. It also builds a
      /// comma list of the parameters that supplied them. For example, with Location and Datastore
      /// set, the text grows to "Location, Datastore, " and is trimmed to "Location, Datastore".
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         var objects = new List<VIObjectCore>();
         parameterName = string.Empty;

         if (Location != null)
         {
            objects.AddRange(Location);
            parameterName += "Location, ";
         }

         if(VM != null)
         {
            objects.AddRange(VM);
            parameterName += "VM, ";
         }

         if (Template != null)
         {
            objects.AddRange(Template);
            parameterName += "Template, ";
         }

         if (Datastore != null)
         {
            objects.AddRange(Datastore);
            parameterName += "Datastore, ";
         }

         if(parameterName.Length != 0)
         {
            // TrimEnd removes every trailing comma and space character, which strips the separator
            // left after the last name.
            parameterName = parameterName.TrimEnd(new[] { ',', ' '});
         }

         if (objects.Count != 0)
         {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(objects);
         } else
         {
            // When no object parameter was given, the list is null rather than empty and the
            // parameter name stays empty.
            moList = null;
         }

         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes {
         get {
            return null;
         }
      }
      #endregion

      /// <summary>
      /// Runs per record. Location entries that are neither a Folder nor a Datacenter each produce
      /// a non-terminating error and are dropped. For example, [folder, host] reports the host and
      /// leaves [folder]. If every entry is dropped, a ParameterBindingException ends the command.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if(! CommonUtil.IsEmpty(_location))
         {
            var validItems = new List<VIContainer>();

            foreach(var item in _location)
            {
               if(!(item is Folder || item is Datacenter))
               {
                  var error = new InvalidArgument(
                     "Core_GetDatastoreCluster_TryValidateParameterList_OnProcessRecord_InvalidLocation",
                     Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,  
                     Resources.Strings.Core_GetDatastoreCluster_TryValidateParameterList_OnProcessRecord_InvalidLocation,
                     targetObject: item);

                  _messageHelper.WriteNonTerminatingError(error);
               } else
               {
                  validItems.Add(item);
               }
            }

            if(CommonUtil.IsEmpty(validItems))
            {
               throw new ParameterBindingException("Location cannot be empty.");
            }

            // The Location getter returns this field, so the later object-list step sees only the
            // entries that passed the check.
            _location = validItems.ToArray();
         }

         return true;
      }

      #region CmdletWorker

      /// <summary>
      /// Implements the main logic of the cmdlet
      /// </summary>
      /// <param name="refs">List of InvotyItemImplBase objects which will be passed to the cmdlet's worker</param>
      /// <returns>List of TaskManager.Tasks</returns>
      protected override List<Task> DoWork(VIAutomation client, List<VIObjectCoreInterop> refs)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetDatastoreClusterWorker class");
      }

      /// <summary>
      /// Cmdlet specific handling of the ErrorsByType
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Check whether objects were found for certain criteria and if not, report errors
         _outputHelper.ReportErrorIfNotFound(Name);
         // Ids are matched against the Id property of the written objects, while names use the
         // helper's default matching.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
         base.EndProcessingErrorHandled();
      }

      #endregion

      #region ParallelConnectionExecutor Members

      /// <summary>
      /// Called once per connection. It copies the id and name arrays into the worker and downcasts
      /// the object list to the core interop type that the worker expects.
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         return new GetDatastoreClusterWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(), _id, _name);
      }

      #endregion

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }

   public class GetDatastoreClusterWorker : CmdletWorker
   {
      private readonly string[] _id;
      private readonly string[] _name;

      public GetDatastoreClusterWorker(ThreadSafeList outputSink,
                                       string connectionId,
                                       List<VIObjectCoreInterop> moList,
                                       string[] id,
                                       string[] name)
          : base(outputSink, connectionId, moList)
      {
         _id = id;
         _name = name;
      }

      /// <summary>
      /// Has two phases, each with its own catch. A VimException in the id query is reported and
      /// does not prevent the object or name query.
      /// </summary>
      protected override List<Task> DoWork(List<VIObjectCoreInterop> moList)
      {
         try
         {
            if (!CommonUtil.IsEmpty(_id))
            {
               // The error callback, with ManagedObjectNotFound as its collected type, is in scope
               // only while the id stream is read. It is disposed when the loop ends.
               using (var errorHandler = new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof (ManagedObjectNotFound))))
               {
                  // Name is passed alongside the ids, so both arrays reach the service in one
                  // call.
                  var result = Client.StorageService.GetDatastoreClusterStream(_id, _name);

                  foreach (var item in result)
                  {
                     WriteOutput(item);
                  }
               }
            }
         }
         catch (VimException ex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
         }

         try
         {
            // Cases: ids with no objects skip this phase; ids with objects run both phases; no ids
            // run this phase, with objects if given and otherwise across everything the name
            // filter allows.
            if (!CommonUtil.IsEmpty(moList) || CommonUtil.IsEmpty(_id))
            {
               // A non-null empty list, possible when no ids were given, goes this way and passes
               // an empty array rather than null.
               if (moList != null)
               {
                  // The containers go in one query, so a cluster found under two of them is
                  // written once.
                  var result = Client.StorageService.GetDatastoreClusterStream(moList.DowncastList<VIObjectCoreInterop, VIObjectInterop>().ToArray(), _name);

                  foreach (var item in result)
                  {
                     WriteOutput(item);
                  }
               }
               else
               {
                  // The cast picks the overload that takes an object array. Null means no
                  // container restriction, so only _name limits the result.
                  var result = Client.StorageService.GetDatastoreClusterStream((VIObjectInterop[])null, _name);

                  foreach (var item in result)
                  {
                     WriteOutput(item);
                  }
               }
            }
         }
         catch (VimException ex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
         }

         // Returns null because this worker produces no task objects.
         return null;
      }
   }
}
