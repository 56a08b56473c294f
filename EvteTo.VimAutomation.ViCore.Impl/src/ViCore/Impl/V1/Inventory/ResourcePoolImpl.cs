/*
 * Represents a resource pool on the server as an inventory item with CPU and memory allocation
 * settings. An instance is built either fully from a fetched property set or as an unfetched
 * promise that holds only its uid. Create turns a property dictionary, keyed by the paths
 * registered in the static constructor, into constructor arguments, fills in default share counts
 * and resolves a compute-resource parent. Every property getter first calls Initialize, which
 * loads a promise once through the managed-object service and copies its fields over. Parent is
 * resolved lazily from ParentId and cached, and UpdateExtensionData reloads the raw server view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10.Common;

using EvteTo.Vim;
using SharesLevel = EvteTo.VimAutomation.ViCore.Types.V1.SharesLevel;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Inventory
{
   public class ResourcePoolImpl : InventoryItemImpl, ResourcePoolInterop
   {
      /// <summary>
      /// Holds the managed type name and the server property paths to fetch; the static constructor
      /// fills it once and ClassInfo exposes it.
      /// </summary>
      private static readonly ManagedClassInfo s_classInfo;
      internal static ManagedClassInfo ClassInfo
      {
         [DebuggerStepThrough]
         get { return s_classInfo; }
      }

      // Backing fields
      private bool _isInitialized;
      private bool _cpuExpandableReservation;
      private long _cpuLimitMHz;
      private long _cpuReservationMHz;
      private int _numCpuShares;
      private SharesLevel _cpuSharesLevel;
      private bool _memExpandableReservation;
      private long _memLimitMB;
      private long _memReservationMB;
      private SharesLevel _memSharesLevel;
      private int _numMemShares;
      /// <summary>
      /// Holds the string id of the parent, or of the object that replaces a compute-resource
      /// parent in Create; _parent is filled from it on the first Parent read.
      /// </summary>
      private string _parentId;
      private InventoryItem _parent;

      #region Constructors

      static ResourcePoolImpl()
      {
         // Registers the type with an empty version dictionary, and every property path added
         // below is tagged N0_0; each path is a key that Create's switch recognises.
         s_classInfo = new ManagedClassInfo("ResourcePool", typeof(ResourcePoolImpl), "ResourcePool", new Dictionary<string, ApiVersion>());
         s_classInfo.Properties.Add("name", ApiVersion.N0_0);
         s_classInfo.Properties.Add("parent", ApiVersion.N0_0);
         // "vm" and "customValue" are requested but Create discards them; custom fields arrive
         // through the separate customFields argument instead.
         s_classInfo.Properties.Add("vm", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.cpuAllocation.shares.shares", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.cpuAllocation.shares.level", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.cpuAllocation.reservation", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.cpuAllocation.expandableReservation", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.cpuAllocation.limit", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.memoryAllocation.shares.shares", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.memoryAllocation.shares.level", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.memoryAllocation.reservation", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.memoryAllocation.expandableReservation", ApiVersion.N0_0);
         s_classInfo.Properties.Add("config.memoryAllocation.limit", ApiVersion.N0_0);
         s_classInfo.Properties.Add("customValue", ApiVersion.N0_0);
      }

      /// <summary>
      ///    Creates a promise for a resource pool with the provided uid. Does NOT query the server to check
      ///    whether the ResourcePool exists!
      /// </summary>
      internal ResourcePoolImpl(string uid) : base(uid)
      {
         // Marks this instance as a promise, so the first getter call makes Initialize fetch the
         // real data by uid.
         _isInitialized = false;
      }

      /// <summary>
      ///    Constructs a resource pool. Note: This does NOT request Client20 to create a 
      ///    resource pool on the server.
      /// </summary>
      internal ResourcePoolImpl(string name, ManagedObjectReference moRef, VimClient client, 
         bool cpuExpandableReservation, long cpuLimitMHz, long cpuReservationMHz, int numCpuShares, 
         SharesLevel cpuSharesLevel, bool memExpandableReservation, long memLimitMB, long memReservationMB,
         SharesLevel memSharesLevel, int numMemShares, string parentId,
         Dictionary<string, string> customFields, Vim.ResourcePool extensionData) 
         : base(InteropHelper.ConvertToStringId(moRef), name, customFields, "ResourcePool", client, extensionData)
      {
         // Stores the values exactly as given; this constructor does no defaulting, so only Create
         // supplies default share counts.
         _numMemShares = numMemShares;
         _memSharesLevel = memSharesLevel;
         _memReservationMB = memReservationMB;
         _memLimitMB = memLimitMB;
         _memExpandableReservation = memExpandableReservation;
         _cpuSharesLevel = cpuSharesLevel;
         _numCpuShares = numCpuShares;
         _cpuReservationMHz = cpuReservationMHz;
         _cpuLimitMHz = cpuLimitMHz;
         _cpuExpandableReservation = cpuExpandableReservation;
         _parentId = parentId;
         // Marks the object as fully loaded, so Initialize never queries the server for it.
         _isInitialized = true;
      }

      /// <summary>
      /// Locals start at zero, false or Normal, so any property missing from props keeps that
      /// value. Keys the switch does not list are ignored, and each value is cast directly, so a
      /// value of another type throws InvalidCastException.
      /// </summary>
      internal static ResourcePoolImpl Create(ManagedObjectReference moRef, VimClient client,
         Dictionary<string, object> props, Dictionary<string, string> customFields, object extensionData)
      {
         string name = null;
         ManagedObjectReference parentHostRef = null;
         long cpuLimitMHz = 0, cpuReservationMHz = 0;
         bool cpuExpandableReservation = false;
         int numCpuShares = 0;
         SharesLevel cpuSharesLevel = SharesLevel.Normal;
         bool memExpandableReservation = false;
         long memLimitMB = 0, memReservationMB = 0;
         int numMemShares = 0;
         SharesLevel memSharesLevel = SharesLevel.Normal;

         foreach (string propKey in props.Keys)
         {
            object propValue = props[propKey];
            switch (propKey)
            {
               case "name":
                  name = (string)propValue;
                  break;

               case "parent":
                  parentHostRef = (Vim.ManagedObjectReference)propValue;
                  break;

               case "config.cpuAllocation.shares.shares":
                  numCpuShares = (int)propValue;
                  break;

               case "config.cpuAllocation.shares.level":
                  // Maps the server enum to the local SharesLevel by member name rather than by
                  // numeric value.
                  cpuSharesLevel = CommonUtil.ConvertEnumNameBased<SharesLevel>((Vim.SharesLevel)propValue);
                  break;

               case "config.cpuAllocation.reservation":
                  cpuReservationMHz = (long)propValue;
                  break;

               case "config.cpuAllocation.expandableReservation":
                  cpuExpandableReservation = (bool)propValue;
                  break;

               case "config.cpuAllocation.limit":
                  cpuLimitMHz = (long)propValue;
                  break;

               case "config.memoryAllocation.shares.shares":
                  numMemShares = (int)propValue;
                  break;

               case "config.memoryAllocation.shares.level":
                  memSharesLevel = CommonUtil.ConvertEnumNameBased<SharesLevel>((Vim.SharesLevel)propValue);
                  break;

               case "config.memoryAllocation.reservation":
                  memReservationMB = (long)propValue;
                  break;

               case "config.memoryAllocation.expandableReservation":
                  memExpandableReservation = (bool)propValue;
                  break;

               case "config.memoryAllocation.limit":
                  memLimitMB = (long)propValue;
                  break;

               case "vm":
               case "customValue":
                  // These properties are not used here.
                  break;
            }
         }

         // Handling the case where the parent is a compute resource
         if (parentHostRef.Type == ComputeResourceImpl.ClassInfo.TypeName)
         {
            // When the parent is a compute resource, the reference is replaced by whatever
            // GetResourcePoolHostId returns for it, and that result becomes ParentId.
            parentHostRef = client.ComputeResourceService.GetResourcePoolHostId(parentHostRef);
         }

         // Set default values if (a) shares are 0 and (b) level is not custom
         if (cpuSharesLevel != SharesLevel.Custom && numCpuShares == 0)
         {
            // A zero count with a named level is derived from the level: Low gives 2000, Normal
            // gives 4000, and any other non-Custom level gives 8000. For example, Normal with 0
            // shares becomes 4000, while Custom with 0 stays 0 and Low with 1500 stays 1500.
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

         // Memory follows the same rule: Low gives 81920, Normal gives 163840 and any other
         // non-Custom level gives 327680, each applied only when the fetched count is 0.
         if (memSharesLevel != SharesLevel.Custom && numMemShares == 0)
         {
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

         // parentHostRef is turned into its string id only here, after the compute-resource
         // substitution above.
         return new ResourcePoolImpl(name, moRef, client, cpuExpandableReservation, cpuLimitMHz, 
            cpuReservationMHz, numCpuShares, cpuSharesLevel, memExpandableReservation, memLimitMB, 
            memReservationMB, memSharesLevel, numMemShares, 
            InteropHelper.ConvertToStringId(parentHostRef), 
            customFields, (Vim.ResourcePool)extensionData);
      }
      #endregion

      #region Properties

      /// <summary>
      /// Every getter calls Initialize first, so reading any property of a promise triggers one
      /// server fetch, and later reads use the copied fields.
      /// </summary>
      public virtual string ParentId
      {
         get
         {
            Initialize();
            return _parentId;
         }
      }

      public virtual InventoryItem Parent
      {
         get
         {
            Initialize();
            // Only a found parent is cached; if GetInventory returns null, _parent stays null and
            // the next read looks it up again.
            if (_parent == null)
            {
               InitializeParent();
            }
            return _parent;
         }
      }

      private void InitializeParent()
      {
         // Relies on _parentId, which is valid only after Initialize has run, and the Parent
         // getter makes sure it has.
         _parent = (InventoryItem)VimClient.InventoryService.GetInventory(_parentId);
      }

      public virtual SharesLevel CpuSharesLevel
      {
         get
         {
            Initialize();
            return _cpuSharesLevel;
         }
      }

      public virtual int NumCpuShares
      {
         get
         {
            Initialize();
            return _numCpuShares;
         }
      }

      public virtual long CpuReservationMHz
      {
         get
         {
            Initialize();
            return _cpuReservationMHz;
         }
      }

      public virtual bool CpuExpandableReservation
      {
         get
         {
            Initialize();
            return _cpuExpandableReservation;
         }
      }

      public virtual long CpuLimitMHz
      {
         get
         {
            Initialize();
            return _cpuLimitMHz;
         }
      }

      public virtual SharesLevel MemSharesLevel
      {
         get
         {
            Initialize();
            return _memSharesLevel;
         }
      }

      public virtual int NumMemShares
      {
         get
         {
            Initialize();
            return _numMemShares;
         }
      }

      public virtual long MemReservationMB
      {
         get
         {
            Initialize();
            return _memReservationMB;
         }
      }

      /// <summary>
      /// Reads through MemReservationMB, so Initialize still runs before the conversion.
      /// </summary>
      public virtual decimal MemReservationGB
      {
         get
         {
            return UnitConverter.ConvertMBToGB(MemReservationMB);
         }
      }

      public virtual bool MemExpandableReservation
      {
         get
         {
            Initialize();
            return _memExpandableReservation;
         }
      }

      public virtual long MemLimitMB
      {
         get
         {
            Initialize();
            return _memLimitMB;
         }
      }

      public virtual decimal MemLimitGB
      {
         get
         {
            // Negative limits skip conversion and come back unchanged, so -1 MB gives -1.
            // Non-negative values are converted from MB by UnitConverter.
            return MemLimitMB < 0 ? MemLimitMB : UnitConverter.ConvertMBToGB(MemLimitMB);
         }
      }

      #endregion

      /// <summary>
      /// Builds a fresh server view object for this pool's MoRef over the connectivity service's
      /// client and loads its data. Any failure is rethrown as the exception that the error service
      /// produces under this message key.
      /// </summary>
      protected override object UpdateExtensionData()
      {
         Vim.VimClient restClient = VimClient.ConnectivityService.ViNetClient;

         ManagedObjectReference resPoolMoRef = MoRef;
         Vim.ResourcePool result = new Vim.ResourcePool(restClient, resPoolMoRef);
         try
         {
            result.UpdateViewData();
         }
         catch (Exception ex)
         {
            throw VimClient.ErrorService.ConvertRawServerException("Client20_ResourcePoolImpl_UpdateExtensionData_ViError", ex);
         }
         return result;
      }

      protected override void Initialize()
      {
         // update the view only if this is a promise
         if (!_isInitialized)
         {
            // Loads a complete instance by Id through the managed-object service; the cast assumes
            // the result is a ResourcePoolImpl.
            ResourcePoolImpl poolFromServer = (ResourcePoolImpl)VimClient.MoService.GetMoById(Id);
            _numMemShares = poolFromServer._numMemShares;
            _memSharesLevel = poolFromServer._memSharesLevel;
            _memReservationMB = poolFromServer._memReservationMB;
            _memLimitMB = poolFromServer._memLimitMB;
            _memExpandableReservation = poolFromServer._memExpandableReservation;
            _cpuSharesLevel = poolFromServer._cpuSharesLevel;
            _numCpuShares = poolFromServer._numCpuShares;
            _cpuReservationMHz = poolFromServer._cpuReservationMHz;
            _cpuLimitMHz = poolFromServer._cpuLimitMHz;
            _cpuExpandableReservation = poolFromServer._cpuExpandableReservation;
            _parentId = poolFromServer._parentId;

            // Base-class fields are copied as well, so the name, custom fields and extension data
            // of a former promise also reflect the server.
            _name = poolFromServer._name;
            _customFields = poolFromServer._customFields;
            _extensionData = poolFromServer._extensionData;

            // Set last, after all fields are copied; if GetMoById throws, the object stays a
            // promise and the next getter tries again.
            _isInitialized = true;
         }
      }
   }
}
