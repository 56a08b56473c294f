namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using ErrorCallbackScope = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ErrorCallbackScope;
   using StandardErrorCallback = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.StandardErrorCallback;
   using VIServer = EvteTo.VimAutomation.ViCore.Types.V1.VIServer;
   using Inventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using DatastoreManagement = EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   
 
   
   
   
   
   
   
   
   
   
   
   
   /// <summary>
   /// <para type="synopsis">Gets the datastore(s) available on a VMHost or VM, or from a Datacenter, Datastore cluster or Folder.</para>
   /// <para type="description">The Get-Datastore cmdlet allows users to get the datastore(s) available on a VMHost or VM, or from a Datacenter, Datastore cluster or Folder. Users can specify the name with wilcard for the datastore.</para>
   /// </summary>
   ///
   /// <example>
   ///   <code>PS C:\> Get-Datastore * -RelatedObject VM1</code>
   /// <para>Get all the specified datastores from VM1</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-Datastore DatastoreA -RelatedObject DatastoreCluster1</code>
   /// <para>Get the specified datastore which is inside DatastoreCluster1</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-Datastore ISO*,Disk2 -RelatedObject DatastoreCluster1,DatastoreCluster2</code>
   /// <para>Get all the datastores with names starting with ISO and the Disk2 datastore from DatastoreCluster1 and DatastoreCluster2</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-Datastore Datastore* -RelatedObject 127.0.0.1@80:DatastoreCluster1,DatastoreCluster2</code>
   /// <para>Get all the datastores with names starting with 'Datastore' from DatastoreCluster1 and DatastoreCluster2. -RelatedObject DatastoreCluster1 will be interpreted as a datastore cluster on the default server .*
   /// 127.0.0.1@80:DatastoreCluster1 is fully qualified with the address of the server that contains it 127.0.0.1@80.</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-Datastore DatastoreB -RelatedObject VMHost1,VMHost2</code>
   /// <para>Get all the specified datastore from VMHost1 or VMHost2</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-Datastore *2 -RelatedObject VMHost1,VM2,Host3</code>
   /// <para>Get all the datastores with names ending with 2 that are available on VMHost1, VM2 or *3*</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-Datastore Datastore1 -RelatedObject VM1</code>
   /// <para>Get the Datastore object named Datastore1 under the VM object named VM1</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-VMHost | Get-Datastore -Name DS1 | Get-Item -Path ISO-ES3i.iso</code>
   /// <para>The first command gets all VMHosts on the default VI server; the command sends the VMHosts down the pipeline.</para>
   /// <para>The second command gets all datastores, with name matching "DS1" and related to any VMHost that is piped to this cmdlet; the command sends the datastores down the pipeline.</para>
   /// <para>The third command gets all items from each data store that is piped to this cmdlet</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-VMHost host.test.example.com | Get-Datastore DS3</code>
   /// <para>The first command gets the VMHost on the default VI server</para>
   /// <para>The second command gets the datastore named DS3 related to that VMHost.</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-DatastoreCluster -Name DSC13 | Get-Datastore -Name DS-16 | Get-Item -Path zz-central-backup.iso</code>
   /// <para>The first command gets the datastore cluster down where DS-16 is, and passes it down the pipeline.</para>
   /// <para>The second command gets all datastores with name matching "DS-16" in Datastore Clusters retrieved with the first command. The datastores are passed down the pipeline.</para>
   /// <para>The third command lists the items found on the datastore(s) previously retrieved.</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-VM -Id "VirtualMachine-vm-7" | Get-Datastore</code>
   /// <para>The first command gets the VM with ID="VirtualMachine-VM-7"</para>
   /// <para>The second command gets all its datastores</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\>$DeletedDatastore= Migrate-VMFiles -VM $vmA -Datastore $destinationDatastore -SourceDatastore $sourceDatastore -RunAsync | Wait-Task</code>
   ///   <code>Remove-Datastore -Datastore $sourceDatastore -VMHost $vmhostB</code>
   ///   <code>Remove-Datastore -Datastore $destinationDatastore -VMHost $vmhostA</code>
   ///   <code>Get-Datastore -Id $DeletedDatastore.Id</code>
   /// <para>The command will get the datastore while the variable is still valid, i.e. if Refresh was not used and the datastore was removed. In this case the DeletedVmfsDatastore will show the information as it was available before its removal.</para>
   ///   <code>PS C:\&gt;Get-Datastore -Id $DeletedDatastore.Id -Refresh</code>
   /// <para>The command will produce an error since the create VMFS datastore was removed from the VI server inventory.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Get, "Datastore", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = DEFAULT_PARAMETER_SET)]
   public class GetDatastore : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region constants
      private const string DEFAULT_PARAMETER_SET = "Default";
      private const string ID_PARAMETER_SET = "ById";
      #endregion
      #region parameters
      /// <summary>
      /// <para type="description">The name of the datastore(s) to be retrieved. Accepts wildcards.</para>
      /// </summary>
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         // When Name is unbound the getter returns "*", so name matching and the not-found check
         // see a match-all pattern. Code that reads _name directly sees null instead.
         get { return _name ?? new string[] { "*" }; }
         set { _name = value; }
      }
      private string[] _name;
      
      /// <summary>
      /// The server parameter needs more flexible Connection Management.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }
      
      /// <summary>
      /// <para type="description">The server(s) on which the command should be executed. If no value is passed to this parameter, the command will run on the default servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server { get; set; }
      
      /// <summary>
      /// <para type="description">The locations of the datastores to be retrieved. Supported locations are Datacenters, Folders and Datastore clusters.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(Inventory.Datacenter), typeof(Inventory.Folder), typeof(DatastoreManagement.DatastoreCluster) }, Critical = true)]
      [Alias("Datacenter")]
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
      public VIObject[] Location 
      { 
         get { return _location;}
         set 
         {
            _location = value;
            // RelatedObject starts with a default marker value, not null. When Location is bound
            // and RelatedObject still holds that marker, it is cleared so only real RelatedObject
            // values are used as related objects.
            if(ParameterBinder.IsDefaultValue(_relatedObject))
            {
               _relatedObject = null;
            }
         }
      }
      private VIObject[] _location;
      
      /// <summary>
      /// <para type="description">Objects related to which the datastores are to be retrieved. Supported related objects are VMHosts, Datacenters, VMs, Datastore clusters and Folders.</para>
      /// </summary>
      [ProviderContext(AcceptableType=typeof(Inventory.VMHost))]
      [ProviderContext(AcceptableType=typeof(Inventory.Folder))]
      [ProviderContext(AcceptableType=typeof(Inventory.Datacenter))]
      [ProviderContext(AcceptableType=typeof(Inventory.VirtualMachine))]
      [ProviderContext(AcceptableType=typeof(DatastoreManagement.DatastoreCluster))]
      [ObnArgumentTransformation(new Type[] { typeof(Inventory.Datacenter), typeof(Inventory.VMHost), typeof(Inventory.VirtualMachine), typeof(Inventory.Folder), typeof(DatastoreManagement.DatastoreCluster) }, Critical = true)]
      [Alias("VM", "VMHost", "Host", "Entity")]
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET, ValueFromPipeline = true)]
      public DatastoreRelatedObjectBase[] RelatedObject
      {
         get { return _relatedObject; }
         set { _relatedObject = value; }
      }
      /// <summary>
      /// This default marker lets ParameterBinder.IsDefaultValue tell an unbound RelatedObject
      /// apart from one the user passed.
      /// </summary>
      private DatastoreRelatedObjectBase[] _relatedObject = Framework.DefaultValue.DefaultDatastoreRelatedObjectBaseValue.ArrayInstance;
      /// <summary>
      /// <para type="description">
      /// The Id parameter specifies the Id of the Datastores that will be returned.
      /// </para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = ID_PARAMETER_SET)]
      [ViParameter(Mandatory = true)]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }
      private string[] _id;
      
      /// <summary>
      /// <para type="description">The Refresh parameter forces the Datastores that will be returned to be refreshed with the latest information from the vCenter server. This can be used to generate a fresh read of the vCenter inventory.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter Refresh
      {
         get {return _refresh;}
         set {_refresh = value;}
      }
      private bool _refresh;
      #endregion
      
      /// <summary>
      /// Constructs a GetDatastore cmdlet instance.
      /// </summary>
      public GetDatastore()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_GetDatastore_Ctor_OperationName");
      }
      #region IMoListSupport Members
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         List<VIObjectCore> mos = new List<VIObjectCore>();
         parameterName = "";
         // Only inventory objects become managed-object references for the worker. Plain
         // DatastoreRelatedObject entries are left out here because ProcessRecordErrorHandled
         // resolves them itself.
         var rel = _relatedObject == null ? null : Array.ConvertAll(Array.FindAll(_relatedObject, delegate(DatastoreRelatedObjectBase obj) { return obj is Inventory.VirtualMachine || obj is Inventory.VMHost || obj is Inventory.Datacenter || obj is Inventory.Folder || obj is DatastoreManagement.DatastoreCluster; }), delegate(DatastoreRelatedObjectBase input) { return input as VIObjectCoreInterop; });
         if (Location != null)
         {
            mos.AddRange(Location);
            parameterName += "Location, ";
         }
         if (rel != null)
         {
            mos.AddRange(rel);
            parameterName += "RelatedObject, ";
         }
         
         if (parameterName.Length != 0)
         {
           // This removes the trailing ", ". For example, "Location, RelatedObject, " becomes
           // "Location, RelatedObject".
           parameterName = parameterName.Substring(0, parameterName.Length - 2);
         }
         
         if(mos.Count != 0)
         {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(mos);
         }
         else
         {
            // A null list, rather than an empty one, signals that no objects were given through
            // these parameters.
            moList = null;
         }
         isServerParameterObnOnly=false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get 
         {
            return null;
         }
      }
      #endregion
      #region CmdletDriver Members
      // The command's logic is delegated to a worker, whicn can be executed in parallel.
      protected override List<Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> refs)
      {
         // The work runs per connection in the worker made by CreateWorker, so this path is never
         // meant to run.
         throw new NotImplementedException("The cmdlet logic is implemented in GetDatastoreWorker class");
      }
      
      // Due to the order of the checks in VIObjectCmdlet class
      // if the object specified in the Name paramter does not exist
      // the cmdlet returns a "location not found" error instead of
      // "datastore not found" error.
      // In PowerCLI 5.5 the order was changed to check the object
      // specified by the datastore name parameter.
      // This change in the order has caused a regression in the 
      // PowerCLI behavior. In order to keep this behavior for
      // backward compatibility the check for non-existent datastores
      // was moved from VIObjectCmdlet to GetDatastore/GetDatastoreWorker.
      protected override void EndProcessingErrorHandled()
      {
         // Ids are checked against the Id property. Names are checked with no property, using the
         // "*" default when Name is unbound.
         _outputHelper.ReportErrorIfNotFound(_id, typeof(VIObject).GetProperty("Id"));
         _outputHelper.ReportErrorIfNotFound(Name, null);
         
         // The base handling runs after the not-found checks above.
         base.EndProcessingErrorHandled();
      }
      
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         var valid = true;
         // Each unsupported entry is reported as a non-terminating error and dropped. If none
         // remain, RelatedObject becomes null and validation fails.
         if(!CommonUtil.IsEmpty(_relatedObject))
         {
            var rel = new List<DatastoreRelatedObjectBase>();
            foreach(var rObj in _relatedObject)
            {
               if(rObj is Inventory.VirtualMachine || rObj is Inventory.VMHost || rObj is Inventory.Datacenter || rObj is Inventory.Folder || rObj is DatastoreManagement.DatastoreCluster)
               {
                  rel.Add(rObj);
               }
               else if(rObj is DatastoreRelatedObject)
               {
                  rel.Add(rObj);
               }
               else
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.NewInvalidArgument("Core_GetDatastore_TryValidateParameterListEx_OnProcessRecord_RelatedObjectUnsupportedType", "RelatedObject", new[] { rObj.GetType().Name}));
               }
            }
            if(rel.Count > 0)
            {
               _relatedObject = rel.ToArray();
            }
            else
            {
               _relatedObject = null;
               valid = false;
            }
         }
         {
            // Location is checked separately from RelatedObject, so either one can make validation
            // fail. An unbound Location (null) is left as it is and does not count as a failure.
            var loc = new List<VIObject>();
            if(_location != null)
            {
               foreach(VIObject location in _location)
               {
                  if(location is Inventory.Datacenter || location is Inventory.Folder || location is DatastoreManagement.DatastoreCluster)
                  {
                     loc.Add(location);
                  }
                  else
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.NewInvalidArgument("Core_GetDatastore_TryValidateParameterListEx_OnProcessRecord_LocationUnsupportedType", "RelatedObject", new[] { location.GetType().Name}));
                  }
               }
               if(loc.Count > 0)
               {
                  _location = loc.ToArray();
               }
               else
               {
                  _location = null;
                  valid = false;
               }
            }
         }
         return valid;
      }
      
      protected override void ProcessRecordErrorHandled()
      {
         base.ProcessRecordErrorHandled();
         try
         {
            var relatedObjects = _relatedObject == null ? null : Array.ConvertAll(Array.FindAll(_relatedObject, delegate(DatastoreRelatedObjectBase obj) { return obj is DatastoreRelatedObject; }), delegate(DatastoreRelatedObjectBase input) { return input as DatastoreRelatedObject; });
            if(relatedObjects != null)
            {
               // This is built from the raw _name field, which is null when Name was not given.
               // When the matcher is null every datastore name is accepted.
               var matcher = Sdk.Util10Ps.CommonUtil.CreateMatcher(_name);
               foreach(var relatedObject in relatedObjects)
               {
                  try
                  {
                     foreach(var datastore in relatedObject.ToDatastore())
                     {
                        // With Id also bound, only datastores whose Id matches one of the given
                        // ids pass. The comparison is ordinal and ignores case.
                        if(_id != null && !Array.Exists(_id, delegate(String s) { return s.Equals(datastore.Id, StringComparison.OrdinalIgnoreCase); }))
                        {
                           continue;
                        }
                        if(matcher == null || Sdk.Util10Ps.CommonUtil.MatchAny(matcher, datastore.Name))
                        {
                           WriteObject(datastore);
                        }
                     }
                  }
                  catch(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
                  }
               }
            }           
         }
         catch(Exception e)
         {
            ProcessException(e);
         }
      }
      #endregion
      #region ParallelCmdlet Members
      /// <summary>
      /// Create an instance of the GetDatastoreWorker class to handle the command's work.
      /// </summary>
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The worker receives the raw _name, which may be null. Its no-related-objects flag is
         // set only when both RelatedObject and Location are null.
         return new GetDatastoreWorker(outputSink, connectionId, MoHelper.ConvertToVersion<ViCore.Interop.V1.VIObjectCoreInterop>(moList), _name, _refresh, _id, (_relatedObject == null && _location == null));
      }
      /// <summary>
      /// Send objects to the output sink, because only the worker instance has access to it.
      /// </summary>
      public void WriteOutput(object obj)
      {
         // Workers write through this method because only the cmdlet instance can write to the
         // pipeline.
         WriteObject(obj);
      }
      #endregion
   }

   /// <summary>
   /// Worker cmdlet class to query datastore(s) asynchronously.
   /// </summary>
   public class GetDatastoreWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      /// <summary>
      /// Constructs a new instance of a Get-Datastore worker.
      /// </summary>
      public GetDatastoreWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name, bool refresh, string[] id, bool noRelatedObjects) : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _noRelatedObjects = noRelatedObjects;
         _refresh = refresh;
      }

      /// <summary>
      /// Creates the datastore(s) from specified VIObjectCoreInterop.
      /// </summary>
      protected override List<Task.TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Id takes precedence over any name or related-object filter. ManagedObjectNotFound
         // errors are collected by the callback scope instead of being thrown, so the other ids
         // still return results.
         if(!CommonUtil.IsEmpty(_id))
         {
            using(new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound))))
            {
               var DatastoresById = Client.StorageService.GetDatastoreStream(null, null, _id, _refresh);
               foreach(var ByIddatastore in DatastoresById)
               {
                  WriteOutput(ByIddatastore);
               }
            }
         }
         else if(_noRelatedObjects) // optimized retrieval
         {
            // With no related objects the whole server is queried by name. The stream is handed to
            // WriteOutput in one call rather than item by item.
            var storageInterop = Client.StorageService.GetDatastoreStream(null, _name, null, _refresh);
            WriteOutput(storageInterop, true);
         }
         else if(moList != null)
         {
            var storageInterop = Client.StorageService.GetDatastoreStream(moList.ToArray(), _name, null, _refresh);
            foreach(var datastore in storageInterop)
            {
              WriteOutput(datastore);
            }
         }
         // Nothing is returned because this cmdlet only reads and starts no tasks.
         return null;
      }
      
      #region fields
      private readonly string[] _name;
      private readonly string[] _id;
      private readonly bool _noRelatedObjects;
      private readonly bool _refresh;
      #endregion
   }
}
