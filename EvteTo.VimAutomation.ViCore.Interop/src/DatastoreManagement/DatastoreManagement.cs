/*
 * Builds the interop hierarchy for datastores and their contents. Files, folders and VM disk files
 * all reach VIObjectCoreInterop through DatastoreItemInterop. Datastores and datastore clusters
 * share StorageResourceInterop, so either can be passed wherever a storage resource is expected.
 * NAS and VMFS datastores specialise DatastoreInterop, so they inherit its ExtensionData as well.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement
{
   public interface DatastoreClusterInterop : DatastoreCluster, StorageResourceInterop, ExtensionData
   {
   }

   public interface DatastoreFileInterop : DatastoreFile, DatastoreItemInterop
   {
   }

   public interface DatastoreFolderInterop : DatastoreItemInterop, DatastoreFolder
   {
   }

   public interface DatastoreInterop : Datastore, StorageResourceInterop, ExtensionData
   {
   }

   public interface DatastoreItemInterop : DatastoreItem, VIObjectCoreInterop
   {
   }

   public interface DatastoreVMDiskFileInterop : DatastoreVMDiskFile, DatastoreFileInterop
   {
   }

   public interface NasDatastoreInterop : NasDatastore, DatastoreInterop
   {
   }

   public interface StorageResourceInterop : StorageResource, VIObjectInterop
   {
   }

   public interface VmfsDatastoreInterop : VmfsDatastore, DatastoreInterop
   {
   }
}
