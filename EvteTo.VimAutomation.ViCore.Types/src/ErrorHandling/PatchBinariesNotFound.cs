/*
 * Carries a VimFault whose extra payload is a patch identifier plus a list of strings. The
 * constructor hands the first twelve arguments to the VimFault base, then stores patchID and
 * binary in private fields. The PatchID and Binary properties read and overwrite those fields
 * directly.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class PatchBinariesNotFound : VimFault
    {
        private string _patchID;
        private List<string> _binary;

        /// <summary>
        /// The twelve shared arguments go to the base before the body runs, so the two extra fields
        /// are set only after base construction finishes.
        /// </summary>
        public PatchBinariesNotFound(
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
            List<string> binary
            ): base(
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
                faultMessage
            )
        {
            _patchID = patchID;
            // The list reference is kept as given, so later changes to the caller's list show
            // through Binary, and a null stays null.
            _binary = binary;
        }

        public String PatchID 
        {
            get { return _patchID; }
            set { _patchID = value; }
        }

        public List<string> Binary 
        {
            get { return _binary; }
            set { _binary = value; }
        }
    }
}
