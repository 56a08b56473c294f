/*
 * Adds two integer counts, NumberOfNicsInSpec and NumberOfNicsInVM, to a CustomizationFault. The
 * twelve shared arguments go to the base constructor, and the counts are stored locally behind
 * read-write properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NicSettingMismatch : CustomizationFault
    {
		public NicSettingMismatch (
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
			int numberOfNicsInSpec, 
			int numberOfNicsInVM) : base(errorId, 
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
			// The counts are stored independently. Nothing here compares them or requires them to
			// differ, so equal values such as 2 and 2 are kept as given.
			_numberOfNicsInSpec = numberOfNicsInSpec;
			_numberOfNicsInVM = numberOfNicsInVM;
        }

        private int _numberOfNicsInSpec;
        public int NumberOfNicsInSpec
        {
			get
			{
				return _numberOfNicsInSpec;
			}
			set
			{
				_numberOfNicsInSpec = value;
			}
        }
        /// <summary>
        /// A plain int with no lower bound, so a negative count passes through unchanged.
        /// </summary>
        private int _numberOfNicsInVM;
        public int NumberOfNicsInVM
        {
			get
			{
				return _numberOfNicsInVM;
			}
			set
			{
				_numberOfNicsInVM = value;
			}
        }
    }
}
