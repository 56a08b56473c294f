/*
 * Declares a VMotionInterfaceIssue subtype that adds one string, network. The constructor hands
 * the twelve common fault values plus atSourceHost, failedHost and failedHostEntity to
 * VMotionInterfaceIssue, which keeps those three. It then stores network in a private field behind
 * the Network property.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class VMotionLinkCapacityLow : VMotionInterfaceIssue
   {
     
   
        #region Private members

        
        /// <summary>
        /// This has the same shape as the network field in VMotionLinkDown, but the two are
        /// separate declarations and their base has no shared network member.
        /// </summary>
        private string _network;
        

        #endregion


        /// <summary>
        /// Initializes a new instance of the VMotionLinkCapacityLow class.
        /// </summary>
        #region constructor
        public VMotionLinkCapacityLow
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
            // This runs after VMotionInterfaceIssue has stored its three values, so by this point
            // AtSourceHost, FailedHost and FailedHostEntity already hold the arguments.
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
            // The setter overwrites network with no check and leaves the inherited host values
            // unaffected.
            set
            {
                this._network =  value;
            }
        }
       #endregion
    }
}
