/*
 * Extends VimFault with a fault type identifier string and a list of string key/value pairs. The
 * constructor first sends the twelve shared arguments to VimFault, then sets both values, which
 * stay readable and replaceable through the matching properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class ExtendedFault : VimFault
    {
        private string _faultTypeId;
        private List<KeyValuePair<string, string>> _dataInternal;

        // Constructors
        public ExtendedFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string faultTypeId, List<KeyValuePair<string, string>> dataInternal ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            _faultTypeId = faultTypeId;
            // Keeps the caller's list reference rather than a copy, so entries the caller adds or
            // removes later appear through DataInternal; duplicate keys and a null list are kept
            // as given.
            _dataInternal = dataInternal;
        }

        public string FaultTypeId
        {
            get { return _faultTypeId; }
            set { _faultTypeId = value; }
        }

        public List<KeyValuePair<string, string>> DataInternal
        {
            get { return _dataInternal; }
            set { _dataInternal = value; }
        }

    }

}
