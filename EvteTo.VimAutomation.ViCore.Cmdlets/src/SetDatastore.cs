using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Set-Datastore cmdlet renames or sets to new values specified datastores.
   /// </summary>
   /// <example>
   ///   <code>Set-Datastore -Datastore ds-01 -Name Datastore-01 -StorageIOControlEnabled:$true -Confirm:$false</code>
   ///   <para>This command enables storage I/O control on the ds-01 datastore, renames it and suppresses prompting for confirmation.</para>
   /// </example>   
   [Cmdlet("Set", "Datastore", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low, DefaultParameterSetName = UPDATE_PARAMETER_SET)]
   public class SetDatastore : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Constants

      private const string UPDATE_PARAMETER_SET = "Update";
      private const string MAINTENANCE_MODE_PARAMETER_SET = "MaintenanceMode";
      /// <summary>
      /// ValidateRange bounds are inclusive, so 5 and 100 are accepted and 4 or 101 are rejected
      /// before DoWork runs.
      /// </summary>
      private const int CONGESTION_TRESHOLD_MINVALUE = 5;
      private const int CONGESTION_TRESHOLD_MAXVALUE = 100;

      #endregion

      #region Parameters

      /// <summary>
      /// Specifies the datastore on which to set the features.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ObnArgumentTransformation(new Type[] { typeof(Datastore) })]
      [ViParameter(Mandatory = true)]
      public Datastore[] Datastore
      {
         get { return _dataStore; }
         set { _dataStore = value; }
      }
      Datastore[] _dataStore = null;

      /// <summary>
      /// Specifies the new name for the datastore.
      /// </summary>
      [Parameter(Position = 1, ParameterSetName = UPDATE_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }
      string _name;

      /// <summary>
      /// Specifies the threshold value for the Storage I/O Control (SIOC) parameter.
      /// </summary>
      [Parameter(ParameterSetName = UPDATE_PARAMETER_SET)]
      [ValidateRange(CONGESTION_TRESHOLD_MINVALUE, CONGESTION_TRESHOLD_MAXVALUE)]
      [ValidateNotNullOrEmpty]
      public int CongestionThresholdMillisecond
      {
         get { return _congestionThresholdMillisecond; }
         set
         {
            _congestionThresholdMillisecond = value;
            // The flag records that the parameter was actually bound. This lets DoWork send null
            // for an omitted threshold instead of the default 0, which lies outside the valid
            // range.
            _congestionThresholdMillisecondSpecified = true;
         }
      }
      int _congestionThresholdMillisecond;
      bool _congestionThresholdMillisecondSpecified = false;

      /// <summary>
      /// Controls the Storage I/O control of the virtual machine.
      /// If set to true Storage I/O Control allows cluster-wide storage
      /// I/O prioritization.
      /// </summary>
      [Parameter(ParameterSetName = UPDATE_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public bool StorageIOControlEnabled
      {
         get { return _storageIOControlEnabled; }
         set
         {
            _storageIOControlEnabled = value;
            // The flag is needed because false is both the default and a real value. Without it,
            // an omitted switch could not be told apart from -StorageIOControlEnabled:$false.
            _storageIOControlEnabledSpecified = true;
         }
      }
      bool _storageIOControlEnabled;
      bool _storageIOControlEnabledSpecified = false;

      /// <summary>
      /// When true, the cmdlet enters Maintanance Mode for the datastore.
      /// When false, the cmdlet exists Maintanance Mode for the datastore.
      /// </summary>
      [Parameter(ParameterSetName = MAINTENANCE_MODE_PARAMETER_SET, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public bool MaintenanceMode
      {
         get { return _maintenanceMode; }
         set
         {
            _maintenanceMode = value;
            // The flag separates an explicit $false, which exits maintenance mode, from the unset
            // default.
            _maintenanceModeSpecified = true;
         }
      }
      bool _maintenanceMode;
      bool _maintenanceModeSpecified = false;

      /// <summary>
      /// Specifies that the cmdlet evacuates virtual machine files
      /// from the datastore automatically by using datastores in the same datastore cluster.
      /// </summary>
      [Parameter(ParameterSetName = MAINTENANCE_MODE_PARAMETER_SET)]
      public SwitchParameter EvacuateAutomatically
      {
         get { return _evacuateAutomatically; }
         set
         {
            _evacuateAutomatically = value;
            _evacuateAutomaticallySpecified = true;
         }
      }
      bool _evacuateAutomatically;
      bool _evacuateAutomaticallySpecified = false;

      /// <summary>
      /// Specifies whether the cmdlet runs as an asynchronous task.
      /// </summary>
      [Parameter(ParameterSetName = MAINTENANCE_MODE_PARAMETER_SET)]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      /// <summary>
      /// RunAsync can only be bound in the MaintenanceMode parameter set, so the Update path always
      /// runs with this false.
      /// </summary>
      bool _runAsync = false;

      /// <summary>
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the
      /// default servers. For more information about default servers, see the description of Connect-VIServer.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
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
      VIServer[] _server;

      #endregion

      #region Cmdlet Implementation

      /// <summary>
      /// Returns null since the cmdlet doesn't need to prevent any entities from operating.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_dataStore).ToArray();
         parameterName = "Datastore";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Constructor, sets the parameters skipped by the parameter backup.
      /// </summary>
      public SetDatastore()
      {
         // These values are excluded from the parameter backup. The constant passed here has the
         // value "MaintenanceMode", which matches that property's name. Renaming either one breaks
         // the skip.
         _parameterBackupHelper.SetPropertySkipList("CongestionThresholdMillisecond", "StorageIOControlEnabled", MAINTENANCE_MODE_PARAMETER_SET, "EvacuateAutomatically");
      }

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      #endregion

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         base.TryValidateParameterList_OnBeginProcessing();
         // _name is null when no new name was given. The length check runs before any datastore is
         // processed, so one over-long name stops the whole call.
         SharedParameterHelper.TryValidateInventoryItemNameLength(_name);
      }

      #region Visitor Support

      /// <summary>
      /// Allows a visitor to do work with concrete types without using conditional static cast.
      /// Specifically interested in Work Processing.
      /// </summary>
      protected override List<TaskInterop> DoWork(VimAutomation.ViCore.Interop.V1.VIAutomation client, List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         var result = new List<TaskInterop>();

         var activity = Resources.Strings.Core_SetDatastore_DoWork_UpdateOperationName;
         // Only the caption is chosen here, once for all datastores. Which service call is made is
         // decided again inside the loop.
         if (ParameterSetName == MAINTENANCE_MODE_PARAMETER_SET)
         {
            if (_maintenanceMode)
            {
               activity = Resources.Strings.Core_SetDatastore_DoWork_EnterMaintenanceModeOperationName;
            }
            else
            {
               activity = Resources.Strings.Core_SetDatastore_DoWork_ExitMaintenanceModeOperationName;
            }
         }
         foreach (DatastoreInterop moref in moList)
         {
            var activityMessage = String.Format(Resources.Strings.Core_SetDatastore_DoWork_ActionMessage,
                                                activity, moref.Name);
            var shouldProcess = ShouldProcess(activityMessage, activityMessage,
                                               ResourceHelper.ResourceService.GetString("Core_SetDatastore_DoWork_ActionCaption"));
            if (shouldProcess)
            {
               try
               {
                  if (ParameterSetName == MAINTENANCE_MODE_PARAMETER_SET)
                  {
                     TaskInterop maintenanceModeTask = null;
                     StorageService storageService = client.StorageService;
                     DatastoreInterop storageUnit = moref;
                     // Both values become null when not bound, so the service receives only what
                     // the user set.
                     bool? maintenanceMode = _maintenanceModeSpecified ? (bool?)_maintenanceMode : null;
                     bool? evacuateAutomatically = _evacuateAutomaticallySpecified ? (bool?)_evacuateAutomatically : null;
                     // The task is requested with the user's RunAsync value, which is the same
                     // value ShouldRunAsync returns.
                     maintenanceModeTask = storageService.SetDatastoreMaintenanceMode(storageUnit, maintenanceMode, evacuateAutomatically, _runAsync);
                     // A null task is skipped, so the result may hold fewer tasks than datastores
                     // were processed.
                     if (maintenanceModeTask != null)
                     {
                        result.Add(maintenanceModeTask);
                     }
                  }
                  else
                  {
                     DatastoreInterop setDataStore = null;
                     StorageService service = client.StorageService;
                     DatastoreInterop dataStore = moref;
                     // Name may be null here. Null, like the other nullable arguments, marks a
                     // setting the user left unchanged.
                     string name = this.Name;
                     bool? StorageIOControlEnabled = _storageIOControlEnabledSpecified ? (bool?)_storageIOControlEnabled : null;
                     int? congestionThresholdMillisecond = _congestionThresholdMillisecondSpecified ? (int?)_congestionThresholdMillisecond : null;
                     // The update path returns the changed datastore rather than a task. It is
                     // written to the pipeline at once and never added to result.
                     setDataStore = service.SetDatastore(dataStore, name, StorageIOControlEnabled, congestionThresholdMillisecond);
                     if (setDataStore != null)
                     {
                        WriteObject(setDataStore);
                     }
                  }
               }
               catch (Types.V1.ErrorHandling.InvalidName e)
               {
                  // An invalid name would fail the same way for every datastore, so it ends the
                  // whole command instead of being reported once per item.
                  throw ExceptionHelper.MakeDistributedTerminatingError(e);
               }
               catch (VimException vimException)
               {
                  // Other server errors are passed to the error service, and processing continues
                  // with the next datastore.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }
         return result;
      }
      #endregion

   }
}
