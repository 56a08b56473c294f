/*
 * Fetches statistics intervals for one server connection. It writes them to the shared output and
 * then reports each requested name or sampling period that matched none of them. DoWork queries
 * the runtime data service with the two stored filter arrays and passes the result to WriteOutput.
 * Only after that does it check the same result against those arrays, so a connection's not-found
 * errors follow its output. A VimException from either step goes to the error service instead of
 * propagating. When DoWork completes, it returns null rather than any tasks.
 */
using System.Collections.Generic;
using System;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.Sdk.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetStatIntervalWorker : CmdletWorker
   {
      #region Private members

      /// <summary>
      /// Interval names requested by the caller. A null array skips the by-name not-found check
      /// entirely.
      /// </summary>
      private readonly string[] _name;
      /// <summary>
      /// Requested sampling periods in seconds. A null array skips the by-period not-found check.
      /// </summary>
      private readonly int[] _samplingPeriodSecs;
      #endregion

      public GetStatIntervalWorker(ThreadSafeList outputSink, 
         string connectionId, List<VIObjectCoreInterop> moList,
         string[] name, int[] samplingPeriodSecs)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _samplingPeriodSecs = samplingPeriodSecs;
      }

      // called for each connected server by the CmdletWorker class

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         try
         {
            // The same two arrays filter the query here and later drive ReportErrorIfNotFound
            // against whatever the query returned.
            List<StatIntervalInterop> returnVal = Client.RuntimeDataService.GetStatsInterval(_name, _samplingPeriodSecs);
            WriteOutput(returnVal, true);

            // Shared code
            ReportErrorIfNotFound(returnVal, _name, _samplingPeriodSecs);
         }
         catch (VimException e)
         {
            // The error is handed to the error service rather than rethrown, so DoWork still
            // returns null afterwards.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
         }
         return null;
      }

      // Shared code
      static private void ReportErrorIfNotFound(List<StatIntervalInterop> intervals, string[] names, int[] samplingPeriodSecs)
      {
         if (names != null)
         {
            foreach (var name in names)
            {
               // Names with wildcard characters are not checked, so a pattern that matches nothing
               // raises no error. Literal names must equal some interval name ignoring case, so
               // "past day" counts as found for an interval named "Past Day".
               if (!WildcardPattern.ContainsWildcardCharacters(name))
               {
                  bool found = false;
                  foreach (StatIntervalInterop interval in intervals)
                  {
                     if (name.Equals(interval.Name, StringComparison.OrdinalIgnoreCase))
                     {
                        found = true;
                        break;
                     }
                  }
                  if (!found)
                  {
                     VimException ex = new VimException("Core_GetStatsInterval_ReportErrorIfNotFound_NotFoundByName",
                        ErrorCategory.ObjectNotFound,
                        String.Format(Strings.Core_GetStatsInterval_ReportErrorIfNotFound_NotFoundByName,
                        name), VimExceptionSeverity.NonTerminating);
                     // Each missing name is reported on its own as non-terminating, and the loop
                     // goes on to the next name.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                  }
               }
            }
         }

         // Periods are compared by exact equality. For example, requesting 300 and 7 when only a
         // 300-second interval came back reports 7 alone.
         if (samplingPeriodSecs != null)
         {
            foreach (var arg in samplingPeriodSecs)
            {
               bool found = false;
               foreach (StatIntervalInterop interval in intervals)
               {
                  if (arg == interval.SamplingPeriodSecs)
                  {
                     found = true;
                     break;
                  }
               }
               if (!found)
               {

                  VimException ex = new VimException("Core_GetStatsInterval_ReportErrorIfNotFound_NotFoundBySamplingPeriod",
                     ErrorCategory.ObjectNotFound, String.Format(Strings.Core_GetStatsInterval_ReportErrorIfNotFound_NotFoundBySamplingPeriod, arg),
                     VimExceptionSeverity.NonTerminating);
                  // One non-terminating error is raised per missing period, so every requested
                  // period is still checked.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }
         }
      }
   }
}
