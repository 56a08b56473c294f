/*
 * Holds one guest network adapter's details as read-only values fixed at construction, exposes
 * them through three interfaces, and renders them as device and network name.
 */
using System;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
   public class NicInfoImpl : Types.V1.VM.Guest.NicInfo,
                              EvteTo.VimAutomation.Client20.NicInfoImpl,
                              EvteTo.VimAutomation.Types.NicInfo
   {
      #region Private fields

      private readonly bool _connected;
      private readonly NetworkAdapter _device;
      private readonly string[] _ipAddress;
      private readonly String _macAddress;
      private readonly String _networkName;

      #endregion

      #region Public interface

      internal NicInfoImpl(bool connected, NetworkAdapter device, string[] ipAddress, string macAddress, string networkName)
      {
         _connected = connected;
         _device = device;
         _ipAddress = ipAddress;
         _macAddress = macAddress;
         _networkName = networkName;
      }

      public bool Connected
      {
         get { return _connected; }
      }

      public NetworkAdapter Device
      {
         get { return _device; }
      }

      /// <summary>
      /// Returns the array passed to the constructor itself, so a change a caller makes to its
      /// elements is seen by every later reader.
      /// </summary>
      public string[] IPAddress
      {
         get { return _ipAddress; }
      }

      public string MacAddress
      {
         get { return _macAddress; }
      }

      public string NetworkName
      {
         get { return _networkName; }
      }

      /// <summary>
      /// Formats as "device:network", where the device part is whatever the NetworkAdapter's own
      /// ToString yields; a null device leaves that part empty.
      /// </summary>
      public override string ToString()
      {
         return String.Format("{0}:{1}", _device, _networkName);
      }

      #endregion
   }
}
