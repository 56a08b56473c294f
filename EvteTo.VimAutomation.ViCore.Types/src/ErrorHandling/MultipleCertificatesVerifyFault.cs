/*
 * Extends HostConnectFault with a list of untyped thumbprint data. The twelve shared arguments go
 * to the base constructor, and the list is kept in a field behind a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class MultipleCertificatesVerifyFault : HostConnectFault
    {
		public MultipleCertificatesVerifyFault (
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
			List<Object> thumbprintDataInternal) : base(errorId, 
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
			// Stores the caller's list reference itself, not a copy, so later additions or
			// removals by the caller show up through ThumbprintDataInternal; null is stored as is.
			_thumbprintDataInternal = thumbprintDataInternal;
        }

        private List<Object> _thumbprintDataInternal;
        public List<Object> ThumbprintDataInternal
        {
			get
			{
				return _thumbprintDataInternal;
			}
			set
			{
				_thumbprintDataInternal = value;
			}
        }
    }
}
