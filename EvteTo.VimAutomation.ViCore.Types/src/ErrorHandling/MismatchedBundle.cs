/*
 * Represents a VimFault for a bundle that does not match a host. It holds a uuid and a build
 * number for the bundle, and another pair for the host, all given to the constructor. The type
 * only stores these values and never compares them.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MismatchedBundle : VimFault
   {
      /// <summary>
      /// The two uuid strings are kept as text, not parsed.
      /// </summary>
      private string _bundleUuid;
      private string _hostUuid;
      /// <summary>
      /// The two build numbers are plain ints, 0 by default.
      /// </summary>
      private int _bundleBuildNumber;
      private int _hostBuildNumber;

      /// <summary>
      /// Passes the twelve shared arguments to VimFault, then stores the four values in order.
      /// Nothing checks that they differ: bundle build 100 and host build 100 are stored together
      /// just the same.
      /// </summary>
      public MismatchedBundle(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string bundleUuid, string hostUuid, int bundleBuildNumber, int hostBuildNumber) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _bundleUuid = bundleUuid;
         _hostUuid = hostUuid;
         _bundleBuildNumber = bundleBuildNumber;
         _hostBuildNumber = hostBuildNumber;
      }

      public string BundleUuid
      {
         get => _bundleUuid;
         set => _bundleUuid = value;
      }

      public string HostUuid
      {
         get => _hostUuid;
         set => _hostUuid = value;
      }

      /// <summary>
      /// Each build number can be set on its own, so a pair may be changed after construction.
      /// </summary>
      public int BundleBuildNumber
      {
         get => _bundleBuildNumber;
         set => _bundleBuildNumber = value;
      }

      public int HostBuildNumber
      {
         get => _hostBuildNumber;
         set => _hostBuildNumber = value;
      }
   }
}
