/*
 * Defines a subtype of InvalidPropertyValue with no fields of its own. Its constructor takes the
 * twelve common fault values followed by five strings (id, category, label, type and value) and
 * passes all seventeen to the InvalidPropertyValue constructor in that order.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// The five trailing strings are not stored in this class, and whatever is kept for them is
   /// reached through InvalidPropertyValue. Because they share one type, swapping two of them in
   /// the base call would compile and silently misfile the data, for example putting the label
   /// where id belongs.
   /// </summary>
   public class UnconfiguredPropertyValue : InvalidPropertyValue
   {
     

        /// <summary>
        /// Initializes a new instance of the UnconfiguredPropertyValue class.
        /// </summary>
        #region constructor
        public UnconfiguredPropertyValue
        (
              System.String errorId,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
              System.String message,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
              Object targetObject,
              Exception innerException,
              String recommendedAction,
              String connectionId,
              string dynamicType,
              List<object> dynamicPropertyInternal,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
              List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage>  faultMessage,
              System.String id,
              System.String category,
              System.String label,
              System.String type,
              System.String value
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , id, category, label, type, value)
        {
            
        }

        #endregion
    }
}
