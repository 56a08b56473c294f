/*
 * Wraps one DRS cluster recommendation from the server API as a read-only object. The constructor
 * copies the raw ClusterRecommendation into plain fields, turns its rating into a priority, and
 * builds a readable message from its first action by resolving object names on the server and
 * filling a localized resource string. The cluster and the target object are not fetched up front;
 * their ids are kept and resolved on first access to Cluster or Target. The raw recommendation
 * stays available as ExtensionData, and Client is looked up by connection id on each read.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Cluster
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using EvteTo.Vim;

    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
    using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;

    using EvteTo.VimAutomation.ViCore.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

    using EvteTo.VimAutomation.ViCore.Util10;
    using EvteTo.VimAutomation.Sdk.Types.V1;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Service;

    using VimClient = EvteTo.VimAutomation.ViCore.Impl.V1.VimClient;

    public class DrsRecommendationImpl : VersionedObjectImpl
                                       , DrsRecommendationInterop
    {
        private readonly string _key;
        private readonly int _priority;
        private readonly string _recommendation;
        private readonly string _reason;
        private readonly string _clusterId;
        private readonly string _targetId;
        private readonly string _uid;
        private readonly string _connectionId;

        /// <summary>
        /// Loaded lazily by InitializeCluster; a null result is not cached, so a later read repeats
        /// the query.
        /// </summary>
        private Cluster _cluster;
        private readonly VIAutomation _client;

        /// <summary>
        /// _target can legitimately stay null, either because there is no target id or because the
        /// lookup found nothing. _targetInitialized, not a null check, therefore records that the
        /// lookup already ran.
        /// </summary>
        private VIObject _target;
        private bool _targetInitialized;
        
        #region DrsRecommendationInterop Members

        public string Key
        {
            get { return _key; }
        }

        public int Priority
        {
            get { return _priority; }
        }

        public string Recommendation
        {
            get { return _recommendation; }
        }

        public string Reason
        {
            get { return _reason; }
        }

        public string ClusterId
        {
            get { return _clusterId; }
        }

        public Cluster Cluster
        {
            get
            {
                if (_cluster == null)
                {
                    InitializeCluster();
                }
                return _cluster;
            }
        }

        private void InitializeCluster()
        {
            // Queries for exactly one cluster id and takes element 0, so the query must return at
            // least one cluster or the indexer throws.
            _cluster = _client.InventoryService.GetCluster(new string[] { _clusterId }, null, null, true, null, null)[0];
        }

        public string TargetId
        {
            get { return _targetId; }
        }

        public VIObject Target
        {
            get
            {
                if (_target == null)
                {
                    InitializeTarget();
                }
                return _target;
            }
        }

        private void InitializeTarget()
        {
            // Once this has run, Target returns null without querying again, even when nothing was
            // found.
            if (!_targetInitialized)
            {
                if (_targetId != null)
                {
                    _target = ((VimClient)_client).InventoryService.GetInventory(_targetId);
                }
                _targetInitialized = true;
            }
        }

        #endregion

        #region DistinguishedObject Members

        public string Uid
        {
            get { return _uid; }
        }

        #endregion       
 
        #region VIObjectCoreInterop/InventoryItemInterop Members

        public VIAutomation Client
        {
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        #endregion
       
        #region ctr

        /// <summary>
        /// clusterUid is a distinguished name. Its last relative name value becomes _clusterId, and
        /// the whole name extended by a DrsRecommendation element holding the recommendation key
        /// becomes _uid.
        /// </summary>
        internal DrsRecommendationImpl(ClusterRecommendation recommendation, string clusterUid, VimClient client)
        {
            _extensionData = recommendation;
            _key = recommendation.Key;
            _clusterId = DistinguishedName.GetRdnValue(clusterUid);
            // A recommendation without a target keeps a null _targetId, which InitializeTarget
            // then skips.
            _targetId = recommendation.Target != null ? InteropHelper.ConvertToStringId(recommendation.Target) : null;
            // Building the message queries the server for object names, so constructing this
            // object is not purely local work.
            _recommendation = GetRecommendationMessage(recommendation, client);
            _reason = recommendation.ReasonText;
            _priority = ConvertRatingToPriority(recommendation.Rating);
            _client = client;
            _connectionId = ((VIAutomation)client).ConnectionId;
            _uid = DistinguishedName.AppendRdn(clusterUid, "DrsRecommendation", _key);
        }

        private readonly ClusterRecommendation _extensionData;
        public object ExtensionData
        {
            get { return _extensionData; }
        }

        void ExtensionData.LockUpdates()
        {
        }

        void ExtensionData.UnlockUpdates()
        {
        }

        public override string ToString()
        {
            // Priority 2 with message M prints as "P2: M".
            return String.Format("P{0}: {1}", Priority, Recommendation);
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Rating and priority mirror each other around 6: rating 5 gives priority 1, and rating 1
        /// gives priority 5. The formula is its own inverse, so
        /// ConvertPriorityToRating(ConvertRatingToPriority(r)) returns r for any r.
        /// </summary>
        internal static int ConvertRatingToPriority(int rating)
        {
            return 6 - rating;
        }

        internal static int ConvertPriorityToRating(int priority)
        {
            return 6 - priority;
        }

        /// <summary>
        /// Only the first action is examined. The message is an empty string when there are no
        /// actions or when the first action is none of the three handled types.
        /// </summary>
        private static String GetRecommendationMessage(ClusterRecommendation recommendation, VimClient client)
        {
            String message = "";
            if (recommendation.Action != null && recommendation.Action.Length > 0)
            {
                if (recommendation.Action[0] is ClusterHostPowerAction)
                {
                    message = GetHostPowerRecommendation((ClusterHostPowerAction)recommendation.Action[0], client);
                }
                else if (recommendation.Action[0] is ClusterInitialPlacementAction)
                {
                    message = GetInitialPlacementRecommendation((ClusterInitialPlacementAction)recommendation.Action[0], client);
                }
                else if (recommendation.Action[0] is ClusterMigrationAction)
                {
                    message = GetMigrationRecommendation((ClusterMigrationAction)recommendation.Action[0], client);
                }
            }
            return message;
        }

        private static string GetHostPowerRecommendation(ClusterHostPowerAction action, VimClient client)
        {
            String hostName = null;

            // The host name falls back to "unknown host" when the action has no target, the object
            // is not found, or its name is empty.
            if (action.Target != null)
            {
                VIObjectInterop vmhost = client.MoService.GetMoById(InteropHelper.ConvertToStringId(action.Target));
                if (vmhost != null)
                {
                    hostName = ((VIObject)vmhost).Name;
                }
            }

            if (string.IsNullOrEmpty(hostName))
            {
                hostName = "unknown host";
            }

            // Any operation type other than powerOn selects the power-off text.
            string messageKey = action.OperationType == HostPowerOperationType.powerOn ?
                "Client20_GetClusterHostPowerRecommendation_OperationPowerOn" :
                "Client20_GetClusterHostPowerRecommendation_OperationPowerOff";

            string message = ResourceHelper.ResourceService.GetString(messageKey);

            // The resource string receives the host name as placeholder {0}.
            return string.Format(message, hostName);
        }

        private static string GetMigrationRecommendation(ClusterMigrationAction action, VimClient client)
        {
            
            EvteTo.Vim.VimClient viNetClient = client.ConnectivityService.ViNetClient;
            // Fetches only the Name property of the VM, the source host and the destination host,
            // in a single GetViews call.
            ManagedObjectReference[] moRefs = new ManagedObjectReference[] { action.Target, action.DrsMigration.Source, action.DrsMigration.Destination };
            List<ViewBase> views = viNetClient.GetViews(moRefs, new string[] { "Name" });
            string targetVmName = "";
            string srcHostName = "";
            string dstHostName = "";
            // Each returned view is matched to its role by comparing MoRef strings, not by
            // position. A role whose view is missing keeps an empty name, and the else-if chain
            // assigns each view to at most one role.
            foreach (var view in views)
            {
                if (view.MoRef.ToString() == action.Target.ToString())
                {
                    targetVmName = ((EvteTo.Vim.VirtualMachine)view).Name;
                }
                else if (view.MoRef.ToString() == action.DrsMigration.Source.ToString())
                {
                    srcHostName = ((HostSystem)view).Name;
                }
                else if (view.MoRef.ToString() == action.DrsMigration.Destination.ToString())
                {
                    dstHostName = ((HostSystem)view).Name;
                }
            }

            var messageKey = "Client20_GetClusterMigrationRecommendation_Message";
            string message = ResourceHelper.ResourceService.GetString(messageKey);
            // Placeholders {0}, {1} and {2} receive the VM, source host and destination host
            // names, in that order.
            return String.Format(message, targetVmName, srcHostName, dstHostName);
            

        }

        private static string GetInitialPlacementRecommendation(ClusterInitialPlacementAction action, VimClient client)
        {
            EvteTo.Vim.VimClient viNetClient = client.ConnectivityService.ViNetClient;
            // Same approach as the migration message, but with two objects: the VM and the host it
            // would be placed on, which fill {0} and {1}.
            ManagedObjectReference[] moRefs = new ManagedObjectReference[] { action.Target, action.TargetHost };
            List<ViewBase> views = viNetClient.GetViews(moRefs, new string[] { "Name" });
            string targetVmName = "";
            string hostName = "";
            foreach (var view in views)
            {
                if (view.MoRef.ToString() == action.Target.ToString())
                {
                    targetVmName = ((EvteTo.Vim.VirtualMachine)view).Name;
                }
                else if (view.MoRef.ToString() == action.TargetHost.ToString())
                {
                    hostName = ((HostSystem)view).Name;
                }
            }

            var messageKey = "Client20_GetClusterInitialPlacementRecommendation_Message";
            string message = ResourceHelper.ResourceService.GetString(messageKey);
            return String.Format(message, targetVmName, hostName);


        }

        #endregion
    }
}
