/*
 * Looks up the statistic types available for a set of inventory objects, writes them as output and
 * also appends them to a list the caller supplies. DoWork turns the intervals into sampling
 * periods once, checks each object's kind, and queries Client.RuntimeDataService per object.
 * Errors for one object are passed to the error service and the loop moves on to the next.
 */
using System;
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
    public class GetStatTypeWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker {
        private readonly DateTime? _finish;
        private readonly ViCore.Types.V1.Stat.StatInterval[] _interval;
        private readonly bool _realtime;
        private readonly string[] _name;
        private readonly DateTime? _start;
        private readonly System.Collections.Generic.List<string> _statTypes;
        /// <summary>
        /// statTypes is only stored and never reassigned, so the ref just hands over the caller's
        /// list object, which DoWork later appends to.
        /// </summary>
        public GetStatTypeWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, System.Collections.Generic.List<ViCore.Interop.V1.VIObjectCoreInterop> moList, DateTime? finish, ViCore.Types.V1.Stat.StatInterval[] interval, bool realtime, string[] name, DateTime? start, ref System.Collections.Generic.List<string> statTypes) : base(outputSink, connectionId, moList) {
            _finish = finish;
            _statTypes = statTypes;
            _start = start;
            _name = name;
            _realtime = realtime;
            _interval = interval;
        }
        protected override System.Collections.Generic.List<ViCore.Interop.V1.Task.TaskInterop> DoWork(System.Collections.Generic.List<ViCore.Interop.V1.VIObjectCoreInterop> moList) {
            // Stays null when no intervals were given and is then passed on as null. For example,
            // intervals sampled every 20 and 300 seconds become [20, 300].
            int[] periodInSeconds = null;
            if (_interval != null) {
                periodInSeconds = Array.ConvertAll(_interval, (ViCore.Types.V1.Stat.StatInterval input) => { return input.SamplingPeriodSecs; });
            }
            foreach (ViCore.Interop.V1.Inventory.InventoryItemInterop entity in moList) {
                // Only clusters, hosts, virtual machines and resource pools are queried; any other
                // entity raises an invalid-argument error and is skipped.
                if (!(entity is ViCore.Types.V1.Inventory.Cluster || entity is ViCore.Types.V1.Inventory.VMHost || entity is ViCore.Types.V1.Inventory.VirtualMachine || entity is ViCore.Types.V1.Inventory.ResourcePool)) {
                    Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_GetStatType_DoWork_InvalidType", "Entity"));
                    continue;
                }
                try {
                    System.Collections.Generic.List<string> result = Client.RuntimeDataService.GetStatType(entity, _name, _start, _finish, periodInSeconds, _realtime);
                    WriteOutput(result, true);
                    // The list is shared with the caller, so adding under a lock keeps other code
                    // that locks the same list from adding to it at the same time.
                    lock (_statTypes) {
                        _statTypes.AddRange(result);
                    }
                } catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e) {
                    Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                }
            }
            // Nothing is started here, so there are no tasks to return.
            return null;
        }
    }
}
