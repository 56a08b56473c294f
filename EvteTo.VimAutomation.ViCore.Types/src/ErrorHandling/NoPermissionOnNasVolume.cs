/*
 * Defines a fault type derived from NasConfigFault that adds a user name. The constructor forwards
 * the twelve shared arguments and name to NasConfigFault, and keeps userName in a private field
 * exposed through a read-write property.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NoPermissionOnNasVolume :
		NasConfigFault
	{ 
		#region Private Members. 

		private String _userName;

		#endregion
		
		/// <summary>
		/// name belongs to NasConfigFault and is not stored here; only userName is kept by this
		/// class.
		/// </summary>
		public NoPermissionOnNasVolume(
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
			String name, 
			String userName) : 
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
			name)
		{
			_userName = userName;
		}

		public String UserName
		{
			get
			{
				return _userName;
			}

			set
			{
				_userName = value;
			}
		}
	}
}
