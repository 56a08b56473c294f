/*
 * Represents a MigrationFault for mismatched network policies. It records the device, its backing
 * and whether it was connected, all passed to the constructor and exposed through read-write
 * properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MismatchedNetworkPolicies : MigrationFault
   {
      private string _device;
      private string _backing;
      /// <summary>
      /// A plain bool, so it is false unless set to true.
      /// </summary>
      private bool _connected;

      /// <summary>
      /// Forwards the twelve shared arguments to MigrationFault, then stores device, backing and
      /// connected as given. The two strings may be null, and no link between them is checked.
      /// </summary>
      public MismatchedNetworkPolicies(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string device, string backing, bool connected) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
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

      /// <summary>
      /// The value can be flipped after construction through the public setter.
      /// </summary>
      public bool Connected
      {
         get => _connected;
         set => _connected = value;
      }
   }
}
