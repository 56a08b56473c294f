/*
 * Defines a VMotionInterfaceIssue subtype that records a network string on top of the inherited
 * host data. Its constructor passes the twelve shared fault values plus atSourceHost, failedHost
 * and failedHostEntity to VMotionInterfaceIssue, which stores those three. It then saves network
 * in its own private field exposed through Network.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class VMotionLinkDown : VMotionInterfaceIssue
   {
     
   
        #region Private members

        
        /// <summary>
        /// This field is declared separately from the network field in VMotionLinkCapacityLow, so
        /// code that reads a network from either type must go through the concrete type.
        /// </summary>
        private string _network;
        

        #endregion


        /// <summary>
        /// Initializes a new instance of the VMotionLinkDown class.
        /// </summary>
        #region constructor
        public VMotionLinkDown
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
              System.Boolean atSourceHost,
              System.String failedHost,
              System.String failedHostEntity,
              System.String network
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , atSourceHost, failedHost, failedHostEntity)
        {
            // Network is assigned last, after the base has set the inherited host fields, and a
            // null network is stored as given.
            this._network = network;
            
        }

        #endregion


        
        #region public accessors and mutators
        public String Network
        {
            get
            {
                return this._network;
            }
            // Changing Network leaves the inherited host values as they were.
            set
            {
                this._network =  value;
            }
        }
       #endregion
    }
}
