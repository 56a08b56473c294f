/*
 * Carries a CustomizationFault plus a Vm string and an integer disk index. The constructor
 * forwards the twelve shared fault arguments to the base and stores the two extras in fields
 * exposed through read-write properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class MountError : CustomizationFault
    {
		public MountError (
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
			string vm, 
			int diskIndex) : base(errorId, 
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
			// Neither value is checked, so a null Vm or a negative index is stored as passed.
			_vm = vm;
			_diskIndex = diskIndex;
        }

        private string _vm;
        public string Vm
        {
			get
			{
				return _vm;
			}
			set
			{
				_vm = value;
			}
        }
        /// <summary>
        /// Holds whatever index the caller supplied; nothing here ties it to a numbering base or a
        /// range.
        /// </summary>
        private int _diskIndex;
        public int DiskIndex
        {
			get
			{
				return _diskIndex;
			}
			set
			{
				_diskIndex = value;
			}
        }
    }
}
