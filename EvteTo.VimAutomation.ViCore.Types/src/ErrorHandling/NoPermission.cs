/*
 * Defines a fault type derived from SecurityError that carries two extra strings, ObjectInternal
 * and PrivilegeId. The constructor hands the twelve shared arguments to SecurityError and keeps
 * the last two in private fields, which the public properties then read and overwrite.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NoPermission :
		SecurityError
	{ 
		#region Private Members. 

		/// <summary>
		/// Backing field for ObjectInternal; null is stored as is.
		/// </summary>
		private String _objectInternal;
		private String _privilegeId;

		#endregion
		
		public NoPermission(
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
			String objectInternal, 
			String privilegeId) : 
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
			faultMessage)
		{
			// Both fields are set only after SecurityError's constructor has returned.
			_objectInternal = objectInternal;
			_privilegeId = privilegeId;
		}

		public String ObjectInternal
		{
			get
			{
				return _objectInternal;
			}

			set
			{
				_objectInternal = value;
			}
		}

		public String PrivilegeId
		{
			get
			{
				return _privilegeId;
			}

			set
			{
				_privilegeId = value;
			}
		}
	}
}
