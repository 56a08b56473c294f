/*
 * Adds a file name to OvfConnectedDevice. The device and path values travel up through
 * OvfConnectedDevice to OvfHardwareExport, where they are stored; only the file name is kept here.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConnectedDeviceFloppy : OvfConnectedDevice {
        private string _filename;

    /// <summary>
    /// filename is the one parameter not forwarded. The other fourteen go to the base in order, and
    /// the field is assigned after the whole base constructor chain finishes.
    /// </summary>
    public OvfConnectedDeviceFloppy(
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
        /// Read-write with no checks. It has the same shape as OvfConnectedDeviceIso.Filename but
        /// is a separate field, and the two classes share no state.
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
