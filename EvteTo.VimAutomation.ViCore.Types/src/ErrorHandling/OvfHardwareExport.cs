/*
 * Extends OvfExport with a device object and a vmPath string. OvfConnectedDevice, and through it
 * the floppy and Iso variants, have these two values stored by this constructor. They all read
 * them through the properties declared here.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfHardwareExport : OvfExport {
        /// <summary>
        /// Typed as object, so any value or null is accepted, and callers must cast it before use.
        /// </summary>
        private object _deviceInternal;
        
        private string _vmPath;

    public OvfHardwareExport(
        string errorId,
        VimException.ErrorCategory errorCategory,
        string message,
        VimException.VimExceptionSeverity severity,
        object targetObject,
        System.Exception innerException,
        string recommendedAction,
        string connectionId,
        string dynamicType,
        List<object> dynamicPropertyInternal,
        VimException.MethodFault faultCause,
        List<VimException.LocalizableMessage> faultMessage,
        object deviceInternal,
        string vmPath
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        // Both values are stored as given once OvfExport's constructor has run, with no checks.
        _deviceInternal = deviceInternal;
        _vmPath = vmPath;
    }
        /// <summary>
        /// Returns the same object reference that was passed in or last set.
        /// </summary>
        public object DeviceInternal
        {
            get
            {
                return _deviceInternal;
            }
            set
            {
                _deviceInternal = value;
            }
        }
        public string VmPath
        {
            get
            {
                return _vmPath;
            }
            set
            {
                _vmPath = value;
            }
        }

}
}
