/*
 * Base for storage objects that report capacity and free space in gigabytes. Each of CapacityGB,
 * FreeSpaceGB and Name calls Initialize before returning its field, which gives subclasses a hook
 * to load data on first read. Here Initialize does nothing, so values come back as passed to the
 * constructor.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   using Interop.V1;
   using Interop.V1.DatastoreManagement;
   using Types;
   using Types.V1.DatastoreManagement;

   public class StorageResourceImpl : VIObjectImpl, StorageResourceInterop, StorageResource
   {
      /// <summary>
      /// Protected so that a subclass's Initialize can overwrite them after a lazy fetch.
      /// </summary>
      protected decimal _capacityGb;
      protected decimal _freeSpaceGb;

      #region Initialization

      internal StorageResourceImpl(string id, string name, decimal capacityGb, decimal freeSpaceGb, string distinguishedNameKey, VIAutomation client)
         : base(id, name, distinguishedNameKey, client)
      {
         _capacityGb = capacityGb;
         _freeSpaceGb = freeSpaceGb;
      }

      #endregion

      #region Lazy properties

      public decimal CapacityGB
      {
         get
         {
            Initialize();
            return _capacityGb;
         }
      }

      public decimal FreeSpaceGB
      {
         get
         {
            Initialize();
            return _freeSpaceGb;
         }
      }

      #endregion

      #region Named object interface Implemented Properties

      public override string Name
      {
         get
         {
            Initialize();
            return base.Name;
         }
      }

      #endregion

      protected virtual void Initialize()
      {
      }
   }
}
