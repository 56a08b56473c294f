/*
 * Declares a CustomizationFault subtype that records one extra string, uncustomizableGuestOS. The
 * constructor hands the twelve shared fault arguments to CustomizationFault and then saves the
 * extra string in a private field. The UncustomizableGuestOS property reads and overwrites that
 * field.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class UncustomizableGuest : CustomizationFault
   {
     
   
        #region Private members

        
        /// <summary>
        /// Backing store for UncustomizableGuestOS. It is set only in the constructor and through
        /// the property, and it is never passed to the base constructor.
        /// </summary>
        private string _uncustomizableGuestOS;
        

        #endregion


        /// <summary>
        /// Initializes a new instance of the UncustomizableGuest class.
        /// </summary>
        #region constructor
        public UncustomizableGuest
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
              System.String uncustomizableGuestOS
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage )
        {
            // This runs after the CustomizationFault constructor has returned, so the field is
            // still null while the base constructor executes. A null argument is stored as is.
            this._uncustomizableGuestOS = uncustomizableGuestOS;
            
        }

        #endregion


        
        #region public accessors and mutators
        public String UncustomizableGuestOS
        {
            get
            {
                return this._uncustomizableGuestOS;
            }
            // The setter replaces the stored value without any check, so a later assignment, even
            // of null, overrides what the constructor received.
            set
            {
                this._uncustomizableGuestOS =  value;
            }
        }
       #endregion
    }
}
