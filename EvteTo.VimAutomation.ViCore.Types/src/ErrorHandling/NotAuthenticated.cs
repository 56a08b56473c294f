/*
 * Defines a fault type derived from NoPermission that adds no state; its constructor forwards
 * fourteen arguments to NoPermission.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotAuthenticated :
		NoPermission
	{ 
		/// <summary>
		/// objectInternal and privilegeId land in NoPermission's private fields, so ObjectInternal
		/// and PrivilegeId on a NotAuthenticated return them and can be reassigned.
		/// </summary>
		public NotAuthenticated(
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
			faultMessage, 
			objectInternal, 
			privilegeId)
		{
		}
	}
}
