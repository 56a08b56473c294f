/*
 * Extends NotEnoughLicenses with three values describing an expired license: a feature string, an
 * integer count and an expiration date. The constructor passes the twelve shared fault arguments
 * to the base constructor and stores the last three in private fields. The Feature, Count and
 * ExpirationDate properties read those fields and overwrite them directly.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class ExpiredFeatureLicense : NotEnoughLicenses
    {
        private string _feature;
        private int _count;
        private DateTime _expirationDate;

        // Constructors
        public ExpiredFeatureLicense(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string feature, int count, DateTime expirationDate ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // No check is made here, so a null feature, a negative count or DateTime.MinValue are
            // stored exactly as given and come back unchanged from the properties.
            _feature = feature;
            _count = count;
            _expirationDate = expirationDate;
        }

        public string Feature
        {
            get { return _feature; }
            set { _feature = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }

    }

}
