using System.Collections;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Enumerates a stream; an error raised while enumerating is reported through the error service
   /// and ends this stream only, so the caller goes on with its other streams.
   /// </summary>
   public class ErrorHandledStream<T> : IEnumerable<T>
   {
      private readonly IEnumerable<T> _stream;

      public ErrorHandledStream(IEnumerable<T> stream)
      {
         _stream = stream;
      }

      public IEnumerator<T> GetEnumerator()
      {
         if (_stream == null)
         {
            yield break;
         }
         IEnumerator<T> enumerator = _stream.GetEnumerator();
         try
         {
            while (true)
            {
               T current;
               try
               {
                  if (!enumerator.MoveNext())
                  {
                     yield break;
                  }
                  current = enumerator.Current;
               }
               catch (VimException ex)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                  yield break;
               }
               yield return current;
            }
         }
         finally
         {
            enumerator.Dispose();
         }
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }
}
