/*
 * Declares a DeviceNotSupported subtype that adds no state. Its constructor takes the twelve
 * shared fault arguments followed by device and reason strings and forwards all fourteen, in
 * order, to DeviceNotSupported, leaving the storage of device and reason to that base type. Its
 * only addition is a distinct type for catching.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FileBackedPortNotSupported : DeviceNotSupported
    {
        // Constructors
        public FileBackedPortNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string device, string reason ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage,device,reason)
        {
        }
    }

}
