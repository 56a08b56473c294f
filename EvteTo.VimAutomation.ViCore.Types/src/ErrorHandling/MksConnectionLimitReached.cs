/*
 * Represents an InvalidState fault that also records an integer connection limit. The constructor
 * hands the twelve shared fault arguments to the base and keeps only the limit, which a read-write
 * property exposes.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class MksConnectionLimitReached : InvalidState
    {
		public MksConnectionLimitReached (
			string errorId, 
			VimException.ErrorCategory errorCategory, 
			string message, 
			VimException.VimExceptionSeverity severity, 
			Object targetObject, 
			Exception innerException, 
			string recommendedAction, 
			string connectionId, 
			string dynamicType, 
			List<Object> dynamicPropertyInternal,
			VimException.MethodFault faultCause, 
			List<VimException.LocalizableMessage> faultMessage, 
			int connectionLimit) : base(errorId, 
				errorCategory, 
				message, 
				severity, 
				targetObject,
				innerException,
				recommendedAction, 
				connectionId,
				dynamicType,
				dynamicPropertyInternal,
				faultCause,
				faultMessage)
        {
			// Stored as given with no range check, so zero or negative values are accepted.
			_connectionLimit = connectionLimit;
        }

        /// <summary>
        /// Backing field for ConnectionLimit; the setter can overwrite it after construction.
        /// </summary>
        private int _connectionLimit;
        public int ConnectionLimit
        {
			get
			{
				return _connectionLimit;
			}
			set
			{
				_connectionLimit = value;
			}
        }
    }
}
