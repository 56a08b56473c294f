/*
 * Holds the details of a CPU compatibility fault on top of OvfImport: a register name, an integer
 * level, the register's current value and the desired value. All four are stored here after the
 * shared arguments are passed to the base, and each is exposed through a read-write property.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfCpuCompatibility : OvfImport {
        private string _registerName;
        
        /// <summary>
        /// Stored as an int with no range check, so zero and negative numbers are kept as given.
        /// </summary>
        private int _level;
        
        /// <summary>
        /// Register values are held as strings in whatever format the caller supplied; this class
        /// does not parse or compare them.
        /// </summary>
        private string _registerValue;
        
        private string _desiredRegisterValue;

    /// <summary>
    /// Takes four parameters after the twelve shared ones and forwards only the shared ones to
    /// OvfImport.
    /// </summary>
    public OvfCpuCompatibility(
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
        string registerName,
        int level,
        string registerValue,
        string desiredRegisterValue
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        _registerName = registerName;
        _level = level;
        _registerValue = registerValue;
        _desiredRegisterValue = desiredRegisterValue;
    }
        public string RegisterName
        {
            get
            {
                return _registerName;
            }
            set
            {
                _registerName = value;
            }
        }
        public int Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }
        public string RegisterValue
        {
            get
            {
                return _registerValue;
            }
            set
            {
                _registerValue = value;
            }
        }
        /// <summary>
        /// Kept separate from RegisterValue. Nothing here checks whether the two values differ.
        /// </summary>
        public string DesiredRegisterValue
        {
            get
            {
                return _desiredRegisterValue;
            }
            set
            {
                _desiredRegisterValue = value;
            }
        }

}
}
