/*
 * Defines a subtype of GuestOperationsFault, which also appears in this document, that adds two
 * values: an untyped server challenge object and a 64-bit session number. The constructor forwards
 * the twelve common arguments to GuestOperationsFault and stores the two extras.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GuestAuthenticationChallenge : GuestOperationsFault
    {
        /// <summary>
        /// Typed as object, so any value, including null, is accepted. Readers must cast it to
        /// whatever type they expect.
        /// </summary>
        private object _serverChallengeInternal;
        /// <summary>
        /// A long copied in by value. Nothing in this class treats zero or negative numbers
        /// specially.
        /// </summary>
        private long _sessionID;
        public GuestAuthenticationChallenge(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, object serverChallengeInternal, long sessionID) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _serverChallengeInternal = serverChallengeInternal;
            _sessionID = sessionID;
        }
        /// <summary>
        /// The getter returns the stored reference itself, so changes made to a mutable challenge
        /// object elsewhere are visible here.
        /// </summary>
        public object ServerChallengeInternal
        {
            get
            {
                return _serverChallengeInternal;
            }
            
            set
            {
                _serverChallengeInternal = value;
            }
        }
        public long SessionID
        {
            get
            {
                return _sessionID;
            }
            
            set
            {
                _sessionID = value;
            }
        }
    }
}
