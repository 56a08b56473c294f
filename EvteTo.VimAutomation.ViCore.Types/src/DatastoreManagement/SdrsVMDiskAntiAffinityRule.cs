/*
 * Holds the disks of one disk anti-affinity rule as an advanced option. The disks can be given as
 * identifier strings or as HardDisk objects whose identifiers are derived, and both constructors
 * reject null or empty input.
 */
using System;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
   public class SdrsVMDiskAntiAffinityRule : AdvancedOption
   {
      private readonly string[] _diskIdentifier;
      private readonly HardDisk[] _disks;

      public SdrsVMDiskAntiAffinityRule(params string[] diskIdentifier)
      {
         if (diskIdentifier == null || diskIdentifier.Length == 0)
         {
            throw new ArgumentException("diskIdentifier cannot be empty.", nameof(diskIdentifier));
         }
         // Disks stays null on this path, because only the HardDisk constructor fills it.
         _diskIdentifier = diskIdentifier;
      }

      public SdrsVMDiskAntiAffinityRule(params HardDisk[] disks)
      {
         if (disks == null || disks.Length == 0)
         {
            throw new ArgumentException("disks cannot be empty.", nameof(disks));
         }
         _disks = disks;
         // Each identifier is what DistinguishedName.GetRdnValue returns for that disk's Uid, kept
         // at the same index as its disk.
         _diskIdentifier = Array.ConvertAll(disks,
                                            input => Sdk.Types.V1.DistinguishedName.GetRdnValue(input.Uid));
      }

      public HardDisk[] Disks => _disks;

      public string[] DiskIdentifier => _diskIdentifier;
   }
}
