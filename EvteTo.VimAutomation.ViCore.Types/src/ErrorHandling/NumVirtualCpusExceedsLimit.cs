/*
 * Defines a fault type derived from InsufficientResourcesFault that records one CPU count. The
 * constructor passes the twelve shared arguments to the base and keeps maxSupportedVcpus in a
 * private field read and replaced through MaxSupportedVcpus.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NumVirtualCpusExceedsLimit :
		InsufficientResourcesFault
	{ 
		#region Private Members. 

		private Int32 _maxSupportedVcpus;

		#endregion
		
		public NumVirtualCpusExceedsLimit(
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
			Int32 maxSupportedVcpus) : 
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
			faultMessage)
		{
			// The count is stored without range checks; zero or a negative number is kept as
			// given.
			_maxSupportedVcpus = maxSupportedVcpus;
		}

		/// <summary>
		/// The setter changes only this private field; the base class sees no change.
		/// </summary>
		public Int32 MaxSupportedVcpus
		{
			get
			{
				return _maxSupportedVcpus;
			}

			set
			{
				_maxSupportedVcpus = value;
			}
		}
	}
}
