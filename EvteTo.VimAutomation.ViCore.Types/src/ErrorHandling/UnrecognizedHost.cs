/*
 * Defines a VimFault subtype that carries one host name string in addition to the shared fault
 * data. The constructor forwards the twelve common arguments to VimFault, then stores hostName in
 * a private field that the HostName property reads and writes.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class UnrecognizedHost : VimFault
   {
     
   
        #region Private members

        
        /// <summary>
        /// Holds the host name as a plain string with no parsing or validation. An empty string or
        /// null is kept exactly as supplied.
        /// </summary>
        private string _hostName;
        

        #endregion


        /// <summary>
        /// Initializes a new instance of the UnrecognizedHost class.
        /// </summary>
        #region constructor
        public UnrecognizedHost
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
              System.String hostName
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage )
        {
            // This is set after the base constructor has finished, so during that call the field
            // still holds its default of null.
            this._hostName = hostName;
            
        }

        #endregion


        
        #region public accessors and mutators
        public String HostName
        {
            get
            {
                return this._hostName;
            }
            // The setter overwrites the constructor's value directly. No other member here reads
            // the field, so changing it affects only what HostName returns afterwards.
            set
            {
                this._hostName =  value;
            }
        }
       #endregion
    }
}
