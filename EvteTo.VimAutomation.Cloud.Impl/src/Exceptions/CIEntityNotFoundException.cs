/*
 * Exception for a cloud entity that could not be found, which keeps the requested id in its own
 * field and overrides Id to return it. The two id-taking constructors use the error id
 * Core_CloudImpl_EntityNotFound, the ObjectNotFound category and a resource message formatted with
 * the id. The third constructor takes the error id and message directly.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions
{
   public class CIEntityNotFoundException : Cloud.Types.V1.Exceptions.CIEntityNotFoundException
   {
      /// <summary>
      /// Overriding Id of CIEntity, because exceptions are created earlier than the entity.
      /// </summary>
      public override string Id
      {
         [DebuggerStepThrough]
         get
         {
            // Null when the errorId and message constructor was used, because only the id-taking
            // constructors set _id.
            return _id;
         }
      }
   
      /// <summary>
      /// The id is also passed to the base as the target object.
      /// </summary>
      public CIEntityNotFoundException(string id)
          : base("Core_CloudImpl_EntityNotFound", ErrorCategory.ObjectNotFound, string.Format(Impl.Resources.Strings.Core_CloudImpl_EntityNotFound, id), VimExceptionSeverity.Terminating, id, null, null, null)
      {
         _id = id;
      }

      public CIEntityNotFoundException(string id, System.Exception innerException)
          : base("Core_CloudImpl_EntityNotFound", ErrorCategory.ObjectNotFound, string.Format(Impl.Resources.Strings.Core_CloudImpl_EntityNotFound, id), VimExceptionSeverity.Terminating, id, innerException, null, null)
      {
         _id = id;
      }    
      public CIEntityNotFoundException(string errorId, string message)
          : base(errorId,ErrorCategory.ObjectNotFound, message, VimExceptionSeverity.Terminating, null, null, null, null)       
      {
      }

      /// <summary>
      ///    Gets the id of an exception related object
      /// </summary>
      private readonly string _id;
   }
}
