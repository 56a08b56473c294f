/*
 * Models cluster scheduling rules as read-only snapshots. ResourceSchedulingRuleImpl holds the
 * fields shared by every rule, all fixed in its constructor. DrsRuleImpl adds the cluster link,
 * builds the rule's Uid and loads the Cluster object on first use. The two concrete classes add
 * the VM and host id lists for their rule type and fix the rule type and the Uid key. Callers pass
 * everything up the constructor chain, and nothing is fetched from the server until Cluster is
 * read.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Cluster
{
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using System;
   using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   public abstract class ResourceSchedulingRuleImpl
      : VersionedObjectImpl, ResourceSchedulingRule
   {
      protected readonly int _key;
      protected readonly string _connectionId;
      protected readonly string _name;
      protected readonly bool _enabled;
      protected readonly bool _mandatory;
      protected readonly ResourceSchedulingRuleType _type;
      /// <summary>
      /// The raw server rule object, which ExtensionData returns as-is; it has no refresh path
      /// because both update hooks do nothing.
      /// </summary>
      protected readonly EvteTo.Vim.ClusterRuleInfo _extensionData;
      protected VimClient _client;

      protected ResourceSchedulingRuleImpl(
         int key,
         string name,
         bool enabled,
         bool mandatory,
         ResourceSchedulingRuleType type,
         EvteTo.Vim.ClusterRuleInfo extensionData,
         VimClient client)
      {
         // The connection id is read once here through the VIAutomation view of the client and
         // stored alongside the client itself.
         _connectionId = ((VIAutomation)client).ConnectionId;
         _key = key;
         _name = name;
         _enabled = enabled;
         _mandatory = mandatory;
         _type = type;
         _extensionData = extensionData;
         _client = client;
      }

      public string Name
      {
         get { return _name; }
      }

      public bool Enabled
      {
         get { return _enabled; }
      }

      public bool Mandatory
      {
         get { return _mandatory; }
      }

      public ResourceSchedulingRuleType Type
      {
         get { return _type; }
      }

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      void ExtensionData.LockUpdates()
      {
         // no op - in this case we set everything on initialization, no need to update the object
      }

      void ExtensionData.UnlockUpdates()
      {
         // no op - in this case we set everything on initialization, no need to update the object
      }

      public override string ToString()
      {
         return _name;
      }
   }

   public abstract class DrsRuleImpl : ResourceSchedulingRuleImpl, DrsRuleInterop
   {
      protected readonly string _uid;
      protected Cluster _cluster;
      protected readonly string _clusterId;
      protected readonly string _clusterUid;

      protected DrsRuleImpl(
         int key,
         string name,
         bool enabled,
         bool mandatory,
         string clusterId,
         string clusterUid,
         ResourceSchedulingRuleType type,
         EvteTo.Vim.ClusterRuleInfo extensionData,
         VimClient client,
         string dnKey)
         : base(key, name, enabled, mandatory, type, extensionData, client)
      {
         _clusterUid = clusterUid;
         // The rule Uid nests under the cluster Uid as an RDN named by dnKey, which the concrete
         // rule class supplies, with the rule key as its value; for example, key 12 gives the
         // value "12".
         _uid = DistinguishedName.AppendRdn(clusterUid, dnKey, _key.ToString());
         _cluster = null;
         _clusterId = clusterId;
      }

      public int Key
      {
         get { return _key; }
      }

      public string Uid
      {
         get { return _uid; }
      }

      public Cluster Cluster
      {
         get
         {
            // Loaded on first access and then reused; the rule itself stores only the cluster id.
            if (_cluster == null)
            {
               InitializeCluster();
            }

            return _cluster;
         }
      }

      private void InitializeCluster()
      {
         // Asks the inventory service for exactly one cluster id and takes element 0, so this
         // relies on the lookup returning at least one result for the stored id.
         _cluster = _client.InventoryService.GetCluster(new string[] { _clusterId }, null, null, true, null, null)[0];
      }

      [Obsolete("Use Cluster.Id instead.")]
      public string ClusterId
      {
         get
         {
            // Writes the obsolete warning on every read, not just the first, then returns the
            // stored value.
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Resources.Strings.ViCore_DrsRuleImpl_ClusterId_Obsolete, true);
            return _clusterId;
         }
      }

      [Obsolete("Use Cluster.Uid instead.")]
      public string ClusterUid
      {
         get
         {
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Resources.Strings.ViCore_DrsRuleImpl_ClusterUid_Obsolete, true);
            return _clusterUid;
         }
      }

      public VIAutomation Client
      {
         get { return _client; }
      }
   }

   public class DrsVMAntiAffinityRuleImpl : DrsRuleImpl, DrsVMAntiAffinityRuleInterop
   {
      private readonly string[] _vmIds;
      private readonly bool _keepTogether;

      /// <summary>
      /// The uid argument goes into the cluster Uid slot of DrsRuleImpl, so the rule Uid is built
      /// beneath it with the DrsVMAntiAffinityRule key.
      /// </summary>
      internal DrsVMAntiAffinityRuleImpl(
         VimClient client,
         int key,
         string name,
         bool enabled,
         bool mandatory,
         EvteTo.Vim.ClusterRuleInfo extensionData,
         string uid,
         string clusterId,
         string[] vmIds)
         : base(key, name, enabled, mandatory, clusterId, uid,
                ResourceSchedulingRuleType.VMAntiAffinity, extensionData, client, "DrsVMAntiAffinityRule")
      {
         _vmIds = vmIds;
      }

      public string[] VMIds
      {
         // Returns the stored array itself, so changes a caller makes to it are visible through
         // the rule.
         get { return _vmIds; }
      }

      [Obsolete("Use Type instead.")]
      public bool KeepTogether
      {
         get
         {
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Resources.Strings.ViCore_DrsVMAntiAffinityRuleImpl_KeepTogether_Obsolete, true);
            return _keepTogether;
         }
      }
   }

   public class DrsVMHostAffinityRuleImpl : DrsRuleImpl, DrsVMHostAffinityRuleInterop
   {
      private readonly string[] _vmIds;
      private readonly string[] _affineHostIds;
      private readonly string[] _antiAffineHostIds;

      /// <summary>
      /// Same constructor chain as the anti-affinity rule, but the type is fixed to VMHostAffinity
      /// and the Uid key to DrsVMHostAffinityRule. The three id arrays are kept as the references
      /// passed in.
      /// </summary>
      internal DrsVMHostAffinityRuleImpl(
         int key,
         string name,
         bool enabled,
         bool mandatory,
         EvteTo.Vim.ClusterRuleInfo extensionData,
         VimClient client,
         string uid,
         string clusterId,
         string[] vmIds,
         string[] affineHostIds,
         string[] antiAffineHostIds)
         : base(key, name, enabled, mandatory, clusterId, uid,
                ResourceSchedulingRuleType.VMHostAffinity, extensionData, client, "DrsVMHostAffinityRule")
      {
         _vmIds = vmIds;
         _affineHostIds = affineHostIds;
         _antiAffineHostIds = antiAffineHostIds;
      }

      public string[] VMIds
      {
         get { return _vmIds; }
      }

      public string[] AffineHostIds
      {
         get { return _affineHostIds; }
      }

      public string[] AntiAffineHostIds
      {
         get { return _antiAffineHostIds; }
      }
   }
}
