using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using PsExceptionHelper = EvteTo.VimAutomation.Sdk.Util10Ps.ErrorHandling.ExceptionHelper;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Writes a cmdlet's errors and warnings and counts what it wrote. The static members write to the
   /// cmdlet running on the current thread.
   /// </summary>
   public class MessageHelper
   {
      [ThreadStatic]
      private static MessageHelper t_current;

      private readonly Action<ErrorRecord> _writeError;
      private readonly Action<string> _writeWarning;
      private readonly Action<string> _writeVerbose;
      private readonly Action<string> _writeDebug;
      private readonly ParameterBackupHelper _parameterBackupHelper;
      private readonly List<string> _nonTerminatingErrorIds = new List<string>();
      private readonly List<string> _terminatingErrorIds = new List<string>();
      private readonly HashSet<string> _writtenObsoleteWarnings = new HashSet<string>();
      private readonly HashSet<string> _filterNotFoundValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      private int _warningsSent;

      public MessageHelper(Cmdlet cmdlet, ParameterBackupHelper parameterBackupHelper)
      {
         _writeError = cmdlet.WriteError;
         _writeWarning = cmdlet.WriteWarning;
         _writeVerbose = cmdlet.WriteVerbose;
         _writeDebug = cmdlet.WriteDebug;
         _parameterBackupHelper = parameterBackupHelper;
      }

      /// <summary>
      /// A helper that writes through a provider.
      /// </summary>
      public MessageHelper(System.Management.Automation.Provider.CmdletProvider provider)
      {
         _writeError = provider.WriteError;
         _writeWarning = provider.WriteWarning;
         _writeVerbose = provider.WriteVerbose;
         _writeDebug = provider.WriteDebug;
      }

      /// <summary>
      /// The helper of the cmdlet running on the current thread (null when none).
      /// </summary>
      public static MessageHelper Current
      {
         get { return t_current; }
         set { t_current = value; }
      }

      public List<string> NonTerminatingErrorIDs
      {
         get { return _nonTerminatingErrorIds; }
      }

      public int NonTerminatingErrorsSent
      {
         get { return _nonTerminatingErrorIds.Count; }
      }

      public List<string> TerminatingErrorIDs
      {
         get { return _terminatingErrorIds; }
      }

      public int TerminatingErrorsSent
      {
         get { return _terminatingErrorIds.Count; }
      }

      public int WarningsSent
      {
         get { return _warningsSent; }
      }

      /// <summary>
      /// Whether a name filter of a service (CommonUtil.FilterStream) already reported the value as
      /// matching nothing.
      /// </summary>
      public bool IsReportedNotFoundByFilter(object value)
      {
         return value != null && _filterNotFoundValues.Contains(value.ToString());
      }

      public void WriteNonTerminatingError(VimException ex)
      {
         // A value the name filters report on several connections is written once.
         if (ex.ErrorId == "Core_CommonUtil_FilterStream_ObjectNotFound" && ex.TargetObject != null &&
             !_filterNotFoundValues.Add(ex.TargetObject.ToString()))
         {
            return;
         }
         _nonTerminatingErrorIds.Add(ex.ErrorId);
         _writeError(PsExceptionHelper.VimExceptionToErrorRecord(ex));
      }

      /// <summary>
      /// Writes the error of the connection: a VimException as it is, any other exception wrapped in
      /// one that carries the connection id.
      /// </summary>
      public void WriteNonTerminatingError(Exception ex, string connectionId)
      {
         VimException vimException = ex as VimException;
         if (vimException == null)
         {
            vimException = new VimException("Core_MessageHelper_WriteNonTerminatingError_UnexpectedError", ErrorCategory.NotSpecified,
               ex.Message, VimExceptionSeverity.NonTerminating, null, ex, null, connectionId);
         }
         WriteNonTerminatingError(vimException);
      }

      /// <summary>
      /// Shows the error by its severity: warnings as warnings, informational ones as verbose and
      /// debug ones as debug messages, the rest as error records.
      /// </summary>
      public void WriteNonTerminatingEventToUi(VimException ex)
      {
         switch (ex.Severity)
         {
            case VimExceptionSeverity.Warning:
            case VimExceptionSeverity.Exclamation:
               WriteWarningMessage(ex.Message);
               break;
            case VimExceptionSeverity.Info:
            case VimExceptionSeverity.Informational:
            case VimExceptionSeverity.VerboseError:
               _writeVerbose(ex.Message);
               break;
            case VimExceptionSeverity.Debug:
            case VimExceptionSeverity.VimDebug:
            case VimExceptionSeverity.Diagnostic:
               _writeDebug(ex.Message);
               break;
            default:
               WriteNonTerminatingError(ex);
               break;
         }
      }

      public void WriteWarningMessage(string message)
      {
         _warningsSent++;
         _writeWarning(message);
      }

      internal void CountTerminatingError(VimException ex)
      {
         _terminatingErrorIds.Add(ex.ErrorId);
      }

      /// <summary>
      /// Writes a warning through the cmdlet running on this thread, or from a worker thread through
      /// its message sink (none: nothing is written).
      /// </summary>
      public static void WriteWarning(string message)
      {
         MessageHelper current = t_current;
         if (current != null)
         {
            current.WriteWarningMessage(message);
         }
         else if (Util10.ErrorHandling.ExceptionHelper.CurrentMessageSink != null)
         {
            Util10.ErrorHandling.ExceptionHelper.CurrentMessageSink.WriteWarning(message);
         }
      }

      /// <summary>
      /// Writes the warning of an obsolete (or deprecated) member once per cmdlet run.
      /// </summary>
      public static void WriteObsoleteWarning(string message, bool deprecated)
      {
         MessageHelper current = t_current;
         if (current != null && current._writtenObsoleteWarnings.Add(message))
         {
            // A command further down the pipeline may be reading the member: the cmdlet may not write then.
            try { current.WriteWarningMessage(message); }
            catch (PSInvalidOperationException) { current._writtenObsoleteWarnings.Remove(message); }
         }
      }

      /// <summary>
      /// Stops the cmdlet: it needs a connection and there is none.
      /// </summary>
      public static void ThrowNotConnectedError()
      {
         throw new VimException("Core_BaseCmdlet_NotConnectedError", ErrorCategory.NotConnected,
            "You are not currently connected to any servers. Please connect first using a Connect cmdlet.",
            VimExceptionSeverity.Terminating);
      }
   }
}
