/*
 * Shapes a NasConfigFault that also carries a remote host and a remote path. The name argument is
 * forwarded with the twelve shared fault arguments, and the other two strings live in local fields
 * with read-write properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NasVolumeNotMounted : NasConfigFault
    {
		/// <summary>
		/// Forwards thirteen arguments to the base, the last being name.
		/// </summary>
		public NasVolumeNotMounted (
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
			// Stored as passed, with no check for null or empty strings.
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
        /// <summary>
        /// Backing field for RemotePath; replacing it through the setter does not touch RemoteHost.
        /// </summary>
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
