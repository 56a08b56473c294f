/*
 * Extends OvfSystemFault with a disk name and a vmName value. Both are stored after the base
 * constructor receives the twelve shared arguments, and both are exposed as read-write properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfDiskMappingNotFound : OvfSystemFault {
        private string _diskName;
        
        private string _vmName;

    /// <summary>
    /// Neither name is validated, so null or empty strings are kept.
    /// </summary>
    public OvfDiskMappingNotFound(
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
        string diskName,
        string vmName
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        // Assigned only after the base constructor has finished, so they are unset while the base
        // constructor runs.
        _diskName = diskName;
        _vmName = vmName;
    }
        public string DiskName
        {
            get
            {
                return _diskName;
            }
            set
            {
                _diskName = value;
            }
        }
        /// <summary>
        /// Independent of DiskName; each setter changes only its own field.
        /// </summary>
        public string VmName
        {
            get
            {
                return _vmName;
            }
            set
            {
                _vmName = value;
            }
        }

}
}
