/*
 * Retrieves log contents, diagnostic bundles and lists of available logs through two cmdlets that
 * only bind parameters and hand the work to workers. Each cmdlet reports its target hosts through
 * GetMoListFromCmdletParameter and its servers through ConnectionListFromParameter. CreateWorker
 * then copies the bound values into a worker for one connection, and that worker's DoWork runs
 * against that connection's Client. The cmdlets' own DoWork overrides always throw, so all the
 * logic lives in the workers. GetLogWorker either starts a bundle task or expands key patterns
 * into concrete log keys and fetches those logs. GetLogTypeWorker lists the available logs for
 * each host, or for the whole connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using System.IO;

using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;

using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Get-Log has two parameter sets. LOG_SET fetches log contents by Key, with an optional line
   /// window. BUNDLE_SET saves a diagnostic bundle under DestinationPath.
   /// </summary>
   [Cmdlet("Get", "Log", ConfirmImpact = ConfirmImpact.None)]
   public class GetLog : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Starts as the shared default host array rather than null, so an unbound VMHost still gives
      /// GetMoListFromCmdletParameter a value to convert.
      /// </summary>
      private VMHost[] _host = DefaultVmHostValue.ArrayInstance;

      private bool _bundle;
      private string _destinationPath;
      private string[] _key;
      /// <summary>
      /// These two names are the parameter set names used in the Parameter attributes below, so a
      /// typo here would move a parameter into a set of its own.
      /// </summary>
      private const string LOG_SET = "logSet";
      private const string BUNDLE_SET = "logBundleSet";
      private int _numLines;
      /// <summary>
      /// NumLines defaults to 0, which cannot be told apart from "not given", so the setter raises
      /// this flag and the worker passes it to GetLog together with the value.
      /// </summary>
      private bool _numLinesSpecified;
      /// <summary>
      /// Set through StartLineNum; ValidateRange keeps it at 1 or above when bound. When the
      /// parameter is left out it stays 0, and _startLineNumSpecified is false.
      /// </summary>
      private int _startLineNum;
      private bool _startLineNumSpecified;

      #region parameters

      /// <summary>
      /// Specifies the keys of the log file that should be retrieved.
      /// This is a mandatory parameter.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = LOG_SET, Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [LogDescriptorTransformation]
      public string[] Key
      {
         get { return _key; }
         // Entries may contain wildcards. GetLogWorker.GetLogKeys matches them against the
         // available log keys and drops duplicates.
         set { _key = value; }
      }

      /// <summary>
      /// Specifies the Host to get log files from.
      /// If the parameter will be unspecified, it will default to all connected servers.
      /// </summary>
      [Parameter(ParameterSetName = LOG_SET, Position = 1, Mandatory = false, ValueFromPipeline = true)]
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(typeof(VMHost), Critical = true)]
      [Alias("Host")]
      [ProviderContext(SearchUp = false)]
      [Parameter(ParameterSetName = BUNDLE_SET, Position = 0, ValueFromPipeline = true)]
      public VMHost[] VMHost
      {
         get { return _host; }
         // Bound in both parameter sets: at position 1 in LOG_SET, after Key, and at position 0 in
         // BUNDLE_SET.
         set { _host = value; }
      }
      
      /// <summary>
      /// Specify the log start line. 
      /// </summary>
      [Parameter(ParameterSetName = LOG_SET, Position = 2)]
      [ValidateRange(1, Int32.MaxValue)]
      public int StartLineNum
      {
         get { return _startLineNum; }
         set
         {
            _startLineNum = value;
            // Raising the flag in the setter is the only way the worker learns that the user gave
            // a start line.
            _startLineNumSpecified = true;
         }
      }

      /// <summary>
      /// Specify the number of lines to get.
      /// </summary>
      [Parameter(ParameterSetName = LOG_SET, Position = 3)]
      [ValidateRange(1, Int32.MaxValue)]
      [ValidateNotNull]
      public int NumLines
      {
         get { return _numLines; }
         set
         {
            _numLines = value;
            // Same pattern as StartLineNum: the flag, not the value, tells GetLog whether to limit
            // the line count.
            _numLinesSpecified = true;
         }
      }

      /// <summary>
      /// Indicates whether all supported vCenter Server and ESX runtime data should be returned.
      /// </summary>
      [Parameter(ParameterSetName = BUNDLE_SET)]
      public SwitchParameter Bundle
      {
         // When true, the worker takes the bundle path and ignores Key and the line options.
         get { return _bundle; }
         set { _bundle = value; }
      }

      /// <summary>
      /// Specifies the destination where the bundle will be saved.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter (ParameterSetName = BUNDLE_SET, Position = 1, Mandatory = true)]
      [Alias("Path")]
      public string DestinationPath
      {
         get { return _destinationPath; }
         set 
         {

             ProviderInfo provider;
             PSDriveInfo drive;

             // Converted from a PowerShell path to a provider path at binding time, without
             // requiring it to exist. The provider and drive outputs are discarded. If the result
             // is still not rooted, HandleLogBundle combines it with the captured current
             // location.
             _destinationPath  = SessionState.Path.GetUnresolvedProviderPathFromPSPath(value,
                                                                                      out provider,
                                                                                      out drive);
         }
      }

      #endregion

      #region BaseCmdlet implementation

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // Targets are reported under the name "Host", the parameter's alias, rather than "VMHost"
         // as Get-LogType does.
         parameterName = "Host";
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VMHost);
         isServerParameterObnOnly = false;
      }

      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         // Server connections come only from the Server parameter; when it is null,
         // GetConnectionListFromParameter decides which connections to use.
         get { return BaseCmdlet.GetConnectionListFromParameter(Server); }
      }

      /// <summary>
      /// Only in the bundle set. The value is forwarded to GetLogBundle and also returned by
      /// ShouldRunAsync.
      /// </summary>
      [Parameter(ParameterSetName = BUNDLE_SET)]
      public SwitchParameter RunAsync 
      { 
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      #endregion

      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      protected override Type[] AffectedObjectTypes { get { return null; } }

      #region Private members

      VIServer[] _server;
      private bool _runAsync = false;

      #endregion

      #region Test Support

      protected override List<TaskInterop> DoWork(VIAutomation client, List<Interop.V1.VIObjectCoreInterop> refs)
      {
         // Always throws; the work runs in the GetLogWorker returned by CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetLogWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // Copies every bound value, plus the current file-system location, into the worker. The
         // location is captured here because the worker has no session state of its own, and
         // HandleLogBundle needs it to anchor a relative DestinationPath.
         return new GetLogWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, Interop.V1.VIObjectCoreInterop>(),
                                 _bundle, _destinationPath, _key, _numLines, _numLinesSpecified,
                                 _startLineNum, _startLineNumSpecified, _runAsync, SessionState.Path.CurrentFileSystemLocation.Path);
      }

      public void WriteOutput(object obj)
      {
         // Lets workers' output reach the pipeline through the cmdlet's WriteObject.
         WriteObject(obj);
      }

      #endregion
   }

    /// <summary>
    /// Runs Get-Log for one connection. All settings are readonly and fixed in the constructor, so
    /// a worker's state never changes while DoWork runs.
    /// </summary>
    public class GetLogWorker : CmdletWorker
    {
        private readonly bool _bundle;
        private readonly string _destinationPath;
        private readonly string[] _key;
        private readonly int _numLines;
        private readonly bool _numLinesSpecified;
        private readonly int _startLineNum;
        private readonly bool _startLineNumSpecified;
        private readonly bool _runAsync;
        /// <summary>
        /// The file-system location at the time the worker was created, not at the time DoWork
        /// runs.
        /// </summary>
        private readonly string _currentPath;

        public GetLogWorker(ThreadSafeList outputSink, string connectionId, List<Interop.V1.VIObjectCoreInterop> moList, bool bundle,
            string destinationPath, string[] key, int numLines, bool numLinesSpecified, int startLineNum, bool startLineNumSpecified, bool runAsync, string currentPath)
        : base(outputSink, connectionId, moList)
        {
            _bundle = bundle;
            _currentPath = currentPath;
            _runAsync = runAsync;
            _startLineNumSpecified = startLineNumSpecified;
            _startLineNum = startLineNum;
            _numLinesSpecified = numLinesSpecified;
            _numLines = numLines;
            _key = key;
            _destinationPath = destinationPath;
        }

        protected override List<TaskInterop> DoWork(List<Interop.V1.VIObjectCoreInterop> moList)
        {
            // NullToDefault replaces a null target list before downcasting, so the steps below can
            // read Count.
            List<VMHostInterop> hostList = CommonUtil.DowncastList<Interop.V1.VIObjectCoreInterop, VMHostInterop>(CommonUtil.NullToDefault(moList));

            if (Client.ConnectivityService.GetApiInfo().ApiType == ApiType.VISDK)
            {
                // Walks the list backwards so RemoveAt does not shift entries that are still to be
                // visited. On a VISDK connection this drops every host of another server (as
                // Get-LogType does), so the list can end up empty.
                for (int index = hostList.Count - 1; index >= 0; index--)
                {
                    if (Client != ((Interop.V1.VIObjectCoreInterop)hostList[index]).Client)
                    {
                        hostList.RemoveAt(index);
                    }
                }
            }

            List<TaskInterop> resultTasks = new List<TaskInterop>();
            // The bundle path returns its task. The log path returns the empty list created above,
            // because log fetching runs synchronously.
            if (_bundle)
            {
                resultTasks = HandleLogBundle(Client, hostList);
            }
            else
            {
                // Keys are resolved once, against the filtered host list, so every host below is
                // asked for the same key set.
                string[] logKeys = GetLogKeys(Client, hostList);

                // The server for this connection is looked up once and passed to each GetLog call.
                VIServerInterop server = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(Client.ConnectionId);

                // If the list is empty, all hosts should be iterated
                if (hostList.Count > 0)
                {
                    foreach (VMHostInterop host in hostList)
                    {
                        try
                        {
                            // Each host is fetched separately. A VimException for one host is
                            // handed to the error service, and the loop moves on to the next host.
                            WriteOutput(Client.RuntimeDataService.GetLog(logKeys, host, _startLineNum,
                                                                         _startLineNumSpecified, _numLines,
                                                                         _numLinesSpecified, server), true);

                        }
                        catch (VimException e)
                        {
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                        }
                    }
                }
                else
                {
                    // This call is not wrapped in try, so a VimException here leaves DoWork
                    // instead of being processed as a non-terminating error.
                    WriteOutput(Client.RuntimeDataService.GetLog(logKeys, null, _startLineNum,
                                                                 _startLineNumSpecified, _numLines,
                                                                 _numLinesSpecified, server), true);
                }
            }
            return resultTasks;
        }

        private List<TaskInterop> HandleLogBundle(VIAutomation client, List<VMHostInterop> hostList)
        {
            DirectoryInfo destinationDirectoryInfo;
            // A rooted path is used as is. Otherwise it is joined to _currentPath; for example,
            // "bundles" with a current location of "C:\work" gives "C:\work\bundles".
            if (Path.IsPathRooted(_destinationPath))
            {
                destinationDirectoryInfo = new DirectoryInfo(_destinationPath);
            }
            else
            {
                destinationDirectoryInfo = new DirectoryInfo(Path.Combine(_currentPath, _destinationPath));
            }

            // The directory is never created. A missing directory raises a terminating
            // InvalidArgument error that names DestinationPath.
            if (!destinationDirectoryInfo.Exists)
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                    EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_GetLog_HandleLogBundle_NonExistingDestinationPath",
                                                       "DestinationPath"));
            }

            // In case of an ApiType other, than VIM25 the host list is empty, 
            // and the Bulk flag should be set to TRUE
            bool bulk = true;
            if (hostList.Count > 0)
            {
                bulk = false;
            }

            // Starts the bundle request with the host array, the bulk flag and _runAsync. The
            // delegate runs when the task completes and turns the task result into bundle files.
            TaskInterop getLogBundleTask = client.RuntimeDataService.GetLogBundle(
                hostList.ToArray(),
                bulk,
                delegate( ClientSideTask clientSideTask, object taskResult)
                {
                    // Captures hostList and the resolved directory. FullName makes the output
                    // location absolute regardless of later changes to the current location.
                    return client.RuntimeDataService.CreateDiagnosticBundle(taskResult, hostList.ToArray(), destinationDirectoryInfo.FullName);
                }, _runAsync);

            return new List<TaskInterop> { getLogBundleTask };
        }

        /// <summary>
        /// Expands each Key entry into the concrete log keys available on the target hosts. The
        /// dictionary serves only as a set, so each key is returned once.
        /// </summary>
        private string[] GetLogKeys(VIAutomation client, List<VMHostInterop> hostList)
        {
            Dictionary<string, bool> logKeys = new Dictionary<string, bool>(0);
            // An empty host list is passed as null, which asks for the logs available on the
            // connection as a whole.
            var logList = client.RuntimeDataService.GetAvailableLogList(hostList.Count > 0 ? hostList.ToArray() : null);

            foreach (var currentKey in _key)
            {
                var pattern = new WildcardPattern(currentKey);
                bool found = false;

                foreach (LogDescriptor log in logList)
                {
                    if (pattern.IsMatch(log.Key))
                    {
                        // A key matched by several patterns is added once. For example, "a*" and
                        // "ab" both matching "ab" give a single "ab".
                        if (!logKeys.ContainsKey(log.Key))
                            logKeys.Add(log.Key, true);

                        found = true;
                    }
                }

                // Only a literal key with no match reports an error. A wildcard such as "x*" that
                // matches nothing is silently skipped.
                if (!found && !WildcardPattern.ContainsWildcardCharacters(currentKey))
                {
                    VimException e = new VimException("Core_GetLog_GetLogKeys_Key_Not_Found",
                                              ErrorCategory.ObjectNotFound,
                                              string.Format(Strings.Core_GetLog_GetLogKeys_Key_Not_Found, currentKey),
                                              VimExceptionSeverity.NonTerminating, null, null, null,
                                              client.ConnectionId);
                    // The error is non-terminating, so the remaining keys are still expanded.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                }

            }

            // Can be an empty array when nothing matched; it is still passed on to GetLog.
            return new List<string>(logKeys.Keys).ToArray();
        }
    }

   /// <summary>
   /// Get-LogType lists the logs available on hosts or on a connection.
   /// </summary>
   [Cmdlet("Get", "LogType", ConfirmImpact = ConfirmImpact.None)]
   public class GetLogType : BaseCmdlet, ParallelConnectionExecutor
   {
       #region Private members

      /// <summary>
      /// Same default-host starting value as Get-Log, so an unbound VMHost is never null here.
      /// </summary>
      private VMHost[] vmHost = DefaultVmHostValue.ArrayInstance;

      #endregion
      #region parameters

      [ProviderContext(SearchUp = false)]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = false)]
      [ObnArgumentTransformation(typeof(VMHost), Critical = true)]
      [Alias("Host")]
      public VMHost[] VMHost
      {
         get { return vmHost; }
         set { vmHost = value; }
      }

      #endregion

      #region BaseCmdlet implementation

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VMHost);
         // Reported as "VMHost", unlike Get-Log, which uses "Host".
         parameterName = "VMHost";
         isServerParameterObnOnly = false;
      }

      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return BaseCmdlet.GetConnectionListFromParameter(Server); }
      }

      #endregion

      protected override Type[] AffectedObjectTypes { get { return null; } }

      #region Private members

      VIServer[] _server;

      #endregion

      #region Test Support

      protected override List<TaskInterop> DoWork(VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
      {
         // Always throws; the work runs in the GetLogTypeWorker returned by CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetLogTypeWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // Only the targets are passed on, because this cmdlet has no other settings.
         return new GetLogTypeWorker(outputSink, connectionId, moList.DowncastList<VIObjectCoreInterop, Interop.V1.VIObjectCoreInterop>());
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }


   /// <summary>
   /// Runs Get-LogType for one connection. It holds no state beyond what the base worker keeps.
   /// </summary>
   public class GetLogTypeWorker: CmdletWorker
   {
      public GetLogTypeWorker(ThreadSafeList outputSink, string connectionId, List<Interop.V1.VIObjectCoreInterop> moList) : 
         base(outputSink, connectionId, moList)
      {
      }

      protected override List<TaskInterop> DoWork(List<Interop.V1.VIObjectCoreInterop> moList)
      {
         // In the SDK API, the "Host" parameter defines the servers only. 
         // Passing a host reference to a method, having a different server reference defined, will cause error. 
         // Working around this issue, by removing such hosts from the list, only for the SDKs.
         if (moList != null && Client.ConnectivityService.GetApiInfo().ApiType == ApiType.VISDK)
         {
            for (int index = moList.Count - 1; index >= 0; index--)
            {
               if (Client != moList[index].Client)
               {
                  moList.RemoveAt(index);
               }
            }
            if (moList.Count == 0)
            {
               // An emptied list becomes null so that the else branch queries the connection as a
               // whole. Get-Log instead keeps the empty list and fetches without a host.
               moList = null;
            }
         }

         if (moList != null)
         {
            foreach (VMHostInterop host in moList)
            {
               try
               {
                  // Each host is queried alone, so a VimException for one host is processed and
                  // the rest are still listed.
                  WriteOutput(Client.RuntimeDataService.GetAvailableLogList(
                      new VMHostInterop[] { host }), true);
               }
               catch (VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }
         else
         {
            // The cast picks the host-array overload for the null argument, meaning the whole
            // connection.
            WriteOutput(Client.RuntimeDataService.GetAvailableLogList((VMHostInterop[])null), true);
         }
         // Returns null because no tasks are started.
         return null;
      }
   }
}
