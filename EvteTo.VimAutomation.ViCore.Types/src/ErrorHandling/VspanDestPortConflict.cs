/*
 * Represents a destination port conflict between VSPAN sessions, as a distributed-switch fault. It
 * records two session key strings and a port key, and passes the shared fault arguments to the
 * DvsFault base.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VspanDestPortConflict : DvsFault
   {
      /// <summary>
      /// None of the three keys reaches the base constructor. All are strings assigned in parameter
      /// order, so swapping vspanSessionKey1 and vspanSessionKey2, or a session key and portKey,
      /// compiles and silently moves the values between properties.
      /// </summary>
      public VspanDestPortConflict(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vspanSessionKey1, string vspanSessionKey2, string portKey) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _vspanSessionKey1 = vspanSessionKey1;
        _vspanSessionKey2 = vspanSessionKey2;
        _portKey = portKey;
      }



      #region Members

      /// <summary>
      /// VspanSessionKey1 and VspanSessionKey2 are independent fields. Nothing stops them from
      /// being equal or null, and each has its own setter.
      /// </summary>
      private string _vspanSessionKey1;
      public string VspanSessionKey1
      {
        get { return _vspanSessionKey1; }
        set { _vspanSessionKey1 = value; }
      }

      private string _vspanSessionKey2;
      public string VspanSessionKey2
      {
        get { return _vspanSessionKey2; }
        set { _vspanSessionKey2 = value; }
      }

      /// <summary>
      /// Backs PortKey, stored as given with no check.
      /// </summary>
      private string _portKey;
      public string PortKey
      {
        get { return _portKey; }
        set { _portKey = value; }
      }

      #endregion

   }
}
