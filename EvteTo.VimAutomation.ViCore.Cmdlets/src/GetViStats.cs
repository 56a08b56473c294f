namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using System.Runtime.CompilerServices;

    using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
    using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
    using EvteTo.VimAutomation.ViCore.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
    using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
    using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
    using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
    using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
    using EvteTo.VimAutomation.Sdk.Types.V1;
    using EvteTo.VimAutomation.Sdk.Util10;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
    using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

    /// <summary>
    /// <para type="synopsis">Retrieves statistics data from vCenter Server and ESX/ESXi.</para>
    /// <para type="description">The Get-VIStat cmdlet retrieves performance statistics from vCenter Server or directly from ESX/ESXi. Parameter combinations, statistic names, statistic labels, and their meanings determine the actual statistics. Use Java-based VI-API reference for explanation of available statistics.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Stat", ConfirmImpact = ConfirmImpact.None)]
    public class GetViStats : Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor

    {
        /// <summary>
        /// Earliest Start accepted. ValidateParameters raises an earlier Start to this value, so
        /// the worker never receives a time before it.
        /// </summary>
        private readonly DateTime MIN_ALLOWED_TIME = new DateTime(1970, 1, 1, 12, 0, 0);

        private bool _common;
        private bool _cpu;
        private bool _disk;
        private DateTime _finish;
        /// <summary>
        /// Start, Finish and MaxSamples each carry a flag because their default values are valid
        /// input. Without a flag, the worker passes null to GetStat so that the argument is left
        /// unset.
        /// </summary>
        private bool _finishSpecified;
        private string[] _instance;
        private int _maxSamples;
        private bool _maxSamplesSpecified;
        private bool _memory;
        private bool _network;
        private bool _realtime;
        private DateTime _start;
        private bool _startSpecified;
        private string[] _stat;

        /// <summary>
        /// Entity is mandatory, but the field starts with a default array rather than null, so the
        /// loop in TryValidateParameterListEx_OnProcessRecord can iterate it.
        /// </summary>
        private VIObject[] _entity = DefaultMoValue.ArrayInstance;

        /// <summary>
        /// <para type="description">Specify the vSphere Client object or vCenter Server object for which the statistics need to be retrieved. Type the name, a comma-separated list, or a list of the object names. vCenter/ESX objects are accepted to 'Name' parameter.Virtual machine objects are supported Within vCenter Server and ESX.</para>
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true)]
        [VmHostContextParameter]
        [ViParameter(Mandatory = true)]
        [ProviderContext(SearchUp = false)]
        [ObnArgumentTransformation(
            new Type[] { typeof(VirtualMachine), typeof(ResourcePool), typeof(VMHost), typeof(Cluster) },
            Critical = true)]
        public VIObject[] Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        /// <summary>
        /// <para type="description">Retrieves common statistics, this is the same as choosing Cpu, Memory, Disk, and Network together.</para>
        /// </summary>
        [Parameter]
        public SwitchParameter Common
        {
            get { return _common; }
            set { _common = value; }
        }

        /// <summary>
        /// <para type="description">Retrieves memory statistics.</para>
        /// </summary>
        [Parameter]
        public SwitchParameter Memory
        {
            get { return _memory; }
            set { _memory = value; }
        }

        /// <summary>
        /// <para type="description">Retrieves CPU statistics.</para>
        /// </summary>
        [Parameter]
        public SwitchParameter Cpu
        {
            get { return _cpu; }
            set { _cpu = value; }
        }

        /// <summary>
        /// <para type="description">Retrieves Disk IO statistics.</para>
        /// </summary>
        [Parameter]
        public SwitchParameter Disk
        {
            get { return _disk; }
            set { _disk = value; }
        }

        /// <summary>
        /// <para type="description">Retrieves Network Performance statistics.</para>
        /// </summary>
        [Parameter]
        public SwitchParameter Network
        {
            get { return _network; }
            set { _network = value; }
        }

        /// <summary>
        /// <para type="description">Specify the statistical metrics here.for example: cpu.usage, cpu.usagemhz, disk.usage, disk.scsiReservationCnflctsPct, disk.write, mem.consumed, mem.vmmemctl, net.packetsRx, net.packetsTx    net.received, net.transmitted</para>
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public String[] Stat
        {
            get { return _stat; }
            set { _stat = value; }
        }

        /// <summary>
        /// <para type="description">Specify the start time of the statistics data gathering period.Stats retrieved from the vCenter Server database are delayed because vCenter Server retrieves data from ESX hosts at regular intervals.Use this parameter with the Finish parameter and either the MaxSamples or the Interval/IntervalMins parameters. The BuildVersion 3.0 release of VI API adds the interval parameter and removes the instance parameter.</para>
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public DateTime Start
        {
            get { return _start; }
            set
            {
                _start = value;
                // Setting the property, even to a default DateTime, counts as specifying it.
                _startSpecified = true;
            }
        }

        /// <summary>
        /// <para type="description">Specify the finish time of the statistics data gathering period. Stats retrieved from the vCenter Server database are delayed because vCenter Server retrieves data from ESX hosts at regular intervals. Use this parameter with the Start parameter and either the MaxSamples or the Interval/IntervalMins parameters.</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter]
        public DateTime Finish
        {
            get { return _finish; }
            set
            {
                _finish = value;
                _finishSpecified = true;
            }
        }

        /// <summary>
        /// <para type="description">Limits the number of samples PowerCLI retrieves. Specify this parameter with the Start parameter, the Finish parameter parameter and the Interval/IntervalMins parameters.</para>
        /// </summary>
        /// <example>
        /// An even distribution of 10 samples are retrieved from the performance data for the last 4 hours. Note that the IntervalMinutes value is 240 because of the 4 hour period. If that value were less then PowerCLI would not be able to retrieve 10 samples.
        /// PowerCLI C:\&gt; Get-Stat -Entity myvm -MaxSamples 10 -IntervalMinutes 240
        /// </example>
        [ValidateNotNullOrEmpty]
        [Parameter]
        [ValidateRange(0, Int32.MaxValue)]
        public Int32 MaxSamples
        {
            get { return _maxSamples; }
            set
            {
                // Zero is allowed by ValidateRange and, once flagged, is passed on as 0 rather
                // than omitted.
                _maxSamples = value;
                _maxSamplesSpecified = true;
            }
        }

        /// <summary>
        /// <para type="description">Retrieves performance statistics in two and four hour intervals.</para>
        /// </summary>
        [Parameter]
        [StatIntervalMinutesTransformation]
        [Alias("Interval")]
        public int[] IntervalMins { get; set; }

        /// <summary>
        /// <para type="description">Retrieves performance statistics in 300 or 1800 second intervals.</para>
        /// </summary>
        [Parameter]
        [StatIntervalSecondsTransformation]
        public int[] IntervalSecs { get; set; }

        /// <summary>
        /// <para type="description">Retrieves the performance statistics for a specific device.When no instance argument is supplied, "aggregate" member statistics for the last report are returned.Use the instance argument to get per-item member statistics data. Function  ( Get-VICounterInfo ) is used to get a list of counters and related instance to retrieve performance data.post-BuildVersion 2.5 release of VI API changes this behavior.The instance will return the data of all instances.The instance value does not contain the wildcard.</para>
        /// </summary>
        [ValidateNotNull]
        [Parameter]
        public String[] Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        /// <summary>
        /// <para type="description">Retrieves real-time statistics data from the last 30 minutes. Real-time statistics data is reported every 20 seconds.ESXi can return data faster than 20 seconds . vCenter Server does not. RealTime is the equivalent of specifying the Infinity interval.Default real time interval is 20 seconds (30 mins for 5.1 or higher).</para>
        /// </summary>
        [Parameter]
        public SwitchParameter Realtime
        {
            get { return _realtime; }
            set { _realtime = value; }
        }

        /// <summary>
        /// <para type="description">Specifies the vSphere Client Server . The results of the operation vary depending on whether the Client is connected to a vCenter Server or an ESX host machine.</para>
        /// </summary>
        [ObnArgumentTransformation(
            new Type[] { typeof(VIServer) },
            Critical = true)]
        [Parameter]
        public VIServer[] Server
        {
            get;
            set;
        }

        public GetViStats()
        {
            // These properties require specialized handling - the value 0 is valid argument
            _parameterBackupHelper.SetPropertySkipList(new String[] { "Start", "Finish", "MaxSamples", "IntervalMins", "IntervalSecs" });
        }

        #region IMultiConnectionHandler

        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                return GetConnectionListFromParameter(Server);
            }
        }

        #endregion

        #region BaseCmdlet properties

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                // Returning null declares no affected object types; this command only reads.
                return null;
            }
        }

        #endregion

        #region IParallelResourceInvoker Methods

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            // IntervalSecs is passed and IntervalMins is not, because OnBeginProcessing has
            // already folded minutes into seconds. _start has already been raised to
            // MIN_ALLOWED_TIME if it was earlier.
            return new GetStatWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(), _common, _cpu, _disk, IntervalSecs, _maxSamples, _maxSamplesSpecified, _memory, _network, _start, _startSpecified, _finish, _finishSpecified, _realtime, _stat, _instance);
        }

        public void WriteOutput(object obj)
        {
            base.WriteObject(obj);
        }

        #endregion

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // Only negative interval values are rejected; zero passes.
            ValidateRange(IntervalMins, "IntervalMins");
            ValidateRange(IntervalSecs, "IntervalSecs");

            if (IntervalMins != null && IntervalSecs != null)
            {
                throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(ExceptionHelper.CreateClientSideException("Core_GetStat_TryValidateParameterList_IntervalParametersConflict", ErrorCategory.InvalidOperation));
            }

            // Every entity is checked before any work starts. A single unsupported type ends the
            // whole command instead of being skipped.
            foreach (VIObject entity in _entity)
            {
                if (!(entity is Cluster || entity is VMHost || entity is VirtualMachine || entity is ResourcePool))
                {
                    throw ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_GetStat_TryValidateParameterList_InvalidType", "Entity"));
                }
            }

            return true;
        }

        /// <summary>Validates that the values specified are not negative.</summary>
        /// <param name="intervalList">The interval values. Also works if the array is set to null</param>
        /// <param name="parameterName">Name of the parameter being validated</param>
        protected void ValidateRange(int[] intervalList, String parameterName)
        {
            // A null list means the parameter was not given and is accepted without error.
            if (intervalList != null)
            {
                foreach (Int32 i in intervalList)
                {
                    // Zero is valid here. Realtime also produces a single 0 interval.
                    if (i < 0)
                    {
                        throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(ExceptionHelper.CreateClientSideException("Core_GetStat_ValidateRange_Invalid", ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService, null, parameterName));
                    }
                }
            }
        }

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
            out String parameterName,
            out bool isServerParameterObnOnly)
        {
            // Entity is the only source of managed objects for this command; the server filter
            // comes from ConnectionListFromParameter.
            moList = Entity.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>();
            parameterName = "Entity";
            isServerParameterObnOnly = false;
        }

        // The cmdlet logic does not use the generic disconnected server processing code
        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // Work runs through CreateWorker and GetStatWorker.DoWork. This override must not be
            // reached.
            throw new NotImplementedException("The cmdlet logic is implemented in GetStatWorker class");
        }

        protected override void EndProcessingErrorHandled()
        {
            // Instance values are checked against the Instance property of the Sample objects
            // after all records have been processed.
            _outputHelper.ReportErrorIfNotFound(Instance, typeof(Sample).GetProperty("Instance"));
            base.EndProcessingErrorHandled();
        }

        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            // Minutes are turned into seconds so the worker only deals with one unit. For example,
            // 240 becomes 14400, and the worker divides it back to 240.
            if (IntervalMins != null)
            {
                IntervalSecs = new int[IntervalMins.Length];
                for (int i = 0; i < IntervalMins.Length; i++)
                {
                    IntervalSecs[i] = IntervalMins[i] * 60;
                }
                // Clearing IntervalMins leaves IntervalSecs as the only carrier of the interval
                // from here on.
                IntervalMins = null;
            }

            // Realtime replaces any interval given, in minutes or seconds, with a single 0 entry.
            // The worker then makes one call per entity with interval 0.
            if (_realtime)
            {
                IntervalSecs = new int[] { 0 };
            }

            // Runs after the interval conversion, so range and order checks see the final values.
            ValidateParameters();
        }

        private void ValidateParameters()
        {
            // Start and Finish are only ordered against each other when both are given; equal
            // times pass.
            if (_startSpecified && _finishSpecified &&
                _start > _finish)
            {
                throw ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_GetStat_ValidateParameters_InvalidTimeInterval", "Start"));
            }

            // If Start is specified and it's value is older than 1970-01-01 12:00:00,
            // then we change it to that value.
            if (_startSpecified && _start < MIN_ALLOWED_TIME)
            {
                _start = MIN_ALLOWED_TIME;
            }
        }
    }

    #region PowerShell Worker

    /// <summary>Gets the statistics of the entities.</summary>
    /// <seealso cref="BaseCmdlet.CmdletWorker" />
    public class GetStatWorker : Util10Ps.BaseCmdlet.CmdletWorker
    {
        /// <summary>
        /// The worker keeps its own fields for the parameter values, so the calls made for this
        /// connection use the values taken at creation.
        /// </summary>
        public GetStatWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, bool common, bool cpu, bool disk, int[] intervalSecs, int maxSamples, bool maxSamplesSpecified, bool memory, bool network, DateTime start, bool startSpecified, DateTime finish, bool finishSpecified, bool realtime, String[] stat, String[] instance)
           : base(outputSink, connectionId, moList)
        {
            _common = common;
            _instance = instance;
            _stat = stat;
            _realtime = realtime;
            _finishSpecified = finishSpecified;
            _finish = finish;
            _startSpecified = startSpecified;
            _network = network;
            _memory = memory;
            _maxSamplesSpecified = maxSamplesSpecified;
            _maxSamples = maxSamples;
            _intervalSecs = intervalSecs;
            _disk = disk;
            _cpu = cpu;
            _start = start;
        }

        protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
        {
            List<VIObjectInterop> managedMoList = moList.NullToDefault().DowncastList<VIObjectCoreInterop, VIObjectInterop>();
            // With no interval at all, each entity gets one GetStat call with a null interval.
            if (_intervalSecs == null)
            {

                foreach (VIObjectInterop managedMo in managedMoList)
                {
                    try
                    {
                        // Unspecified Start, Finish and MaxSamples go through as null rather than
                        // as their default values.
                        SampleInterop[] objects = Client.RuntimeDataService.GetStat(
                            managedMo,
                            _common,
                            _memory,
                            _network,
                            _disk,
                            _cpu,
                            _stat,
                            _startSpecified ? _start : (DateTime?)null,
                            _finishSpecified ? _finish : (DateTime?)null,
                            _maxSamplesSpecified ? _maxSamples : (int?)null,
                            null,
                            _instance);

                        // A null result writes nothing for this entity.
                        if (objects != null)
                        {
                            WriteOutput(objects, true);
                        }

                    }
                    catch (VimException e)
                    {
                        Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                    }
                }
            }
            else
            {
                foreach (VIObjectInterop managedMo in managedMoList)
                {
                    // One call per entity per interval. Output is ordered by entity first, then by
                    // interval in the order given.
                    foreach (int secs in _intervalSecs)
                    {
                        try
                        {
                            // GetStat takes the interval in minutes, and integer division
                            // truncates. 300 seconds gives 5 and 1800 gives 30, but 30 seconds
                            // gives 0.
                            SampleInterop[] objectss = Client.RuntimeDataService.GetStat(
                                managedMo,
                                _common,
                                _memory,
                                _network,
                                _disk,
                                _cpu,
                                _stat,
                                _startSpecified ? _start : (DateTime?)null,
                                _finishSpecified ? _finish : (DateTime?)null,
                                _maxSamplesSpecified ? _maxSamples : (int?)null,
                                (int?)(secs / 60),
                                _instance);
                            if (objectss != null)
                            {
                                WriteOutput(objectss, true);
                            }

                        }
                        catch (VimException e)
                        {
                            Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                        }
                    }
                }
            }
            // Statistics retrieval starts no tasks, so no task list is returned.
            return null;
        }

        #region private variables

        private readonly bool _common;
        private readonly bool _cpu;
        private readonly bool _disk;
        private readonly DateTime _finish;
        private readonly bool _finishSpecified;
        private readonly string[] _instance;
        private readonly bool _network;
        private readonly bool _memory;
        private readonly bool _maxSamplesSpecified;
        private readonly int _maxSamples;
        private int[] _intervalSecs;
        private readonly bool _realtime;
        private readonly DateTime _start;
        private readonly bool _startSpecified;
        private readonly string[] _stat;

        #endregion
    }
    #endregion
}
