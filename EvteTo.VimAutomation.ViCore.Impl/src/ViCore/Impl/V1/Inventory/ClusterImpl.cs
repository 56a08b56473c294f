/*
 * Models a cluster compute resource and fills its high-availability (HA), DRS and swapfile
 * settings from server property values. Objects are built in one of two ways. Create turns a
 * property dictionary into a fully populated instance. The uid-only constructor leaves the object
 * empty until Initialize fetches the full object by Id and copies its fields. Every setting getter
 * calls Initialize first. HA slot figures and the parent folder are loaded lazily on their own and
 * cached separately from the main settings.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using System.Collections.Generic;
using System;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using ViTypes = EvteTo.VimAutomation.ViCore.Types.V1.Cluster; // use alias to avoid conflict with Client20 Cluster
using Folder = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder;
using ApiVersion = EvteTo.VimAutomation.ViCore.Interop.V1.ApiVersion;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{                        
   public class ClusterImpl : ComputeResourceImpl, ClusterInterop, Client20.ClusterImpl
   {
      #region Constants

      //
      // Names of additional properties that provide configuration data
      internal const string DAS_VM_CONFIG_PROPERTY_NAME = "configuration.dasVmConfig";
      internal const string DRS_VM_CONFIG_PROPERTY_NAME = "configuration.drsVmConfig";

      #endregion

      #region Internal Class Info

      /// <summary>
      /// Shared description of the server type "ClusterComputeResource": the property paths that
      /// Create knows how to read, each paired with an ApiVersion.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;

      /// <summary>
      /// Registers the property paths once per process. Every path has a matching case in Create's
      /// switch, except "customValue", which Create passes to the default branch; custom fields
      /// reach the object through the separate customFields argument instead.
      /// </summary>
      static ClusterImpl()
      {
         s_classInfo = new ManagedClassInfo("ClusterComputeResource",
                                            typeof(ClusterImpl),
                                            "Cluster",
                                            new Dictionary<string, ApiVersion>());

         // Inherited
         s_classInfo.Properties.Add("name", ApiVersion.Invalid);
         s_classInfo.Properties.Add("parent", ApiVersion.Invalid);

         // Added
         s_classInfo.Properties.Add("configuration.dasConfig.admissionControlEnabled", ApiVersion.Invalid);
         s_classInfo.Properties.Add("configuration.dasConfig.enabled", ApiVersion.Invalid);
         s_classInfo.Properties.Add("configuration.dasConfig.failoverLevel", ApiVersion.Invalid);
         s_classInfo.Properties.Add("configuration.drsConfig.defaultVmBehavior", ApiVersion.Invalid);
         s_classInfo.Properties.Add("configuration.drsConfig.enabled", ApiVersion.Invalid);
         s_classInfo.Properties.Add("customValue", ApiVersion.Invalid);
         s_classInfo.Properties.Add("environmentBrowser", ApiVersion.Invalid);
         s_classInfo.Properties.Add("resourcePool", ApiVersion.Invalid);
         s_classInfo.Properties.Add(DAS_VM_CONFIG_PROPERTY_NAME, ApiVersion.Invalid);
         s_classInfo.Properties.Add(DRS_VM_CONFIG_PROPERTY_NAME, ApiVersion.Invalid);
         
         // Will be removed
         s_classInfo.Properties.Add("host", ApiVersion.Invalid);

         // Since API 5.0U1
         s_classInfo.Properties.Add("configuration.dasConfig.defaultVmSettings.isolationResponse", ApiVersion.Vim50u1);
         s_classInfo.Properties.Add("configuration.dasConfig.defaultVmSettings.restartPriority", ApiVersion.Vim50u1);
         s_classInfo.Properties.Add("configurationEx.vmSwapPlacement", ApiVersion.Vim50u1);
      }

      /// <summary>
      /// Exposes the same static instance filled by the static constructor.
      /// </summary>
      internal static ManagedClassInfo ClassInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return s_classInfo; }
      }

      #endregion      
      

      #region constructor(s)
      //
      // constructors
      //

      private bool _isInitialized;

      /// <summary>
      /// Builds an empty shell known only by its uid. Every setting stays at its default until the
      /// first getter triggers Initialize, which loads the real values from the server-side object.
      /// </summary>
      internal ClusterImpl(string uid) : base (uid)
      {
         _isInitialized = false;
      }

      /// <summary>
      /// Full constructor used by Create and by ClusterWrapper. It always passes a null host and
      /// the key "Cluster" to the base. It also marks the object initialized, so its getters never
      /// fetch it again.
      /// </summary>
      internal ClusterImpl(string                             name, 
                           Vim.ManagedObjectReference         moRef,
                           string                             parentId,
                           VimClient                          client,
                           bool                               haEnabled,
                           bool                               haAdmissionControlEnabled,
                           int                                haFailoverLevel,
                           ViTypes.HARestartPriority? haRestartPriority,
                           ViTypes.HAIsolationResponse? haIsolationResponse,
                           VMSwapfilePolicy?                  vmSwapfilePolicy,
                           bool                               drsEnabled,
                           ViTypes.DrsAutomationLevel drsAutomationLevel,
                           string                             resourcePoolId,
                           Vim.ManagedObjectReference         environmentBrowserMoRef,
                           Dictionary<string, string>         customFields,
                           Vim.ClusterComputeResource         extensionData)
         : base(name, moRef, null, resourcePoolId, environmentBrowserMoRef, "Cluster", 
                client, customFields, extensionData)
      {
         _parentId      = parentId;
         _haEnabled     = haEnabled;
         _DrsAutomationLevel = drsAutomationLevel;
         _drsEnabled    = drsEnabled; 
         _haFailoverLevel = haFailoverLevel;
         _haAdmissionControlEnabled = haAdmissionControlEnabled;
         _haAdmissionControlEnabled = haAdmissionControlEnabled;
         _haRestartPriority         = haRestartPriority;
         _haIsolationResponse       = haIsolationResponse;
         _vmSwapfilePolicy          = vmSwapfilePolicy;
         _isInitialized             = true;
      }
      #endregion
      
      /// <summary
      /// Creates a new ClusterImpl object from the given properties.
      /// </summary>
      /// <param name="moRef">The MoRef of this managed object.</param>
      /// <param name="client">The client this object is associated with.</param>
      /// <param name="properties">
      ///  The set of properties to associate with this new object.  This dictionary
      ///  may not be null.  The keys are Property Names do not begin with "config" or "runtime").
      /// </param>
      /// <returns>The newly created object.</returns>
      internal static ClusterImpl Create( 
                                       Vim.ManagedObjectReference   moRef,
                                       VimClient                    client,
                                       Dictionary<string, object>   props,
                                       Dictionary<string, string>   customFields,
                                       object                       extensionData)
      {
         #region Convert properties to immediate form
         //
         //
         string          name                  = null;
         // Locals start at defaults that survive when a property is absent from props: null ids,
         // false flags, failover level 0, null nullable settings, and Manual for DRS automation.
         string          parentId              = null;
         string          resourcePoolId        = null;
         bool            haEnabled             = false;
         bool            haAdmissionControlEnabled = false;
         int             haFailoverLevel       = 0;
         ViTypes.HARestartPriority? haRestartPriority = null;
         ViTypes.HAIsolationResponse? haIsolationResponse = null;
         VMSwapfilePolicy? vmSwapfilePolicy    = null;
         bool            drsEnabled            = false;
         ViTypes.DrsAutomationLevel drsAutomationLevel    = ViTypes.DrsAutomationLevel.Manual;
         Vim.ManagedObjectReference  environmentBrowserMoRef = null;

         // Each key sets only its own local, so the order of keys in props does not affect the
         // result.
         foreach (string propName in props.Keys)
         {
            object propValue = props[propName];

            switch (propName)
            {
               case "name": 
                  // Hard casts such as this one throw InvalidCastException if the server value has
                  // a different type, and that aborts the whole Create.
                  name = (string) propValue; 
                  break;

               case "configuration.dasConfig.admissionControlEnabled":
                   haAdmissionControlEnabled = (bool)propValue;
                   break;

               case "configuration.dasConfig.enabled": 
                  haEnabled = (bool) propValue; 
                  break;

               case "configuration.dasConfig.failoverLevel": 
                  haFailoverLevel = (int) propValue; 
                  break;

               case "configuration.drsConfig.defaultVmBehavior":
                  // The server value arrives as Vim.DrsBehavior and is mapped to the public
                  // DrsAutomationLevel with ConvertEnumNameBased.
                  drsAutomationLevel = ((Vim.DrsBehavior)propValue).ConvertEnumNameBased<ViTypes.DrsAutomationLevel>();
                  break;

               case "configuration.drsConfig.enabled":
                  drsEnabled = (bool) propValue;
                  break;

               case "parent": 
                  // Parent and resource pool references are stored as string ids, not as objects;
                  // they are resolved later on demand (see ParentFolder and ResourcePool).
                  parentId = InteropHelper.ConvertToStringId((Vim.ManagedObjectReference) propValue); 
                  break;

               case "environmentBrowser":
                  environmentBrowserMoRef = (Vim.ManagedObjectReference) propValue;
                  break;

               case "resourcePool":
                  resourcePoolId = InteropHelper.ConvertToStringId((Vim.ManagedObjectReference) propValue);
                  break;

               // These three paths are still requested through the class info but are read and
               // discarded here, so the cluster's host stays null.
               case DAS_VM_CONFIG_PROPERTY_NAME:
                  // Property is obsolete, do not process             
                  break;

               case DRS_VM_CONFIG_PROPERTY_NAME:
                  // Property is obsolete, do not process             
                  break;

               case "host":
                  // Property is obsolete, do not process
                  break;

               case "configuration.dasConfig.defaultVmSettings.isolationResponse":
                  // This case uses 'as string', so a non-string value reaches
                  // HAIsolationResponseFromApiType as null instead of throwing. The restart
                  // priority below uses a hard cast instead.
                  haIsolationResponse = ComputeResourceServiceImpl.HAIsolationResponseFromApiType(propValue as string);
                  break;

               case "configuration.dasConfig.defaultVmSettings.restartPriority":
                  haRestartPriority = ((string)propValue).ConvertEnumNameBased<ViTypes.HARestartPriority>();
                  break;

               case "configurationEx.vmSwapPlacement":
                  vmSwapfilePolicy = ComputeResourceServiceImpl.VMSwapfilePolicyFromApiType((string)propValue);
                  break;

               // Keys not matched above, such as "customValue", are skipped without error.
               default:
                  // Ignore unknown properties
                  break;
            }
         }
         //
         //
         #endregion

         ClusterImpl result = new ClusterImpl(name,
                                              moRef,
                                              parentId,
                                              client,
                                              haEnabled,
                                              haAdmissionControlEnabled,
                                              haFailoverLevel,
                                              haRestartPriority,
                                              haIsolationResponse,
                                              vmSwapfilePolicy,
                                              drsEnabled,
                                              drsAutomationLevel,
                                              resourcePoolId,
                                              environmentBrowserMoRef,
                                              customFields,
                                              (Vim.ClusterComputeResource) extensionData);

         return result;
      }

      /// <summary>
      /// Builds a fresh ClusterComputeResource view bound to this object's MoRef and loads its data
      /// from the server. Any failure is rethrown through the error service under the message key
      /// below.
      /// </summary>
      protected override object UpdateExtensionData()
      {
          var clusterView = new Vim.ClusterComputeResource(VimClient.ConnectivityService.ViNetClient, this.MoRef);
          try
          {
              clusterView.UpdateViewData();
          }
          catch (Exception e)
          {
              throw VimClient.ErrorService.ConvertRawServerException("Client20_ClusterImpl_UpdateExtensionData_ViError", e);
          }
          return clusterView;
      }

      #region Data members & Properties
      //
      //  Data members & properties
      //

      private string _parentId;
      /// <summary>
      /// These fields mirror the constructor arguments. They are filled either by the full
      /// constructor or by Initialize, never by both.
      /// </summary>
      private bool   _haEnabled;
      private bool _haAdmissionControlEnabled;
      private int _haFailoverLevel;
      private ViTypes.HARestartPriority? _haRestartPriority;
      private ViTypes.HAIsolationResponse? _haIsolationResponse;
      private VMSwapfilePolicy? _vmSwapfilePolicy;
      private bool   _drsEnabled;
      private ViTypes.DrsAutomationLevel _DrsAutomationLevel;
      private Folder _folder;

      #region data

      // HA Slot Info---------------------------------------------------------
      private bool _isSlotsInfoInitialized = false;
      /// <summary>
      /// Each slot value is null when the server reports no value, or when the advanced HA info is
      /// not failover-level info. The values are filled together by InitializeSlotInfo.
      /// </summary>
      private int? _haTotalSlots = null;
      private int? _haUsedSlots = null;
      private int? _haAvailableSlots = null;
      private int? _haSlotCpuMHz = null;
      private int? _haSlotMemoryMb = null;
      private int? _haSlotNumVCpus = null;
      //
      // Data
      //----------------------------------------------------------------------

      #endregion

      #region properties

      //-----------------------------------------------------------------------
      /// <summary>
      /// The number of slots defined for this cluster.
      /// </summary>
      public virtual int? HATotalSlots
      {
         // Every slot getter calls InitializeSlotInfo first, so whichever getter is read first
         // performs the single server query for all six values.
         get
         {
            InitializeSlotInfo();
            return _haTotalSlots;
         }
      }
      
      //-----------------------------------------------------------------------
      /// <summary>
      /// The number of slots currrently occupied in this cluster.
      /// </summary>
      public virtual int? HAUsedSlots
      {
         get
         {
            InitializeSlotInfo();
            return _haUsedSlots;
         }
      }

      //-----------------------------------------------------------------------
      /// <summary>
      /// The number of available slots in this cluster.
      /// </summary>
      public virtual int? HAAvailableSlots
      {
         get
         {
            InitializeSlotInfo();
            return _haAvailableSlots;
         }
      }
      
      //-----------------------------------------------------------------------
      /// <summary>
      /// The slot size, in megahertz, for the CPU component.
      /// </summary>
      public virtual int? HASlotCpuMHz
      {
         get
         {
            InitializeSlotInfo();
            return _haSlotCpuMHz;
         }
      }
      
      //-----------------------------------------------------------------------
      /// <summary>
      /// The slot size, in megabytes, for the memory component.
      /// </summary>
      public virtual int? HASlotMemoryMb
      {
         get
         {
            InitializeSlotInfo();
            return _haSlotMemoryMb;
         }
      }
      
      /// <summary>
      /// The slot size, in gigabytes, for the memory component.
      /// </summary>
      public virtual decimal? HASlotMemoryGB
      {
          // Reads HASlotMemoryMb and so also triggers slot loading; the MB value is passed to
          // UnitConverter.ConvertMBToGB, including when it is null.
          get { return EvteTo.VimAutomation.ViCore.Util10.Common.UnitConverter.ConvertMBToGB(HASlotMemoryMb); }
      }
      
      //-----------------------------------------------------------------------
      /// <summary>
      /// The slot size, in the number of virtual CPUs, for the VCpu component.
      /// </summary>
      public virtual int? HASlotNumVCpus
      {
         get
         {
            InitializeSlotInfo();
            return _haSlotNumVCpus;
         }
      }

      //-----------------------------------------------------------------------
      /// <summary>
      //  The Id of the object parent (Folder or Datacenter) 
      /// </summary>
      public virtual string ParentId
      {
         get { Initialize(); return _parentId; }
      } //ParentId

      /// <summary>
      /// Resolves the parent id to a folder object on first access and caches it. If the lookup
      /// returns null, the next read tries again.
      /// </summary>
      public virtual EvteTo.VimAutomation.ViCore.Types.V1.Inventory.Folder ParentFolder
      {
         get
         {
            Initialize();
            if (_folder == null)
            {
               InitializeFolder();
            }
            return _folder;
         }
      }

      /// <summary>
      /// Must run after Initialize, because _parentId is empty on a uid-only instance until
      /// Initialize loads it.
      /// </summary>
      private void InitializeFolder()
      {
         _folder = VimClient.MoService.GetMoById<FolderInterop>(_parentId);
      }

      /// <summary>
      /// When true, indicates that the HA cluster is enabled to use HA
      /// services.
      /// </summary>
      public virtual bool HAEnabled
      {
         get { Initialize(); return _haEnabled; }
      }

      /// <summary>
      /// When true, indicates that the HA admission control is enabled.
      /// </summary>
      public virtual bool HAAdmissionControlEnabled
      {
         get { Initialize(); return _haAdmissionControlEnabled; }
      }

      /// <summary>
      /// The number of hosts that must remain available in the event of a
      /// HA failover.
      /// </summary>
      public virtual int HAFailoverLevel
      {
         get { Initialize(); return _haFailoverLevel; }
      }

      /// <summary>
      /// Priority in which VMs will be restarted on surviving hosts in case of 
      /// a host failure.
      /// </summary>
      public virtual ViTypes.HARestartPriority? HARestartPriority
      {
         get { Initialize(); return _haRestartPriority; }
      }

      /// <summary>
      /// A host's default reaction to becoming isolated from the network.
      /// </summary>
      public virtual ViTypes.HAIsolationResponse? HAIsolationResponse
      {
         get { Initialize(); return _haIsolationResponse; }
      }

      /// <summary>
      /// Determines the VMSwapfilePolicy for VMs to the use in the Cluster
      /// </summary>
      public virtual VMSwapfilePolicy? VMSwapfilePolicy
      {
         get { Initialize(); return _vmSwapfilePolicy; }
      }

      /// <summary>
      /// Indicates that DRS is enabled on this cluster.
      /// </summary>
      public virtual bool DrsEnabled
      {
         get { Initialize(); return _drsEnabled; }
      }

      /// <summary>
      /// Controls the cluster's initial DRS placement, and its continual
      /// optimizations.
      /// </summary>
      [Obsolete("Use 'DrsAutomationLevel' instead.")]
      public virtual ViTypes.DrsMode DrsMode
      {
         get
         {
            Initialize();

            // Writes the obsolete warning on every read, then maps the stored automation level to
            // DrsMode with ConvertEnumNameBased.
            EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper.WriteObsoleteWarning(Resources.Strings.Client20_ClusterImpl_DrsMode_Obsolete, true);

            return _DrsAutomationLevel.ConvertEnumNameBased<ViTypes.DrsMode>();
         }
      }

      /// <summary>
      /// Controls the initial placement and migrations of VMs in the DRS cluster
      /// </summary>
      public virtual ViTypes.DrsAutomationLevel DrsAutomationLevel
      {
         get { Initialize(); return _DrsAutomationLevel; }
      }

      #endregion

      #endregion

      /// <summary>
      /// Loads HA slot data at most once per object. The finally block sets the flag even when the
      /// query throws, so the exception still propagates but later reads return the cached nulls
      /// and never retry.
      /// </summary>
      private void InitializeSlotInfo()
      {
         if (!this._isSlotsInfoInitialized)
         {
            try
            {
               ClusterDasAdvancedRuntimeInfo info = VimClient.InventoryService.GetClusterDasAdvancedInfo(this.Id);

               // Only failover-level admission info carries slot data; for any other info type all
               // slot values remain null.
               if (info is ClusterDasFailoverLevelAdvancedRuntimeInfo)
               {
                  ClusterDasFailoverLevelAdvancedRuntimeInfo failoverInfo =
                     info as ClusterDasFailoverLevelAdvancedRuntimeInfo;

                  // The slots data returns -1 where the API does not set the value.
                  this._haTotalSlots = (failoverInfo.TotalSlots >= 0) ? (int?)failoverInfo.TotalSlots : null;
                  // Example: TotalSlots = 12 yields 12, while UsedSlots = -1 yields null, so
                  // callers can tell "not set" apart from a real count such as 0.
                  this._haUsedSlots = (failoverInfo.UsedSlots >= 0) ? (int?)failoverInfo.UsedSlots : null;
                  this._haAvailableSlots = (failoverInfo.UnreservedSlots >= 0) ? (int?)failoverInfo.UnreservedSlots : null;

                  // A null SlotInfo leaves the CPU, memory and vCPU slot sizes null even when the
                  // slot counts above were set.
                  if (failoverInfo.SlotInfo != null)
                  {
                     this._haSlotCpuMHz = (failoverInfo.SlotInfo.CpuMHz >= 0) ? (int?)failoverInfo.SlotInfo.CpuMHz : null;
                     this._haSlotMemoryMb = (failoverInfo.SlotInfo.MemoryMB >= 0) ? (int?)failoverInfo.SlotInfo.MemoryMB : null;
                     this._haSlotNumVCpus = (failoverInfo.SlotInfo.NumVcpus >= 0) ? (int?)failoverInfo.SlotInfo.NumVcpus : null;
                  }
               }
            }
            finally
            {
               this._isSlotsInfoInitialized = true;
            }
         }
      }

      /// <summary>
      /// Lazily completes a uid-only instance by fetching the full object for this Id through
      /// MoService. Objects made by the full constructor skip the fetch.
      /// </summary>
      protected override void Initialize()
      {
         if (!_isInitialized)
         {
            // The cast requires the lookup to return a ClusterImpl for this Id; any other type
            // throws InvalidCastException.
            ClusterImpl clusterData = (ClusterImpl)base.VimClient.MoService.GetMoById(this.Id);

            this._parentId = clusterData._parentId;
            this._haEnabled = clusterData._haEnabled;

            this._DrsAutomationLevel = clusterData._DrsAutomationLevel;

            this._drsEnabled = clusterData._drsEnabled;
            this._haFailoverLevel = clusterData._haFailoverLevel;

            this._haAdmissionControlEnabled = clusterData._haAdmissionControlEnabled;
            this._haAdmissionControlEnabled = clusterData._haAdmissionControlEnabled;
            this._haRestartPriority = clusterData._haRestartPriority;
            this._haIsolationResponse = clusterData._haIsolationResponse;
            this._vmSwapfilePolicy = clusterData._vmSwapfilePolicy;

            // Base-class fields are copied too, so the shell becomes equivalent to the fetched
            // object. _folder and the slot data are not copied and still load on their own.
            this._resourcePoolId = clusterData._resourcePoolId;
            this._environmentBrowserMoRef = clusterData._environmentBrowserMoRef;
            this._host = clusterData._host;

            this._name = clusterData._name;
            this._customFields = clusterData._customFields;
            this._extensionData = clusterData._extensionData;

            // Set last, so if the fetch or the cast throws, the object stays uninitialized and the
            // next getter tries the fetch again.
            this._isInitialized = true;
         }
      }
   }
}
