/*
 * Exception for an entity id that could not be found; it carries the id and, when an inner
 * CloudException is given, that exception's Error.
 */
using EvteTo.VimAutomation.Cloud.Views.Resources;

namespace EvteTo.VimAutomation.Cloud.Views.Exceptions {
   public class EntityNotFoundException : CloudException {
      private string _id;

      public string Id {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _id; }
      }

      public EntityNotFoundException(string id, CloudException inner) : base(
         string.Format(Strings.Views_EntityNotFoundException_Msg,id),
            inner==null?null:inner.Error, inner ) 
      {
         this._id = id;
      }
   }
}
