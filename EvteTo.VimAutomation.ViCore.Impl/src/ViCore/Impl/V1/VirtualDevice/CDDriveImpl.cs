/*
 * Turns a VirtualCdrom from the server into a read-only CD drive object. Its three paths show what
 * the drive is backed by: an ISO file, a remote ATAPI device or a host ATAPI device.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   internal class CDDriveImpl : VirtualDeviceImpl, CDDriveInterop
   {
      #region Private Members
      /// <summary>
      /// All three values are set only in the constructor, and at most one of them is non-null.
      /// </summary>
      private readonly string _isoPath;
      private readonly string _hostDevice;
      private readonly string _remoteDevice;
      #endregion

      #region Public Properties

      public string IsoPath
      {
         [DebuggerStepThrough]
         get
         {
            return _isoPath;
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
      /// null or other backing leaves all three null.
      /// </summary>
      internal CDDriveImpl(VirtualCdrom cd, string parentId, VimClient client)
         : base(cd, parentId, "CDDrive", client)
      {
         var backing = cd.Backing;
         if (backing is VirtualCdromIsoBackingInfo)
         {
            _isoPath = ((VirtualCdromIsoBackingInfo)backing).FileName;
         }
         else if (backing is VirtualCdromRemoteAtapiBackingInfo)
         {
            _remoteDevice = ((VirtualCdromRemoteAtapiBackingInfo)backing).DeviceName;
         }
         else if (backing is VirtualCdromAtapiBackingInfo)
         {
            _hostDevice = ((VirtualCdromAtapiBackingInfo)backing).DeviceName;
         }
      }

      #endregion
   }
}
