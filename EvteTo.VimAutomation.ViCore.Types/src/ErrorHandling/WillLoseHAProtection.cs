using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a VimException instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class WillLoseHAProtection : MigrationFault
   {
       #region Private member variables

       /// <summary>
       /// This field is not readonly, because the public setter below can change it after
       /// construction.
       /// </summary>
       private string _resolution;

      #endregion

      #region Constructor

      /// <summary>
      /// The resolution is the only value added beyond the common fault arguments, and it is passed
      /// last.
      /// </summary>
      public WillLoseHAProtection(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string resolution)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
          // It is stored as given; a null resolution is not replaced with a default.
          _resolution = resolution;
      }
      #endregion
      #region Public properties
       /// <summary>
      /// This can be DRS, DPM or any other mode that will be disabled.
      /// </summary>
      public string Resolution
      {
          get { return _resolution; }
          set { _resolution = value; }
      }

      #endregion
   }
}
