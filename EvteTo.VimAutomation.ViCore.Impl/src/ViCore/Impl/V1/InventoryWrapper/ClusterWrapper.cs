/*
 * Copies an existing cluster object into a ClusterImpl through the full constructor, so the copy
 * is already initialized. It keeps the original item so that AsDefaultFormat can hand it back
 * unchanged.
 */
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using InteropV1 = EvteTo.VimAutomation.ViCore.Interop.V1;
using InventoryModel = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class ClusterWrapper : ClusterImpl, InteropV1.InventoryWrapper
   {
      private readonly InventoryModel.InventoryItem    _baseObject;
   
      /// <summary>
      /// Reading each property of item triggers item's own Initialize, which may fetch from the
      /// server. CustomFields must be a ReadOnlyDictionary whose source is a Dictionary, or the
      /// casts throw.
      /// </summary>
      public ClusterWrapper(ClusterImpl item)
         : base( item.Name, 
                 item.MoRef, 
                 item.ParentId, 
                 (VimClient) ((InteropV1.VIObjectCoreInterop) item).Client, 
                 item.HAEnabled, 
                 item.HAAdmissionControlEnabled, 
                 item.HAFailoverLevel, 
                 item.HARestartPriority,
                 item.HAIsolationResponse,
                 item.VMSwapfilePolicy,
                 item.DrsEnabled, 
                 item.DrsAutomationLevel, 
                 item.ResourcePoolId,
                 item.EnvironmentBrowserMoRef,
                 (Dictionary<string, string>) ((Util.ReadOnlyDictionary<string, string>) item.CustomFields).SourceDictionary,
                 (Vim.ClusterComputeResource) item.ExtensionData)
      {
         _baseObject = item;
      }

      public InventoryModel.Cluster AsDefaultFormat
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return (InventoryModel.Cluster) (object) _baseObject; }
      }
   }
}
