/*
 * Defines the Get-StatType cmdlet. It takes cluster, host, VM or resource pool entities, plus an
 * optional time window, intervals, a realtime switch and names. The per-server work is handed to
 * GetStatTypeWorker through CreateWorker, while the cmdlet's own DoWork only throws. CreateWorker
 * passes the cmdlet's own _statTypes list by ref. EndProcessingErrorHandled then reads that same
 * list to report each literal requested name that matched none of its entries. The worker receives
 * the raw nullable Start and Finish fields rather than the MinValue and MaxValue that the
 * properties report when unset.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VIConnection = EvteTo.VimAutomation.Sdk.Types.V1.VIConnection;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "StatType")]
   public class GetStatType : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Stays null until Finish is assigned. The field, unlike the property, shows whether an end
      /// time was given.
      /// </summary>
      private DateTime? _finish = null;

      private InventoryItem[] _entity;

      /// <summary>
      /// Stays null until Start is assigned. The field, unlike the property, shows whether a start
      /// time was given.
      /// </summary>
      private DateTime? _start = null;

      private StatInterval[] _interval;

      private bool _realtime;

      private string[] _name;

      /// <summary>
      /// Starts as an empty list, not null, so the match loop in EndProcessingErrorHandled runs
      /// safely even if no worker added anything.
      /// </summary>
      private List<string> _statTypes = new List<string>();

      private VIServer[] _server;

      public GetStatType()
      {
         _parameterBackupHelper.SetPropertySkipList(new[] { "Start", "Finish" });
      }

      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ObnArgumentTransformation(new[] {typeof(Cluster), typeof(VMHost),
         typeof(VirtualMachine), typeof(ResourcePool)}, Critical = true)]
      [ViParameter(Mandatory = true)]
      [VmHostContextParameter]
      [ValidateNotNullOrEmpty]
      public InventoryItem[] Entity
      {
         get
         {
            return _entity;
         }
         set
         {
            _entity = value;
         }
      }

      [Parameter]
      public DateTime Start
      {
         get
         {
            // Reads as DateTime.MinValue while unset, so through the property an omitted Start
            // looks the same as an explicit MinValue.
            return _start == null ? DateTime.MinValue : (DateTime)_start;
         }
         set
         {
            _start = value;
         }
      }

      [Parameter]
      public DateTime Finish
      {
         get
         {
            // Reads as DateTime.MaxValue while unset, so through the property an omitted Finish
            // looks the same as an explicit MaxValue.
            return _finish == null ? DateTime.MaxValue : (DateTime)_finish;
         }
         set
         {
            _finish = value;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(StatInterval) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public StatInterval[] Interval
      {
         get
         {
            return _interval;
         }
         set
         {
            _interval = value;
         }
      }

      [Parameter]
      public SwitchParameter Realtime
      {
         get
         {
            // SwitchParameter converts implicitly to and from bool, which is how the switch is
            // stored in a plain bool field.
            return _realtime;
         }
         set
         {
            _realtime = value;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      [ValidateNotNullOrEmpty]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      public override List<VIConnection> ConnectionListFromParameter { get { return GetConnectionListFromParameter(Server); } }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
            out string parameterName, out bool isServerParameterObnOnly)
      {
         // The Entity objects become the list of managed objects sent to each connection. Errors
         // about them are attributed to the "Entity" parameter.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_entity);
         parameterName = "Entity";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> refs)
      {
         // Always throws if called. Work runs through the ParallelConnectionExecutor path that
         // CreateWorker serves.
         throw new NotImplementedException("The cmdlet logic is implemented in GetStatTypeWorker class");
      }

      // If the user specified non-existing names (e.g. not taken from the returned values
      // from the bypass case) report that the stat(s) were not found.
      protected override void EndProcessingErrorHandled()
      {
         if (Name != null)
         {
            foreach (var name in Name)
            {
               // Wildcard names are skipped, so only literal names can produce a not-found error
               // here.
               if (!WildcardPattern.ContainsWildcardCharacters(name))
               {
                  // With no wildcard characters in name, this pattern acts as a case-insensitive
                  // exact comparison. For example, "cpu.usage.average" matches
                  // "CPU.usage.average".
                  WildcardPattern pattern = new WildcardPattern(name,
                     WildcardOptions.Compiled | WildcardOptions.IgnoreCase);
                  bool found = false;
                  foreach (string type in _statTypes)
                  {
                     if (pattern.IsMatch(type))
                     {
                        found = true;
                        break;
                     }
                  }
                  if (!found)
                  {
                     // The error is non-terminating, so the remaining names are still checked and
                     // base end processing still runs.
                     MessageHelper.WriteNonTerminatingError(
                        new VimException("Core_EndProcessingErrorHandled_WriteNotFoundError",
                        ErrorCategory.ObjectNotFound, String.Format(Strings.Core_EndProcessingErrorHandled_WriteNotFoundError, name),
                        VimExceptionSeverity.NonTerminating));
                  }
               }
            }
         }

         // Base end processing runs only after the not-found check for every requested name.
         base.EndProcessingErrorHandled();
      }

      #region ParallelConnectionExecutor Member

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The list is downcast to the ViCore interop type that the worker expects. The other
         // options are passed as their raw fields, with _statTypes passed by ref to the worker.
         return new GetStatTypeWorker(outputSink, connectionId, 
            CommonUtil.DowncastList<VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList), 
            _finish, _interval, _realtime, _name, _start, ref _statTypes);
      }

      public void WriteOutput(object obj)
      {
         // Output from the workers reaches the pipeline through this cmdlet's WriteObject.
         WriteObject(obj);
      }

      #endregion
   }
}
