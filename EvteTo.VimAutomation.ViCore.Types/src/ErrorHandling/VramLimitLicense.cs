/*
 * Represents a license limit on vRAM being exceeded, under the not-enough-licenses base. It has
 * the same shape as the VM limit case: one integer limit plus the shared fault arguments sent to
 * the base.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VramLimitLicense : NotEnoughLicenses
   {
      /// <summary>
      /// limit is kept as given after the base constructor runs, with no range check.
      /// </summary>
      public VramLimitLicense(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int limit) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _limit = limit;
      }



      #region Members

      /// <summary>
      /// Backs Limit, an int that cannot be null. Zero or a negative value is stored without
      /// change, and the setter can overwrite it.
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
