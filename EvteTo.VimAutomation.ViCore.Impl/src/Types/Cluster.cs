using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// HA and DRS settings of a cluster. The nullable HA members are null when the server reports no
   /// value, while DRS members always carry one. HAFailoverLevel counts hosts, not VMs.
   /// </summary>
   public interface Cluster : VIContainer
   {
      // Id of the parent inventory item
      string ParentId { get; }

      // EvteTo HA automatically provides high availability for virtual machines if the host or VM fails.
      bool HAEnabled { get; }

      // EvteTo HAAdmissionControl Enabled/Diabled
      bool HAAdmissionControlEnabled { get; }

      // EvteTo HAFailoverLevel sets the number of hosts that can fail and still remain operational
      int HAFailoverLevel { get; }

      // EvteTo HARestartPriority determines the sequence for restarting virtual machines on other hosts.
      HARestartPriority? HARestartPriority { get; }

      // EvteTo HAIsolationResponse determines when a HA cluster has detected a failure.
      HAIsolationResponse? HAIsolationResponse { get; }

      // EvteTo HAVMSwapfile determines where the virtual machine swapfile resides.
      VMSwapfilePolicy? VMSwapfilePolicy { get; }

      // Whether or not DRS is enabled on this cluster.
      bool DrsEnabled { get; }

      // How DRS will decide if a VM needs to be migrated.
      DrsMode DrsMode { get; }

      // If DRS is enabled, automatic DRS migration is to occur with this cluster. Otherwise DRS will
      // generate recommended VM migrations.
      DrsAutomationLevel DrsAutomationLevel { get; }
   }
}
