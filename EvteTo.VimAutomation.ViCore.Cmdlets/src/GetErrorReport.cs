/*
 * Builds a support bundle in a timestamped folder and writes the zipped result to the pipeline. It
 * logs the user's description, the script text, the product version fields and a snapshot of the
 * PowerShell environment. It then runs the reproduction script on the pipeline thread while a
 * background thread interrupts it after the timeout. Next it takes a second snapshot and, unless
 * DontIncludeServerLogs is set, asks each connected server for a diagnostic bundle in the same
 * folder. Diagnostic capture starts before any logging and stops before the folder is zipped and
 * deleted. Any failure is logged and reported as a non-terminating error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using ICSharpCode.SharpZipLib.Zip;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Text;
using System.Threading;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "ErrorReport", ConfirmImpact= ConfirmImpact.Low, SupportsShouldProcess= false)]
   public class GetErrorReport : PSCmdlet
   {
      /// <summary>
      /// The activity id is a random number from 1 to Int32.MaxValue - 1, seeded from the current
      /// millisecond. The same record is reused by every ReportProgress call, so all updates show
      /// as one progress bar.
      /// </summary>
      private readonly ProgressRecord _progressRecord = new ProgressRecord(new Random(DateTime.Now.Millisecond).Next(1, Int32.MaxValue), "Get error report",
                                                Strings.Core_ProgressCallback_PercentComplete + 0);

      /// <summary>
      /// {0} receives the timestamp built in ProcessRecord, and the formatted name is then passed
      /// through CommonUtil.GetSafeFileName before the folder is created.
      /// </summary>
      private const string ErrorReportDirectoryNameTemplate = "EvteTo-PowerCLI-Support-{0}";

      /// <summary>
      /// Holds the limit bound through ProblemScriptTimeoutSeconds; it is read by the timeout
      /// thread started in ProcessRecord.
      /// </summary>
      private TimeSpan _scriptTimeout = TimeSpan.FromMinutes(2);

      /// <summary>
      /// Backing field for Destination; ProcessRecord replaces null with the current filesystem
      /// location, and later records in the same pipeline reuse that value.
      /// </summary>
      private DirectoryInfo _errorReportDirectoryInfo;

      /// <summary>
      /// The error that needs to be reported.
      /// </summary>
      [Parameter(Mandatory=true, Position=0)]
      [ValidateNotNullOrEmpty]
      public string ProblemDescription { get; set; }

      /// <summary>
      /// Seconds are stored as a TimeSpan and read back via TotalSeconds, so 90 becomes 00:01:30
      /// and reads back as 90. The range starts at double.Epsilon, so zero and negative values are
      /// rejected, and it goes up to 31536000 seconds, which is 365 days.
      /// </summary>
      [Parameter(Mandatory = true, Position = 1)]
      [ValidateRange(double.Epsilon, 31536000.0)]
      public double ProblemScriptTimeoutSeconds { 
         get { return _scriptTimeout.TotalSeconds; }
         set { _scriptTimeout = TimeSpan.FromSeconds(value); }
      }

      /// <summary>
      /// The directory where the report will get stored. By default it's the current file system location.
      /// </summary>
      [Parameter(Position = 2)]
      [ValidateNotNullOrEmpty]
      public DirectoryInfo Destination {
         get { return _errorReportDirectoryInfo; }
         set { _errorReportDirectoryInfo = value; }
      }

      /// <summary>
      /// The powershell code that reproduces the issue.
      /// </summary>
      [Parameter(Mandatory=true, Position=3, ValueFromPipeline=true)]
      [ValidateNotNullOrEmpty]
      public ScriptBlock ProblemScript {
         get { return _problemScriptBlock; }
         set { _problemScriptBlock = value; }
      }

      /// <summary>
      /// Only the block's ToString() text is logged and invoked, not the block object itself.
      /// </summary>
      private ScriptBlock _problemScriptBlock;

      private bool _dontIncludeServerLogs;

      /// <summary>
      /// When set, the server log bundle loop is skipped, so the archive holds only the logs
      /// captured on the client side.
      /// </summary>
      [Parameter]
      public SwitchParameter DontIncludeServerLogs {
           set{_dontIncludeServerLogs = value;}
           get{return _dontIncludeServerLogs;}
      }

      /// <summary>
      /// The main method
      /// </summary>
      protected override void ProcessRecord()
      {
         ReportProgress(0, "Start generating error report.");

         // Decide where to store the error report. Happens once.
         if(_errorReportDirectoryInfo == null)
         {
            // A null destination means the session's current filesystem location, which can differ
            // from the process working directory.
            _errorReportDirectoryInfo = new DirectoryInfo(SessionState.Path.CurrentFileSystemLocation.Path);
         }
         else if(!_errorReportDirectoryInfo.Exists)
         {
            // A destination that was given but does not exist is created before the report
            // subfolder is added.
            _errorReportDirectoryInfo.Create();
         }
				
         // The time fields are separated by hyphens and the month is abbreviated, so each run gets
         // its own subfolder. Two runs within the same second map to the same name.
         string errorReportDirectoryName = string.Format (ErrorReportDirectoryNameTemplate,  DateTime.Now.ToString("dd-MMM-yyyy HH-mm-ss")); 
         errorReportDirectoryName = CommonUtil.GetSafeFileName(errorReportDirectoryName); 
         DirectoryInfo errorReportDir = _errorReportDirectoryInfo.CreateSubdirectory(errorReportDirectoryName);

         // Capture is registered and the report started before the first WriteLogGeneral call.
         // They are stopped in reverse order later, either in the inner finally or in the outer
         // one.
         ViCoreServiceFactory.ViCoreService.DiagnosticService.RegisterSoapCaptureForErrorReport();
         DiagnosticManager.StartErrorReport(errorReportDir);

         try
         {
            DiagnosticManager.WriteLogGeneral(" User-supplied error description", ProblemDescription);
            DiagnosticManager.WriteLogGeneral(" Problem script", "\n" + _problemScriptBlock);
            DiagnosticManager.WriteLogGeneral(" PowerCLI version", String.Format("PowerCLIProductName: {0}, ProductVersionNumber: {1}, " +
                                     "ProductBuildNumber: {2}, BuildNumber: {3}, ProductVersionNumber: {4}", Appinfo.PowerCLIProductName, Appinfo.ProductVersionNumber, 
                                   Appinfo.ProductBuildNumber, Appinfo.BuildNumber, Appinfo.ProductVersionNumber));

            ReportProgress(10, "Capturing Powershell environment");
            DiagnosticManager.WriteLogGeneral(" PS environment before script invocation", GetPsEnvironment());

            ReportProgress(20, "Invoking error reproduction script");

            Collection<PSObject> scriptResults = null;
            bool scriptFinished = false;
            // Signaled in the finally once the script returns or throws, so the timeout thread
            // wakes early instead of waiting out the full timeout.
            ManualResetEvent scriptDoneEvent = new ManualResetEvent(false);
            try
            {
               // Insure that the script doesn't run for more than a certain time
               ParameterizedThreadStart timeoutHandler = delegate(object o)
                  {
                     // The pipeline thread arrives through Start below, which is what lets this
                     // handler interrupt it.
                     Thread scriptExecutionThread = (Thread) o;
                     // Returns either on the signal or when the timeout elapses; scriptFinished,
                     // not the return value, decides whether to interrupt.
                     scriptDoneEvent.WaitOne(_scriptTimeout, false);
                     if(!scriptFinished)
                     {
                        // .NET cannot abort a thread: the reason is logged and the interrupt ends the script at its next wait.
                        DiagnosticManager.WriteLogGeneral(" Script timeout",
                               string.Format("The script was terminated because it took more than {0} seconds to execute.", _scriptTimeout.TotalSeconds));
                        scriptExecutionThread.Interrupt();
                     }
                  };
               // Set the stack size for the thread
               const int stackSize = 1024 * 1024;
               // A background thread does not keep the process alive; one such thread is started
               // for each ProcessRecord call.
               Thread timeoutHandlerThread = new Thread(timeoutHandler, stackSize);
               timeoutHandlerThread.Name = "Error report script timeout handler";
               timeoutHandlerThread.IsBackground = true;
               timeoutHandlerThread.Start(Thread.CurrentThread);

               // The script runs in this cmdlet's session on the current thread. Any exception,
               // including the interruption from the timeout thread, is caught below and logged,
               // so report generation goes on.
               scriptResults = this.InvokeCommand.InvokeScript(_problemScriptBlock.ToString());
            }
            catch (Exception ex)
            {
               DiagnosticManager.WriteLogGeneral(" Script Exception", DiagnosticManager.ToStringForLog(ex));
            }
            finally
            {
               // The flag is set before the event is signaled, so the woken timeout thread sees
               // the script as done and skips the interrupt.
               scriptFinished = true;
               scriptDoneEvent.Set();
               // The rest of report generation sits in this finally, so it runs whether the script
               // succeeded or threw.
               ReportProgress(30, "Capturing Powershell environment");
               DiagnosticManager.WriteLogGeneral(" PS environment after script invocation", GetPsEnvironment());

               string scriptResultsString = scriptResults != null && scriptResults.Count > 0 ?
                  DiagnosticManager.ToStringForLog(scriptResults) : "<none>";
               DiagnosticManager.WriteLogGeneral(" Script results", scriptResultsString);
					DiagnosticManager.WriteLogGeneral(" ClientManager.GetClientList()", DiagnosticManager.ToStringForLog(ViCoreServiceFactory.ViCoreService.ClientManager.ClientList));

               if (!_dontIncludeServerLogs) 
               {
                  ReportProgress(40, "Generating vCenter log bundles");
                  // Each server is handled on its own; a failure is logged with that server's
                  // address by the catch below, and the loop moves on to the next server.
                  foreach(VIServerInterop serverInterop in ViCoreServiceFactory.ViCoreService.ClientManager.ConnectedServerList)
                  {
                     VIAutomation client = serverInterop.Client;
                     try
                     {
                        // Non-terminating errors become warnings and count as handled. Terminating
                        // ones are rethrown and end up in the per-server catch.
                        ErrorHandler errorHandler = delegate(VimException error)
                           {
                              if (error.Severity == VimExceptionSeverity.Terminating)
                              {
                                 throw error;
                              }
                              WriteWarning(error.Message);
                              // Mark the error as handled
                              return true;
                           };
                        ErrorCallback callback = new CustomErrorCallback(errorHandler);
                        using (new ErrorCallbackScope(callback))
                        {
                           VIAutomation automation = serverInterop.Client;

                           // When the bundle task completes, its result goes to
                           // CreateDiagnosticBundle with errorReportDir as the target, so the
                           // server bundle lands in the folder that gets zipped.
                           TaskInterop logBundleTask = client.RuntimeDataService.GetLogBundle(
                               null,
                               true,
                               delegate(ClientSideTask clientSideTask, object taskResult)
                               {
                                  return automation.RuntimeDataService.CreateDiagnosticBundle(
                                     taskResult,
                                     null,
                                     errorReportDir.FullName);
                               }, false);
                           using (ErrorCallbackScope.CreateTerminatingScope())
                           {
                              // Blocks until the bundle task ends, so each server's bundle is
                              // finished before the next server starts and before archiving.
                              client.TaskService.WaitForTask(
                                 logBundleTask, ExceptionHelper.ErrorReportingProgressCallback);
								   }
                        }
                     }
                     catch (Exception ex) // Don't throw. Try next vc
                     {
                        DiagnosticManager.WriteLogGeneral(" Error generating vCenter bundle for: " + 
                           client.ConnectivityService.ServerAddress, DiagnosticManager.ToStringForLog(ex));
                     }
                  }
               }

               // Stopped here on the normal path; the outer finally repeats this only while
               // IsGeneratingErrorReport is still true.
               DiagnosticManager.StopErrorReport();
               ViCoreServiceFactory.ViCoreService.DiagnosticService.UnregisterSoapCaptureForErrorReport();

               ReportProgress(95, "Archiving the report");
               // The archive sits next to the folder, with the same name plus ".zip", inside the
               // destination directory.
               FileInfo zipFileInfo = new FileInfo(errorReportDir.FullName + ".zip");
               using(ZipOutputStream zipStream = new ZipOutputStream(zipFileInfo.Create()))
               {
                  // GetFiles lists only the folder's top level, so files in any subfolders of
                  // errorReportDir are not added to the archive.
                  foreach(FileInfo file in errorReportDir.GetFiles())
                  {
                     ZipEntry zipEntry = new ZipEntry(file.Name);
                     FileStream fs = File.OpenRead(file.FullName);
                     // Each file is read fully into memory. Convert.ToInt32 throws
                     // OverflowException for a file longer than Int32.MaxValue bytes, and that
                     // exception reaches the outer catch.
                     byte[] bytes = new byte[Convert.ToInt32(fs.Length)];
                     fs.Read(bytes, 0, (int) fs.Length);
                     // copy meta information since it is
                     // not included as header of byte array
                     zipEntry.DateTime = file.LastWriteTime;
                     zipEntry.Size = fs.Length;
                     fs.Close();
                     zipStream.PutNextEntry(zipEntry);
                     zipStream.Write(bytes, 0, bytes.Length);
                  }
                  zipStream.Finish();
                  zipStream.Close();
               }

               // Removed recursively once the archive is closed, leaving the zip as the only
               // output on disk.
               errorReportDir.Delete(true);

               ReportProgress(100, "Done!");

               WriteObject(zipFileInfo);
            } 
         }
         catch (Exception ex)
         {
            DiagnosticManager.WriteLogGeneral(" Error while generating error report", DiagnosticManager.ToStringForLog(ex));
            // Reported as a non-terminating error with id GetErrorReportFailed, so later pipeline
            // input is still processed.
            WriteError(new ErrorRecord(ex, "GetErrorReportFailed", System.Management.Automation.ErrorCategory.NotSpecified, null));
         }
         finally
         {
            // Covers exceptions raised before the inner StopErrorReport ran, so capture never
            // stays registered after the cmdlet returns.
            if (DiagnosticManager.IsGeneratingErrorReport)
            {
               DiagnosticManager.StopErrorReport();
               ViCoreServiceFactory.ViCoreService.DiagnosticService.UnregisterSoapCaptureForErrorReport();

            }
         }
      }

      /// <summary>
      /// Clamps the value to 0..100, so 120 becomes 100 and -5 becomes 0. At 100 the shared record
      /// is marked Completed and stays that way. The status text gets the percentage appended, as
      /// in "Archiving the report: 95 %"; a null description keeps the previous text.
      /// </summary>
      private void ReportProgress(int percentComplete, string statusDescription)
      {
         percentComplete = Math.Max(0, percentComplete);
         percentComplete = Math.Min(100, percentComplete);

         _progressRecord.PercentComplete = percentComplete;
         if(percentComplete >= 100)
         {
            _progressRecord.RecordType = ProgressRecordType.Completed;
         }

         if(statusDescription != null)
         {
            _progressRecord.StatusDescription = string.Format("{0}: {1} %", statusDescription, percentComplete);
         }

         WriteProgress(_progressRecord);
      }

      /// <summary>
      /// Called once before and once after the script, so the two logged snapshots can be compared
      /// to see what the script changed.
      /// </summary>
      private string GetPsEnvironment()
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendLine("PS SessionState: ");
         sb.AppendLine(DiagnosticManager.ToStringForLog(SessionState));
         sb.AppendLine();
         sb.AppendLine("PS CommandRuntime: ");
         sb.AppendLine(DiagnosticManager.ToStringForLog(CommandRuntime));
         sb.AppendLine();
         sb.AppendLine("SessionState.Drive.GetAll(): ");
         sb.AppendLine(DiagnosticManager.ToStringForLog(SessionState.Drive.GetAll()));
         sb.AppendLine();
         sb.AppendLine("SessionState.Provider.GetAll(): ");
         sb.AppendLine(DiagnosticManager.ToStringForLog(SessionState.Provider.GetAll()));
         sb.AppendLine();
         sb.AppendLine("PS Variables:");
         // Names come from running Get-Variable, and each one is then looked up through
         // SessionState so the log receives PSVariable objects.
         Collection<PSObject> varNames = InvokeCommand.InvokeScript("Get-Variable | select Name");
         List<PSVariable> psVariables = new List<PSVariable>(varNames.Count);
         foreach(PSObject varName in varNames)
         {
            psVariables.Add(SessionState.PSVariable.Get(varName.Properties["Name"].Value.ToString()));
         }
         // Sorted by name so the before and after snapshots list variables in the same order.
         psVariables.Sort(delegate(PSVariable variable1, PSVariable variable2)
                          {
                             return variable1.Name.CompareTo(variable2.Name);
                          });
         sb.AppendLine(DiagnosticManager.ToStringForLog(psVariables));
         sb.AppendLine();
         sb.AppendLine("Environment variables: ");
         foreach (PSObject var in InvokeCommand.InvokeScript("dir env: | Sort-Object Name"))
         {
            // Items from the env: drive are DictionaryEntry pairs already sorted by name in the
            // pipeline; this cast relies on that shape.
            System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)var.BaseObject;
            sb.AppendFormat("{0} = {1}", de.Key, de.Value);
            sb.AppendLine();   
         }
         sb.AppendLine();

         return sb.ToString();
      }


   }
}
