namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Distinguished name keys of the managed object types that are named in code.
   /// </summary>
   internal static class MoTypes
   {
      public const string Datacenter = "Datacenter";
      public const string DistributedSwitch = "DistributedSwitch";
      public const string DistributedPortgroup = "DistributedPortgroup";
      public const string VMHostDisk = "VMHostDisk";
      public const string VMHostDiskPartition = "VMHostDiskPartition";
   }
}
