/*
 * Keeps the session's usage records in a static, in-memory list. Every Report method funnels into
 * Record, which appends a name and its values only while reporting is enabled and no stop has been
 * requested. The two flags are plain static booleans; the record list is guarded by locking on
 * itself. EnableUsageReporting also clears a stop request, so after RequestStopReporting only a
 * new Enable lets records in again. GetRecords hands out a snapshot rather than the live list.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Usage statistics of the session (cmdlets run, servers connected, components loaded), kept in
   /// memory while reporting is enabled; the reporting tasks run on the thread pool. Nothing is sent
   /// anywhere.
   /// </summary>
   public static class UsageStatisticsManager
   {
      private static readonly List<KeyValuePair<string, object[]>> s_records = new List<KeyValuePair<string, object[]>>();
      private static bool s_enabled;
      private static bool s_stopRequested;

      public static bool IsUsageReportingEnabled
      {
         // Both flags count: after Enable then RequestStopReporting this is false, and a later
         // Enable makes it true again.
         get { return s_enabled && !s_stopRequested; }
      }

      public static void EnableUsageReporting()
      {
         s_enabled = true;
         // Clearing the stop request here is the only way to undo RequestStopReporting.
         s_stopRequested = false;
      }

      public static void DisableUsageReporting()
      {
         // Disable leaves a stop request as it is.
         s_enabled = false;
      }

      /// <summary>
      /// No report is taken after this call.
      /// </summary>
      public static void RequestStopReporting()
      {
         s_stopRequested = true;
      }

      /// <summary>
      /// Runs the reporting task on the thread pool when reporting is enabled.
      /// </summary>
      public static void QueueUsageReportingTask(WaitCallback task, object state = null)
      {
         // When reporting is off the task is dropped, not held for later; state reaches the task
         // unchanged.
         if (IsUsageReportingEnabled)
         {
            ThreadPool.QueueUserWorkItem(task, state);
         }
      }

      /// <summary>
      /// The reports taken so far, oldest first: the report's name and its values.
      /// </summary>
      public static List<KeyValuePair<string, object[]>> GetRecords()
      {
         lock (s_records)
         {
            // The list is copied under the lock so callers can iterate while other threads record;
            // the value arrays inside are shared, not copied.
            return new List<KeyValuePair<string, object[]>>(s_records);
         }
      }

      public static void RegisterPowerCliInstance()
      {
         // Records the current process id.
         Record("PowerCliInstance", Environment.ProcessId);
      }

      public static void ReportPowerCliSessionStart(int userHash, string processName, DateTime sessionStartTime)
      {
         Record("PowerCliSessionStart", userHash, processName, sessionStartTime);
      }

      public static void ReportPowerCliSessionEnd(DateTime sessionEndTime)
      {
         Record("PowerCliSessionEnd", sessionEndTime);
      }

      public static void ReportPowerCliEnvironment(string productVersion, string osVersion, string psVersion,
         string clrVersion, int cpuCount, int cpuSpeedMhz, string cpuFamily, long totalMemory)
      {
         Record("PowerCliEnvironment", productVersion, osVersion, psVersion, clrVersion, cpuCount, cpuSpeedMhz, cpuFamily, totalMemory);
      }

      public static void ReportComponentLoaded(string componentName)
      {
         Record("ComponentLoaded", componentName);
      }

      public static void ReportServerConnection(int serverNameHash, int userHash, string version, int build, string productLine)
      {
         Record("ServerConnection", serverNameHash, userHash, version, build, productLine);
      }

      public static void ReportCmdletExecution(string cmdletName, int pipelinePosition, int pipelineLength,
         int scriptLineNumber, int objectsProcessed, int objectsProduced, int terminatingErrorsSent,
         List<string> terminatingErrorIds, int nonTerminatingErrorsSent, List<string> nonTerminatingErrorIds,
         int warningsSent, int processRecordCalls, DateTime endProcessingStartTime, DateTime beginProcessingStartTime,
         TimeSpan averageProcessRecordTime, TimeSpan totalProcessRecordTime, double totalSeconds,
         string[] usedParameterNames, bool?[] fromPipelineParameters, bool?[] usedByNameParameters,
         bool?[] fromProviderContextParameters, TimeSpan totalProcessorTime, long workingSet)
      {
         // Values are stored in parameter order; the lists and arrays are kept by reference, so
         // later changes by the caller show in the record.
         Record("CmdletExecution", cmdletName, pipelinePosition, pipelineLength, scriptLineNumber, objectsProcessed,
            objectsProduced, terminatingErrorsSent, terminatingErrorIds, nonTerminatingErrorsSent, nonTerminatingErrorIds,
            warningsSent, processRecordCalls, endProcessingStartTime, beginProcessingStartTime, averageProcessRecordTime,
            totalProcessRecordTime, totalSeconds, usedParameterNames, fromPipelineParameters, usedByNameParameters,
            fromProviderContextParameters, totalProcessorTime, workingSet);
      }

      private static void Record(string name, params object[] values)
      {
         // Every report method passes this check, so nothing is kept while reporting is disabled
         // or stopped.
         if (!IsUsageReportingEnabled)
         {
            return;
         }
         lock (s_records)
         {
            // Appending in call order is what makes GetRecords oldest first.
            s_records.Add(new KeyValuePair<string, object[]>(name, values));
         }
      }
   }
}
