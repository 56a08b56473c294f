using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using SharesLevel = EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   /// <summary>
   /// Inventory item for a virtual app. Instances built from a bare id load their state lazily on
   /// first property read, and instances built with all values start initialized.
   /// </summary>
   public class VAppImpl : InventoryItemImpl, VAppInterop, ObtainExportLease
   {
      #region Class and instance data

      private  bool _isInitialized;
      /// <summary>
      /// Lists the server property paths that Create reads back out of the props dictionary. A path
      /// added here needs a matching case in Create, or its value is ignored.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;

      static VAppImpl()
      {
         // create the ManagedClassInfo object.
         s_classInfo = new ManagedClassInfo("VirtualApp", typeof(VAppImpl), "VApp",
                                            new Dictionary<string, ApiVersion>(), ApiVersion.V1);

         s_classInfo.Properties.Add("name", ApiVersion.V1);
         s_classInfo.Properties.Add("parent", ApiVersion.V1);
         s_classInfo.Properties.Add("vm", ApiVersion.V1);
         s_classInfo.Properties.Add("summary", ApiVersion.V1);
         s_classInfo.Properties.Add("config.cpuAllocation.shares.shares", ApiVersion.V1);
         s_classInfo.Properties.Add("config.cpuAllocation.shares.level", ApiVersion.V1);
         s_classInfo.Properties.Add("config.cpuAllocation.reservation", ApiVersion.V1);
         s_classInfo.Properties.Add("config.cpuAllocation.expandableReservation", ApiVersion.V1);
         s_classInfo.Properties.Add("config.cpuAllocation.limit", ApiVersion.V1);
         s_classInfo.Properties.Add("config.memoryAllocation.shares.shares", ApiVersion.V1);
         s_classInfo.Properties.Add("config.memoryAllocation.shares.level", ApiVersion.V1);
         s_classInfo.Properties.Add("config.memoryAllocation.reservation", ApiVersion.V1);
         s_classInfo.Properties.Add("config.memoryAllocation.expandableReservation", ApiVersion.V1);
         s_classInfo.Properties.Add("config.memoryAllocation.limit", ApiVersion.V1);
         s_classInfo.Properties.Add("customValue", ApiVersion.V1);
      }

      internal static ManagedClassInfo ClassInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return s_classInfo; }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Id-only constructor. Every field stays at its default until Initialize copies the values
      /// in from a fully built instance.
      /// </summary>
      internal VAppImpl(string uid) : base(uid)
      {
         // Instance uninitialized.
         _isInitialized = false;
      }

      /// <summary>
      /// Full constructor. The instance counts as initialized, so the property getters never go
      /// back to the server for it.
      /// </summary>
      internal VAppImpl(ManagedObjectReference moRef, string name,
                        Dictionary<string, string> customFields, VimClient client, string parentId,
                        VAppStatus status, int numCpuShares, long cpuReservationMhz,
                        bool cpuExtendableReservation, long cpuLimitMhz,
                        SharesLevel cpuSharesLevel, int numMemShares, long memReservationMB,
                        bool memExtendableReservation, long memLimitMB,
                        SharesLevel memSharesLevel, VirtualApp extensionData)
         : base(InteropHelper.ConvertToStringId(moRef), name, customFields, "VApp", client,
                extensionData)
      {
         // parent ID
         _parentId = parentId;

         // status
         _status = status;

         // CPU
         _numCpuShares = numCpuShares;
         _cpuReservationMhz = cpuReservationMhz;
         _cpuExtendableReservation = cpuExtendableReservation;
         _cpuLimitMhz = cpuLimitMhz;
         _cpuSharesLevel = cpuSharesLevel;

         // Memory
         _memSharesLevel = memSharesLevel;
         _memLimitMB = memLimitMB;
         _memExtendableReservation = memExtendableReservation;
         _memReservationMB = memReservationMB;
         _numMemShares = numMemShares;

         // Instance initialized.
         _isInitialized = true;
      }

      /// <summary>
      /// Constructs a new VAppImpl instance given a managed object reference and the properties.
      /// This is a brain-dead method that does not verify the results of the query.
      /// </summary>
      internal static VAppImpl Create(ManagedObjectReference moRef, VimClient client,
                                      Dictionary<string, object> props,
                                      Dictionary<string, string> customFields, object extensionData)
      {
         // parent ID
         ManagedObjectReference parentRef = null;

         // Status
         VAppStatus status = default(VAppStatus);

         // Summary
         string name = null;

         // CPU
         int numCpuShares = 0;
         // Normal is the level assumed when the server sends no level. With no share count either,
         // the count defaults to 4000 below.
         SharesLevel cpuSharesLevel = SharesLevel.Normal;
         long cpuReservationMhz = 0;
         bool cpuExtendableReservation = false;
         long cpuLimitInMhz = 0;

         // Memory
         int numMemShares = 0;
         SharesLevel memSharesLevel = SharesLevel.Normal;
         long memReservationMB = 0;
         bool memExtendableReservation = false;
         long memLimitInMB = 0;

         // Only keys that match a case are read. Unknown keys are skipped, and a missing key keeps
         // the default set above.
         foreach (string pathSet in props.Keys)
         {
            object val = props[pathSet];
            switch (pathSet)
            {
               case "summary":
                  var vAppSummary = val as VirtualAppSummary;
                  if (vAppSummary != null)
                  {
                     // Status
                     if (vAppSummary.VAppState.HasValue)
                     {
                        // The conversion maps by enum member name, so both enums must keep
                        // matching member names.
                        status = CommonUtil.ConvertEnumNameBased<VAppStatus>(vAppSummary.VAppState.Value);
                     }
                  }
                  break;
               case "name":
                  name = (string) val;
                  break;
               case "config.cpuAllocation.shares.shares":
                  // The direct casts expect the boxed value to be of exactly that type. An int
                  // sent for a long field, or a null value, throws here.
                  numCpuShares = (int) val;
                  break;
               case "config.cpuAllocation.shares.level":
                  cpuSharesLevel = CommonUtil.ConvertEnumNameBased<SharesLevel>((global::EvteTo.Vim.SharesLevel)val);
                  break;
               case "config.cpuAllocation.reservation":
                  cpuReservationMhz = (long) val;
                  break;
               case "config.cpuAllocation.expandableReservation":
                  cpuExtendableReservation = (bool) val;
                  break;
               case "config.cpuAllocation.limit":
                  cpuLimitInMhz = (long) val;
                  break;
               case "config.memoryAllocation.shares.shares":
                  numMemShares = (int) val;
                  break;
               case "config.memoryAllocation.shares.level":
                  memSharesLevel = CommonUtil.ConvertEnumNameBased<SharesLevel>((global::EvteTo.Vim.SharesLevel)val);
                  break;
               case "config.memoryAllocation.reservation":
                  memReservationMB = (long) val;
                  break;
               case "config.memoryAllocation.expandableReservation":
                  memExtendableReservation = (bool) val;
                  break;
               case "config.memoryAllocation.limit":
                  memLimitInMB = (long) val;
                  break;
               case "parent":
                  parentRef = (ManagedObjectReference) val;
                  break;
            }
         }

         // See if the parent is a low level compute resource 
         if (parentRef != null && parentRef.Type == ComputeResourceImpl.ClassInfo.TypeName)
         {
            // A compute resource is swapped for the id returned by GetResourcePoolHostId, so
            // ParentId points at that object and not at the compute resource itself.
            parentRef = client.ComputeResourceService.GetResourcePoolHostId(parentRef);
         }

         // A share count of zero under a named level is filled in from that level. For CPU, Low
         // gives 2000, Normal 4000 and any other non-custom level 8000. A Custom level keeps
         // whatever count came back, including zero.
         if (cpuSharesLevel != SharesLevel.Custom && numCpuShares == 0)
         {
            // update the cpu shares to reflect the share level. If numShares was
            // already set, then don't do it.
            if (cpuSharesLevel == SharesLevel.Low)
            {
               numCpuShares = 2000;
            }
            else if (cpuSharesLevel == SharesLevel.Normal)
            {
               numCpuShares = 4000;
            }
            else
            {
               numCpuShares = 8000;
            }
         }

         // Memory counts are filled in the same way with larger values: Low 81920, Normal 163840,
         // and any other non-custom level 327680.
         if (memSharesLevel != SharesLevel.Custom && numMemShares == 0)
         {
            // update the memory shares to reflect the share level. If numShares was
            // already set, then don't do it.
            if (memSharesLevel == SharesLevel.Low)
            {
               numMemShares = 81920;
            }
            else if (memSharesLevel == SharesLevel.Normal)
            {
               numMemShares = 163840;
            }
            else
            {
               numMemShares = 327680;
            }
         }

         // A null parentRef is passed to ConvertToStringId unchanged. This happens when the props
         // had no "parent" key.
         return new VAppImpl(moRef, name, customFields, client,
            InteropHelper.ConvertToStringId(parentRef), status, numCpuShares, cpuReservationMhz,
            cpuExtendableReservation, cpuLimitInMhz, cpuSharesLevel, numMemShares,
            memReservationMB, memExtendableReservation, memLimitInMB,
            memSharesLevel, (VirtualApp) extensionData);
      }

      #endregion

      #region VApp Properties

      /// <summary>
      /// Gets the ID of the VApp's parent
      /// </summary>
      public virtual string ParentId
      {
         get
         {
            Initialize();
            return _parentId;
         }
      }

      /// <summary>
      /// Gets the parent of the VIContainer.
      /// </summary>
      public virtual InventoryItem Parent
      {
         get
         {
            Initialize();
            // The parent object is looked up on first access and then cached. A later change to
            // the parent on the server is not picked up.
            if (_parent == null)
            {
               InitializeParent();
            }
            return _parent;
         }
      }

      /// <summary>
      /// Initializes the parent class member.
      /// </summary>
      private void InitializeParent()
      {
         _parent = (InventoryItem)VimClient.InventoryService.GetInventory(_parentId);
      }

      /// <summary>
      /// Gets the status value that indiciates whether a VApp is started or stopped
      /// </summary>
      public virtual VAppStatus Status
      {
         get
         {
            Initialize();
            return _status;
         }
      }

      /// <summary>
      /// Gets the cpu number of shares value, which indicates the cpu priority of the VM
      /// </summary>
      public virtual int NumCpuShares
      {
         get
         {
            Initialize();
            return _numCpuShares;
         }
      }

      /// <summary>
      /// Gets the cpu reservation (in Mhz)
      /// </summary>
      public virtual long CpuReservationMhz
      {
         get
         {
            Initialize();
            return _cpuReservationMhz;
         }
      }

      /// <summary>
      /// Gets a Boolean value that indicates whether the CPU reservation can be increased
      /// </summary>
      public virtual bool CpuExpandableReservation
      {
         get
         {
            Initialize();
            return _cpuExtendableReservation;
         }
      }

      /// <summary>
      /// Gets the CPU limit value (in MHz)
      /// </summary>
      public virtual long CpuLimitMhz
      {
         get
         {
            Initialize();
            return _cpuLimitMhz;
         }
      }

      /// <summary>
      /// Gets the Cpu shares level for this VApp, which represents the priority of VApp cpu usage.
      /// </summary>
      public virtual SharesLevel CpuSharesLevel
      {
         get
         {
            Initialize();
            return _cpuSharesLevel;
         }
      }

      /// <summary>
      /// Gets the Memory shares value for this VApp
      /// </summary>
      public virtual int NumMemShares
      {
         get
         {
            Initialize();
            return _numMemShares;
         }
      }

      /// <summary>
      /// Gets the memory reservation, in MB
      /// </summary>
      public virtual long MemReservationMB
      {
         get
         {
            Initialize();
            return _memReservationMB;
         }
      }

      /// <summary>
      /// Gets the memory reservation, in GB
      /// </summary>
      public virtual decimal MemReservationGB
      {
         get
         {
            // This getter calls MemReservationMB, which runs Initialize before the conversion.
            return EvteTo.VimAutomation.ViCore.Util10.Common.UnitConverter.ConvertMBToGB(MemReservationMB);
         }
      }

      /// <summary>
      /// Gets a Boolean value that indicates whether the memory reservation can be increased
      /// </summary>
      public virtual bool MemExpandableReservation
      {
         get
         {
            Initialize();
            return _memExtendableReservation;
         }
      }

      /// <summary>
      /// Gets the memory limit, in MB
      /// </summary>
      public virtual long MemLimitMB
      {
         get
         {
            Initialize();
            return _memLimitMB;
         }
      }

      /// <summary>
      /// Gets the memory limit, in GB
      /// </summary>
      public virtual decimal MemLimitGB
      {
         get
         {
            // A negative limit is passed through unchanged instead of being converted. For
            // example, -1 MB gives -1, not a fractional GB value.
            return (MemLimitMB < 0) ? MemLimitMB : EvteTo.VimAutomation.ViCore.Util10.Common.UnitConverter.ConvertMBToGB(MemLimitMB);
         }
      }

      /// <summary>
      /// Gets the Memory shares level for this VApp, which represents the priority of VApp Memory usage.
      /// </summary>
      public virtual SharesLevel MemSharesLevel
      {
         get
         {
            Initialize();
            return _memSharesLevel;
         }
      }

      #endregion

      #region VIObject Interface

      protected override object UpdateExtensionData()
      {
         // create a new VI/Net simple VirtualApp object
         var viNetClient = VimClient.ConnectivityService.ViNetClient;
         // MoRef is used here, while ObtainExportLease rebuilds its reference from Id.
         var moRef = MoRef;
         var viNetObj = new VirtualApp(viNetClient, moRef);

         // update the view
         try
         {
            // Server errors are wrapped through the error service using the given message key, so
            // callers see a converted exception and not the raw one.
            viNetObj.UpdateViewData();
         }
         catch (global::System.Exception e)
         {
            throw VimClient.ErrorService.ConvertRawServerException("Client20_VAppImpl_UpdateExtensionData_ViError", e);
         }

         return viNetObj;
      }

      #endregion

      #region VIObjectCore members

      protected override void Initialize()
      {
         // This copies state from an instance fetched by Id. The cast throws if the service
         // returns a different type for that id.
         if (!_isInitialized)
         {
            // Refresh the instance.  The target object will either
            // be cast-able, or an exception will be thrown.
            VAppImpl target = (VAppImpl) VimClient.MoService.GetMoById(Id);
            // The cached _parent is not copied, so Parent still resolves it lazily from the copied
            // _parentId.
            _parentId = target._parentId;
            _memSharesLevel = target._memSharesLevel;
            _memLimitMB = target._memLimitMB;
            _memExtendableReservation = target._memExtendableReservation;
            _memReservationMB = target._memReservationMB;
            _numMemShares = target._numMemShares;
            _cpuSharesLevel = target._cpuSharesLevel;
            _cpuLimitMhz = target._cpuLimitMhz;
            _cpuExtendableReservation = target._cpuExtendableReservation;
            _cpuReservationMhz = target._cpuReservationMhz;
            _numCpuShares = target._numCpuShares;
            _status = target._status;
            _name = target._name;
            _customFields = target._customFields;
            _extensionData = target._extensionData;
            // The flag is set only after every field is copied. If the fetch or the cast fails,
            // the instance stays uninitialized and the next access retries.
            _isInitialized = true;
         }
      }

      #endregion

      #region VAppImpl members

      /// <summary>
      /// Parent id.
      /// </summary>
      private string _parentId;

      /// <summary>
      /// The VAppStatus value, indicating whether the VApp is stopped or started.
      /// </summary>
      private VAppStatus _status;

      /// <summary>
      /// The number of CPU shares.
      /// </summary>
      private int _numCpuShares;

      /// <summary>
      /// Cpu reservation.
      /// </summary>
      private long _cpuReservationMhz;

      /// <summary>
      /// Indicates whether the reservation can be increased.
      /// </summary>
      private bool _cpuExtendableReservation;

      /// <summary>
      /// Cpu limit.
      /// </summary>
      private long _cpuLimitMhz;

      /// <summary>
      /// Cpu share level.
      /// </summary>
      private SharesLevel _cpuSharesLevel;

      /// <summary>
      /// The number of Memory shares.
      /// </summary>
      private int _numMemShares;

      /// <summary>
      /// Memory reservation in MB
      /// </summary>
      private long _memReservationMB;

      /// <summary>
      /// Indicates whether the reservation can be increased.
      /// </summary>
      private bool _memExtendableReservation;

      /// <summary>
      /// Memory limit.
      /// </summary>
      private long _memLimitMB;

      /// <summary>
      /// Memory share level.
      /// </summary>
      private SharesLevel _memSharesLevel;

      /// <summary>
      /// The VApp's parent.
      /// </summary>
      private InventoryItem _parent;

      #endregion

      #region ObtainExportLease members

      /// <summary>
      /// Returns a reference to the lease holding the export information.
      /// </summary>
      ManagedObjectReference ObtainExportLease.ObtainExportLease()
      { 
         // Each call sends a new export request for this virtual app to the server, and returns
         // the lease reference that the server sends back.
         var moRef = InteropHelper.ConvertToMoRef(Id);
         var viNetClient = VimClient.ConnectivityService.ViNetClient;
         var viNetObj = new VirtualApp(viNetClient, moRef);
         return viNetObj.ExportVApp();      
      }
      #endregion
   }
}
