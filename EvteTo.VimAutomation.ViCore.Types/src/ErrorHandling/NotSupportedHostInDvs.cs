/*
 * Defines a fault type derived from NotSupportedHost that adds one untyped value. The constructor
 * passes productName and productVersion on to NotSupportedHost with the twelve shared arguments,
 * and keeps switchProductSpecInternal in its own field.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotSupportedHostInDvs :
		NotSupportedHost
	{ 
		#region Private Members. 

		/// <summary>
		/// Typed as Object, so any value or null is accepted; the field holds the same reference
		/// that was passed in, and changes made to that object show through the property.
		/// </summary>
		private Object _switchProductSpecInternal;

		#endregion
		
		public NotSupportedHostInDvs(
			String errorId, 
			VimException.ErrorCategory errorCategory, 
			String message, 
			VimException.VimExceptionSeverity severity, 
			Object targetObject, 
			Exception innerException, 
			String recommendedAction, 
			String connectionId, 
			String dynamicType, 
			List<Object> dynamicPropertyInternal, 
			VimException.MethodFault faultCause, 
			List<VimException.LocalizableMessage> faultMessage, 
			String productName, 
			String productVersion, 
			Object switchProductSpecInternal) : 
		base(
			errorId, 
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
			faultMessage, 
			productName, 
			productVersion)
		{
			_switchProductSpecInternal = switchProductSpecInternal;
		}

		public Object SwitchProductSpecInternal
		{
			get
			{
				return _switchProductSpecInternal;
			}

			set
			{
				_switchProductSpecInternal = value;
			}
		}
	}
}
