/*
 * Extends NasConfigFault with a remote host and a remote path. The name argument travels to the
 * base constructor along with the twelve shared arguments, while the host and path are held in
 * this class's own fields behind read-write properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NasConnectionLimitReached : NasConfigFault
    {
		/// <summary>
		/// Thirteen values go to the base, with name last; remoteHost and remotePath stay here.
		/// </summary>
		public NasConnectionLimitReached (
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
			string name, 
			string remoteHost, 
			string remotePath) : base(errorId, 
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
			// Both strings are stored verbatim, and null or empty values are not rejected.
			_remoteHost = remoteHost;
			_remotePath = remotePath;
        }

        private string _remoteHost;
        public string RemoteHost
        {
			get
			{
				return _remoteHost;
			}
			set
			{
				_remoteHost = value;
			}
        }
        private string _remotePath;
        public string RemotePath
        {
			get
			{
				return _remotePath;
			}
			set
			{
				_remotePath = value;
			}
        }
    }
}
