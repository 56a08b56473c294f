/*
 * Defines a fault type derived from VirtualHardwareCompatibilityIssue that records
 * maxSupportedVcpusDest and numCpuVm. It has the same shape as
 * NumVirtualCoresPerSocketNotSupported: the twelve shared arguments go to the base, and the two
 * counts go into private fields behind read-write properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NumVirtualCpusNotSupported :
		VirtualHardwareCompatibilityIssue
	{ 
		#region Private Members. 

		private Int32 _maxSupportedVcpusDest;
		private Int32 _numCpuVm;

		#endregion
		
		public NumVirtualCpusNotSupported(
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
			Int32 maxSupportedVcpusDest, 
			Int32 numCpuVm) : 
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
			// The counts are stored as given with no comparison, so a pair like 8 and 4 is kept
			// even though the second is lower.
			_maxSupportedVcpusDest = maxSupportedVcpusDest;
			_numCpuVm = numCpuVm;
		}

		public Int32 MaxSupportedVcpusDest
		{
			get
			{
				return _maxSupportedVcpusDest;
			}

			set
			{
				_maxSupportedVcpusDest = value;
			}
		}

		public Int32 NumCpuVm
		{
			get
			{
				return _numCpuVm;
			}

			set
			{
				_numCpuVm = value;
			}
		}
	}
}
