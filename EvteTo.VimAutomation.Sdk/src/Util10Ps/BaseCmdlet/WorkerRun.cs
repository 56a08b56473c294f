/*
 * Runs a CmdletWorker on a background thread and relays its output to the cmdlet thread. Before
 * the work starts, the thread installs the given error callbacks and message sink.
 * WorkerErrorCallback and WorkerMessageSink turn non-terminating errors and verbose, debug or
 * warning messages into WorkerError and WorkerMessage objects in a shared ThreadSafeList, in the
 * order they occur. WorkerRun keeps either the tasks the worker returns or the exception it threw,
 * then signals completion. Callers poll IsDone before reading Tasks or Failure.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// One worker running on its own thread, with the error callbacks of the cmdlet (the bottom one
   /// replaced by one that passes errors to the cmdlet thread).
   /// </summary>
   internal class WorkerRun
   {
      private readonly CmdletWorker _worker;
      /// <summary>
      /// A manual-reset event stays signalled once set, so IsDone never turns back to false.
      /// </summary>
      private readonly ManualResetEvent _done = new ManualResetEvent(false);
      private List<TaskInterop> _tasks;
      private Exception _failure;

      public WorkerRun(CmdletWorker worker)
      {
         _worker = worker;
      }

      public bool IsDone
      {
         // A zero timeout polls the event without blocking.
         get { return _done.WaitOne(0); }
      }

      public List<TaskInterop> Tasks
      {
         // Null until the worker returns, and stays null if it failed.
         get { return _tasks; }
      }

      public Exception Failure
      {
         get { return _failure; }
      }

      public void Start(ErrorCallback[] callbacks, MessageSink messageSink)
      {
         Thread thread = new Thread(() =>
         {
            try
            {
               // Callbacks and sink are set on the new thread before Run, so errors and messages
               // raised during Run reach them.
               CoreServiceFactory.CoreService.ErrorService.SetCallbacks(callbacks);
               ExceptionHelper.CurrentMessageSink = messageSink;
               _tasks = _worker.Run();
            }
            catch (Exception ex)
            {
               _failure = ex;
               VimException vimException = ex as VimException;
               if (vimException != null)
               {
                  // A failing VimException is also handed to the error service as a distributed
                  // terminating error.
                  CoreServiceFactory.CoreService.ErrorService.SetDistributedTerminatingError(vimException, true);
               }
            }
            finally
            {
               // Set in finally, after _tasks or _failure is written, so completion is signalled
               // on success and failure alike.
               _done.Set();
            }
         });
         // A background thread does not keep the process alive if the cmdlet ends first.
         thread.IsBackground = true;
         thread.Start();
      }
   }

   /// <summary>
   /// Bottom callback of a worker thread: shows nothing itself, it passes the error to the cmdlet
   /// thread; terminating errors are left to be thrown.
   /// </summary>
   internal class WorkerErrorCallback : ErrorCallback
   {
      private readonly ThreadSafeList _outputSink;

      public WorkerErrorCallback(ThreadSafeList outputSink)
      {
         _outputSink = outputSink;
      }

      public bool ProcessError(VimException ex)
      {
         // Terminating errors are not queued; false leaves them to be thrown.
         if (ErrorService.IsTerminating(ex.Severity))
         {
            return false;
         }
         // Queued for the cmdlet thread, and true marks the error handled here.
         _outputSink.Add(new WorkerError(ex));
         return true;
      }
   }

   internal class WorkerError
   {
      public WorkerError(VimException error)
      {
         Error = error;
      }

      public VimException Error { get; private set; }
   }

   internal enum WorkerMessageKind
   {
      Verbose,
      Debug,
      Warning
   }

   internal class WorkerMessage
   {
      public WorkerMessage(WorkerMessageKind kind, string text)
      {
         Kind = kind;
         Text = text;
      }

      public WorkerMessageKind Kind { get; private set; }

      public string Text { get; private set; }
   }

   internal class WorkerMessageSink : MessageSink
   {
      private readonly ThreadSafeList _outputSink;

      public WorkerMessageSink(ThreadSafeList outputSink)
      {
         _outputSink = outputSink;
      }

      public void WriteVerbose(string message)
      {
         // Each message is tagged with its kind, so the replay can write Verbose, Debug and
         // Warning separately.
         _outputSink.Add(new WorkerMessage(WorkerMessageKind.Verbose, message));
      }

      public void WriteDebug(string message)
      {
         _outputSink.Add(new WorkerMessage(WorkerMessageKind.Debug, message));
      }

      public void WriteWarning(string message)
      {
         _outputSink.Add(new WorkerMessage(WorkerMessageKind.Warning, message));
      }
   }
}
