/*
 * Represents a MigrationFault that names one device. The constructor hands the twelve shared
 * arguments to MigrationFault, then stores device in a private field that the Device property
 * reads and replaces. It has the same shape as RDMNotPreserved but is a separate type, so code can
 * tell the two apart by type.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class RDMConversionNotSupported : MigrationFault
    {
        private string _device;

        public RDMConversionNotSupported(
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
            string device
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Set after the base constructor runs, and null is stored without complaint.
            _device = device;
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
    }
}
