/*
 * Read-only diagnostic partition on a host. It gives the canonical name of the backing device, the
 * diagnostic and storage types, the slot count and whether it is the active partition.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using System.ComponentModel;

   public interface VMHostDiagnosticPartitionImpl : EvteTo.VimAutomation.Types.Host.VMHostDiagnosticPartition
   {
      /// <summary>
      /// HostId and VMHostId carry the same description, so both identify the associated host, and
      /// implementations should keep the two in agreement.
      /// </summary>
      [Description("Identifier of the virtual machine host associated with the partition.")]
      string HostId { get; }

      [Description("Identifier of the virtual machine host associated with the partition.")]
      string VMHostId { get; }

      [Description("Canonical name of the storage device representing the diagnostic slot.")]
      string CanonicalName { get; }

      [Description("Type of the diagnostic partition.")]
      string DiagnosticType { get; }

      /// <summary>
      /// A plain int count of diagnostic files, for example 5 means five files fit.
      /// </summary>
      [Description("Number of diagnostic files that may be stored on the diagnostic partition located in the disk that is represented by the device with canoncialName.")]
      int SlotCount { get; }

      [Description("Usage type of the partitioned disk.")]
      string StorageType { get; }

      [Description("Whether this partitioned disk is currently the active one.")]
      bool Active { get; }
   }
}
