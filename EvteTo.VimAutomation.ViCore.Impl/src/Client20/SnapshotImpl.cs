using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// This impl interface defines additional Reflective nonpublic properties that are not part of the original Snapshot type
   /// </summary>
   public interface SnapshotImpl
      : Types.Snapshot
   {
      /// <summary>
      /// Snapshot tree node; Parent and Children connect the snapshots of one VM.
      /// </summary>
      string Description { get; }

      System.DateTime Created { get; }

      bool Quiesced { get; }

      PowerState PowerState { get; }

      VirtualMachine VM { get; }

      string VMId { get; }

      Snapshot Parent { get; }

      /// <summary>
      /// Id of the parent snapshot, matching Parent.
      /// </summary>
      string ParentSnapshotId { get; }

      Snapshot[] Children { get; }

      /// <summary>
      /// Size in MB, kept as a decimal.
      /// </summary>
      decimal SizeMB { get; }

      /// <summary>
      /// True for the snapshot the VM is currently running from.
      /// </summary>
      bool IsCurrent { get; }

      bool IsReplaySupported { get; }
   }
}
