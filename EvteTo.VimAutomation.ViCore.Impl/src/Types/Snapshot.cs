using System;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Snapshots form a tree through Parent and Children. Parent is null for the root, and only one
   /// is IsCurrent.
   /// </summary>
   public interface Snapshot : VIObject
   {
      // Description for reference
      string Description { get; }

      // Creation timestamp.
      DateTime Created { get; }

      /// <summary>
      /// Whether guest file systems were quiesced while the snapshot was taken.
      /// </summary>
      bool Quiesced { get; }

      // Snapshot state of virtual machine.
      PowerState PowerState { get; }

      // Virtual machine to which this snapshot belongs.
      ViCore.Types.V1.Inventory.VirtualMachine VM { get; }

      // Id of the virtual machine to which this snapshot belongs.
      // Ids should be treated as opaque values and compares for equality only.
      string VMId { get; }

      // Parent snapshot
      ViCore.Types.V1.VM.Snapshot Parent { get; }

      // Id of the parent snapshot
      // Ids should be treated as opaque values and compares for equality only.
      string ParentSnapshotId { get; }

      // Child snapshots
      ViCore.Types.V1.VM.Snapshot[] Children { get; }

      // Size of the snapshot
      decimal SizeMB { get; }

      //Flag whether the snapshot represents the current virtual machine snapshot.
      bool IsCurrent { get; }

      //Flag whether the virtual machine can be reverted back to this snapshot.
      bool IsReplaySupported { get; }
   }
}
