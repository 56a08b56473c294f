/*
 * Represents a fault for an unavailable license source. It is a NotEnoughLicenses subtype that
 * carries one extra value, typed object, next to the shared fault arguments.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class LicenseSourceUnavailable : NotEnoughLicenses
   {
      /// <summary>
      /// Typed object, so any value or null is accepted, and no cast or shape check happens here.
      /// </summary>
      private object _licenseSourceInternal;

      /// <summary>
      /// Hands the twelve shared arguments to NotEnoughLicenses unchanged, then keeps
      /// licenseSourceInternal exactly as passed.
      /// </summary>
      public LicenseSourceUnavailable(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, object licenseSourceInternal) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _licenseSourceInternal = licenseSourceInternal;
      }

      /// <summary>
      /// Readers must cast the value themselves, since it comes back as object.
      /// </summary>
      public object LicenseSourceInternal
      {
         get => _licenseSourceInternal;
         set => _licenseSourceInternal = value;
      }
   }
}
