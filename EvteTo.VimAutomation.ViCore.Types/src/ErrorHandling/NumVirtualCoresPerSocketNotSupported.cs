/*
 * Defines a fault type derived from VirtualHardwareCompatibilityIssue that records two per-socket
 * core counts, maxSupportedCoresPerSocketDest and numCoresPerSocketVm. The constructor forwards
 * the twelve shared arguments to the base and stores both counts, which public properties read and
 * overwrite.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NumVirtualCoresPerSocketNotSupported :
		VirtualHardwareCompatibilityIssue
	{ 
		#region Private Members. 

		private Int32 _maxSupportedCoresPerSocketDest;
		private Int32 _numCoresPerSocketVm;

		#endregion
		
		public NumVirtualCoresPerSocketNotSupported(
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
			Int32 maxSupportedCoresPerSocketDest, 
			Int32 numCoresPerSocketVm) : 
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
			// Nothing compares the two values; a pair such as 8 and 16 is stored as given, and
			// zero or negative values are accepted too.
			_maxSupportedCoresPerSocketDest = maxSupportedCoresPerSocketDest;
			_numCoresPerSocketVm = numCoresPerSocketVm;
		}

		/// <summary>
		/// Being Int32, this cannot hold null; a caller without a value must still pass some
		/// number.
		/// </summary>
		public Int32 MaxSupportedCoresPerSocketDest
		{
			get
			{
				return _maxSupportedCoresPerSocketDest;
			}

			set
			{
				_maxSupportedCoresPerSocketDest = value;
			}
		}

		public Int32 NumCoresPerSocketVm
		{
			get
			{
				return _numCoresPerSocketVm;
			}

			set
			{
				_numCoresPerSocketVm = value;
			}
		}
	}
}
