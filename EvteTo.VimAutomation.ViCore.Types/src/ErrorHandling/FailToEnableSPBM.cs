/*
 * Extends NotEnoughLicenses with two strings, cs and csName, and a list of objects for host
 * license states. The twelve shared arguments go unchanged to the base constructor. The remaining
 * three are kept in private fields behind read-write properties, with no checks on any of them.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FailToEnableSPBM : NotEnoughLicenses
    {
        private string _cs;
        private string _csName;
        private List<object> _hostLicenseStatesInternal;

        // Constructors
        public FailToEnableSPBM(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string cs, string csName, List<object> hostLicenseStatesInternal ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            _cs = cs;
            _csName = csName;
            // The list is held by reference and typed as object, so its elements get no type
            // checking here and readers must cast them; a null list stays null.
            _hostLicenseStatesInternal = hostLicenseStatesInternal;
        }

        public string Cs
        {
            get { return _cs; }
            set { _cs = value; }
        }

        public string CsName
        {
            get { return _csName; }
            set { _csName = value; }
        }

        public List<object> HostLicenseStatesInternal
        {
            get { return _hostLicenseStatesInternal; }
            set { _hostLicenseStatesInternal = value; }
        }

    }

}
