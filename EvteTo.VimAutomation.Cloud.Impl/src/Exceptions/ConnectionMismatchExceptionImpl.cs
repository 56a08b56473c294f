/*
 * Builds the error reported for a connection mismatch. The message is filled from a resource
 * format with the parameter names and the involved connections, each list turned into text by
 * EnumerableToString. The category is InvalidArgument, severity is Error, and every remaining
 * argument, entity and connection id included, is null.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions {
   public class ConnectionMismatchExceptionImpl : ConnectionMismatchException {
      public ConnectionMismatchExceptionImpl(IList<string> parameterNameList, IList<string> involvedConnectionList)
         : base(
            "Cloud_ConnectionMismatchException",
            ErrorCategory.InvalidArgument,
            string.Format(
               Strings.Cloud_ConnectionMismatchException_Message,
               parameterNameList.EnumerableToString(),
               involvedConnectionList.EnumerableToString()),
            VimExceptionSeverity.Error,
            null,
            null,
            null,
            null) {
      }
   }
}
