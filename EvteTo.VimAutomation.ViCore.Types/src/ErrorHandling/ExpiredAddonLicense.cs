/*
 * Declares an exception type that derives from ExpiredFeatureLicense and adds no state or behavior
 * of its own. Its constructor forwards all fifteen arguments, in the same order, to
 * ExpiredFeatureLicense, which keeps feature, count and expirationDate and hands the first twelve
 * to NotEnoughLicenses, so the only thing this class adds is a distinct type to catch.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class ExpiredAddonLicense : ExpiredFeatureLicense
    {
        public ExpiredAddonLicense(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string feature, int count, DateTime expirationDate) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage,feature,count,expirationDate)
        {
        }
    }

}
