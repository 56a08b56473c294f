/*
 * Defines a fault type derived from VirtualHardwareCompatibilityIssue that records two CPU counts,
 * numCpuDest and numCpuVm. The constructor forwards the twelve shared arguments to the base and
 * stores both counts; NotEnoughLogicalCpus builds on it by passing its own counts through this
 * constructor.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotEnoughCpus :
		VirtualHardwareCompatibilityIssue
	{ 
		#region Private Members. 

		private Int32 _numCpuDest;
		private Int32 _numCpuVm;

		#endregion
		
		public NotEnoughCpus(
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
			// No relation between the counts is enforced; for example 4 and 8 are stored exactly
			// as given, as are zero or negative values.
			_numCpuDest = numCpuDest;
			_numCpuVm = numCpuVm;
		}

		public Int32 NumCpuDest
		{
			get
			{
				return _numCpuDest;
			}

			set
			{
				_numCpuDest = value;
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
