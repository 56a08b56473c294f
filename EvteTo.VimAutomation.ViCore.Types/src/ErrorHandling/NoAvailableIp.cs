/*
 * Builds on VAppPropertyFault by adding a network string. The constructor forwards seventeen
 * arguments, the twelve shared fault values followed by id, category, label, type and value, and
 * keeps network locally behind a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoAvailableIp : VAppPropertyFault
    {
		public NoAvailableIp (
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
			string id, 
			string category, 
			string label, 
			string type, 
			string value, 
			string network) : base(errorId, 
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
				id,
				category,
				label,
				type,
				value)
        {
			// Only network stays here; the other five extra strings are handed to the base.
			_network = network;
        }

        /// <summary>
        /// Backing field for Network, which can be replaced after construction.
        /// </summary>
        private string _network;
        public string Network
        {
			get
			{
				return _network;
			}
			set
			{
				_network = value;
			}
        }
    }
}
