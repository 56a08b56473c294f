/*
 * Adds two lists to VimFault: host strings and MethodFault entries. The twelve shared arguments go
 * to the base, and both lists are stored as references behind read-write properties.
 * NoCompatibleHostWithAccessToDevice derives from this class and reuses this constructor.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoCompatibleHost : VimFault
    {
		public NoCompatibleHost (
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
			List<string> host, 
			List<VimException.MethodFault> error) : base(errorId, 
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
			// The caller's list objects are stored directly, not copied. Nothing checks that the
			// two lists have matching lengths or that they are non-null.
			_host = host;
			_error = error;
        }

        private List<string> _host;
        public List<string> Host
        {
			get
			{
				return _host;
			}
			set
			{
				_host = value;
			}
        }
        private List<VimException.MethodFault> _error;
        public List<VimException.MethodFault> Error
        {
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
        }
    }
}
