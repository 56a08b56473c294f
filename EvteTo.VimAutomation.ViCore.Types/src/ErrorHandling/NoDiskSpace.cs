/*
 * Extends FileFault with a datastore string. The file argument is forwarded with the twelve shared
 * fault arguments to the base, while datastore is kept in this class's own field behind a
 * read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoDiskSpace : FileFault
    {
		public NoDiskSpace (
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
			string file, 
			string datastore) : base(errorId, 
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
				file)
        {
			// Only datastore is stored locally; file is not kept here.
			_datastore = datastore;
        }

        /// <summary>
        /// Backing field for Datastore; both the constructor and the setter accept null.
        /// </summary>
        private string _datastore;
        public string Datastore
        {
			get
			{
				return _datastore;
			}
			set
			{
				_datastore = value;
			}
        }
    }
}
