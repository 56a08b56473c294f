/*
 * Represents a license limit on VMs being exceeded, as a kind of not-enough-licenses failure. It
 * adds one integer limit and passes the shared fault arguments to the base constructor.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmLimitLicense : NotEnoughLicenses
   {
      /// <summary>
      /// limit is stored after the base constructor has run, without a range check, so zero or a
      /// negative number is kept as given.
      /// </summary>
      public VmLimitLicense(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int limit) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _limit = limit;
      }



      #region Members

      /// <summary>
      /// Backs Limit. Being an int, it defaults to zero only if reset that way, and it can be
      /// changed through the setter.
      /// </summary>
      private int _limit;
      public int Limit
      {
        get { return _limit; }
        set { _limit = value; }
      }

      #endregion

   }
}
