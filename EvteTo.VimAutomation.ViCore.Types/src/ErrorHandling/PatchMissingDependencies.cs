/*
 * Represents a PatchNotApplicable fault that also lists two sets of prerequisites as strings. The
 * constructor passes thirteen arguments, ending with patchID, to PatchNotApplicable, then stores
 * prerequisitePatch and prerequisiteLib in private fields. PrerequisitePatch and PrerequisiteLib
 * read and replace those fields with no copying or checks.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchMissingDependencies : PatchNotApplicable
    {
        private List<string> _prerequisitePatch;
        private List<string> _prerequisiteLib;
        /// <summary>
        /// Both lists are taken by reference. An empty list and a null list are both accepted and
        /// kept as passed, so readers of either property must handle null.
        /// </summary>
        public PatchMissingDependencies(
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
                List<string> prerequisitePatch,
                List<string> prerequisiteLib
         )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, patchID)
        {
            _prerequisitePatch = prerequisitePatch;
            _prerequisiteLib = prerequisiteLib;
        }

        public List<string> PrerequisitePatch 
        {
            get { return _prerequisitePatch;}
            set { _prerequisitePatch = value; }
        }

        public List<string> PrerequisiteLib
        {
            get { return _prerequisiteLib; }
            set { _prerequisiteLib = value; }
        }
    }
}
