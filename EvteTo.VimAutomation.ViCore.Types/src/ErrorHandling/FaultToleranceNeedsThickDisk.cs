/*
 * Extends MigrationFault with one string, vmName. The constructor stores it after forwarding the
 * twelve shared fault arguments to MigrationFault, and VmName reads and replaces it.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FaultToleranceNeedsThickDisk : MigrationFault
    {
        private string _vmName;

        // Constructors
        public FaultToleranceNeedsThickDisk(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vmName ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Stored as given with no check, so a null or empty name reaches VmName unchanged and
            // stays until the setter replaces it.
            _vmName = vmName;
        }

        public string VmName
        {
            get { return _vmName; }
            set { _vmName = value; }
        }

    }

}
