/*
 * Extends FileFault with a datastore string, a fileSize of type long and an optional maxFileSize.
 * The file argument goes, with the twelve shared fault arguments, to the FileFault constructor.
 * The other three stay in private fields that matching properties read and replace.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FileTooLarge : FileFault
    {
        private string _datastore;
        private long _fileSize;
        /// <summary>
        /// Nullable, so the fault can be built without a maximum; when null, MaxFileSize.HasValue
        /// is false and reading its Value throws InvalidOperationException.
        /// </summary>
        private Nullable<long> _maxFileSize;

        // Constructors
        public FileTooLarge(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string file, string datastore, long fileSize, Nullable<long> maxFileSize ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage,file)
        {
            _datastore = datastore;
            // Not compared with maxFileSize or checked for sign, so any long value, including zero
            // or a negative one, is kept.
            _fileSize = fileSize;
            _maxFileSize = maxFileSize;
        }

        public string Datastore
        {
            get { return _datastore; }
            set { _datastore = value; }
        }

        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        public Nullable<long> MaxFileSize
        {
            get { return _maxFileSize; }
            set { _maxFileSize = value; }
        }

    }

}
