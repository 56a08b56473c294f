/*
 * Builds a four-level fault chain under VimFault: VmConfigFault, then CannotAccessVmComponent,
 * then CannotAccessVmDevice, then CannotAccessNetwork. Only CannotAccessVmDevice adds state, as
 * three values for a device, its backing and whether it is connected; the other levels add only a
 * type. Each constructor passes the twelve shared arguments up the chain, and CannotAccessNetwork
 * also hands its three device values to CannotAccessVmDevice, which stores them. A handler
 * catching a higher level, such as VmConfigFault, also catches every type below it.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// This class carries no data of its own and serves as the shared root of the chain in this
   /// file.
   /// </summary>
   public class VmConfigFault : VimFault
   {
      public VmConfigFault(string errorId, ErrorCategory errorCategory, string message,
                           VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                           string recommendedAction, string connectionId, string dynamicType,
                           List<object> dynamicPropertyInternal, MethodFault faultCause,
                           List<LocalizableMessage> faultMessage) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }

   /// <summary>
   /// This class also adds no fields; it only inserts a type level between VmConfigFault and the
   /// device faults.
   /// </summary>
   public class CannotAccessVmComponent : VmConfigFault
   {
      public CannotAccessVmComponent(string errorId, ErrorCategory errorCategory, string message,
                                     VimExceptionSeverity severity, object targetObject,
                                     System.Exception innerException, string recommendedAction, string connectionId,
                                     string dynamicType, List<object> dynamicPropertyInternal,
                                     MethodFault faultCause, List<LocalizableMessage> faultMessage) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }

   public class CannotAccessVmDevice : CannotAccessVmComponent
   {
      private string _device;
      private string _backing;
      /// <summary>
      /// Unlike the two strings, this value cannot be null, and the constructor requires a value
      /// for it.
      /// </summary>
      private bool _connected;

      public CannotAccessVmDevice(string errorId, ErrorCategory errorCategory, string message,
                                  VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                  string recommendedAction, string connectionId, string dynamicType,
                                  List<object> dynamicPropertyInternal, MethodFault faultCause,
                                  List<LocalizableMessage> faultMessage, string device, string backing,
                                  bool connected) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // The device and backing strings are stored unchecked and may be null.
         _device = device;
         _backing = backing;
         _connected = connected;
      }

      public string Device
      {
         get => _device;
         set => _device = value;
      }

      public string Backing
      {
         get => _backing;
         set => _backing = value;
      }

      public bool Connected
      {
         get => _connected;
         set => _connected = value;
      }
   }

   /// <summary>
   /// This class adds nothing. Its device, backing and connected values reach the fields through
   /// the CannotAccessVmDevice constructor, so the Device, Backing and Connected properties work on
   /// it unchanged.
   /// </summary>
   public class CannotAccessNetwork : CannotAccessVmDevice
   {
      public CannotAccessNetwork(string errorId, ErrorCategory errorCategory, string message,
                                 VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                 string recommendedAction, string connectionId, string dynamicType,
                                 List<object> dynamicPropertyInternal, MethodFault faultCause,
                                 List<LocalizableMessage> faultMessage, string device, string backing, bool connected) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, backing, connected)
      {
      }
   }
}
