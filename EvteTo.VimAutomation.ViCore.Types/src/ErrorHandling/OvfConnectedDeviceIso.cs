/*
 * Adds a file name to OvfConnectedDevice. deviceInternal and vmPath pass up the chain and end up
 * stored in OvfHardwareExport; this class holds only the file name.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConnectedDeviceIso : OvfConnectedDevice {
        private string _filename;

    /// <summary>
    /// Fourteen of the fifteen parameters are forwarded unchanged to OvfConnectedDevice. filename
    /// is kept locally once the base constructors have returned.
    /// </summary>
    public OvfConnectedDeviceIso(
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
        string vmPath,
        string filename
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                deviceInternal,
                vmPath) {
        _filename = filename;
    }
        /// <summary>
        /// Unchecked read-write accessor. It is unrelated to OvfConnectedDeviceFloppy.Filename
        /// apart from the matching name, since neither class derives from the other.
        /// </summary>
        public string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                _filename = value;
            }
        }

}
}
