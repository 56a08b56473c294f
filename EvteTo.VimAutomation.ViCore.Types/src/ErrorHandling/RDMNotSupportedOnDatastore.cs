/*
 * Represents a VmConfigFault with three strings attached. Unlike the RDMNotSupported chain, it
 * derives from VmConfigFault rather than DeviceNotSupported and keeps device itself. The
 * constructor passes the twelve shared arguments to VmConfigFault, then stores device, datastore
 * and datastoreName, each readable and writable through a property of matching name.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class RDMNotSupportedOnDatastore : VmConfigFault
    {
        private string _device;
        /// <summary>
        /// _datastore and _datastoreName are independent fields. Setting one through its property
        /// never updates the other, so keeping them in step is up to the caller.
        /// </summary>
        private string _datastore;
        private string _datastoreName;

        /// <summary>
        /// The last three arguments are all strings, so their order is checked only by position.
        /// Passing datastoreName before datastore compiles but stores swapped values.
        /// </summary>
        public RDMNotSupportedOnDatastore(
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
            string device,
            string datastore,
            string datastoreName
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _device = device;
            _datastore = datastore;
            // All three are assigned after the base constructor returns, and null or empty values
            // are kept unchanged.
            _datastoreName = datastoreName;
        }

        public string Device
        {
            get
            {
                return _device;
            }

            set
            {
                _device = value;
            }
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
    }
}
