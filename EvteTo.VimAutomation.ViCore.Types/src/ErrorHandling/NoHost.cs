/*
 * Extends HostConnectFault with a name string. The twelve shared arguments go to the base
 * constructor, and name is kept in a local field exposed through a read-write Name property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoHost : HostConnectFault
    {
		public NoHost (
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
			string name) : base(errorId, 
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
			// The name argument is not forwarded to the base, so this field is its only store; a
			// null value is kept as passed.
			_name = name;
        }

        private string _name;
        public string Name
        {
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
        }
    }
}
