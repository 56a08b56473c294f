/*
 * Extends InvalidState with a computeResource string. The twelve shared fault arguments go to the
 * base constructor, and the extra string is stored in a field behind a read-write ComputeResource
 * property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoActiveHostInCluster : InvalidState
    {
		public NoActiveHostInCluster (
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
			string computeResource) : base(errorId, 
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
			// Stored as given, and a null or empty string is not rejected.
			_computeResource = computeResource;
        }

        /// <summary>
        /// Held only in this class, because computeResource is not part of the base call.
        /// </summary>
        private string _computeResource;
        public string ComputeResource
        {
			get
			{
				return _computeResource;
			}
			set
			{
				_computeResource = value;
			}
        }
    }
}
