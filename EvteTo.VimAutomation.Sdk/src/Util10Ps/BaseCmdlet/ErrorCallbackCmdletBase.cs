using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using PsExceptionHelper = EvteTo.VimAutomation.Sdk.Util10Ps.ErrorHandling.ExceptionHelper;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Base of the project's cmdlets: Begin/Process/EndProcessingErrorHandled run with the cmdlet's
   /// bottom error callback installed, which writes non-terminating errors to the pipeline; a
   /// terminating error ends the cmdlet as a terminating error record.
   /// </summary>
   public abstract class ErrorCallbackCmdletBase : PSCmdlet, MessageSink
   {
      protected readonly ErrorCallback _bottomErrorCallback;
      protected internal ParameterBackupHelper _parameterBackupHelper;
      protected MessageHelper _messageHelper;

      private readonly CmdletUsageInfo _usageInfo = new CmdletUsageInfo();
      private readonly List<string> _obsoleteWarnings = new List<string>();
      private readonly HashSet<string> _writtenObsoleteWarnings = new HashSet<string>();

      protected ErrorCallbackCmdletBase()
      {
         _bottomErrorCallback = new BottomErrorCallback(this);
         _parameterBackupHelper = new ParameterBackupHelper(this);
         _messageHelper = new MessageHelper(this, _parameterBackupHelper);
      }

      public MessageHelper MessageHelper
      {
         get { return _messageHelper; }
      }

      public CmdletUsageInfo UsageInfo
      {
         get { return _usageInfo; }
      }

      /// <summary>
      /// Whether the warnings of obsolete parameters and properties are written.
      /// </summary>
      protected virtual bool DisplayObsoleteWarnings
      {
         get { return true; }
      }

      /// <summary>
      /// Keeps an obsolete/deprecation warning (e.g. from a parameter setter, where nothing may be
      /// written yet); it is written once, at the next processing step.
      /// </summary>
      protected void RegisterObsoleteWarning(string warning, bool buildParameterSetWarning)
      {
         lock (_obsoleteWarnings)
         {
            _obsoleteWarnings.Add(warning);
         }
      }

      /// <summary>
      /// Runs parameter assignments of the framework (not of the user): the obsolete warnings their
      /// setters register are dropped.
      /// </summary>
      protected void RunWithoutObsoleteWarnings(Action action)
      {
         int count;
         lock (_obsoleteWarnings)
         {
            count = _obsoleteWarnings.Count;
         }
         action();
         lock (_obsoleteWarnings)
         {
            _obsoleteWarnings.RemoveRange(count, _obsoleteWarnings.Count - count);
         }
      }

      protected override void BeginProcessing()
      {
         RunErrorHandled(BeginProcessingErrorHandled);
      }

      protected override void ProcessRecord()
      {
         RunErrorHandled(ProcessRecordErrorHandled, true);
      }

      protected override void EndProcessing()
      {
         RunErrorHandled(EndProcessingErrorHandled);
      }

      /// <summary>
      /// Records the parameters bound so far (those first seen while processing a record came from
      /// the pipeline) and the time of the step.
      /// </summary>
      private void TrackUsage(bool processRecord, TimeSpan duration)
      {
         foreach (string name in MyInvocation.BoundParameters.Keys)
         {
            if (!_usageInfo.ParametersUsed.Exists(p => p.Name == name))
            {
               _usageInfo.ParametersUsed.Add(new ParameterUsageInfo { Name = name, FromPipelie = processRecord });
            }
         }
         if (processRecord)
         {
            _usageInfo.ProcessRecordCalls++;
            _usageInfo.TotalProcessRecordTime += duration;
         }
      }

      protected virtual void BeginProcessingErrorHandled()
      {
      }

      protected virtual void ProcessRecordErrorHandled()
      {
      }

      protected virtual void EndProcessingErrorHandled()
      {
      }

      /// <summary>
      /// Shows a reported error that does not stop the cmdlet: as a warning, verbose or debug message
      /// by its severity, else as an error record.
      /// </summary>
      protected virtual void WriteNonTerminatingEventToUi(VimException ex)
      {
         _messageHelper.WriteNonTerminatingEventToUi(ex);
      }

      /// <summary>
      /// Runs the step with the message sink and bottom callback of this cmdlet on the thread.
      /// </summary>
      protected void RunErrorHandled(Action step, bool isProcessRecord = false)
      {
         MessageSink previousSink = ExceptionHelper.CurrentMessageSink;
         MessageHelper previousHelper = MessageHelper.Current;
         ExceptionHelper.CurrentMessageSink = this;
         MessageHelper.Current = _messageHelper;
         DateTime start = DateTime.Now;
         if (_usageInfo.BeginProcessingStartTime == default(DateTime))
         {
            _usageInfo.BeginProcessingStartTime = start;
         }
         try
         {
            WriteRegisteredObsoleteWarnings();
            using (new ErrorCallbackScope(_bottomErrorCallback))
            {
               step();
            }
            WriteRegisteredObsoleteWarnings();
         }
         catch (VimException ex)
         {
            _messageHelper.CountTerminatingError(ex);
            ThrowTerminatingError(PsExceptionHelper.VimExceptionToErrorRecord(ex));
         }
         finally
         {
            TrackUsage(isProcessRecord, DateTime.Now - start);
            ExceptionHelper.CurrentMessageSink = previousSink;
            MessageHelper.Current = previousHelper;
         }
      }

      private void WriteRegisteredObsoleteWarnings()
      {
         List<string> warnings;
         lock (_obsoleteWarnings)
         {
            warnings = new List<string>(_obsoleteWarnings);
            _obsoleteWarnings.Clear();
         }
         if (!DisplayObsoleteWarnings)
         {
            return;
         }
         foreach (string warning in warnings)
         {
            if (_writtenObsoleteWarnings.Add(warning))
            {
               WriteWarning(warning);
            }
         }
      }

      void MessageSink.WriteVerbose(string message)
      {
         WriteVerbose(message);
      }

      void MessageSink.WriteDebug(string message)
      {
         WriteDebug(message);
      }

      void MessageSink.WriteWarning(string message)
      {
         WriteWarning(message);
      }

      /// <summary>
      /// Last callback of the stack: terminating errors are left to be thrown; the others are shown.
      /// </summary>
      private class BottomErrorCallback : ErrorCallback
      {
         private readonly ErrorCallbackCmdletBase _cmdlet;

         public BottomErrorCallback(ErrorCallbackCmdletBase cmdlet)
         {
            _cmdlet = cmdlet;
         }

         public bool ProcessError(VimException ex)
         {
            if (ErrorService.IsTerminating(ex.Severity))
            {
               return false;
            }
            _cmdlet.WriteNonTerminatingEventToUi(ex);
            return true;
         }
      }
   }
}
