/*
 * Declares a RuntimeFault subtype that keeps two extra values: a fault name string and a
 * MethodFault. The constructor passes the twelve common fault arguments to RuntimeFault, then
 * stores the name and the MethodFault in private fields. The FaultName and Fault properties expose
 * these fields and can read or replace them at any time.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class UnexpectedFault : RuntimeFault
   {
     
   
        #region Private members

        
        /// <summary>
        /// Holds the faultName argument as given. Nothing checks it against the fault stored
        /// alongside it.
        /// </summary>
        private string _faultName;
        
        /// <summary>
        /// This field is separate from the faultCause argument, which goes to the base constructor.
        /// The two may hold different MethodFault values or the same one, and nothing here relates
        /// them.
        /// </summary>
        private EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault _fault;
        

        #endregion


        /// <summary>
        /// Initializes a new instance of the UnexpectedFault class.
        /// </summary>
        #region constructor
        public UnexpectedFault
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
              System.String faultName,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault fault
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage )
        {
            // Both assignments follow the base constructor call, so neither field is set while
            // RuntimeFault initializes.
            this._faultName = faultName;
            this._fault = fault;
            
        }

        #endregion


        
        #region public accessors and mutators
        public String FaultName
        {
            get
            {
                return this._faultName;
            }
            set
            {
                this._faultName =  value;
            }
        }
        
        public EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault Fault
        {
            get
            {
                return this._fault;
            }
            // Replacing the fault leaves FaultName untouched, so a caller who changes one should
            // update the other if the two are meant to agree.
            set
            {
                this._fault =  value;
            }
        }
       #endregion
    }
}
