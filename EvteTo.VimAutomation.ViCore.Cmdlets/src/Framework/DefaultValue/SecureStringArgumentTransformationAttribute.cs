/*
 * Supplies one placeholder object per inventory kind (folder, datacenter, cluster, virtual
 * machine, datastore item, datastore and datastore related object), plus a PowerShell argument
 * transformation that turns string input into a SecureString. Each placeholder class has a private
 * constructor and exposes a static Instance and a one-element ArrayInstance. Code can therefore
 * hand out, or compare against, these fixed objects wherever a real inventory object or an array
 * of them is typed. The placeholders satisfy the interop and type interfaces only for typing:
 * every shown member throws NotImplementedException when read or called. The transformation
 * attribute shares no state with the placeholders.
 */
using System;
using System.Management.Automation;
using System.Security;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue
{
   /// <summary>
   /// Surrogate of DefaultValue object for facilitating functions loose typing of arguments.
   /// </summary>
   internal class DefaultFolderValue : DefaultContainerValue, Interop.V1.Inventory.FolderInterop,
                                    Types.V1.Inventory.Folder
   {
      /// <summary>
      /// Private, so the two static fields below are the only places an instance of this class is
      /// ever created.
      /// </summary>
      private DefaultFolderValue()
      {
      }

      /// <summary>
      /// Single shared placeholder; a reference check against it is reliable because no other code
      /// can construct the type.
      /// </summary>
      public static readonly DefaultFolderValue Instance = new DefaultFolderValue();
      /// <summary>
      /// Holds a second, separate instance rather than Instance itself, so a reference comparison
      /// of ArrayInstance[0] with Instance gives false; the field is readonly but the array element
      /// can still be replaced.
      /// </summary>
      public static readonly DefaultFolderValue[] ArrayInstance = new DefaultFolderValue[] { new DefaultFolderValue() };

      #region Types.V1.Inventory.Folder

      /// <summary>
      /// Like every member of these placeholder classes, this getter throws
      /// NotImplementedException, so any code that reads properties must detect the placeholder
      /// first; the members exist only to satisfy the Folder interface.
      /// </summary>
      public string ParentId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.InventoryItem Parent
      {
         get { throw new NotImplementedException(); }
      }

      public bool IsChildTypeVm
      {
         get { throw new NotImplementedException(); }
      }

      public bool IsChildTypeComputeResource
      {
         get { throw new NotImplementedException(); }
      }

      public bool IsChildTypeDatacenter
      {
         get { throw new NotImplementedException(); }
      }

      public bool IsChildTypeDatastore
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.FolderType Type
      {
         get { throw new NotImplementedException(); }
      }

      #endregion
   }

   /// <summary>
   /// Same singleton pattern as the folder placeholder, typed as both Datacenter and
   /// DatacenterInterop so it can be passed wherever a datacenter is expected.
   /// </summary>
   internal class DefaultDatacenterValue : DefaultContainerValue, Interop.V1.Inventory.DatacenterInterop,
                                           Types.V1.Inventory.Datacenter
   {
      private DefaultDatacenterValue()
      {
      }

      public static readonly DefaultDatacenterValue Instance = new DefaultDatacenterValue();
      /// <summary>
      /// As with the folder placeholder, the array element is its own instance and not the same
      /// reference as Instance.
      /// </summary>
      public static readonly DefaultDatacenterValue[] ArrayInstance = new DefaultDatacenterValue[] { new DefaultDatacenterValue() };

      #region Types.V1.Inventory.Datacenter

      /// <summary>
      /// Methods throw as well as properties, so the folder lookups on the datacenter placeholder
      /// fail at call time.
      /// </summary>
      public Interop.V1.Inventory.FolderInterop GetHostFolder()
      {
         throw new NotImplementedException();
      }

      public Interop.V1.Inventory.FolderInterop GetVmFolder()
      {
         throw new NotImplementedException();
      }

      public string DatastoreFolderId
      {
         get { throw new NotImplementedException(); }
      }

      public string ParentFolderId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.Folder ParentFolder
      {
         get { throw new NotImplementedException(); }
      }

      #endregion
   }

   /// <summary>
   /// Cluster placeholder; its HA slot members are nullable in the interface but still throw here
   /// rather than returning null.
   /// </summary>
   internal class DefaultClusterValue : DefaultContainerValue, Interop.V1.Inventory.ClusterInterop,
                                        Types.V1.Inventory.Cluster
   {
      private DefaultClusterValue()
      {
      }

      public static readonly DefaultClusterValue Instance = new DefaultClusterValue();
      public static readonly DefaultClusterValue[] ArrayInstance = new DefaultClusterValue[] { new DefaultClusterValue() };

      #region Types.V1.Inventory.Cluster

      public string ParentId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.Folder ParentFolder
      {
         get { throw new NotImplementedException(); }
      }

      public bool HAEnabled
      {
         get { throw new NotImplementedException(); }
      }

      public bool HAAdmissionControlEnabled
      {
         get { throw new NotImplementedException(); }
      }

      public int HAFailoverLevel
      {
         get { throw new NotImplementedException(); }
      }

      public bool DrsEnabled
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Cluster.DrsAutomationLevel DrsAutomationLevel
      {
         get { throw new NotImplementedException(); }
      }

      public int? HATotalSlots
      {
         get { throw new NotImplementedException(); }
      }

      public int? HAUsedSlots
      {
         get { throw new NotImplementedException(); }
      }

      public int? HAAvailableSlots
      {
         get { throw new NotImplementedException(); }
      }

      public int? HASlotCpuMHz
      {
         get { throw new NotImplementedException(); }
      }

      public int? HASlotMemoryMb
      {
         get { throw new NotImplementedException(); }
      }

      public decimal? HASlotMemoryGB
      {
         get { throw new NotImplementedException(); }
      }

      public int? HASlotNumVCpus
      {
         get { throw new NotImplementedException(); }
      }

      /// <summary>
      /// The false argument makes use of DrsMode a compile-time warning rather than an error; the
      /// getter still throws like DrsAutomationLevel.
      /// </summary>
      [Obsolete("Use 'DrsAutomationLevel' instead.", false)]
      public Types.V1.Cluster.DrsMode DrsMode
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Cluster.HARestartPriority? HARestartPriority
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Cluster.HAIsolationResponse? HAIsolationResponse
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VMSwapfilePolicy? VMSwapfilePolicy
      {
         get { throw new NotImplementedException(); }
      }
      #endregion
   }

   /// <summary>
   /// Virtual machine placeholder, derived from DefaultContainerValue like the folder, datacenter
   /// and cluster placeholders.
   /// </summary>
   internal class DefaultVmValue : DefaultContainerValue, Interop.V1.Inventory.VirtualMachineInterop,
                                         Types.V1.Inventory.VirtualMachine
   {
      private DefaultVmValue()
      {
      }

      public static readonly DefaultVmValue Instance = new DefaultVmValue();
      public static readonly DefaultVmValue[] ArrayInstance = new DefaultVmValue[] { new DefaultVmValue() };

      #region Types.V1.Inventory.VirtualMachine

      /// <summary>
      /// Calling this on the placeholder throws before any lease is requested.
      /// </summary>
      public Vim.ManagedObjectReference ObtainExportLease()
      {
         throw new NotImplementedException();
      }

      public Types.V1.Inventory.PowerState PowerState
      {
         get { throw new NotImplementedException(); }
      }

      public string ConfigurationFile
      {
         get { throw new NotImplementedException(); }
      }

      public string Description
      {
         get { throw new NotImplementedException(); }
      }

      public string Notes
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VM.Guest.VMGuest Guest
      {
         get { throw new NotImplementedException(); }
      }

      public int NumCpu
      {
         get { throw new NotImplementedException(); }
      }

      public decimal MemoryMB
      {
         get { throw new NotImplementedException(); }
      }

      public decimal MemoryGB
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VirtualDevice.CDDrive[] CDDrives
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VirtualDevice.FloppyDrive[] FloppyDrives
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VirtualDevice.HardDisk[] HardDisks
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VirtualDevice.NetworkAdapter[] NetworkAdapters
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VirtualDevice.UsbDevice[] UsbDevices
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.VMHost Host
      {
         get { throw new NotImplementedException(); }
      }

      public string[] DatastoreIdList
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.ResourcePool ResourcePool
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Cluster.HARestartPriority? HARestartPriority
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Cluster.HAIsolationResponse? HAIsolationResponse
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Cluster.DrsAutomationLevel? DrsAutomationLevel
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VMSwapfilePolicy? VMSwapfilePolicy
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VM.VMResourceConfiguration VMResourceConfiguration
      {
         get { throw new NotImplementedException(); }
      }

      public string HostId
      {
         get { throw new NotImplementedException(); }
      }

      public string VMHostId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.VMHost VMHost
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.VApp VApp
      {
         get { throw new NotImplementedException(); }
      }

      public string FolderId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.Folder Folder
      {
         get { throw new NotImplementedException(); }
      }

      public string ResourcePoolId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.VM.VMVersion Version
      {
         get { throw new NotImplementedException(); }
      }

      public string PersistentId
      {
         get { throw new NotImplementedException(); }
      }

      public decimal UsedSpaceGB
      {
         get { throw new NotImplementedException(); }
      }

      public decimal ProvisionedSpaceGB
      {
         get { throw new NotImplementedException(); }
      }

      #endregion
   }

   /// <summary>
   /// The datastore item placeholder derives from DefaultMoValue rather than DefaultContainerValue,
   /// unlike the inventory placeholders above.
   /// </summary>
   internal class DefaultDatastoreItemValue : DefaultMoValue,
                                              Interop.V1.DatastoreManagement.DatastoreItemInterop,
                                              Types.V1.DatastoreManagement.DatastoreItem
   {
      private DefaultDatastoreItemValue()
      {
      }

      public static readonly DefaultDatastoreItemValue Instance = new DefaultDatastoreItemValue();
      public static readonly DefaultDatastoreItemValue[] ArrayInstance = new DefaultDatastoreItemValue[]
         { new DefaultDatastoreItemValue() };


      #region Types.V1.DatastoreManagement.DatastoreItem

      public string DatastoreId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.DatastoreManagement.Datastore Datastore
      {
         get { throw new NotImplementedException(); }
      }

      public string FolderPath
      {
         get { throw new NotImplementedException(); }
      }

      public string DatastoreFullPath
      {
         get { throw new NotImplementedException(); }
      }

      public string FullName
      {
         get { throw new NotImplementedException(); }
      }

      /// <summary>
      /// Explicit interface implementation: this setter is reachable only through a DatastoreItem
      /// reference, not through the class itself, and it throws like the rest.
      /// </summary>
      void Types.V1.DatastoreManagement.DatastoreItem.SetFullName(string value)
      {
         throw new NotImplementedException();
      }

      public Types.V1.DatastoreManagement.DatastoreItemType ItemType
      {
         get { throw new NotImplementedException(); }
      }

      public DateTime? LastWriteTime
      {
         get { throw new NotImplementedException(); }
      }

      #endregion

   }

   /// <summary>
   /// One object implements both the Datastore and the StorageResource interfaces, so the same
   /// Instance can stand in for either type.
   /// </summary>
   internal class DefaultDatastoreValue : DefaultMoValue,
                                          Interop.V1.DatastoreManagement.DatastoreInterop,
                                          Interop.V1.DatastoreManagement.StorageResourceInterop,
                                          Types.V1.DatastoreManagement.Datastore,
                                          Types.V1.DatastoreManagement.StorageResource
   {
      private DefaultDatastoreValue()
      {
      }

      public static readonly DefaultDatastoreValue Instance = new DefaultDatastoreValue();
      public static readonly DefaultDatastoreValue[] ArrayInstance = new DefaultDatastoreValue[]
         { new DefaultDatastoreValue() };

      #region Types.V1.DatastoreManagement.Datastore

      public string DatacenterId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.Datacenter Datacenter
      {
         get { throw new NotImplementedException(); }
      }

      public string ParentFolderId
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.Inventory.Folder ParentFolder
      {
         get { throw new NotImplementedException(); }
      }

      public string DatastoreBrowserPath
      {
         get { throw new NotImplementedException(); }
      }

      public decimal FreeSpaceMB
      {
         get { throw new NotImplementedException(); }
      }

      public decimal CapacityMB
      {
         get { throw new NotImplementedException(); }
      }

      public bool Accessible
      {
         get { throw new NotImplementedException(); }
      }

      public string Type
      {
         get { throw new NotImplementedException(); }
      }

      public bool StorageIOControlEnabled
      {
         get { throw new NotImplementedException(); }
      }

      public int? CongestionThresholdMillisecond
      {
         get { throw new NotImplementedException(); }
      }

      public Types.V1.DatastoreManagement.DatastoreState State
      {
         get { throw new NotImplementedException(); }
      }

      /// <summary>
      /// Typed as object; like the other members it throws rather than returning null.
      /// </summary>
      public object ExtensionData
      {
         get { throw new NotImplementedException(); }
      }

      /// <summary>
      /// LockUpdates and UnlockUpdates both throw, so no lock and unlock pairing can take place on
      /// the placeholder.
      /// </summary>
      public void LockUpdates()
      {
         throw new NotImplementedException();
      }

      public void UnlockUpdates()
      {
         throw new NotImplementedException();
      }

      public decimal CapacityGB
      {
         get { throw new NotImplementedException(); }
      }

      public decimal FreeSpaceGB
      {
         get { throw new NotImplementedException(); }
      }

      #endregion
   }

   /// <summary>
   /// Derives directly from Sdk.Util10.Surrogate.DefaultValue and implements no interop interface;
   /// it declares no members beyond its two static instances.
   /// </summary>
   internal class DefaultDatastoreRelatedObjectBaseValue : Sdk.Util10.Surrogate.DefaultValue,
                                                           Types.V1.RelatedObject.DatastoreRelatedObjectBase
   {
      private DefaultDatastoreRelatedObjectBaseValue()
      {
      }

      public static readonly DefaultDatastoreRelatedObjectBaseValue Instance =
         new DefaultDatastoreRelatedObjectBaseValue();

      /// <summary>
      /// Typed as an array of the interface rather than of the class, so a caller can hold it
      /// directly as DatastoreRelatedObjectBase[]; its element is again a separate instance from
      /// Instance.
      /// </summary>
      public static readonly Types.V1.RelatedObject.DatastoreRelatedObjectBase[] ArrayInstance =
         new Types.V1.RelatedObject.DatastoreRelatedObjectBase[] { new DefaultDatastoreRelatedObjectBaseValue() };
   }

   /// <summary>
   /// PowerShell calls Transform on a parameter's incoming value before type conversion, which lets
   /// a plain string be supplied where a SecureString parameter is declared.
   /// </summary>
   public class SecureStringArgumentTransformationAttribute : ArgumentTransformationAttribute
   {
      /// <summary>
      /// engineIntrinsics is not used; only the runtime type of inputData decides the result.
      /// </summary>
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         // The default result is the input itself, so anything not recognised below is handed back
         // unchanged for the parameter binder to convert or reject.
         object transformResult = inputData;
         // A SecureString passes straight through; no new SecureString is built for it.
         if (!(transformResult is SecureString))
         {
            // Please note that we're not checking for the ArgumentTransformationAttribute argument to be
            //  of type string (e.g. [AllowEmptyString()][ArgumentTransformationAttribute(typeof(string))])
            //  We have to check for string because any collection of objects put on the pipeline
            //  (like getting the serializer from VICredentialStoreConfigurationManager's property) 
            //  will get unwrapped and put one by one on the pipeline. 
            string transformResultString = inputData as string;
            // Pipeline values often arrive wrapped in a PSObject, and a PSObject is never a
            // string, so the cast above gave null and the wrapped base object has to be checked
            // instead.
            if (inputData as PSObject != null)
            {
               // If the base object is not a string, for example a number, this yields null and
               // the PSObject itself is returned.
               transformResultString = ((PSObject)inputData).BaseObject as string;
            }
            // Null input reaches this check as null and is returned as null. Tracing other inputs,
            // "pass" gives transformResultString "pass" and is converted, while the int 5 gives
            // null and is returned as 5.
            if (transformResultString != null)
            {
               // This is the only branch that changes the type of the result; the conversion
               // itself is delegated to CommonUtil.
               transformResult = Sdk.Util10.CommonUtil.ConvertStringToSecureString(transformResultString);
            }
         }

         // The result is either the original object or the new SecureString; this method raises no
         // error of its own for unexpected types and leaves rejecting them to parameter binding.
         return transformResult;
      }
   }
}
