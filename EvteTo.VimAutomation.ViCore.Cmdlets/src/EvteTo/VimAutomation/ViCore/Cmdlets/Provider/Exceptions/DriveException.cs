/*
 * Exception raised when a drive lookup fails. It passes every argument unchanged to PathException,
 * so it keeps that type's fixed severity and can be caught as a PathException.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider.Exceptions
{
    public class DriveException : PathException
    {
        public DriveException(string errorId, ErrorCategory errorCategory, string message, object targetObject, Exception innerException, string recommendedAction, string connectionId)
            : base(errorId, errorCategory, message, targetObject, innerException, recommendedAction, connectionId)
        {
        }
    }
}
