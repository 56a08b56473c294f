using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a VimException instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class VspanSameSessionPortConflict : DvsFault
   {
       #region Private member variables

       /// <summary>
       /// The VSPAN session that is causing the conflict
       /// </summary>
       private string _vspanSessionKey;

       /// <summary>
       /// The Key of the conflicting port
       /// </summary>
       private string _portKey;

      #endregion

      #region Constructor

      /// <summary>
      /// The session key comes before the port key. Both are strings, so swapping them at a call
      /// site would not fail to compile.
      /// </summary>
      public VspanSameSessionPortConflict(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vspanSessionKey, string portKey)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
          // Both values are stored as given, with no validation.
          _vspanSessionKey = vspanSessionKey;
          _portKey = portKey;
      }
      #endregion
      #region Public properties
      /// <summary>
      /// The VSPAN session that is causing the conflict
      /// </summary>
      public string VspanSessionKey
      {
          get { return _vspanSessionKey; }
          // This setter is public, so the reported session key can be replaced after construction.
          set { _vspanSessionKey = value; }
      }
      /// <summary>
      /// The Key of the conflicting port.
      /// </summary>
      public string PortKey
      {
          get { return _portKey; }
         set { _portKey = value; }
      }

      #endregion
   }
}
