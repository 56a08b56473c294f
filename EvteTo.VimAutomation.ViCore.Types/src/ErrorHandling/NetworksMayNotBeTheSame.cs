/*
 * Adds a name string to MigrationFault. The base receives only the twelve shared fault arguments,
 * while name is kept in this class's own field and exposed by a read-write Name property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NetworksMayNotBeTheSame : MigrationFault
    {
		public NetworksMayNotBeTheSame (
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
			// The name argument is not passed to the base constructor, so only this field holds
			// it; null is accepted.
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
