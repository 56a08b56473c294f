/*
 * Represents a fault-tolerance issue about an invalid file backing, recording the backing type and
 * backing file name. The shared fault arguments go to the fault-tolerance-issue base, and the two
 * strings are kept here.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmFaultToleranceInvalidFileBacking : VmFaultToleranceIssue
   {
      /// <summary>
      /// backingType and backingFilename are stored after the base constructor runs. Both are
      /// strings, so the compiler does not check their argument order.
      /// </summary>
      public VmFaultToleranceInvalidFileBacking(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string backingType, string backingFilename) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _backingType = backingType;
        _backingFilename = backingFilename;
      }



      #region Members

      /// <summary>
      /// BackingType and BackingFilename can each be reset on their own through the setters. No
      /// check is made on either value, and null is accepted.
      /// </summary>
      private string _backingType;
      public string BackingType
      {
        get { return _backingType; }
        set { _backingType = value; }
      }

      private string _backingFilename;
      public string BackingFilename
      {
        get { return _backingFilename; }
        set { _backingFilename = value; }
      }

      #endregion

   }
}
