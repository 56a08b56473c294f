/*
 * Defines a ResourceInUse fault with four more strings. Of its eighteen arguments, the first
 * twelve plus type and name go to ResourceInUse, which keeps type and name in its own fields,
 * while host, hostName, ds and dsName are stored here. Type and Name are read through the
 * inherited properties, and the other four through the properties declared below.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class QuiesceDatastoreIOForHAFailed : ResourceInUse 
    {
        private string _host;
        private string _hostName;
        private string _ds;
        private string _dsName;

        /// <summary>
        /// type and name must come before host in the call even though this class does not store
        /// them. Swapping any of these string arguments still compiles but puts values in the wrong
        /// fields.
        /// </summary>
        public QuiesceDatastoreIOForHAFailed(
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
            string name,
            string host,
            string hostName,
            string ds,
            string dsName
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, type, name)
        {
            _host = host;
            _hostName = hostName;
            _ds = ds;
            // The four strings are assigned after ResourceInUse has stored type and name, and
            // nulls are kept as given.
            _dsName = dsName;
        }

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public string Ds
        {
            get { return _ds; }
            set { _ds = value; }
        }

        public string DsName 
        {
            get { return _dsName; }
            set { _dsName = value; }
        }
    }
}
