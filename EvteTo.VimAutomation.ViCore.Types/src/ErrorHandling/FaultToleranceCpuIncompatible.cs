/*
 * Extends CpuIncompatible with three flags: model, family and stepping. The constructor takes
 * twenty arguments and forwards the first seventeen, in order, to CpuIncompatible: the twelve
 * shared fault arguments plus level, registerName, registerBits, desiredBits and host. It keeps
 * the last three booleans in private fields behind the Model, Family and Stepping properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FaultToleranceCpuIncompatible : CpuIncompatible
    {
        private bool _model;
        private bool _family;
        private bool _stepping;

        // Constructors
        public FaultToleranceCpuIncompatible(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int level, string registerName, string registerBits, string desiredBits, string host, bool model, bool family, bool stepping) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage,level,registerName,registerBits,desiredBits,host)
        {
            // Each flag is independent; the constructor does not require any of them to be true,
            // so all three may be false at once, and each setter changes only its own field.
            _model = model;
            _family = family;
            _stepping = stepping;
        }

        public bool Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public bool Family
        {
            get { return _family; }
            set { _family = value; }
        }

        public bool Stepping
        {
            get { return _stepping; }
            set { _stepping = value; }
        }

    }

}
