using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Routes reported errors through the callbacks of the current thread, top of the stack first.
   /// An error no callback handles is thrown.
   /// </summary>
   public class ErrorService
   {
      [ThreadStatic]
      private static Stack<ErrorCallback> t_callbacks;

      private VimException _distributedTerminatingError;

      public void PushCallback(ErrorCallback callback)
      {
         if (t_callbacks == null)
         {
            t_callbacks = new Stack<ErrorCallback>();
         }
         t_callbacks.Push(callback);
      }

      public ErrorCallback PopCallback()
      {
         return t_callbacks != null && t_callbacks.Count > 0 ? t_callbacks.Pop() : null;
      }

      /// <summary>
      /// The callbacks of the current thread, top first.
      /// </summary>
      public ErrorCallback[] GetCallbacks()
      {
         return t_callbacks != null ? t_callbacks.ToArray() : new ErrorCallback[0];
      }

      /// <summary>
      /// Installs the callbacks (top first, as GetCallbacks gives them) on the current thread, e.g. a
      /// worker thread that reports errors for the thread that started it.
      /// </summary>
      public void SetCallbacks(ErrorCallback[] callbacks)
      {
         t_callbacks = new Stack<ErrorCallback>();
         for (int i = callbacks.Length - 1; i >= 0; i--)
         {
            t_callbacks.Push(callbacks[i]);
         }
      }

      public void ProcessError(VimException ex)
      {
         if (t_callbacks != null)
         {
            foreach (ErrorCallback callback in t_callbacks.ToArray())
            {
               if (callback != null && callback.ProcessError(ex))
               {
                  return;
               }
            }
         }
         throw ex;
      }

      /// <summary>
      /// Reports the error so that it does not stop the cmdlet.
      /// </summary>
      public void ProcessErrorEnsureNonTerminating(VimException ex)
      {
         if (IsTerminating(ex.Severity))
         {
            ex.Severity = VimExceptionSeverity.NonTerminating;
         }
         ProcessError(ex);
      }

      /// <summary>
      /// Records a terminating error raised while work for several connections runs, so that the
      /// work for the other connections stops; with frontEndThrow the cmdlet throws it once they have.
      /// </summary>
      public void SetDistributedTerminatingError(VimException ex, bool frontEndThrow = false)
      {
         lock (this)
         {
            if (_distributedTerminatingError == null)
            {
               _distributedTerminatingError = ex;
               _distributedTerminatingErrorFrontEndThrow = frontEndThrow;
            }
         }
      }

      private bool _distributedTerminatingErrorFrontEndThrow;

      /// <summary>
      /// Takes the recorded terminating error (null when none) and clears it.
      /// </summary>
      public VimException TakeDistributedTerminatingError(out bool frontEndThrow)
      {
         lock (this)
         {
            VimException result = _distributedTerminatingError;
            frontEndThrow = _distributedTerminatingErrorFrontEndThrow;
            _distributedTerminatingError = null;
            _distributedTerminatingErrorFrontEndThrow = false;
            return result;
         }
      }

      /// <summary>
      /// Whether an error of this severity stops the cmdlet.
      /// </summary>
      public static bool IsTerminating(VimExceptionSeverity severity)
      {
         switch (severity)
         {
            case VimExceptionSeverity.Terminating:
            case VimExceptionSeverity.CmdletTerminatingError:
            case VimExceptionSeverity.Fatal:
            case VimExceptionSeverity.SEVERITY_FATAL:
            case VimExceptionSeverity.HighestSeverity:
            case VimExceptionSeverity.Critical:
            case VimExceptionSeverity.NonRecoverable:
            case VimExceptionSeverity.NonRecoverableError:
            case VimExceptionSeverity.SevereError:
            case VimExceptionSeverity.ErrorSevere:
            case VimExceptionSeverity.SystemError:
               return true;
            default:
               return false;
         }
      }
   }
}
