/*
 * Extends the datastore file view with details of the virtual disk the file belongs to: capacity,
 * controller type, disk format and the file names of its extents.
 */
namespace EvteTo.VimAutomation.Client20.DatastoreManagement
{
   using System;
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

   public interface DatastoreVMDiskFileImpl : DatastoreFileImpl
   {
      /// <summary>
      /// Capacity is in kilobytes while the inherited Length is in bytes, and either may be null.
      /// </summary>
      [Description("Capacity size in KB of the parent VM disk file.")]
      Nullable<long> CapacityKb { get; }

      [Description("Type of controller used for creating the parent disk.")]
      string ControllerType { get; }

      [Description("Disk format of the extent containing this VMDiskFile.")]
      DiskType DiskType  { get; }

      [Description("File names of disk extents making up the parent disk.")]
      string[] DiskExtents  { get; }
   }
}
