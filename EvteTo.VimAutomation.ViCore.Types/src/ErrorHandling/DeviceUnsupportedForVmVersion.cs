/*
 * Extends InvalidDeviceSpec with current and expected version strings. The first fourteen
 * constructor arguments go to InvalidDeviceSpec, then the two versions are stored here and exposed
 * through get/set properties.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class DeviceUnsupportedForVmVersion : InvalidDeviceSpec
   {
      /// <summary>
      /// Versions are plain strings with no parsing or ordering, so comparing CurrentVersion with
      /// ExpectedVersion is left to the reader; an ordinal string compare of "9" and "10" would put
      /// "10" first.
      /// </summary>
      private string _currentVersion;
      private string _expectedVersion;

      public DeviceUnsupportedForVmVersion(
         string errorId,
         VimException.ErrorCategory errorCategory,
         string message,
         VimException.VimExceptionSeverity severity,
         object targetObject,
         System.Exception innerException,
         string recommendedAction,
         string connectionId,
         string dynamicType,
         List<object> dynamicPropertyInternal,
         VimException.MethodFault faultCause,
         List<VimException.LocalizableMessage> faultMessage,
         string property,
         int deviceIndex,
         string currentVersion,
         string expectedVersion)
         :base(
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
         faultMessage,
         property,
         deviceIndex)
      {
         // Stored after the base has kept property and deviceIndex.
         this._currentVersion = currentVersion;
         this._expectedVersion = expectedVersion;
      }

      public string CurrentVersion
      {
         get { return this._currentVersion; }
         set { this._currentVersion = value; }
      }

      public string ExpectedVersion
      {
         get { return this._expectedVersion; }
         set { this._expectedVersion = value; }
      }
   }
}
