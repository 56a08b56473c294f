/*
 * Defines a fault type derived from MigrationFeatureNotSupported that adds a device string. The
 * constructor sends the twelve shared arguments plus atSourceHost, failedHostName and failedHost
 * to the base, and keeps only device in its own field, which the Device property reads and
 * replaces.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NonHomeRDMVMotionNotSupported :
		MigrationFeatureNotSupported
	{ 
		#region Private Members. 

		private String _device;

		#endregion
		
		/// <summary>
		/// atSourceHost is a plain Boolean, so it cannot be left unset; false is passed on like any
		/// other value.
		/// </summary>
		public NonHomeRDMVMotionNotSupported(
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
			Boolean atSourceHost, 
			String failedHostName, 
			String failedHost, 
			String device) : 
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
			atSourceHost, 
			failedHostName, 
			failedHost)
		{
			_device = device;
		}

		public String Device
		{
			get
			{
				return _device;
			}

			set
			{
				_device = value;
			}
		}
	}
}
