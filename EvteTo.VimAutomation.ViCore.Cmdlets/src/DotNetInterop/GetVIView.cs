/*
 * Implements the Get-View cmdlet, which returns view objects through four parameter sets. Objects
 * from the VIObject parameter are turned into the cmdlet's object list. RelatedObject inputs are
 * resolved directly during record processing. The other sets are handled by a GetViewWorker built
 * through CreateWorker, which gets the parameter values and a view list created in
 * BeginProcessing. The worker uses the object list if there is one, else the Id references, else
 * an entity search by ViewType. Views fetched by Id go into the shared list, and EndProcessing
 * compares each requested Id with that list to write not-found errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EntityViewBase = EvteTo.Vim.EntityViewBase;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using ManagedObjectReference = EvteTo.Vim.ManagedObjectReference;
using ViewBase = EvteTo.Vim.ViewBase;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.DotNetInterop
{
   /// <summary>
   /// VIObject is the default set, so a plain positional or piped object binds there.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "View", DefaultParameterSetName = VIOBJECT_PSET)]
   public class GetVIView : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region Constants
      // Parameter Sets names
      private const string RELATED_OBJECT_PSET = "GetViewByRelatedObject";
      private const string VIOBJECT_PSET = "GetViewByVIObject";
      private const string VIEW_PSET = "GetView";
      private const string ENTITY_PSET = "GetEntity";
      #endregion
      #region Cmdlet Parameters and properties

      /// <summary>
      /// Server exists only in the Id and entity-search sets; in the VIObject set the connection
      /// comes from each object.
      /// </summary>
      [Parameter(ParameterSetName = VIEW_PSET)]
      [Parameter(ParameterSetName = ENTITY_PSET)]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server { get; set; }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ParameterSetName = VIOBJECT_PSET)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new[]{typeof(Datacenter), typeof(Folder), typeof(VirtualMachine), 
                                             typeof(VIServer), typeof(Template), typeof(Cluster), typeof(ResourcePool), typeof(VApp), typeof(VMHost),
                                             typeof(Datastore), typeof(DatastoreCluster), typeof(OSCustomizationSpec),
                                             typeof(DistributedSwitch), typeof(VirtualSwitch), typeof(VMHostProfile), 
                                             typeof(AlarmDefinition), typeof(DistributedPortGroup)})]
      public VIObject[] VIObject
      {
         get
         {
            return _objectList;
         }
         set
         {
            _objectList = value;
         }
      }

      /// <summary>
      /// This parameter accepts ViTypes moRef
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ParameterSetName = VIEW_PSET)]
      [ValidateNotNullOrEmpty]
      [MoRefTransformation]
      public ManagedObjectReference[] Id
      {
         get { return _idList; }
         set { _idList = value; }
      }

      /// <summary>
      /// Converted to its string form for the entity query; when not bound, null is sent as the
      /// root.
      /// </summary>
      [Parameter(ParameterSetName = ENTITY_PSET)]
      [MoRefTransformation]
      public ManagedObjectReference SearchRoot
      {
         get { return _searchRoot; }
         set { _searchRoot = value; }
      }

      /// <summary>
      /// Only the type's short Name is sent to the entity query, not its full name.
      /// </summary>
      [ValidateViewType]
      [ValidateNotNullOrEmpty]
      [ViewTypeTransformation]
      [Parameter(Mandatory = true, ParameterSetName = ENTITY_PSET)]
      public Type ViewType
      {
         get { return _viewType; }
         set { _viewType = value; }
      }

      /// <summary>
      /// After any PSObject wrapper is removed, every key and every value must be a string, or
      /// TryGetFilterParam throws a terminating error.
      /// </summary>
      [Parameter(ParameterSetName = ENTITY_PSET)]
      public Hashtable Filter
      {
         get { return _filter; }
         set { _filter = value; }
      }

      /// <summary>
      /// Available in all four sets; it is passed to every view fetch, including the RelatedObject
      /// path.
      /// </summary>
      [Parameter(ParameterSetName = ENTITY_PSET)]
      [Parameter(ParameterSetName = VIEW_PSET)]
      [Parameter(ParameterSetName = VIOBJECT_PSET)]
      [Parameter(ParameterSetName = RELATED_OBJECT_PSET)]
      public string[] Property
      {
         get { return _property; }
         set { _property = value; }
      }

      [Parameter(Mandatory = true, ValueFromPipeline = true, ParameterSetName = RELATED_OBJECT_PSET)]
      [ValidateNotNullOrEmpty]
      public ViewBaseMirroredObject[] RelatedObject { get; set; }

      private ManagedObjectReference[] _idList;
      private VIObject[] _objectList;
      private Type _viewType;
      private ManagedObjectReference _searchRoot;
      private Hashtable _filter;
      private string[] _property;
      /// <summary>
      /// Created once per invocation and shared with every worker. Only the Id path adds to it, and
      /// EndProcessing reads it.
      /// </summary>
      private List<ViewBase> outputViewList;
      #endregion

      #region private methods
      protected override Type[] AffectedObjectTypes
      { 
         get { return null; }
      }
     
      /// <summary>
      /// Only VIObject fills the list. In the other sets moList is null, which sends the worker to
      /// its Id or ViewType branch.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         var l = new List<VIObjectCoreInterop>();
         parameterName = "";
         if (VIObject != null)
         { 
            l.AddRange(VIObject.ConvertToVersion<VIObjectCoreInterop>());
            parameterName = "VIObject";
         }

         if (l.Count!=0)
         { 
            moList = l.ToArray();
         }
         else
         { 
            moList = null;
         }
         isServerParameterObnOnly = false;
      }

      protected override void BeginProcessingErrorHandled()
      {
         // Created before base processing, so it exists before any worker is built and collects
         // views from all records and connections for the final check.
         outputViewList = new List<ViewBase>();
         base.BeginProcessingErrorHandled();
      }

      /// <summary>
      /// Base processing runs first, then each related object is resolved with the requested
      /// properties. A failure becomes an ObjectNotFound error passed to the error service, and the
      /// loop goes on with the remaining objects.
      /// </summary>
      protected override void ProcessRecordErrorHandled()
      {
         base.ProcessRecordErrorHandled();
         if (RelatedObject != null)
         { 
            foreach (ViewBaseMirroredObject rw in RelatedObject)
            { 
               try
               { 
                  var view = rw.GetVIView(Property);
                  WriteOutput(view);
               }
               catch (Exception e)
               { 
                  var ex = ExceptionHelper.CreateClientSideException("Core_GetView_RelatedObject_ViError", ErrorCategory.ObjectNotFound, rw, e, typeof(VimException), ResourceHelper.ResourceService, null, e.Message);
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }
         }
      }

      /// <summary>
      /// The missing-Id check runs before base end processing, over every view collected in
      /// outputViewList.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         if (Id != null)
         { 
            foreach (ManagedObjectReference moRef in _idList)
            {
               //Write non-terminating error if the expected view is not received.
               moRef.Type = string.IsNullOrEmpty(moRef.Type) ? moRef.Value : moRef.Type;
               bool isFound = false;
               foreach (ViewBase viewObject in outputViewList)
               {
                  // Matches on the string forms ignoring case, with a linear scan of all collected
                  // views for each Id.
                  if (viewObject.MoRef.ToString().Equals(moRef.ToString(), StringComparison.OrdinalIgnoreCase))
                  {
                     isFound = true;
                     break;
                  }
               }
               if (!isFound)
               { 
                  // One non-terminating error is written for each Id that has no matching view.
                  VimException ex = ExceptionHelper.CreateClientSideException("Core_GetView_WriteNotFoundError", ErrorCategory.ObjectNotFound, null, null, typeof(VimException), ResourceHelper.ResourceService, null, moRef.ToString());
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }
         base.EndProcessingErrorHandled();
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Always throws; the work runs in GetViewWorker, which CreateWorker returns.
         throw new NotImplementedException("The cmdlet logic is implemented in GetViewWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Passes the list itself, not a copy, so views added by the worker are visible to
         // EndProcessingErrorHandled.
         return new GetViewWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _idList, _viewType, _searchRoot, _filter, _property, outputViewList);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      #endregion
   }

   /// <summary>
   /// Stores references to the cmdlet's parameter values and shared view list, and performs one of
   /// three lookups on its connection.
   /// </summary>
   public class GetViewWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      #region Constructors & Destructor

      public GetViewWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, ManagedObjectReference[] idList, Type viewType, ManagedObjectReference searchRoot, Hashtable filter, string[] property, List<ViewBase> outputViewList)
         : base(outputSink, connectionId, moList)
      {
         _idList = idList;
         _outputViewList = outputViewList;
         _property = property;
         _filter = filter;
         _searchRoot = searchRoot;
         _viewType = viewType;
      }

      #endregion
      #region Private methods

      /// <summary>
      /// Branch precedence is object list, then Id list, then ViewType. With none of them set
      /// nothing is written. Always returns null, so no tasks are reported.
      /// </summary>
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         if (moList != null)
         {
            // Group by client because the GetNetInteropView and GetViewBase methods are called with a list of VIObjectCoreInteop objects
            // and all of them are going to be executed by one and the same client. When the objects are more than one they should be 
            // grouped by client and the method should be called for each client.
            var clients = new Dictionary<VIAutomation, List<string>>();
            foreach (VIObjectInterop vio in moList)
            {
               if (!clients.ContainsKey(((VIObjectCoreInterop) vio).Client))
               {
                  clients.Add(((VIObjectCoreInterop)vio).Client, new List<string>());
               }
               // VIServer inputs are requested as the service instance; all other inputs by their
               // VIObject Id.
               if (vio is VIServer)
                  clients[((VIObjectCoreInterop)vio).Client].Add(SERVICE_INSTANCE_ID);
               else
                  clients[((VIObjectCoreInterop)vio).Client].Add(((VIObject)vio).Id);
            }
            foreach (KeyValuePair<VIAutomation, List<string>> keyValuePair in clients)
            {
               IList<ViewBase> result = keyValuePair.Key.MoService.GetViNetView(keyValuePair.Value, _property);
               if (result.Count > 0)
                  WriteOutput(result, true);
            }
         }
         else if (_idList != null)
         {
            foreach (ManagedObjectReference moRef in _idList)
            {
               // One call is made per reference, each fetched through this worker's Client with
               // its string form.
               IList<ViewBase> result = Client.MoService.GetViNetView(new[] { moRef.ToString() }, _property);
               if (result != null && result.Count > 0)
               {
                  WriteOutput(result, true);
                  // Locks the shared list so that adds from workers sharing the same list cannot
                  // interleave.
                  lock (_outputViewList)
                  {
                     _outputViewList.AddRange(result);
                  }
               }
            }
         }
         else if (_viewType != null)
         {
            IList<EntityViewBase> result = null;
            try
            {
               result = Client.MoService.GetViNetEntityView(_viewType.Name, _searchRoot != null ? _searchRoot.ToString() : null, TryGetFilterParam(), _property);
            }
            catch (InvalidArgument e)
            {
               // Only this error id becomes a distributed terminating error; any other
               // InvalidArgument is rethrown unchanged.
               if (e.ErrorId == "Client20_MoServiceImpl_GetNetInteropEntityView_InvalidBeginEntity")
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError(e);
               }
               throw;
            }
            if (result != null && result.Count > 0)
               WriteOutput(result, true);
         }
         return null;
      }

      /// <summary>
      /// Returns null when no filter was given. Otherwise it copies each entry after removing any
      /// PSObject wrapper, and the error names the key type and the value type, or "null" for a
      /// null value.
      /// </summary>
      private NameValueCollection TryGetFilterParam()
      {
         NameValueCollection result = null;

         if (_filter != null)
         {
            result = new NameValueCollection();
            foreach (DictionaryEntry entry in _filter)
            {

               var key = entry.Key is PSObject ? ((PSObject)entry.Key).BaseObject : entry.Key;
               var value = entry.Value is PSObject ? ((PSObject)entry.Value).BaseObject : entry.Value;

               if (!(key is string) || !(value is string))
               {
                  throw ExceptionHelper.MakeDistributedTerminatingError(ExceptionHelper.CreateClientSideException("Core_GetVIView_TryGetFilterParam_InvalidValue", ErrorCategory.InvalidArgument, _filter, null, typeof(VimException), ResourceHelper.ResourceService, null, key.GetType().Name, value != null ? value.GetType().Name : "null"));

               }

               result.Add((string)key, (string)value);
            }
         }

         return result;
      }
      #endregion

      #region Fields

      private readonly ManagedObjectReference[] _idList;
      private readonly Type _viewType;
      private readonly ManagedObjectReference _searchRoot;
      private readonly Hashtable _filter;
      private readonly string[] _property;
      private readonly List<ViewBase> _outputViewList;
      /// <summary>
      /// Identifier requested for VIServer inputs in the object-list branch.
      /// </summary>
      private const string SERVICE_INSTANCE_ID = "ServiceInstance-ServiceInstance";
      #endregion

     
   }
}
