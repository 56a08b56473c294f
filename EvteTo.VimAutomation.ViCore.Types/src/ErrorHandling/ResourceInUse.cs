/*
 * Serves as a VimFault that records a type string and a name string, and as the base of
 * QuiesceDatastoreIOForHAFailed. The constructor sends the twelve shared arguments to VimFault,
 * then stores type and name. The Type and Name properties read and overwrite those values.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class ResourceInUse : VimFault
    {
        private string _type;
        private string _name;

        /// <summary>
        /// Subclasses must pass type and name in that order, as QuiesceDatastoreIOForHAFailed does.
        /// </summary>
        public ResourceInUse(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List<VimException.LocalizableMessage> faultMessage,
            string type,
            string name)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Both are stored after the base constructor returns, and nulls are kept as given.
            _type = type;
            _name = name;
        }

        public string Type 
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Name 
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
