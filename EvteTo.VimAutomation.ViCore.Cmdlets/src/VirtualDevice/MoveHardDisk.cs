/*
 * Moves hard disks to another datastore, optionally changing their storage format, and returns the
 * tasks started by the virtual device service. Validation for each pipeline record rejects the
 * Thin2GB and Unknown formats and checks on the server that the datastore still exists. DoWork
 * then asks ShouldProcess for each disk and starts one move per approved disk. Errors are reported
 * per disk so the remaining disks still move. StorageFormat and RunAsync are carried as fields and
 * read by both validation and DoWork.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

   [Cmdlet("Move", "HardDisk", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High, DefaultParameterSetName = CHANGEDATASTORE_PARAMSET)]
   public class MoveHardDisk : VirtualDeviceSetter
   {
      #region Private members

      /// <summary>
      /// The only named parameter set, which is also the default one.
      /// </summary>
      private const string CHANGEDATASTORE_PARAMSET = "UpdateHardDisk";

      #endregion

      #region Cmdlet Parameters

      private HardDisk[] _hardDisk;
      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
      [ValidateNotNull]
      [Alias("Disk")]
      public HardDisk[] HardDisk
      {
         get { return _hardDisk; }
         set { _hardDisk = value; }
      }

      private Datastore _datastore;
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 1, ParameterSetName = CHANGEDATASTORE_PARAMSET)]
      [ObnArgumentTransformation(typeof(Datastore), Critical = true)]
      public Datastore Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

      private VirtualDiskStorageFormat _storageFormat;
      /// <summary>
      /// Set only by the StorageFormat setter. When false, DoWork passes null instead of the enum's
      /// default value.
      /// </summary>
      private bool _storageFormatSpecified;
      [Parameter(ParameterSetName = CHANGEDATASTORE_PARAMSET)]
      [ValidateNotNull]
      public VirtualDiskStorageFormat StorageFormat
      {
         get
         {
            return _storageFormat;
         }
         set
         {
            _storageFormat = value;
            _storageFormatSpecified = true;
         }
      }


      private VIServer[] _server;
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      private bool _runAsync;
      [Parameter(ParameterSetName = CHANGEDATASTORE_PARAMSET)]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      #endregion

      /// <summary>
      /// Read by DoWork and passed to every MoveHardDisk call, so all the disks in one run share
      /// the same sync or async mode.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      #region Constructor

      public MoveHardDisk()
      {
         // StorageFormat goes on the backup helper's skip list; its value is tracked by the field
         // pair above.
         _parameterBackupHelper.SetPropertySkipList(new[] { "StorageFormat" });
      }

      #endregion

      #region Overridden methods

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out String parameterName, out bool isServerParameterObnOnly)
      {
         // In case no Server Parametr contains multiple Servers we perform cross products between the object and server lists.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(HardDisk);
         parameterName = "HardDisk";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Overwrite ConnectionListFromParameter
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // The connections are derived only from the Server parameter.
            return BaseCmdlet.GetConnectionListFromParameter(Server);
         }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // The virtual machines that own the disks are declared as the objects this cmdlet
            // affects.
            return new[] {typeof (VirtualMachine)};
         }
      }

      /// <summary>
      /// Override for validating during pipeline input
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The format is checked only when it was given. Thin2GB and Unknown are rejected as
         // invalid arguments before any server call is made.
         if (_storageFormatSpecified)
         {
            if (_storageFormat == VirtualDiskStorageFormat.Thin2GB || _storageFormat == VirtualDiskStorageFormat.Unknown)
               throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_MoveHardDisk_TryValidateParameterListEx_OnProcessRecord_InvalidStorageFormat", "StorageFormat", _storageFormat.ToString());
         }

         //has to be validated that the datastore is valid
         DatastoreInterop datastoreInterop = MoHelper.ConvertToVersion<DatastoreInterop>(_datastore);
         Exception dsException;
         // Existence is checked on the datastore's own connection. If the check fails, its
         // exception becomes the inner error of a distributed terminating error, so a missing
         // datastore stops the run rather than failing disk by disk.
         bool isDsExisting = datastoreInterop.Client.MoService.IsMoExisting(_datastore.Id, out dsException);
         if (!isDsExisting)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
               ExceptionHelper.CreateServerWrapperException("Core_SetHardDisk_BeginProcessing_InvalidDatastore",
                  ErrorCategory.InvalidArgument,
                  _datastore,
                  dsException, typeof (VimException),
                  ResourceHelper.ResourceService, datastoreInterop.Client.ConnectionId));
         }
         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> tasks = new List<TaskInterop>();
         List<HardDiskInterop> hardDiskList = moList.NullToDefault().DowncastList<VIObjectCoreInterop, HardDiskInterop>();

         // The message is built once with the datastore name and reused in the confirmation prompt
         // for every disk.
         string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_MoveHardDisk_DoWork_ActionMessage"), Datastore.Name);

         foreach (var hardDisk in hardDiskList)
         {
            // A disk that the user declines, or that is skipped under WhatIf, is left out and adds
            // no task.
            if (ShouldProcess(hardDisk.Name, actionMessage))
            {
               try
               {
                  // The datastore is converted for each disk. The storage format is null when it
                  // was not specified, and ShouldRunAsync sets the mode for the call.
                  tasks.Add(client.VirtualDeviceService.MoveHardDisk(hardDisk, MoHelper.ConvertToVersion<DatastoreInterop>(_datastore), _storageFormatSpecified ? _storageFormat : (VirtualDiskStorageFormat?)null, ShouldRunAsync));
               }
               catch (VimException vex)
               {
                  // VimExceptions are passed on unchanged. Any other exception is first converted
                  // with a resource key. In both cases the loop continues with the next disk.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vex);
               }
               catch (Exception ex)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(client.ErrorService.ConvertRawServerException("Core_MoveHardDisk_DoWork_Error", ex));
               }
            }
         }

         // The list holds only the tasks for disks whose move call returned without throwing.
         return tasks;
      }
      #endregion
   }
}
