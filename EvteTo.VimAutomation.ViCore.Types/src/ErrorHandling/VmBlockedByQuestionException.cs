/*
 * Reports an error that pairs the fault data of InvalidState with two extra identifiers, a virtual
 * machine id and a question id. The constructor passes every other argument unchanged to the base
 * constructor and stores the two ids in readonly fields, which the VmId and QuestionId properties
 * expose without setters.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a <see cref="VmBlockedByQuestionException"/> instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class VmBlockedByQuestionException : InvalidState
   {
       #region Private Members

       /// <summary>
       /// Assigned only in the constructor and never changed afterwards; it is null when the caller
       /// leaves out vmId.
       /// </summary>
       private readonly string _vmId;

       private readonly string _questionId;

       #endregion

       #region Constructor

      /// <summary>
      /// Creates an instance of <see cref="VmBlockedByQuestionException"/> class.
      /// </summary>
      public VmBlockedByQuestionException(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity = VimException.VimExceptionSeverity.Error, object targetObject = null, Exception innerException = null, string recommendedAction = null, string connectionId = null, string vmId = null, string questionId = null, string dynamicType = null, List<object> dynamicPropertyInternal = null, VimException.MethodFault faultCause = null, List<VimException.LocalizableMessage> faultMessage = null)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
          // Every parameter after message is optional, so a call with only errorId, errorCategory
          // and message gets severity Error and null for both VmId and QuestionId.
          _vmId = vmId;
          _questionId = questionId;
      }
      #endregion

       #region Public Properties

       public string VmId
       {
           get { return _vmId; }
       }

       public string QuestionId
       {
           get
           {
               return _questionId;
           }
       }
       #endregion
   }
}
