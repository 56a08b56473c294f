/*
 * Defines a fault type derived from NotEnoughCpus that adds a host string. The constructor passes
 * the CPU counts to NotEnoughCpus, so NumCpuDest and NumCpuVm read them back from the parent's
 * fields, while host is kept here.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotEnoughLogicalCpus :
		NotEnoughCpus
	{ 
		#region Private Members. 

		private String _host;

		#endregion
		
		public NotEnoughLogicalCpus(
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
			Int32 numCpuDest, 
			Int32 numCpuVm, 
			String host) : 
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
			numCpuDest, 
			numCpuVm)
		{
			// host is set after both counts are stored by the parent constructor; null is
			// accepted.
			_host = host;
		}

		public String Host
		{
			get
			{
				return _host;
			}

			set
			{
				_host = value;
			}
		}
	}
}
