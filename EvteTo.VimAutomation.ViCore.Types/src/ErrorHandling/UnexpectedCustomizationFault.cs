/*
 * Defines a CustomizationFault subtype that has no members beyond a constructor. That constructor
 * takes the usual twelve fault arguments and forwards every one, unchanged and in order, to the
 * CustomizationFault constructor.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// With no added fields, this type differs from UncustomizableGuest, its sibling under
   /// CustomizationFault, only in its name and in lacking the guest OS string.
   /// </summary>
   public class UnexpectedCustomizationFault : CustomizationFault
   {
     

        /// <summary>
        /// Initializes a new instance of the UnexpectedCustomizationFault class.
        /// </summary>
        #region constructor
        public UnexpectedCustomizationFault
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
              List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage>  faultMessage
              
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage )
        {
            
        }

        #endregion
    }
}
