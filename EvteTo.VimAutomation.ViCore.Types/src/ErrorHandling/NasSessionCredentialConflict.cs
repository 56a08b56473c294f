/*
 * Adds a remote host, a remote path and a user name to NasConfigFault. The constructor gives name
 * and the twelve shared fault arguments to the base, then keeps the other three strings in fields
 * that public properties read and replace.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NasSessionCredentialConflict : NasConfigFault
    {
		public NasSessionCredentialConflict (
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
			string remotePath, 
			string userName) : base(errorId, 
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
			// Assigned in parameter order with no validation, so any of the three may be null.
			_remoteHost = remoteHost;
			_remotePath = remotePath;
			_userName = userName;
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
        /// <summary>
        /// Only the user name string is stored, and the setter lets callers replace it after
        /// construction.
        /// </summary>
        private string _userName;
        public string UserName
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
