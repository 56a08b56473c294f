/*
 * Lists virtual hard disks, selected by parent objects, by datastore and datastore paths, or by a
 * datastore item path, with optional disk-type, name and id filters. Two parameter sets choose
 * where the object list comes from. In the provider-path set with no Path given, the current
 * datastore-drive location fills _path during process-record validation, before the object list is
 * built. CreateWorker copies all filters into a GetHardDiskWorker for each connection. The worker
 * separates datastores and datastore items from other objects and makes one service query. It
 * escapes brackets in ids, writes each disk, and sends VimExceptions to the error service.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider.DatastoreProvider;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   [Cmdlet(VerbsCommon.Get, "HardDisk", DefaultParameterSetName = PROVIDER_PATH_SET, ConfirmImpact = ConfirmImpact.None)]
   public partial class GetHardDisk : VirtualDeviceGetter, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      private const string DATASTORE_PATH_SET = "DatastorePath";
      private const string PROVIDER_PATH_SET = "ProviderPath";
      
      /// <summary>
      /// Starts as the shared default instance; TryValidateProviderPath compares against it by
      /// reference to tell "Path not given" apart from a supplied value.
      /// </summary>
      private DatastoreItem[] _path = DefaultDatastoreItemValue.ArrayInstance;
      [ProviderContext(SearchUp = false)]
      [Parameter(ParameterSetName = PROVIDER_PATH_SET)]
      [ValidateNotNull]
      [DatastoreItemTransformationAttributte]
      public DatastoreItem[] Path
      {
         get { return _path; }
         set { _path = value; }
      }

      /// <summary>
      /// Has no Parameter attribute and is not read anywhere else in this class; it keeps the
      /// shared default datastore instance.
      /// </summary>
      private Datastore[] _bindDatastore = DefaultDatastoreValue.ArrayInstance;
      [ProviderContext(SearchUp = false)]
      public Datastore[] ProviderDatastore
      {
         get { return _bindDatastore; }
         set { _bindDatastore = value; }
      }

      /// <summary>
      /// Pipeline input for the datastore-path set; ViParameter marks it mandatory there, and it
      /// defaults to the shared non-null default instance.
      /// </summary>
      private Datastore[] _datastore = DefaultDatastoreValue.ArrayInstance;
      [ProviderContext(SearchUp = false)]
      [ValidateNotNull]
      [Parameter(ValueFromPipeline = true, ParameterSetName = DATASTORE_PATH_SET)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true)]
      [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformation(typeof(Datastore))]
      public Datastore[] Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      private string[] _datastorePath;
      [ValidateNotNull]
      [Parameter(ParameterSetName = DATASTORE_PATH_SET)]
      public string[] DatastorePath
      {
         get { return _datastorePath; }
         set { _datastorePath = value; }
      }

      /// <summary>
      /// Stays null when not given, which the worker passes on as a null filter.
      /// </summary>
      private ViCore.Types.V1.VirtualDevice.DiskType[] _diskType;
      [Parameter]
      public Types.V1.VirtualDevice.DiskType[] DiskType
      {
         get { return _diskType; }
         set { _diskType = value; }
      }

      /// <summary>
      /// Validation always succeeds; its only effect is possibly replacing _path with the item at
      /// the current location.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         TryValidateProviderPath();

         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // The object list comes from whichever array belongs to the active parameter set; other
         // sets fall back to the base implementation.
         if (ParameterSetName == DATASTORE_PATH_SET)
         {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Datastore);
            parameterName = "Datastore";
            isServerParameterObnOnly = true;
         }
         else if (ParameterSetName == PROVIDER_PATH_SET)
         {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_path);
            parameterName = "Path";
            isServerParameterObnOnly = true;
         }
         else
         {
            base.GetMoListFromCmdletParameter(out moList, out parameterName, out isServerParameterObnOnly);
         }
         // A null list means no usable source was found, and the error lists the mandatory
         // parameters, for example "Path, Datastore, " followed by the base list.
         if (moList == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Core_VirtualDeviceGetter_GetMoListFromCmdletParameter_InsufficientParameters",
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                ResourceHelper.ResourceService, null, GetMandatoryParameterList());
         }
      }

      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Always throws; the message points to the worker built in CreateWorker.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetHardDiskWorker class");
      }

      /// <summary>
      /// In the provider path set with no Path given, takes the datastore item at the current
      /// location when it is on a datastore drive.
      /// </summary>
      private void TryValidateProviderPath()
      {
         // The reference check means an explicitly passed Path, even an empty array, is never
         // overwritten.
         if (ParameterSetName != PROVIDER_PATH_SET || _path != DefaultDatastoreItemValue.ArrayInstance)
         {
            return;
         }
         PathInfo location = SessionState.Path.CurrentLocation;
         // On any other drive kind, _path stays the default instance.
         if (location.Drive is DatastoreDriveInfo)
         {
            string resolvedPath = SessionState.Path.GetUnresolvedProviderPathFromPSPath(location.Path);
            DatastoreItem item = TryGetDatastoreItemFromResolvedPath(location.Drive, resolvedPath);
            // A failed lookup yields an empty array rather than the default instance, so the
            // stored value changes either way.
            _path = item == null ? new DatastoreItem[0] : new[] { item };
         }
      }

      /// <summary>
      /// Returns the datastore item for the path, or null; each failure writes a non-terminating
      /// error instead of throwing. For example, when GetItem throws, an error carrying the
      /// exception message is written, moObject stays null, and the null branch then writes a
      /// second error with an empty detail.
      /// </summary>
      private DatastoreItem TryGetDatastoreItemFromResolvedPath(PSDriveInfo driveInfo, string resolvedPath)
      {
         DatastoreItem item = null;
         
         VIObjectCoreInterop moObject = null;

         try
         {
            moObject = ((DatastoreDriveInfo)driveInfo).GetItem(resolvedPath);
         }
         catch (System.Exception ex)
         {
            _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException(
                  "Core_GetVirtualHardDisk_TryValidateProviderPath_InvalidPath",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, _path,
                  ex, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException), 
                  ResourceHelper.ResourceService,
                  null, resolvedPath, ex.Message));
         }
         if (moObject == null)
         {
            _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException(
                  "Core_GetVirtualHardDisk_TryValidateProviderPath_InvalidPath",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, _path, null,
                  typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                  ResourceHelper.ResourceService, null,
                  resolvedPath, string.Empty));
         }
         else if (moObject is ViCore.Types.V1.DatastoreManagement.DatastoreItem)
         {
            item = (ViCore.Types.V1.DatastoreManagement.DatastoreItem)moObject;
         }
         else if (moObject is ViCore.Types.V1.DatastoreManagement.Datastore)
         {
            // A datastore itself maps to its root folder, taken as the first element of the
            // service result for a one-item array.
            item = moObject.Client.DatastoreService.GetDatastoreRootFolder(
               new[] { (DatastoreInterop)moObject })[0];
         }
         else
         {
            // Any other object type is reported by its type name, and the method returns null.
            _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException(
                  "Core_GetVirtualHardDisk_TryValidateProviderPath_InvalidPathItem",
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, 
                  _path, null,
                  typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                  ResourceHelper.ResourceService, null,
                  resolvedPath, moObject.GetType().Name));
         }

         return item;
      }

      protected override string GetMandatoryParameterList()
      {
         // The local mandatory parameters are listed before the base class's list.
         return "Path, Datastore, " + base.GetMandatoryParameterList();
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // _path is read here, after TryValidateProviderPath may have replaced it with the
         // current-location item.
         return new GetHardDiskWorker(outputSink, connectionId,
            moList.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(),
            _datastore,
            _datastorePath,
            _diskType,
            _path,
            Name,
            Id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }

   /// <summary>
   /// Holds the cmdlet's filter values for one connection; the array fields are read-only
   /// references to those arrays.
   /// </summary>
   public class GetHardDiskWorker : CmdletWorker
   {
      private readonly Datastore[] _datastore;
      private readonly string[] _datastorePath;
      private readonly ViCore.Types.V1.VirtualDevice.DiskType[] _diskType;
      private readonly DatastoreItem[] _path;
      private readonly string[] _name;
      private readonly string[] _id;

      public GetHardDiskWorker(ThreadSafeList outputSink, string connectionId,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList,
         Datastore[] datastore,
         string[] datastorePath,
         ViCore.Types.V1.VirtualDevice.DiskType[] diskType,
         DatastoreItem[] path,
         string[] name,
         string[] id) : base(outputSink, connectionId, moList)
      {
         _datastore = datastore;
         _id = id;
         _name = name; _path = path;
         _diskType = diskType;
         _datastorePath = datastorePath;
      }

      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<string> objectsId = new List<string>();

         foreach (var item in moList)
         {
            // Datastores and datastore items go out as separate filter lists below, so they are
            // kept out of the Uid list.
            if (!(item is DatastoreInterop) && !(item is DatastoreItemInterop))
               objectsId.Add(item.Uid);
         }

         // Escaping []
         string[] escapedId = GetEscapedId();

         try
         {
            // An empty Uid list becomes null. The datastore and item lists are built from moList
            // whenever their field is non-null; their fields default to non-null instances, so
            // each list is then empty when moList has no objects of that kind.
            IEnumerable<HardDiskInterop> result = Client.VirtualDeviceService.GetVirtualHardDisk(
            objectsId.Count > 0 ? objectsId : null, null, escapedId,
            _datastore == null ? null : moList.FindAll(item => item is DatastoreInterop).ConvertAll(item => (DatastoreInterop)item),
             _datastorePath != null ? new List<string>(_datastorePath) : null,
            _path == null ? null : moList.FindAll(item => item is DatastoreItemInterop).ConvertAll(item => (DatastoreItemInterop)item),
             (_diskType != null ? new List<ViCore.Types.V1.VirtualDevice.DiskType>(_diskType) : null),
             _name);

            foreach (var item in result)
            {
               WriteOutput(item);
            }
         }
         catch (VimException ex)
         {
            EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
         }
         // Null means no tasks; output has already been written.
         return null;
      }

      /// <summary>
      /// Escapes each id with a backtick before "[" and "]", PowerShell's escape character; for
      /// example, "vm[1]" becomes "vm`[1`]". Returns null instead of an empty array when _id is
      /// null or empty.
      /// </summary>
      private string[] GetEscapedId()
      {
         List<string> escapedId = new List<string>();

         if (!CommonUtil.IsEmpty(_id))
         {
            string escapedIdItem;
            foreach (var item in _id)
            {
               escapedIdItem = item;
               escapedIdItem = escapedIdItem.Replace("[", "`[");
               escapedIdItem = escapedIdItem.Replace("]", "`]");

               escapedId.Add(escapedIdItem);
            }
         }
         return escapedId.Count <= 0 ? null : escapedId.ToArray();
      }
   }
}
