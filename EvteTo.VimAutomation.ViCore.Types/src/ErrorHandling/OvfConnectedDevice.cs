/*
 * Declares a subtype of OvfHardwareExport with no fields of its own. It exists as a separate type
 * and as the shared base of OvfConnectedDeviceFloppy and OvfConnectedDeviceIso, which both pass
 * their device and path through it.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConnectedDevice : OvfHardwareExport {
    /// <summary>
    /// Forwards all fourteen arguments, including deviceInternal and vmPath, to OvfHardwareExport.
    /// That class stores those two values in its DeviceInternal and VmPath properties.
    /// </summary>
    public OvfConnectedDevice(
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
                faultMessage,
                deviceInternal,
                vmPath) {
    }
}
}
