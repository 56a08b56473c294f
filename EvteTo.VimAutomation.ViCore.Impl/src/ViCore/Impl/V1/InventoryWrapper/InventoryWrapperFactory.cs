/*
 * Turns inventory objects into their wrapper subclasses, which are built from the item's current
 * values and still hold the original. A null item, an item that is already a wrapper, or an item
 * of an unlisted type all return without building anything. While the wrapper is built, an item
 * that also carries extension data has its updates locked, so it is read as a steady snapshot. The
 * list overload wraps each item in turn.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   public static class InventoryWrapperFactory
   {
      /// <summary>
      /// Create a wrapper around the named object.
      /// </summary>
      public static VIObjectInterop Wrap(VIObjectInterop item)
      {
         VIObjectInterop objectInterop = null;
         if (item != null)
         {
            // Items that are already wrappers come back as they are, so wrapping twice gives the
            // same object.
            if (item is EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper)
            {
               objectInterop = item;
            }
            else
            {
               // Hold updates while we change out existing objects.
               if (item is ExtensionData)
               {
                  ((ExtensionData)item).LockUpdates();
               }

               // The finally releases the update lock even when a wrapper constructor throws, for
               // example on an InvalidCastException when the item matches an interface but is not
               // the matching Impl class.
               try
               {
                  // Tests stop at the first match, and the NAS and VMFS checks come before the
                  // general Datastore check, so an item matching both gets the more specific
                  // wrapper.
                  if (item is Cluster)
                  {
                     objectInterop = new ClusterWrapper((ClusterImpl)item);
                  }
                  else if (item is Datacenter)
                  {
                     objectInterop = new DatacenterWrapper((DatacenterImpl)item);
                  }
                  else if (item is Folder)
                  {
                     objectInterop = new FolderWrapper((FolderImpl)item);
                  }
                  else if (item is ResourcePool)
                  {
                     objectInterop = new ResourcePoolWrapper((ResourcePoolImpl)item);
                  }
                  else if (item is Template)
                  {
                     objectInterop = new TemplateWrapper((TemplateImpl)item);
                  }
                  else if (item is VirtualMachine)
                  {
                     objectInterop = new VirtualMachineWrapper((VirtualMachineImpl)item);
                  }
                  else if (item is VMHost)
                  {
                     objectInterop = new VMHostWrapper((VMHostImpl)item);
                  }
                  else if (item is VApp)
                  {
                     objectInterop = new VAppWrapper((VAppImpl)item);
                  }
                  else if (item is Types.V1.DatastoreManagement.NasDatastore)
                  {
                     objectInterop = new NasDatastoreWrapper((NasDatastoreImpl)item);
                  }
                  else if (item is Types.V1.DatastoreManagement.VmfsDatastore)
                  {
                     objectInterop = new VmfsDatastoreWrapper((VmfsDatastoreImpl)item);
                  }
                  else if (item is Types.V1.DatastoreManagement.Datastore)
                  {
                     objectInterop = new DatastoreWrapper((DatastoreImpl)item);
                  }
                  else if (item is VIServer)
                  {
                     objectInterop = new VIServerWrapper((VIServerImpl)item);
                  }
               }
               finally
               {
                  if (item is ExtensionData)
                  {
                     ((ExtensionData)item).UnlockUpdates();
                  }
               }
            }
         }

         // Null for a null item and for any type not matched above.
         return objectInterop;
      }

      /// <summary>
      /// Null or empty input gives an empty list; otherwise the output keeps input order, and items
      /// that Wrap cannot handle appear as null entries.
      /// </summary>
      public static List<VIObjectInterop> Wrap(ICollection<VIObjectInterop> itemList)
      {
         List<VIObjectInterop> wrappedList = new List<VIObjectInterop>();
         if (itemList != null && itemList.Count > 0)
         {
            foreach (VIObjectInterop item in itemList)
            {
               wrappedList.Add(InventoryWrapperFactory.Wrap(item));
            }
         }

         return wrappedList;
      }
   }
}
