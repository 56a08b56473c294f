/*
 * Defines a VimFault subtype that carries three values beside the twelve common fault arguments: a
 * datastore string, a datastore name string and a list of host strings. The constructor forwards
 * the twelve to VimFault and stores the three extras, and each is exposed through a plain
 * read-write property.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class IORMNotSupportedHostOnDatastore : VimFault
    {
        /// <summary>
        /// Datastore and DatastoreName are separate strings with no link kept between them, so
        /// setting one leaves the other as it was.
        /// </summary>
        private string _datastore;
        private string _datastoreName;
        /// <summary>
        /// Holds the caller's list reference, not a copy, so adding to or clearing that list later
        /// changes what Host returns.
        /// </summary>
        private List<string> _host;
        /// <summary>
        /// datastore and datastoreName are adjacent strings, so passing them in the wrong order
        /// compiles and swaps them.
        /// </summary>
        public IORMNotSupportedHostOnDatastore(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string datastore, string datastoreName, List<string> host) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _datastore = datastore;
            _datastoreName = datastoreName;
            _host = host;
        }
        public string Datastore
        {
            get
            {
                return _datastore;
            }
            
            set
            {
                _datastore = value;
            }
        }
        public string DatastoreName
        {
            get
            {
                return _datastoreName;
            }
            
            set
            {
                _datastoreName = value;
            }
        }
        public List<string> Host
        {
            get
            {
                return _host;
            }
            
            set
            {
                _host = value;
            }
        }
    }
}
