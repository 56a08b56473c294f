/*
 * Read-only view of a cluster, layered on ComputeResourceImpl, that exposes its parent id and its
 * HA, swap-file and DRS settings. The restart priority, isolation response and swap-file policy
 * are Nullable, so they can carry no value. HA failover level and DRS mode are plain values.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface ClusterImpl
      : Types.Cluster, ComputeResourceImpl
   {
      string ParentId { get; }

      bool HAEnabled { get; }


      bool HAAdmissionControlEnabled { get; }
      

      int HAFailoverLevel { get; }
      
      Nullable<HARestartPriority> HARestartPriority { get; }

      Nullable<HAIsolationResponse> HAIsolationResponse { get; }
      
      Nullable<ViCore.Types.V1.VMSwapfilePolicy> VMSwapfilePolicy { get; }

      bool DrsEnabled { get; }

      DrsMode DrsMode { get; }

      DrsAutomationLevel DrsAutomationLevel { get; }
   }
}
