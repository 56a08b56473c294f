/*
 * Wraps a vSphere API SCSI controller device as a public controller object. It sorts the
 * controller's concrete API subtype into a controller type and translates its bus sharing setting.
 * The constructor hands the device to the VirtualDeviceImpl base with the kind "ScsiController",
 * then fills the two fields that Type and BusSharingMode return. Two static helpers convert bus
 * sharing modes between the API enumeration and the public enumeration in both directions. Each
 * returns null for any value outside the three mapped modes.
 */
using System;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   internal class ScsiControllerImpl
      : VirtualDeviceImpl, ScsiControllerInterop
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the ScsiController class.
      /// </summary>
      internal ScsiControllerImpl(VirtualSCSIController scsiController, string parentId, VIAutomation client)
         : base(scsiController, parentId, "ScsiController", client)
      {
         // The subtype checks run in order and the first match wins; if none match, _type stays at
         // the default value of ScsiControllerType.
         if (scsiController is ParaVirtualSCSIController)
         {
            _type = ScsiControllerType.ParaVirtual;
         }
         else if (scsiController is VirtualBusLogicController)
         {
            _type = ScsiControllerType.VirtualBusLogic;
         }
         else if (scsiController is VirtualLsiLogicController)
         {
            _type = ScsiControllerType.VirtualLsiLogic;
         }
         else if (scsiController is VirtualLsiLogicSASController)
         {
            _type = ScsiControllerType.VirtualLsiLogicSAS;
         }

         // A sharing value outside the three mapped cases yields null, which leaves
         // _busSharingMode at its enum default instead of throwing.
         ScsiBusSharingMode? busSharingMode = ConvertScsiBusSharingModeFromApi(scsiController.SharedBus);
         if (busSharingMode != null)
         {
            _busSharingMode = busSharingMode.Value;
         }
      }

      #endregion

      #region ScsiController members
      
      /// <summary>
      /// Type of the bus sharing.
      /// </summary>
      public ScsiBusSharingMode BusSharingMode
      {
         get
         {
            return _busSharingMode;
         }
      }

      /// <summary>
      /// Type of the scsi controller.
      /// </summary>
      public ScsiControllerType Type
      {
         get
         {
            return _type;
         }
      }

      /// <summary>
      /// Explicit interface implementation that forwards to the Key inherited from the base device.
      /// </summary>
      int ScsiControllerInterop.Key
      {
         get
         {
            return this.Key;
         }
      }

      #endregion

      #region VirtualDevice members
      
      /// <summary>
      /// Unit number of the controller. For SCSI controllers, this value should always be 7.
      /// </summary>
      public int UnitNumber
      {
         get
         {
            return base.UnitNumber;
         }
      }

      #endregion

      #region Object members

      /// <summary>
      /// Returns a string that represents the current ScsiController.
      /// </summary>
      public override string  ToString()
      {
         return this.Name;
      }

      #endregion

      #region Internal Methods


      /// <summary>
      /// Maps noSharing to NoSharing, physicalSharing to Physical and virtualSharing to Virtual;
      /// any other value falls through the switch and returns null, so callers must check for a
      /// value.
      /// </summary>
      internal static ScsiBusSharingMode? ConvertScsiBusSharingModeFromApi(VirtualSCSISharing mode)
      {
         ScsiBusSharingMode? busMode = null;
         switch (mode)
         {
            case VirtualSCSISharing.noSharing:
               busMode = ScsiBusSharingMode.NoSharing;
               break;

            case VirtualSCSISharing.physicalSharing:
               busMode = ScsiBusSharingMode.Physical;
               break;

            case VirtualSCSISharing.virtualSharing:
               busMode = ScsiBusSharingMode.Virtual;
               break;
         }

         return busMode;
      }

      /// <summary>
      /// Inverse of ConvertScsiBusSharingModeFromApi over the same three pairs, so a mapped mode
      /// converted from the API and back gives the original value; any other ScsiBusSharingMode
      /// returns null.
      /// </summary>
      internal static VirtualSCSISharing? ConvertScsiBusSharingModeToApi(ScsiBusSharingMode mode)
      {
         VirtualSCSISharing? busMode = null;
         switch(mode)
         {
            case ScsiBusSharingMode.NoSharing:
               busMode = VirtualSCSISharing.noSharing;
               break;
            
            case ScsiBusSharingMode.Physical:
               busMode = VirtualSCSISharing.physicalSharing;
               break;

            case ScsiBusSharingMode.Virtual:
               busMode = VirtualSCSISharing.virtualSharing;
               break;
         }

         return busMode;
      }
      #endregion

      #region Private Members

      /// <summary>
      /// Set only in the constructor, and stays at the enum default when the API sharing value
      /// could not be mapped.
      /// </summary>
      private readonly ScsiBusSharingMode _busSharingMode;

      private readonly ScsiControllerType _type;
      #endregion
   }
}
