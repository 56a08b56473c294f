/*
 * Defines a PatchNotApplicable fault with one extra list of strings. The constructor forwards
 * thirteen arguments, patchID last, to PatchNotApplicable. It then keeps supersede in a private
 * field that is read and replaced through the Supersede property.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchSuperseded : PatchNotApplicable
    {
        private List<string> _supersede;

        public PatchSuperseded(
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
                List<string> supersede
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, patchID)
        {
            // Stored after the base constructor returns. The reference is kept, so the caller's
            // list and Supersede are the same object.
            _supersede = supersede;
        }

        /// <summary>
        /// The setter may assign null or a different list at any time.
        /// </summary>
        public List<string> Supersede 
        {
            get { return _supersede; }
            set { _supersede = value; }
        }
    }
}
