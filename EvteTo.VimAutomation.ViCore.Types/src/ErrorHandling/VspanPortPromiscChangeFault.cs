using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a VimException instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class VspanPortPromiscChangeFault : DvsFault
   {
       #region Private member variables

       /// <summary>
       /// The Key of the conflicting port
       /// </summary>
       private string _portKey;

      #endregion

      #region Constructor

       /// <summary>
       /// The port key is the only value added beyond the common fault arguments, and it is passed
       /// last.
       /// </summary>
       public VspanPortPromiscChangeFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string portKey)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // It is stored without a check, so a null key reaches PortKey unchanged.
         _portKey = portKey;
      }
      #endregion
      #region Public properties
      /// <summary>
      /// The Key of the conflicting port.
      /// </summary>
      public string PortKey
      {
          get { return _portKey; }
         // Being public, this setter lets the key change after construction, so readers see the
         // latest value that was set.
         set { _portKey = value; }
      }

      #endregion
   }
}
