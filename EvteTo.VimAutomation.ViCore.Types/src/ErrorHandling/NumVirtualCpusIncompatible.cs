/*
 * Defines a fault type derived from VmConfigFault that records a reason string and a CPU count.
 * The constructor forwards the twelve shared arguments to VmConfigFault and stores reason and
 * numCpu in private fields with read-write properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NumVirtualCpusIncompatible :
		VmConfigFault
	{ 
		#region Private Members. 

		private String _reason;
		private Int32 _numCpu;

		#endregion
		
		/// <summary>
		/// reason is a reference type and may be null, while numCpu is an Int32 that always holds
		/// some number, so only Reason can come back null.
		/// </summary>
		public NumVirtualCpusIncompatible(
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
			String reason, 
			Int32 numCpu) : 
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
			_reason = reason;
			_numCpu = numCpu;
		}

		public String Reason
		{
			get
			{
				return _reason;
			}

			set
			{
				_reason = value;
			}
		}

		public Int32 NumCpu
		{
			get
			{
				return _numCpu;
			}

			set
			{
				_numCpu = value;
			}
		}
	}
}
