/*
 * Defines a fault type derived from NotSupportedHost that adds hostName and build strings.
 * productName and productVersion go to NotSupportedHost with the twelve shared arguments, while
 * the two new strings are stored here and exposed through read-write properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotSupportedHostInHACluster :
		NotSupportedHost
	{ 
		#region Private Members. 

		private String _hostName;
		private String _build;

		#endregion
		
		/// <summary>
		/// The last four parameters are all strings; the first two belong to the base and the last
		/// two to this class, so their order matters at every call site.
		/// </summary>
		public NotSupportedHostInHACluster(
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
			String hostName, 
			String build) : 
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
			_hostName = hostName;
			_build = build;
		}

		public String HostName
		{
			get
			{
				return _hostName;
			}

			set
			{
				_hostName = value;
			}
		}

		public String Build
		{
			get
			{
				return _build;
			}

			set
			{
				_build = value;
			}
		}
	}
}
