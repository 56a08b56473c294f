/*
 * Serves runtime data from a server connection held in a VimClient: diagnostic log listing and
 * reading, log bundle generation and download, performance statistics retrieval, management of
 * historical statistics intervals, and esxtop queries. GetStat resolves metric ids through
 * GetStatsIdentifiers and GetPerfMetricsInfo. It then fetches samples through GetStatSamples,
 * which parses the server's CSV reply with ParseSampleInfoCSV, ParsePerfMetricSeries and
 * GenerateSample. After choosing an interval, it filters the samples by time, instance and count.
 * GetLogBundle starts a server task, and CreateDiagnosticBundle downloads the files named in a
 * task result. The only shared state is the client and a lazily built esxtop helper, and
 * server-side managers are rebuilt from the client's service content in each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using System.Text.RegularExpressions;

using EvteTo.Vim;

using EvteTo.VimAutomation.ViCore.Impl.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using FileInfo = System.IO.FileInfo;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using DiagnosticManager = EvteTo.Vim.DiagnosticManager;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    /// <summary>
    /// Every server call goes through _client. Each method builds its own DiagnosticManager or
    /// PerformanceManager wrapper from the client's service content instead of keeping one in a
    /// field, so no manager state carries over between calls.
    /// </summary>
    public class RuntimeDataServiceImpl : RuntimeDataService
    {
        /// <summary>
        /// Name of the pseudo-interval that GetAvailableIntervals adds for current stats. It is
        /// never sent to the server as a historical interval, so GetStatsInterval, which reads only
        /// historicalInterval, never returns it.
        /// </summary>
        private const string REAL_TIME_STATS_INTERVAL_NAME = "Real-time";
        /// <summary>
        /// Separator of the local platform as a string, so that FormatDestinationPath can turn URL
        /// slashes into local path separators and split off the file name.
        /// </summary>
        private static readonly string PATH_SEPARATOR = Path.DirectorySeparatorChar.ToString();

        /// <summary>
        /// Connection set once by the constructor. It supplies the SOAP client, the task, query and
        /// error services, the service URL and the connection id used to tag results and errors.
        /// </summary>
        private VimClient _client;
        /// <summary>
        /// Stays null until the EsxTop property is first read, and from then on holds the one
        /// helper that all esxtop calls share.
        /// </summary>
        private EsxTopImpl _esxTop;

        /// <summary>
        /// Only stores the client. No server call happens until one of the methods runs.
        /// </summary>
        public RuntimeDataServiceImpl(VimClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Returns one flat array of log descriptors. With hosts, the descriptors of each host come
        /// in host order and are tagged with that host's Uid. An empty host array queries nothing
        /// and returns an empty array, unlike a null one, which queries the server itself.
        /// </summary>
        public LogDescriptorInterop[] GetAvailableLogList(VMHostInterop[] hostList)
        {
            var logList = new List<LogDescriptorImpl>();

            try
            {
                var viNetClient = _client.ConnectivityService.ViNetClient;

                // One DiagnosticManager wrapper is built before the branch and is reused for every
                // host in the loop.
                var diagnosticManager = new DiagnosticManager(viNetClient, viNetClient.ServiceContent.DiagnosticManager);

                if (hostList != null)
                {
                    foreach (var v1Host in hostList)
                    {
                        // The host's inventory id is turned into the managed object reference that
                        // QueryDescriptions expects.
                        var esxHost = InteropHelper.ConvertToMoRef(v1Host.Id);
                        var descriptorList = diagnosticManager.QueryDescriptions(esxHost);
                        logList.AddRange(ConvertToLogDescriptor(v1Host.Uid, descriptorList));
                    }
                }
                else
                {
                    // With no hosts given, descriptors are queried on the connected server itself
                    // and tagged with the connection id.
                    var descriptorList = diagnosticManager.QueryDescriptions(null);
                    logList.AddRange(ConvertToLogDescriptor(_client.ConnectionId, descriptorList));
                }
            }
            catch (Exception ex)
            {
                // Every exception from the queries lands here, so a failure on one host discards
                // the descriptors already gathered from earlier hosts.
                SoapException soapException = ex as SoapException;
                if (soapException != null)
                {
                    // A NoHostFault SOAP detail becomes a NoHost error, and every other failure
                    // goes through the generic conversion.
                    if (soapException.Detail.FirstChild.Name == "NoHostFault")
                    {
                        throw new NoHost("Client20_RuntimeDataServiceImpl_GetAvailableLogList_Error", ErrorCategory.InvalidOperation, Resources.Strings.Client20_RuntimeDataServiceImpl_GetAvailableLogList_Error, VimExceptionSeverity.Terminating, null, ex, null, _client.ConnectionId, null, null, null, null, null);
                    }
                }

                // Both non-SOAP exceptions and SOAP faults other than NoHostFault reach this line.
                // The converted exception is what the caller sees.
                throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetAvailableLogList_Error", ex);
            }

            return logList.ToArray();
        }

        /// <summary>
        /// Reads each key in logKey through GetSingleLog with the same host, start line and line
        /// count. The result holds only the logs that were read without a VimException, in key
        /// order.
        /// </summary>
        public LogInterop[] GetLog(string[] logKey, VMHostInterop host, int startLineNum, bool startLineNumSpecified, int numLines, bool numLinesSpecified, VIServerInterop server)
        {
            List<LogImpl> logList = new List<LogImpl>();

            foreach (string key in logKey)
            {
                try
                {
                    // Each key starts its own chunked read, so a failure partway through one key
                    // does not affect the logs already added.
                    logList.Add(GetSingleLog(host, key, startLineNum, startLineNumSpecified, numLines, numLinesSpecified, server));
                }
                catch (VimException vimEx)
                {
                    // A failure on one key is reported as non-terminating, so the remaining keys
                    // are still read and returned.
                    CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(vimEx);
                }
            }
            return logList.ToArray();
        }

        /// <summary>
        /// Asks the server to generate log bundles and returns a client-side task that follows that
        /// server task. A null host list reaches the server call as null through ConvertToMoRef.
        /// CreateDiagnosticBundle takes a task result holding DiagnosticManagerBundleInfo entries
        /// and downloads the files they list.
        /// </summary>
        public TaskInterop GetLogBundle(VMHostInterop[] hostList, bool includeDefaultLogs, EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskCompletedCallback callback, bool isRequestedAsync)
        {
            var viNetClient = _client.ConnectivityService.ViNetClient;
            var diagnosticManager = new DiagnosticManager(viNetClient, viNetClient.ServiceContent.DiagnosticManager);

            // The provider ignores its argument and builds a fresh CmdletTaskInfoImpl each time it
            // is called, carrying the log bundle task name and whether the caller asked for
            // asynchronous running.
            var taskInfoProvider = new CmdletTaskInfoProvider(_ => new CmdletTaskInfoImpl(CmdletTaskNameListViCore.GET_LOG_BUNDLE, isRequestedAsync));

            // The server begins generation here, before any client-side wrapper exists, so the
            // task id comes from the server's reply.
            var res = diagnosticManager.GenerateLogBundles_Task(includeDefaultLogs, ConvertToMoRef(hostList));
            // The returned task reference is converted to a child of the connection id under
            // "Task" so the task service can track it.
            var taskInterop = _client.TaskService.GetTaskById(DistinguishedName.AppendRdn(_client.ConnectionId, "Task", InteropHelper.ConvertToStringId(res)), taskInfoProvider);
            // The tracked server task and the caller's callback go to ClientSideTaskImpl.Run, and
            // what Run returns is the result of this method.
            return ClientSideTaskImpl.Run(null, taskInterop, null, callback);
        }

        /// <summary>
        /// Downloads every bundle listed in taskResult into destinationPath and returns one
        /// DiagnosticBundleImpl per file, in server order. A taskResult of another type makes the
        /// cast throw InvalidCastException, and a null one gives an empty list. Downloads run one
        /// after another through one WebClient, so a failure stops the loop and leaves earlier
        /// files on disk without returning them.
        /// </summary>
        public List<DiagnosticBundleInterop> CreateDiagnosticBundle(object taskResult, VMHostInterop[] hostList, string destinationPath)
        {
            var resultingBundle = new List<DiagnosticBundleInterop>();
            var result = (DiagnosticManagerBundleInfo[])taskResult;

            if (result != null)
            {
                VMHostImpl[] hosts = null;
                // Without a host list, hosts stays null and no bundle can be matched to a host.
                if (hostList != null)
                {
                    // Each element is cast to VMHostImpl, so a host object of another
                    // implementation throws InvalidCastException here, before any download.
                    hosts = Array.ConvertAll(hostList, input => (VMHostImpl)input);
                }

                using (var client = new WebClient())
                {
                    // The service URL is parsed once, and its Host part is what replaces the
                    // placeholder in each bundle URL.
                    var uri = new Uri(_client.Config.ServiceUrl);

                    foreach (var info in result)
                    {
                        // The bundle is matched to one of the given hosts only when the server
                        // names a system. If hostList is null, no host can be matched.
                        var host = info.System != null ? MoServiceImpl.GetObjectByMoRef(hosts, info.System) : null;

                        // The server returns "*" in place of its host name in bundle URLs, so it
                        // is replaced with the host of the configured service URL.
                        var sourcePath = info.Url.Replace("*", uri.Host);
                        // For example, a source URL ending in "/downloads/a/vm.tgz" with
                        // destination "D:/out" gives the local path "D:\out\vm.tgz" on a platform
                        // whose separator is a backslash.
                        var localPath = FormatDestinationPath(sourcePath, destinationPath);

                        try
                        {
                            client.DownloadFile(sourcePath, localPath);
                        }
                        catch (WebException ex)
                        {
                            // Unwrapping the inner exception exposes file-system errors such as
                            // UnauthorizedAccessException. Throwing it directly resets its stack
                            // trace.
                            if (ex.InnerException != null)
                            {
                                if (ex.InnerException is UnauthorizedAccessException)
                                {
                                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_CreateDiagnosticBundle_UnauthorizedAccess", ErrorCategory.PermissionDenied, ex.InnerException);
                                }
                                throw ex.InnerException;
                            }
                            // A WebException without an inner exception is rethrown with throw,
                            // which keeps its stack trace.
                            throw;
                        }

                        // The record pairs the downloaded file with the matched host, which may be
                        // null, and the URL the file came from.
                        var resultBundle = new DiagnosticBundleImpl(new FileInfo(localPath), host, sourcePath);
                        resultingBundle.Add(resultBundle);
                    }
                }
            }

            return resultingBundle;
        }

        /// <summary>
        /// Resolves the requested metric names for the entity, reports names it does not have, and
        /// fetches samples at the interval nearest to intervalMins. With no interval given, it
        /// fetches samples for every interval and picks the one whose data best covers start and
        /// finish. The samples are then filtered by time, by instance and finally by a per-metric
        /// count. At least two server round trips are made before any sample is read.
        /// </summary>
        public SampleInterop[] GetStat(VIObject entity, bool common, bool memory, bool network, bool disk, bool cpu, string[] stat, DateTime? start, DateTime? finish, int? maxSamples, int? intervalMins, string[] instance)
        {
            SampleInterop[] samplesList;

            // This reference is used only for the metric lookup, and GetStatSamples converts
            // entity.Id again for its own query.
            ManagedObjectReference moRef = InteropHelper.ConvertToMoRef(entity.Id);
            // The list includes the real-time pseudo-interval when the entity supports current
            // stats. It is used both to resolve intervalMins and, without intervalMins, as the set
            // of intervals to query.
            PerfInterval[] availablePerformanceIntervalList = GetAvailableIntervals(entity);
            // Stays null when no interval is requested, so GetPerfMetricsInfo asks for metrics
            // without an interval id.
            int? intervalIdRequested = null;

            if (intervalMins != null)
            {
                // Minutes are converted to seconds to match PerfInterval.SamplingPeriod. For
                // example, 5 minutes becomes 300.
                int targetSeconds = (int)intervalMins * 60;
                // With no intervals available, GetClosestPerformanceInterval returns int.MaxValue,
                // and that value goes on as the requested interval id.
                intervalIdRequested = GetClosestPerformanceInterval(targetSeconds, availablePerformanceIntervalList);
            }

            // The ids come back in lower case, with the common set standing in when no category or
            // stat is given.
            string[] statIdentifiers = GetStatsIdentifiers(common, memory, network, disk, cpu, stat);
            // Only counters both available on the entity and matching one of the ids are kept.
            // Each carries instance "*", which GetStatSamples passes on to the server.
            List<StatMetricInfo> statsMetricInfo = GetPerfMetricsInfo(moRef, null, null, intervalIdRequested, statIdentifiers);

            // availableMetrics holds the joined lower-case ids of the resolved counters.
            // CheckUserMetrics compares the requested names against this list.
            var availableMetrics = new List<string>();
            foreach (StatMetricInfo currentInfo in statsMetricInfo)
            {
                availableMetrics.Add(currentInfo.UserCounter);
            }

            // Wildcard metric names are not checked. A named metric the entity lacks is reported
            // through ProcessError before any samples are fetched.
            CheckUserMetrics(statIdentifiers, availableMetrics, entity.Name);

            // With no interval given, samples are fetched for every available interval before one
            // is chosen, which means one QueryPerf call per interval.
            if (intervalMins == null)
            {
                // Keyed by SamplingPeriod, so Dictionary.Add needs each available interval to have
                // a distinct sampling period. A repeated period throws ArgumentException.
                var statSamples = new Dictionary<int, SampleInterop[]>();
                foreach (var interval in availablePerformanceIntervalList)
                {
                    // start and finish are not sent here, so each query returns whatever the
                    // server holds for that interval, and time filtering happens below.
                    statSamples.Add(interval.SamplingPeriod, GetStatSamples(interval.SamplingPeriod, entity, null, null, statsMetricInfo));
                }

                // The Length of each PerfInterval object is overwritten in place with the age of
                // its oldest sample before the best interval is chosen.
                availablePerformanceIntervalList = AdjustPerformanceIntervalInformation(statSamples, availablePerformanceIntervalList);
                // The winning sampling period is a key of statSamples, so the chosen samples are
                // taken from those already fetched without another query.
                int bestSampleRate = GetBestSamplingRate(statSamples, availablePerformanceIntervalList, start, finish);
                samplesList = statSamples[bestSampleRate];
            }
            else
            {
                // A single query at the chosen interval id. The samples of other intervals are
                // never fetched.
                samplesList = GetStatSamples(intervalIdRequested, entity, null, null, statsMetricInfo);
            }

            if (start != null || finish != null)
            {
                // Filter by timestamp. We need to filter at this level because GetStat is used by Get-Stat
                // for the -Realtime and -Stat parameters, which require timestamp support, whereas Get-Stat
                // for the -Interval parameter does not.  It is also possible that historical samples
                // collected from the server could fall outside the range of start and finish due to small
                // inconsistencies between the client time and the server time.  To be safe, the timestamp
                // range is always applied.
                samplesList = FilterSamplesByTimestamp(samplesList, start, finish);
            }

            // Applied after the time filter. FilterStream keeps the samples whose Instance
            // property matches one of the given values.
            if (instance != null)
            {
                samplesList = new List<SampleInterop>(
                    samplesList.FilterStream("Instance", instance)).ToArray();
            }

            if (maxSamples != null)
            {
                // Runs last, so the count per metric and instance covers only samples that passed
                // the time and instance filters. Because GenerateSample emits newest first,
                // maxSamples = 1 keeps the latest sample of each metric instance.
                samplesList = ApplyMaxSamplesFilter(samplesList, (int)maxSamples);
            }

            return samplesList;
        }

        /// <summary>
        /// Changes and returns the same array it is given. allSamples must have an entry for every
        /// interval's SamplingPeriod, or the lookup throws KeyNotFoundException.
        /// </summary>
        private PerfInterval[] AdjustPerformanceIntervalInformation(Dictionary<int, SampleInterop[]> allSamples, PerfInterval[] availabePerformanceIntervalList)
        {
            // For each interval, the scan finds its oldest sample, asks the server for its current
            // time and sets Length to the difference.
            foreach (var interval in availabePerformanceIntervalList)
            {
                // Get the Earliest sample for every performance interval
                DateTime earliestSample = DateTime.MaxValue;
                // An interval with no samples keeps earliestSample at DateTime.MaxValue. That
                // makes adjustedLength a large negative number, so such an interval never wins in
                // GetBestSamplingRate.
                foreach (var statSample in allSamples[interval.SamplingPeriod])
                {
                    if (statSample.Timestamp < earliestSample)
                    {
                        earliestSample = statSample.Timestamp;
                    }
                }

                // A fixed ServiceInstance reference is rebuilt on each pass, and CurrentTime is
                // called through it once per interval.
                ManagedObjectReference serviceInstanceRef = new ManagedObjectReference();
                serviceInstanceRef.Type = "ServiceInstance";
                serviceInstanceRef.Value = "ServiceInstance";
                ServiceInstance serviceInstance = new ServiceInstance(_client.ConnectivityService.ViNetClient, serviceInstanceRef);

                // An interval's effective Length is reset to the age of its oldest sample measured
                // against server time, so the choice of interval reflects data actually held
                // rather than the configured retention. This costs one server call per interval.
                DateTime serverTime = serviceInstance.CurrentTime().ToLocalTime();
                // Server time is made local because GenerateSample stores timestamps in local
                // time. For example, a server time of 10:00 and an oldest sample at 08:00 give
                // 7200 seconds.
                double adjustedLength = (serverTime - earliestSample).TotalSeconds;
                if (adjustedLength != interval.Length)
                {
                    interval.Length = (int)adjustedLength;
                }
            }

            return availabePerformanceIntervalList;
        }

        /// <summary>
        /// Keeps the input order. A null bound leaves that side open, so with both null every
        /// sample is kept.
        /// </summary>
        private static SampleInterop[] FilterSamplesByTimestamp(IEnumerable<SampleInterop> sampleList, DateTime? start, DateTime? finish)
        {
            var timeFilter = new List<SampleInterop>();
            foreach (SampleInterop sample in sampleList)
            {
                bool include = true;
                // Both bounds are inclusive.
                if (start != null)
                {
                    // Exclude if the sample timestamp is before the specified start time
                    include &= sample.Timestamp >= (DateTime)start;
                }

                if (finish != null)
                {
                    // Exclude if the sample timestamp is after the specified end time
                    include &= sample.Timestamp <= (DateTime)finish;
                }

                if (include == true)
                {
                    // Append it to timeFilter if the sample passes the timestamp filter criteria.
                    timeFilter.Add(sample);
                }
            }

            return timeFilter.ToArray();
        }

        /// <summary>
        /// One error is raised through ProcessError for each named metric that is missing. The
        /// metric id and the entity name are passed in for the message.
        /// </summary>
        private static void CheckUserMetrics(IEnumerable<string> userMetricList, ICollection<string> availableMetrics, string entityName)
        {
            foreach (string userMetricId in userMetricList)
            {
                // The name is lowered before the lookup because availableMetrics is built from
                // lower-case counter ids.
                if (!userMetricId.Contains("*") && !availableMetrics.Contains(userMetricId.ToLower()))
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException("Client20_RuntimeDataServiceImpl_CheckUserMetrics_MetricDoesntExist",
                                                                 ErrorCategory.ResourceUnavailable, 
                                                                 userMetricId,
                                                                 null,
                                                                 typeof(VimException),
                                                                 ResourceHelper.ResourceService,
                                                                 null, 
                                                                 userMetricId, entityName));
                }
            }
        }

        /// <summary>
        /// Returns the sampling period of the interval whose retained window overlaps the requested
        /// time range the most. Intervals must already have their Length adjusted to the age of
        /// their data, because each window reaches back Length seconds from now. The result is
        /// always a key of allSamples when every interval has samples queried.
        /// </summary>
        private static int GetBestSamplingRate(IDictionary<int, SampleInterop[]> allSamples, IEnumerable<PerfInterval> availablePerformanceIntervalList, DateTime? start, DateTime? finish)
        {
            int bestIntervalId = int.MaxValue;
            // dateNow is local time, like the sample timestamps, so earliestStartDate and
            // earliestIntervalDate are in the same kind when they are compared.
            var dateNow = DateTime.Now;
            // An omitted finish means now, and a finish in the future is clamped to now in the
            // span computed below.
            if (!finish.HasValue)
            {
                finish = dateNow;
            }

            var bestTime = TimeSpan.MinValue;
            // biggest sampling period
            var biggestSamplingPeriod = int.MinValue;
            // The oldest sample across all intervals sets the earliest start that can matter.
            // Without start, the interval that reaches back furthest tends to win.
            var firstSampleDate = GetFirstSampleDate(allSamples);
            // With no samples at all, firstSampleDate stays DateTime.MaxValue, so the start date
            // falls back to each interval's own window.
            var earliestStartDate = firstSampleDate;
            // A start earlier than the oldest sample held is moved up to that sample, because no
            // data exists before it on any interval.
            if (start.HasValue && start > firstSampleDate)
            {
                earliestStartDate = start.Value;
            }

            foreach (var interval in availablePerformanceIntervalList)
            {
                if (interval.SamplingPeriod > biggestSamplingPeriod)
                {
                    biggestSamplingPeriod = interval.SamplingPeriod;
                }

                // Each interval's window reaches back Length seconds from now. The chosen interval
                // is the one whose window covers the most of the [start, finish] range, and the
                // smaller sampling period wins a tie.
                var earliestIntervalDate = dateNow.AddSeconds(-interval.Length);
                // For example, at 12:00 with start 11:30 and intervals 20 seconds (Length 3600)
                // and 300 seconds (Length 86400), both spans are 30 minutes, so the tie goes to
                // 20. With no start and the oldest sample a day old, 300 wins with 24 hours
                // against 1 hour.
                var intervalTimeSpan = (finish < dateNow ? finish.Value : dateNow)
                                        - (earliestStartDate > earliestIntervalDate ? earliestStartDate : earliestIntervalDate);
                if (bestTime < intervalTimeSpan || (bestTime == intervalTimeSpan && bestIntervalId > interval.SamplingPeriod))
                {
                    bestIntervalId = interval.SamplingPeriod;
                    bestTime = intervalTimeSpan;
                }
            }

            // If no interval improved on TimeSpan.MinValue, for example when the list is empty,
            // the largest sampling period seen is used instead.
            if (bestIntervalId == int.MaxValue)
            {
                bestIntervalId = biggestSamplingPeriod;
            }

            return bestIntervalId;
        }

        /// <summary>
        /// Scans the samples of every interval and returns the oldest timestamp, or
        /// DateTime.MaxValue when there are no samples at all.
        /// </summary>
        private static DateTime GetFirstSampleDate(IDictionary<int, SampleInterop[]> allSamples)
        {
            var firstSampleDate = DateTime.MaxValue;
            foreach (var samples in allSamples.Values)
            {
                foreach (var statSample in samples)
                {
                    if (statSample.Timestamp < firstSampleDate)
                    {
                        firstSampleDate = statSample.Timestamp;
                    }
                }
            }

            return firstSampleDate;
        }

        /// <summary>
        /// Counts samples per key in a dictionary. The first sample of a key is always kept and
        /// sets its count to 1, and later ones are kept only while the count is below maxSamples.
        /// For example, maxSamples = 3 keeps the first three samples of a key and drops the fourth
        /// onward.
        /// </summary>
        private static SampleInterop[] ApplyMaxSamplesFilter(IEnumerable<SampleInterop> sampleList, int maxSamples)
        {
            var processedSamples = new List<SampleInterop>();

            if (maxSamples > 0)
            {
                var samplesTracking = new Dictionary<string, int>();

                foreach (SampleInterop sample in sampleList)
                {
                    // The instance is part of the key, so counters reported per CPU, per NIC or
                    // per disk each get their own quota. For example, maxSamples = 2 with
                    // instances "0" and "1" keeps up to four samples of one metric.
                    var uniqueMetricSampleId = string.Format("{0}.{1}", sample.MetricId, sample.Instance);

                    if (samplesTracking.ContainsKey(uniqueMetricSampleId))
                    {
                        if (samplesTracking[uniqueMetricSampleId] < maxSamples)
                        {
                            processedSamples.Add(sample);
                            samplesTracking[uniqueMetricSampleId]++;
                        }
                    }
                    else
                    {
                        samplesTracking.Add(uniqueMetricSampleId, 1);
                        processedSamples.Add(sample);
                    }
                }
            }

            return processedSamples.ToArray();
        }

        /// <summary>
        /// Builds one CSV-format PerfQuerySpec for the entity, with every metric id and the
        /// optional time bounds and interval id, then turns the reply into sample objects. An empty
        /// metric list returns an empty array without any server call. GetStat passes null start
        /// and finish, so its time filtering is done on the client.
        /// </summary>
        private SampleInterop[] GetStatSamples(int? closestPerfIntervalId, VIObject entity, DateTime? start, DateTime? finish, IList<StatMetricInfo> statMetricInfoList)
        {
            var sampleList = new List<SampleInterop>();

            if (statMetricInfoList.Count > 0)
            {
                var perfQuerySpecArray = new PerfQuerySpec[1];
                perfQuerySpecArray[0] = new PerfQuerySpec();
                // CSV format is what lets the reply be cast to PerfEntityMetricCSV and parsed by
                // the two regex-based helpers below.
                perfQuerySpecArray[0].Format = PerfFormat.csv.ToString();
                perfQuerySpecArray[0].Entity = InteropHelper.ConvertToMoRef(entity.Id);
                if (start != null)
                {
                    perfQuerySpecArray[0].StartTime = (DateTime)start;
                }
                if (finish != null)
                {
                    perfQuerySpecArray[0].EndTime = (DateTime)finish;
                }
                // Without an interval id the server picks its own default interval for the query.
                if (closestPerfIntervalId != null)
                {
                    perfQuerySpecArray[0].IntervalId = closestPerfIntervalId.Value;
                }

                var listOfIds = new List<PerfMetricId>();
                foreach (var statInfo in statMetricInfoList)
                {
                    listOfIds.Add(statInfo.Id);
                }
                // Each id carries instance "*" from GetPerfMetricsInfo, so the reply can hold one
                // series per instance of each counter.
                perfQuerySpecArray[0].MetricId = listOfIds.ToArray();

                PerfEntityMetricBase[] entityMetrics;
                try
                {
                    var viWebClient = _client.ConnectivityService.ViNetClient;
                    var perfManager = new PerformanceManager(viWebClient, viWebClient.ServiceContent.PerfManager);
                    entityMetrics = perfManager.QueryPerf(perfQuerySpecArray);
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetStats_ErrorRetreivingPerfMetrics", ex);
                }

                if ((entityMetrics != null) && (entityMetrics.Length > 0))
                {
                    // Only the first entity result is read, since the spec names a single entity.
                    // The sample info is shared by every series of that entity.
                    var perfSampleInfo = ParseSampleInfoCSV(((PerfEntityMetricCSV)entityMetrics[0]).SampleInfoCSV);
                    PerfMetricIntSeries[] metrics = ParsePerfMetricSeries(((PerfEntityMetricCSV)entityMetrics[0]).Value);
                    if (metrics != null)
                    {
                        foreach (var currentSerie in metrics)
                        {
                            // GenerateSample emits each series newest first, and the series are
                            // appended one after another, so the array is grouped by series.
                            sampleList.AddRange(GenerateSample(statMetricInfoList, entity, currentSerie, perfSampleInfo));
                        }
                    }
                }
            }
            return sampleList.ToArray();
        }

        /// <summary>
        /// Returns null for a null input, and GetStatSamples checks for that before iterating. For
        /// example, a series value "5,-1,12" becomes the long array 5, -1, 12.
        /// </summary>
        private static PerfMetricIntSeries[] ParsePerfMetricSeries(PerfMetricSeriesCSV[] input)
        {
            var result = new List<PerfMetricIntSeries>();

            if (input == null)
            {
                return null;
            }

            foreach (var currentSeria in input)
            {
                var longList = new List<long>();
                // Every run of digits in the series value, with its leading minus sign if any,
                // becomes one sample value, and separators are dropped. The count of matches has
                // to equal the number of sampleInfo entries, or GenerateSample indexes out of range.
                foreach (Match match in Regex.Matches(currentSeria.Value, @"-?\d+", RegexOptions.Compiled))
                {
                    if (match.Groups[0].Success)
                    {
                        // A run of digits too long for a long makes long.Parse throw
                        // OverflowException, which ends the whole stat query.
                        longList.Add(long.Parse(match.Groups[0].Value));
                    }
                }

                PerfMetricIntSeries serie = new PerfMetricIntSeries();
                // The series keeps the server's PerfMetricId, so GenerateSample can look up the
                // counter and read the instance from it.
                serie.Id = currentSeria.Id;
                serie.Value = longList.ToArray();
                result.Add(serie);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Turns the SampleInfoCSV text into interval and timestamp pairs in server order. The
        /// timestamp group is lazy and ends at the next comma or the end of the text, so each pair
        /// uses two comma-separated fields.
        /// </summary>
        private static PerfSampleInfo[] ParseSampleInfoCSV(string input)
        {
            var result = new List<PerfSampleInfo>();

            // The SampleInfoCSV text is read as alternating "interval,timestamp" pairs. For
            // example, "20,2020-01-01T00:00:20Z,20,2020-01-01T00:00:40Z" yields two entries with
            // Interval 20.
            Regex pattern = new Regex(string.Format(@"(?<{0}>\d+),(?<{1}>.*?)(,|$)", "interval", "timestamp"), RegexOptions.Compiled);
            foreach (Match match in pattern.Matches(input))
            {
                PerfSampleInfo info = new PerfSampleInfo();
                info.Interval = int.Parse(match.Groups["interval"].Value);
                // DateTime.Parse uses the current culture and applies any offset written in the
                // text. GenerateSample later calls ToLocalTime on the result.
                info.Timestamp = DateTime.Parse(match.Groups["timestamp"].Value);
                result.Add(info);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Builds one sample per sampleInfo entry for a single series, using the counter metadata
        /// whose CounterId matches the series. If no metadata matches, the name, unit and
        /// description stay null, and the sample is a LongSampleImpl.
        /// </summary>
        private static List<SampleInterop> GenerateSample(IEnumerable<StatMetricInfo> statMetricInfoList, VIObject entity, PerfMetricSeries currentSeria, PerfSampleInfo[] sampleInfo)
        {
            List<SampleInterop> result = new List<SampleInterop>();
            long[] values = ((PerfMetricIntSeries)currentSeria).Value;

            // The loop walks the sample info backwards, so the output has the newest sample first.
            // values[i] must stay aligned with sampleInfo[i], so both arrays are indexed by the
            // same i.
            for (int i = sampleInfo.Length - 1; i > -1; i--)
            {
                string userCounter = null;
                string unit = null;
                string description = null;

                // The metadata lookup is the same for every sample of the series, so each pass of
                // the outer loop finds the same counter.
                foreach (var statInfo in statMetricInfoList)
                {
                    if (statInfo.Id.CounterId == currentSeria.Id.CounterId)
                    {
                        userCounter = statInfo.UserCounter;
                        unit = statInfo.Unit;
                        description = statInfo.Description;
                        break;
                    }
                }

                SampleInterop statSample;
                // When MapSystemToUserUnit gives null for a unit key, the raw key from the server
                // is used as the unit.
                var statSampleUnit = SampleImpl.MapSystemToUserUnit(unit) ?? unit;
                // Percent counters come back from the server as hundredths of a percent. For
                // example, a raw 2534 becomes 25.34f, while every other unit stays an unscaled
                // long.
                if (unit == "percent")
                {
                    statSample = new FloatSampleImpl(sampleInfo[i].Timestamp.ToLocalTime(),
                                                           userCounter,
                                                           statSampleUnit,
                                                           ((float)(values[i])) / 100,
                                                           description,
                                                           entity,
                                                           sampleInfo[i].Interval,
                                                           currentSeria.Id.Instance);
                }
                else
                {
                    // Non-percent values are passed through as the raw long from the series, with
                    // the same timestamp, interval and instance handling as the percent branch.
                    statSample = new LongSampleImpl(sampleInfo[i].Timestamp.ToLocalTime(),
                                                    userCounter,
                                                    statSampleUnit,
                                                    values[i],
                                                    description,
                                                    entity,
                                                    sampleInfo[i].Interval,
                                                    currentSeria.Id.Instance);
                }

                result.Add(statSample);
            }
            return result;
        }

        /// <summary>
        /// Returns the server's historical intervals whose name matches one of the name patterns
        /// and whose sampling period is in samplingPeriodSecs. A null samplingPeriodSecs accepts
        /// any period, while an empty array accepts none, so the result is empty. Results keep the
        /// server's order.
        /// </summary>
        public List<Interop.V1.Stat.StatIntervalInterop> GetStatsInterval(string[] name, int[] samplingPeriodSecs)
        {
            // The matcher is built once from the name patterns and then reused for every interval.
            var intervalNamePathMatcher = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(name);

            var perfIntervals = GetPerfIntervals();
            var result = new List<Interop.V1.Stat.StatIntervalInterop>();

            if (perfIntervals != null)
            {
                foreach (PerfInterval info in perfIntervals)
                {
                    bool matchesFilter = true;
                    matchesFilter &= EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(intervalNamePathMatcher, info.Name);

                    var matchesSamplingPeriod = true;
                    // Both conditions must hold. The period test is a plain equality scan over the
                    // given values.
                    if (samplingPeriodSecs != null)
                    {
                        matchesSamplingPeriod = false;

                        foreach (var currentPeriod in samplingPeriodSecs)
                        {
                            if (currentPeriod == info.SamplingPeriod)
                            {
                                matchesSamplingPeriod = true;
                                break;
                            }
                        }
                    }
                    matchesFilter &= matchesSamplingPeriod;

                    if (matchesFilter)
                    {
                        // Each result keeps the client and the underlying PerfInterval along with
                        // its name, sampling period and length.
                        result.Add(new StatIntervalImpl(_client, info.Name, info.SamplingPeriod, info.Length, info));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Refreshes the historicalInterval property of a fresh PerformanceManager wrapper and
        /// returns it. The result may be null, which GetStatsInterval checks.
        /// </summary>
        private PerfInterval[] GetPerfIntervals()
        {
            var viNetClient = _client.ConnectivityService.ViNetClient;
            var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);

            try
            {
                // Without this refresh the wrapper would hold no intervals. Only this one property
                // is fetched.
                performanceManager.UpdateViewData(new[] { "historicalInterval" });
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataService_GetPerfIntervals_ViError", ex);
            }

            return performanceManager.HistoricalInterval;
        }

        /// <summary>
        /// Same query as GetPerfIntervals but with its own error id. SetStatsInterval uses it on
        /// the path where IsApiVersionSupported(2, 5) holds.
        /// </summary>
        private PerfInterval[] GetPerfIntervals25()
        {
            var viNetClient = _client.ConnectivityService.ViNetClient;
            var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);

            try
            {
                performanceManager.UpdateViewData(new[] { "historicalInterval" });
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetPerfIntervals25_ViError", ex);
            }

            PerfInterval[] perfIntervals = performanceManager.HistoricalInterval;
            return perfIntervals;
        }

        /// <summary>
        /// Creates a historical interval on the server and returns it as read back through
        /// GetStatsInterval. The IsApiVersion(2, 0) check comes first, then the name, sampling
        /// period and storage time are checked before anything is sent. Errors from the create or
        /// the read-back are converted with the InvalidArgument category.
        /// </summary>
        public StatIntervalInterop NewStatsInterval(string name, int samplingPeriodSecs, int storageTimeSecs)
        {
            if (!_client.ConnectivityService.IsApiVersion(2, 0))
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_NewStatsInterval_OperationNotSupported", ErrorCategory.InvalidOperation, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_NewStatsInterval_OperationNotSupported"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }
            else
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new VimException("Client20_RuntimeDataServiceImpl_NewStatsInterval_InvalidArgument_Name", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_NewStatsInterval_InvalidArgument_Name"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
                }
                if (samplingPeriodSecs <= 0)
                {
                    throw new VimException("Client20_RuntimeDataServiceImpl_NewStatsInterval_InvalidArgument_SamplingPeriodSecs", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_NewStatsInterval_InvalidArgument_SamplingPeriodSecs"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
                }
                if (storageTimeSecs <= 0)
                {
                    throw new VimException("Client20_RuntimeDataServiceImpl_NewStatsInterval_InvalidArgument_StorageTimeSecs", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_NewStatsInterval_InvalidArgument_StorageTimeSecs"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
                }

                // Length carries the storage time in seconds, the same field GetStatsInterval
                // later reports as storage time.
                PerfInterval interval = new PerfInterval();
                interval.Name = name;
                interval.SamplingPeriod = samplingPeriodSecs;
                interval.Length = storageTimeSecs;

                try
                {
                    var viNetClient = _client.ConnectivityService.ViNetClient;
                    PerformanceManager performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);
                    performanceManager.CreatePerfInterval(interval);
                    
                    string[] intervalName = { name };
                    // The new interval is read back by name and sampling period. Index 0 throws if
                    // it is not found, and that error is converted by the catch below.
                    var newInterval = GetStatsInterval(intervalName, new int[] {samplingPeriodSecs});
                    
                    // If several intervals match the name pattern and period, the first in server
                    // order is returned.
                    return newInterval[0];
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_NewStatsInterval_CreateStatIntervalError", ErrorCategory.InvalidArgument, ex); 
                }
            }
        }

        /// <summary>
        /// Checks that an interval and at least one new value are given, then forwards only the
        /// interval's Name. The change is therefore applied to whatever server interval matches
        /// that name.
        /// </summary>
        public StatIntervalInterop SetStatsInterval(StatIntervalInterop interval, int? samplingPeriodSecs, int? storageTimeSecs)
        {
            if (interval == null)
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_IntervalNotSpecified", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_IntervalNotSpecified"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }

            if ((samplingPeriodSecs == null) && (storageTimeSecs == null))
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_NotEnoughArguments", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_NotEnoughArguments"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }

            // The nulls in samplingPeriodSecs and storageTimeSecs pass through unchanged, and the
            // private overload treats them as unchanged settings.
            return SetStatsInterval(interval.Name, samplingPeriodSecs, storageTimeSecs);
        }

        /// <summary>
        /// Updates an interval found by name. When IsApiVersionSupported(2, 5) holds, it edits the
        /// server's own PerfInterval object; otherwise it builds a new one from the single matching
        /// interval. In both paths the interval is read back afterwards by name.
        /// </summary>
        private StatIntervalInterop SetStatsInterval(string intervalName, int? samplingPeriodSecs, int? storageTimeSecs)
        {
            if (string.IsNullOrEmpty(intervalName))
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_InvalidArgument_Name", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_InvalidArgument_Name"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }
            // Comparing a null nullable with <= is false, so an omitted value skips this check.
            if (samplingPeriodSecs <= 0)
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_InvalidArgument_SamplingPeriodSecs", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_InvalidArgument_SamplingPeriodSecs"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }
            if (storageTimeSecs <= 0)
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_InvalidArgument_StorageTimeSecs", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_InvalidArgument_StorageTimeSecs"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }

            if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
            {
                // The intervals come fresh from the server, so the changes below are made to a
                // copy that is then sent back whole through UpdatePerfInterval.
                PerfInterval[] perfIntervals = GetPerfIntervals25();
                PerfInterval intervalToChange = null;

                if (perfIntervals != null)
                {
                    foreach (var currentInterval in perfIntervals)
                    {
                        // The first interval whose name matches the pattern is changed, so a
                        // wildcard name can select an unintended interval.
                        var matchesPath = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(new[] { intervalName }, currentInterval.Name);
                        if (matchesPath)
                        {
                            intervalToChange = currentInterval;
                            break;
                        }
                    }
                }

                if (intervalToChange == null)
                {
                    throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_IntervaldDoesNotExist", ErrorCategory.ObjectNotFound, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_IntervaldDoesNotExist"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
                }

                // Only the given values replace those of the interval found, and omitted ones keep
                // their current settings.
                intervalToChange.SamplingPeriod = samplingPeriodSecs ?? intervalToChange.SamplingPeriod;
                // Fields not covered by these two assignments, including the name, go back to the
                // server as they were read.
                intervalToChange.Length = storageTimeSecs ?? intervalToChange.Length;

                try
                {
                    var viNetClient = _client.ConnectivityService.ViNetClient;
                    var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);
                    performanceManager.UpdatePerfInterval(intervalToChange);
                    
                    // The read-back matches on name only, so it returns the first interval whose
                    // name matches, which need not be the one just changed.
                    var newInterval = GetStatsInterval(new[] { intervalName }, null);
                    
                    return newInterval[0];
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_SetStatsInterval_CreateStatIntervalError", ErrorCategory.InvalidArgument, ex);
                }
            }
            else
            {
                var intervals = GetStatsInterval(new[] { intervalName }, null);
                // Older APIs require exactly one interval matching the name. Both zero matches and
                // several matches are reported as not existing.
                if (intervals.Count != 1)
                {
                    throw new VimException("Client20_RuntimeDataServiceImpl_SetStatsInterval_IntervaldDoesNotExist", ErrorCategory.ObjectNotFound, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_SetStatsInterval_IntervaldDoesNotExist"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
                }

                // The new object carries only the name, sampling period and length. Omitted values
                // are taken from the single interval found above.
                PerfInterval newInterval = new PerfInterval();
                newInterval.Name = intervalName;
                newInterval.SamplingPeriod = samplingPeriodSecs ?? intervals[0].SamplingPeriodSecs;
                newInterval.Length = storageTimeSecs ?? intervals[0].StorageTimeSecs;

                try
                {
                    var viNetClient = _client.ConnectivityService.ViNetClient;
                    var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);
                    performanceManager.UpdatePerfInterval(newInterval);
                    
                    var interval = GetStatsInterval(new[] { intervalName }, null);
                    return interval[0];
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_SetStatsInterval_CreateStatIntervalError", ErrorCategory.InvalidArgument, ex);
                }
            }
        }

        /// <summary>
        /// Removes a historical interval on the server. The API version is checked before the
        /// argument, so an unsupported connection reports that even when interval is null.
        /// </summary>
        public void RemoveStatsInterval(StatIntervalInterop interval)
        {
            if (!_client.ConnectivityService.IsApiVersion(2, 0))
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_RemoveStatsInterval_OperationNotSupported", ErrorCategory.InvalidOperation, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_RemoveStatsInterval_OperationNotSupported"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }

            if (interval == null)
            {
                throw new VimException("Client20_RuntimeDataServiceImpl_RemoveStatsInterval_IntervalNotSpecified", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_RemoveStatsInterval_IntervalNotSpecified"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId);
            }

            try
            {
                var viNetClient = _client.ConnectivityService.ViNetClient;
                // A fresh wrapper is built for the removal, and the sampling period read from the
                // interval identifies what to remove.
                PerformanceManager performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);
                // Intervals are removed by sampling period, not by name.
                performanceManager.RemovePerfInterval(interval.SamplingPeriodSecs);
            }
            catch (Exception ex)
            {
                var convertedError = _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_RemoveStatsInterval_RemoveStatIntervalError", ErrorCategory.InvalidArgument, ex);
                // An InvalidArgument from the server is reworded to name the missing sampling
                // period, and the original error is kept as the inner exception.
                if (convertedError is Types.V1.ErrorHandling.InvalidArgument)
                {
                    // The new error keeps the id, category, target, recommended action and
                    // connection of the converted one. Only the message and severity are replaced.
                    convertedError = new ViError(convertedError.ErrorId,
                                                 convertedError.ErrorCategory,
                                                 string.Format(Resources.Strings.Client20_RuntimeDataServiceImpl_RemoveStatsInterval_IntervalNotFound, interval.SamplingPeriodSecs),
                                                 VimExceptionSeverity.Terminating,
                                                 convertedError.TargetObject,
                                                 convertedError.InnerException ?? convertedError,
                                                 convertedError.RecommendedAction,
                                                 convertedError.ConnectionId);
                }
                throw convertedError;
            }
        }

        /// <summary>
        /// Lists the distinct "group.name.rollup" ids of counters available on the entity that
        /// match the name patterns. They come in the order the counter info comes back. A null
        /// entity throws InvalidArgument, and an entity missing on the server fails in
        /// AssertObjectExistsServerSide before any query.
        /// </summary>
        public List<string> GetStatType(InventoryItemInterop entity, string[] name, DateTime? start, DateTime? finish, int[] intervalIds, bool realtime)
        {
            if (entity == null)
            {
                throw new Types.V1.ErrorHandling.InvalidArgument("Client20_RuntimeDataServiceImpl_GetStatType_EntityNotSpecified", ErrorCategory.InvalidArgument, ResourceHelper.ResourceService.GetString("Client20_RuntimeDataServiceImpl_GetStatType_EntityNotSpecified"), VimExceptionSeverity.Terminating, null, null, string.Empty, _client.ConnectionId, null, null, null, null, null);
            }

            SharedParameterHelper.AssertObjectExistsServerSide(entity);

            var perfMetricIdList = new List<PerfMetricId>();
            var viNetClient = _client.ConnectivityService.ViNetClient;
            var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);

            try
            {
                // The list holds the real-time refresh rate when realtime is set and supported,
                // followed by the explicit interval ids.
                var statsIntervalIdList = GetIntervalIdList(entity, realtime, intervalIds);

                // An empty interval list with realtime set returns no stat types at all. Without
                // realtime, the query is made with no interval id.
                if (EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(statsIntervalIdList))
                {
                    if (!realtime)
                    {
                        // start and finish are converted to UTC for the server. A missing bound
                        // stays null and leaves that side open.
                        var currentMeasures = performanceManager.QueryAvailablePerfMetric(InteropHelper.ConvertToMoRef(entity.Id), start != null ? start.Value.ToUniversalTime() : (DateTime?)null, finish != null ? finish.Value.ToUniversalTime() : (DateTime?)null, null);
                        if (currentMeasures != null)
                        {
                            perfMetricIdList.AddRange(currentMeasures);
                        }
                    }
                }
                else
                {
                    // One query is made per interval id, and their metric ids are merged into one
                    // list, which can repeat a counter.
                    foreach (int intervalId in statsIntervalIdList)
                    {
                        var currentMeasures = performanceManager.QueryAvailablePerfMetric(InteropHelper.ConvertToMoRef(entity.Id), start != null ? start.Value.ToUniversalTime() : (DateTime?)null, finish != null ? finish.Value.ToUniversalTime() : (DateTime?)null, intervalId);
                        if (currentMeasures != null)
                        {
                            perfMetricIdList.AddRange(currentMeasures);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetStatType_QueryAvailablePerfMetricError", ex);
            }

            var statTypeList = new List<string>();

            if (perfMetricIdList.Count > 0)
            {
                // Repeated counter ids are kept here. A repeated counter resolves to the same
                // joined id, which the Contains test below adds only once.
                var counterIdList = new List<int>();
                foreach (PerfMetricId performanceMetricId in perfMetricIdList)
                {
                    counterIdList.Add(performanceMetricId.CounterId);
                }

                PerfCounterInfo[] perfCounterInfoList;
                try
                {
                    perfCounterInfoList = performanceManager.QueryPerfCounter(counterIdList.ToArray());
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetStatType_ErrorRetreivingPerfCounters", ex);
                }

                // The matcher is built from the name patterns and tested against each joined
                // counter id.
                var statTypeMatcher = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.CreateMatcher(name);
                foreach (PerfCounterInfo perfCounterInfo in perfCounterInfoList)
                {
                    // The rollup type is lowered here but the group and name keys are not, unlike
                    // the ids built in GetPerfMetricsInfo.
                    var joinedCounterId = string.Format("{0}.{1}.{2}", perfCounterInfo.GroupInfo.Key, perfCounterInfo.NameInfo.Key, perfCounterInfo.RollupType.ToString().ToLower());
                    if (EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(statTypeMatcher, joinedCounterId) && !statTypeList.Contains(joinedCounterId))
                    {
                        statTypeList.Add(joinedCounterId);
                    }
                }
            }
            return statTypeList;
        }

        /// <summary>
        /// Builds the interval ids for GetStatType. With realtime and current stats supported, the
        /// refresh rate comes first, or -1 when the server gives none. The explicit ids follow in
        /// the given order. Without realtime support and without explicit ids, the list is empty.
        /// </summary>
        private IEnumerable<int> GetIntervalIdList(VIObject entity, bool realtime, int[] intervalIds)
        {
            var intervalList = new List<int>();

            var viNetClient = _client.ConnectivityService.ViNetClient;
            var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);

            // A realtime request costs one extra server call to read the provider summary.
            if (realtime)
            {
                PerfProviderSummary performanceProviderSummary;
                try
                {
                    performanceProviderSummary = performanceManager.QueryPerfProviderSummary(InteropHelper.ConvertToMoRef(entity.Id));
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetStatType_ErrorRetreivingPerfProviderSummary", ex);
                }

                if ((performanceProviderSummary != null) && (performanceProviderSummary.CurrentSupported))
                {
                    // Verify which Id to send: the IntervalId or the SamplingPeriod.
                    intervalList.Add(performanceProviderSummary.RefreshRate ?? -1);
                }
            }

            if (!EvteTo.VimAutomation.Sdk.Util10.CommonUtil.IsEmpty(intervalIds))
            {
                intervalList.AddRange(intervalIds);
            }

            return intervalList;
        }

        /// <summary>
        /// Returns the deduplicated, lower-case metric ids for the chosen categories and explicit
        /// stats. For example, common plus cpu gives six ids, because the cpu entries are already
        /// in the common set. An empty but non-null stat with no flags does not trigger the common
        /// default and gives an empty result.
        /// </summary>
        private static string[] GetStatsIdentifiers(bool common, bool memory, bool network, bool disk, bool cpu, IEnumerable<string> stat)
        {
            // With no category flags and no explicit stats, the common set is used as the default.
            if ((common == false) && (memory == false) && (network == false) && (disk == false) && (cpu == false) && (stat == null))
            {
                common = true;
            }

            // use dictionary to filter duplications
            var statList = new Dictionary<string, bool>();

            if (common)
            {
                statList["sys.uptime.latest"] = true;
                statList["cpu.usage.average"] = true;
                statList["cpu.usagemhz.average"] = true;
                statList["disk.usage.average"] = true;
                statList["net.usage.average"] = true;
                statList["mem.usage.average"] = true;
            }

            if (memory)
            {
                statList["mem.usage.average"] = true;
                statList["mem.vmmemctl.average"] = true;
                statList["mem.active.average"] = true;
                statList["mem.granted.average"] = true;
            }

            if (network)
            {
                statList["net.usage.average"] = true;
                statList["net.transmitted.average"] = true;
                statList["net.received.average"] = true;
            }

            if (disk)
            {
                statList["disk.usage.average"] = true;
                statList["disk.read.average"] = true;
                statList["disk.write.average"] = true;
            }

            if (cpu)
            {
                statList["cpu.usage.average"] = true;
                statList["cpu.usagemhz.average"] = true;
            }

            // Explicit stats are lowered before they are added, so "CPU.Usage.Average" and
            // "cpu.usage.average" collapse into one entry.
            if (stat != null)
            {
                foreach (string item in stat)
                {
                    statList[item.ToLower()] = true;
                }
            }

            // The list is sized to the number of distinct ids, because each dictionary key appears
            // once.
            var statParamList = new List<string>(statList.Count);
            foreach (string key in statList.Keys)
            {
                statParamList.Add(key.ToLower());
            }

            return statParamList.ToArray();
        }

        /// <summary>
        /// Queries which counter ids are available on the object, optionally for one interval and
        /// time range, and resolves them to counter info. It keeps each counter whose lower-case
        /// "group.name.rollup" id matches one of userMetricIdList. If nothing is available, it
        /// returns an empty list after a single server call.
        /// </summary>
        private List<StatMetricInfo> GetPerfMetricsInfo(ManagedObjectReference moref, DateTime? startTime, DateTime? endTime, int? intervalId, string[] userMetricIdList)
        {
            var queryResultList = new List<StatMetricInfo>();
            var viNetClient = _client.ConnectivityService.ViNetClient;
            var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);

            PerfMetricId[] availablePerformanceMetricIdList;
            try
            {
                availablePerformanceMetricIdList = performanceManager.QueryAvailablePerfMetric(moref, startTime, endTime, intervalId);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetPerfMetricsInfo_ErrorRetreivingAvailablePerfMetrics", ex);
            }

            if ((availablePerformanceMetricIdList != null) && (availablePerformanceMetricIdList.Length > 0))
            {
                var idArray = new List<int>();
                foreach (var availableMetricId in availablePerformanceMetricIdList)
                {
                    idArray.Add(availableMetricId.CounterId);
                }

                PerfCounterInfo[] perfCounterInfo;
                try
                {
                    // A second server call turns the available counter ids into group, name,
                    // rollup, unit and summary information.
                    perfCounterInfo = performanceManager.QueryPerfCounter(idArray.ToArray());
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetPerfMetricsInfo_ErrorRetreivingPerfCounters", ex);
                }

                // Results follow the order of the counter info from the server, not the order of
                // the requested ids.
                foreach (PerfCounterInfo performanceCounterInfo in perfCounterInfo)
                {
                    foreach (var userMetricId in userMetricIdList)
                    {
                        // For example, group "cpu", name "usage" and rollup average give
                        // "cpu.usage.average", which a pattern such as "cpu.*" or the exact id can
                        // match.
                        string currentJoinedCounterId = string.Format("{0}.{1}.{2}", performanceCounterInfo.GroupInfo.Key.ToLower(), performanceCounterInfo.NameInfo.Key.ToLower(), performanceCounterInfo.RollupType.ToString().ToLower());
                        var matchesMetricNamePath = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil.MatchAny(new[] { userMetricId }, currentJoinedCounterId);
                        // A counter that matches several user patterns is added only once, since
                        // it is keyed by its joined "group.name.rollup" id.
                        if (matchesMetricNamePath && (queryResultList.Exists(delegate(StatMetricInfo obj) { return obj.UserCounter == currentJoinedCounterId; }) == false) )
                        {
                            // A new PerfMetricId is built rather than reusing the available one,
                            // so the query asks for the counter across all instances instead of
                            // one instance.
                            PerfMetricId altPerfM = new PerfMetricId();
                            altPerfM.CounterId = performanceCounterInfo.Key;
                            // "*" asks the server for every instance of the counter, so sample
                            // rows can carry per-instance values as well as the aggregate.
                            altPerfM.Instance = "*";
                            var statMetricInfo = new StatMetricInfo(altPerfM, performanceCounterInfo.UnitInfo.Key, currentJoinedCounterId, performanceCounterInfo.NameInfo.Summary);
                            queryResultList.Add(statMetricInfo);
                        }
                    }
                }
            }

            return queryResultList;
        }

        private static int GetClosestPerformanceInterval(int seconds, IEnumerable<PerfInterval> availableIntervals)
        {
            var closestInterval = int.MaxValue;
            foreach (var interval in availableIntervals)
            {
                // Picks the sampling period nearest to the requested seconds, and on a tie the
                // first one listed wins. For example, a request of 300 against periods 20, 300 and
                // 1800 returns 300, and with no intervals available the result is int.MaxValue.
                var currentInterval = Math.Abs(interval.SamplingPeriod - seconds);
                // The running best starts at int.MaxValue, so for large seconds the subtraction
                // closestInterval - seconds stays in range only because seconds is never negative
                // here.
                if (currentInterval < Math.Abs(closestInterval - seconds))
                {
                    closestInterval = interval.SamplingPeriod;
                }
            }
            return closestInterval;
        }

        /// <summary>
        /// Returns the server's historical intervals, read through the property collector, plus a
        /// real-time pseudo-interval when the entity supports current stats. The historical
        /// intervals keep the server's order, and real-time comes last. One property retrieval and
        /// one provider summary query are made per call.
        /// </summary>
        private PerfInterval[] GetAvailableIntervals(VIObject entity)
        {
            var perfIntervalList = new List<PerfInterval>();

            // The filter names one object, the performance manager, and one property,
            // historicalInterval.
            PropertyFilterSpec propertyFilterSpec = new PropertyFilterSpec();

            PropertySpec propertySpec = new PropertySpec();
            propertySpec.PathSet = new string[] { "historicalInterval" };
            propertySpec.Type = "PerformanceManager";

            ObjectSpec objectSpec = new ObjectSpec();
            objectSpec.Obj = _client.ConnectivityService.ViNetClient.ServiceContent.PerfManager;
            objectSpec.Skip = false;

            propertyFilterSpec.ObjectSet = new ObjectSpec[] { objectSpec };
            // Samples are grouped per metric and instance key "MetricId.Instance", and the first
            // maxSamples seen for each key are kept in input order. A zero or negative maxSamples
            // returns an empty array instead of the full list.
            propertyFilterSpec.PropSet = new PropertySpec[] { propertySpec };

            ObjectContent[] queryResult = _client.QueryService.RetrieveProperties(new PropertyFilterSpec[]{propertyFilterSpec});

            // Reads the first property of the first object returned. This assumes the
            // PerformanceManager always returns historicalInterval.
            perfIntervalList = new List<PerfInterval>((PerfInterval[])queryResult[0].PropSet[0].Val);

            PerfProviderSummary performanceProviderSummary;
            try
            {
                var viNetClient = _client.ConnectivityService.ViNetClient;
                var performanceManager = new PerformanceManager(viNetClient, viNetClient.ServiceContent.PerfManager);
                performanceProviderSummary = performanceManager.QueryPerfProviderSummary(InteropHelper.ConvertToMoRef(entity.Id));
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetAvailableIntervals_ErrorRetreivingPerfProviderSummary", ex);
            }

            // Real-time is added as a pseudo-interval only when the entity supports current stats.
            // A missing RefreshRate becomes a sampling period of -1.
            if ((performanceProviderSummary != null) && (performanceProviderSummary.CurrentSupported))
            {
                var realTimeInterval = new PerfInterval();
                realTimeInterval.Name = REAL_TIME_STATS_INTERVAL_NAME;
                realTimeInterval.SamplingPeriod = performanceProviderSummary.RefreshRate ?? -1;
                // Test value based on manual test
                realTimeInterval.Length = 7200;
                // Real-time is appended after the historical intervals. When
                // GetClosestPerformanceInterval sees a tie, an earlier historical interval wins
                // over it.
                perfIntervalList.Add(realTimeInterval);
            }

            return perfIntervalList.ToArray();
        }

        /// <summary>
        /// Wraps each server log descriptor in a LogDescriptorImpl tagged with sourceEntityUid, a
        /// host Uid or the connection id, and keeps the raw descriptor alongside. Order follows the
        /// server.
        /// </summary>
        private static List<LogDescriptorImpl> ConvertToLogDescriptor(string sourceEntityUid, IEnumerable<DiagnosticManagerLogDescriptor> descriptorList)
        {
            var resultList = new List<LogDescriptorImpl>();
            
            foreach (DiagnosticManagerLogDescriptor vimLogDescriptor in descriptorList)
            {
                // The label pairs the server's label text with its summary.
                var label = new DescriptionImpl(vimLogDescriptor.Info.Label, vimLogDescriptor.Info.Summary);
                var logDescriptor = new LogDescriptorImpl(sourceEntityUid, vimLogDescriptor.Creator, vimLogDescriptor.FileName, vimLogDescriptor.Format, 
                                                          label, vimLogDescriptor.Key, vimLogDescriptor.MimeType, vimLogDescriptor);
                resultList.Add(logDescriptor);
            }

            return resultList;
        }

        /// <summary>
        /// Builds the local file path for a downloaded URL: the text after the last slash of the
        /// URL, appended to destinationPath. On a platform whose separator is "/", the replacements
        /// change nothing. Any query string in the URL would stay in the file name.
        /// </summary>
        internal static string FormatDestinationPath(string url, string destinationPath)
        {
            url = url.Replace(@"/", PATH_SEPARATOR);
            string fileName = url.Substring(url.LastIndexOf(PATH_SEPARATOR) + PATH_SEPARATOR.Length);
            destinationPath = destinationPath.Replace(@"/", PATH_SEPARATOR);
            // A trailing separator is appended only when one is missing, so "C:\\out" and
            // "C:\\out\\" both give "C:\\out\\x.tgz".
            if (!destinationPath.EndsWith(PATH_SEPARATOR))
            {
                destinationPath = destinationPath + PATH_SEPARATOR;
            }

            destinationPath = destinationPath + fileName;
            return destinationPath;
        }

        /// <summary>
        /// Maps each object's id to a managed object reference, one to one and in order.
        /// </summary>
        private static ManagedObjectReference[] ConvertToMoRef<T>(T[] moBaseList) where T : VIObject
        {
            // A null input stays null, and the server call receives it as is.
            ManagedObjectReference[] result = null;
            if (moBaseList != null)
            {
                int length = moBaseList.Length;
                result = new ManagedObjectReference[length];
                for (int i = 0; i < length; i++)
                {
                    result[i] = InteropHelper.ConvertToMoRef(moBaseList[i].Id);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one log through BrowseDiagnosticLog in chunks and joins the lines. It stops once
        /// numLines are gathered, when a chunk is empty, or when a chunk of at most 10 lines is
        /// smaller than the one before. For example, numLines 250 with 100-line chunks asks for
        /// 250, 150 and then 50 lines and ends with 250. startLine comes from the first chunk and
        /// endLine from the last.
        /// </summary>
        private LogImpl GetSingleLog(VMHostInterop host, string key, int startLineNum, bool startLineNumSpecified, int numLines, bool numLinesSpecified, VIServerInterop server)
        {
            int startLine = 0;
            int endLine = 0;
            var text = new List<string>();
            var aggregatedLines = 0;
            var currentLines = 0;
            var prevLines = 0;

            // Convert the VMHostInterop host param for easier usage
            ManagedObjectReference esxHost = null;
            // Without a host, esxHost stays null and is passed as is to every BrowseDiagnosticLog
            // call.
            if (host != null)
            {
                esxHost = InteropHelper.ConvertToMoRef(host.Id);
            }

            // Set to false after each pass, so only an error on the first request is always
            // thrown.
            bool firstCallToAPI = true;
            DiagnosticManagerLogHeader vimLogInfo;
            do
            {
                try
                {
                    var viNetClient = _client.ConnectivityService.ViNetClient;
                    var diagnosticManager = new DiagnosticManager(viNetClient, viNetClient.ServiceContent.DiagnosticManager);
                    // The line count asked for shrinks by the lines already gathered, so the total
                    // stays at numLines. When numLines is not specified, null requests the
                    // server's default chunk.
                    vimLogInfo = diagnosticManager.BrowseDiagnosticLog(esxHost, key, startLineNum, numLinesSpecified ? numLines - aggregatedLines : (int?)null);
                }
                catch (Exception ex)
                {
                    ex = _client.ErrorService.ConvertRawServerException("Client20_RuntimeDataServiceImpl_GetSingleLog_ViError", ex);

                    // After the first chunk, an InvalidArgument that mentions "key" is taken as
                    // the end of the log rather than a failure. On the first call the same error
                    // is thrown.
                    if (!firstCallToAPI && 
                        ex is Types.V1.ErrorHandling.InvalidArgument && ex.Message.Contains("key"))
                    {
                        vimLogInfo = null;
                    }
                    else
                    {
                        throw ex;
                    }
                }

                // A null header or null line text counts as zero lines, which ends the loop below.
                if (vimLogInfo == null || vimLogInfo.LineText == null)
                {
                    currentLines = 0;
                }
                else
                {
                    // Zero means no chunk has been read yet, so only the first chunk with lines
                    // sets the start line.
                    if (startLine == 0)
                    {
                        startLine = vimLogInfo.LineStart;
                    }

                    endLine = vimLogInfo.LineEnd;

                    text.AddRange(vimLogInfo.LineText);
                    // The size of the previous chunk is kept for the stop test. For example,
                    // chunks of 1000, 1000 and 8 lines stop after the 8, while 1000 then 500 keeps
                    // going.
                    prevLines = currentLines;
                    currentLines = vimLogInfo.LineText.Length;
                    aggregatedLines += currentLines;
                    // The next request starts right after the lines just read. When no start was
                    // given, the first chunk is taken to begin at line 1, so the next one starts
                    // at currentLines + 1.
                    startLineNum = startLineNumSpecified ? startLineNum + currentLines : currentLines + 1;
                    // From here on, each request starts from the computed line, whether or not the
                    // caller gave a start.
                    startLineNumSpecified = true;
                }

                firstCallToAPI = false;

                // aggregatedLines testing
                // We don't want to perform an endless loop if we reached the end of the log
                // This is to avoid a possible bug that might return an unlimited ammount of lines
                if (currentLines == 0 || (currentLines < prevLines && currentLines <= 10))
                {
                    break;
                }
            } while (!numLinesSpecified || aggregatedLines < numLines);

            // The log records the first and last line numbers the server reported, the gathered
            // text, and the server, host and key it came from.
            LogImpl log = new LogImpl(startLine, endLine, text.ToArray(), server, host, key);
            return log;
        }

        private EsxTopImpl EsxTop
        {
            // EsxTopImpl is created on first use and then reused.
            get { return _esxTop ?? (_esxTop = new EsxTopImpl(_client)); }
        }

        /// <summary>
        /// The esxtop queries share one EsxTopImpl through the EsxTop property, so any state it
        /// keeps carries over between calls on this service.
        /// </summary>
        public Counter[] GetEsxTopCounter(string[] counterList)
        {
            return EsxTop.GetCounterInfo(counterList);
        }

        public Dictionary<string, List<Dictionary<string, object>>> GetEsxTopTopologyInfo(string[] topologyList)
        {
            return EsxTop.GetTopologyInfo(topologyList);
        }

        public Dictionary<string, List<Dictionary<string, object>>> GetEsxTopCounterValue(string[] counterList)
        {
            return EsxTop.GetCounterValues(counterList);
        }

        /// <summary>
        /// Makes no server call. The object only records the connection id and the topology name.
        /// </summary>
        public TopologyInfo CreateTopologyInfo(string topologyName)
        {
            return new TopologyInfoImpl(_client.ConnectionId, topologyName);
        }

        /// <summary>
        /// Created with no connection or arguments, so it is not tied to this service's client.
        /// </summary>
        public Interop.V1.EsxTop.DynamicDataInterop CreateDynamicDataObject()
        {
            return new DynamicDataImpl();
        }

        /// <summary>
        /// Like CreateTopologyInfo, this makes no server call and only records the connection id
        /// and counter name.
        /// </summary>
        public CounterValue CreateCounterValue(string counterName)
        {
            return new CounterValueImpl(_client.ConnectionId, counterName);
        }
        
    }
}
