/*
 * Represents a SCSI passthrough device on a virtual machine, adding controller key, unit number
 * and class to what PassThroughDeviceImpl stores. ControllerKey and UnitNumber have internal
 * setters, so code in this assembly can change them after construction.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   public class ScsiPassthroughDeviceImpl
      : PassThroughDeviceImpl, ScsiPassthroughDeviceInterop
   {      
      #region ScsiPassthroughDevice members

      private readonly string _class;

      public int ControllerKey
      {
         get
         {
            return _controllerKey;
         }

         internal set { _controllerKey = value; }
      }

      private int _controllerKey;

      public string Class
      {
         get
         {
            return _class;
         }
      }

      public int UnitNumber
      {
         get
         {
            return _unitNumber;
         }

         internal set { _unitNumber = value; }
      }

      private int _unitNumber;

      #endregion

      #region Constructors

      internal ScsiPassthroughDeviceImpl(string name, string vendorName,
         int unitNumber, int? controllerKey, string @class, string vmId, string vmHostId, int? key, VIAutomation client, VirtualMachineScsiPassthroughInfo extensionData)
         : base(name, vendorName, vmId, vmHostId, key, client, extensionData)
      {
         _unitNumber = unitNumber;
         _class = @class;
         // A null controller key leaves _controllerKey at 0 rather than failing.
         if (controllerKey != null)
         {
            _controllerKey = controllerKey.Value;
         }
      }

      internal ScsiPassthroughDeviceImpl Clone()
      {
         // MemberwiseClone makes a shallow copy: int fields are copied, so setting ControllerKey
         // or UnitNumber on the copy leaves the original unchanged, while any objects the fields
         // reference are shared.
         return (ScsiPassthroughDeviceImpl)this.MemberwiseClone();
      }
      #endregion
   }
}
