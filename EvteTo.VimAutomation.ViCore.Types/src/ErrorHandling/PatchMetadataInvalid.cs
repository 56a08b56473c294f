/*
 * Serves as a VimFault that records a patch identifier and a list of strings, and as the base that
 * PatchMetadataCorrupted and PatchMetadataNotFound build on. Its constructor sends the twelve
 * shared arguments to VimFault, then saves patchID and metaData. The subtypes pass their values
 * through here rather than keeping fields of their own.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchMetadataInvalid : VimFault
    {
        private string _patchID;
        private List<String> _metaData;
        /// <summary>
        /// This is the only constructor, so subtypes must call it, and every instance starts with
        /// both fields assigned from arguments.
        /// </summary>
        public PatchMetadataInvalid(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List<VimException.LocalizableMessage> faultMessage,
            string patchID,
            List<String> metaData
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _patchID = patchID;
            // The list reference is kept as given, and null or empty lists are stored unchanged.
            _metaData = metaData;
        }

        public string PatchID 
        {
            get { return _patchID; }
            set { _patchID = value; }
        }

        public List<string> MetaData
        {
            get { return _metaData; }
            set { _metaData = value; }
        }
    }
}
