/*
 * Reports a stale object by building the message from a resource format and the object's Name and
 * attaching the object and connection id; a null object throws NullReferenceException while the
 * message is built.
 */
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions {
   public class StaleObjectExceptionImpl : StaleObjectException {
      public StaleObjectExceptionImpl(string errorId, NamedObjectInterop staleObject, string connectionId)
         : base(
            errorId,
            string.Format(Strings.Cloud_StaleObjectException_Message, staleObject.Name),
            VimExceptionSeverity.Error,
            staleObject,
            connectionId) {
      }
   }
}
