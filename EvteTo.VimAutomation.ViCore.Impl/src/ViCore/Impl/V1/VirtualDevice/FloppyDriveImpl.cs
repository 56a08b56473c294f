/*
 * Turns a VirtualFloppy from the server into a read-only floppy drive object. Its three paths show
 * whether the drive is backed by an image file, a remote device or a host device.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   internal class FloppyDriveImpl : VirtualDeviceImpl, FloppyDriveInterop
   {
      #region Private Members

      /// <summary>
      /// These fields are not readonly, yet they are assigned only in the constructor, so they are
      /// fixed once the object is built.
      /// </summary>
      private string _floppyImage;
      private string _hostDevice;
      private string _remoteDevice;

      #endregion

      #region Public Properties

      public string FloppyImagePath
      {
         [DebuggerStepThrough]
         get
         {
            return _floppyImage;
         }
      }

      public string HostDevice
      {
         [DebuggerStepThrough]
         get
         {
            return _hostDevice;
         }
      }

      public string RemoteDevice
      {
         [DebuggerStepThrough]
         get
         {
            return _remoteDevice;
         }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Backing types are tested in order and the first match wins, so at most one value is set; a
      /// null or unrecognized backing leaves all three null.
      /// </summary>
      internal FloppyDriveImpl(VirtualFloppy floppy, string parentId, VimClient client)
         : base(floppy, parentId, "FloppyDrive", client)
      {
         var backing = floppy.Backing;
         if (backing is VirtualFloppyImageBackingInfo)
         {
            _floppyImage = ((VirtualFloppyImageBackingInfo)backing).FileName;
         }
         else if (backing is VirtualFloppyRemoteDeviceBackingInfo)
         {
            _remoteDevice = ((VirtualFloppyRemoteDeviceBackingInfo)backing).DeviceName;
         }
         else if (backing is VirtualFloppyDeviceBackingInfo)
         {
            _hostDevice = ((VirtualFloppyDeviceBackingInfo)backing).DeviceName;
         }
      }

      #endregion
   }
}
