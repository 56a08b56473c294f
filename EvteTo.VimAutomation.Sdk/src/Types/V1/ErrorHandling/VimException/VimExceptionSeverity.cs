namespace EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException
{
   /// <summary>
   /// How severe a VimException is. Terminating-like values stop the cmdlet; the rest are reported
   /// and the cmdlet goes on (see IsTerminating in ExceptionHelper).
   /// </summary>
   public enum VimExceptionSeverity
   {
      Error,
      NonTerminating,
      NonCritical,
      Warning,
      Info,
      Informational,
      Debug,
      VimDebug,
      Diagnostic,
      VerboseError,
      Minor,
      Recoverable,
      Cancel,
      Caller,
      Application,
      Exclamation,
      High,
      Unexpected,
      SystemError,
      SevereError,
      ErrorSevere,
      Critical,
      NonRecoverable,
      NonRecoverableError,
      Terminating,
      CmdletTerminatingError,
      Fatal,
      SEVERITY_FATAL,
      HighestSeverity,
      // A fault the server reported for a call: an error of the command like any other.
      AppFault = Error
   }
}
