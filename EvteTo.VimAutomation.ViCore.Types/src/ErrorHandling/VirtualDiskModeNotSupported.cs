/*
 * Represents a failure where a virtual disk mode is reported as not supported, and adds a mode
 * string to the device-not-supported base. The twelve shared fault arguments go to the base
 * constructor, along with device and reason; only the mode is kept in this class.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VirtualDiskModeNotSupported : DeviceNotSupported
   {
      /// <summary>
      /// The base constructor runs first, and then the mode is stored exactly as passed, null or
      /// empty included.
      /// </summary>
      public VirtualDiskModeNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string device, string reason, string mode) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, reason)
      {
        _mode = mode;
      }



      #region Members

      /// <summary>
      /// Backs Mode. The public setter can replace it after construction, and no check is made on
      /// the value.
      /// </summary>
      private string _mode;
      public string Mode
      {
        get { return _mode; }
        set { _mode = value; }
      }

      #endregion

   }
}
