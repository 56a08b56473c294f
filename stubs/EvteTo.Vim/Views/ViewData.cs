// Stand-in for the EvteTo.Vim client library: data objects the callers reach only through view properties, written from those callers.
using System;

namespace EvteTo.Vim
{
   public class PrivilegePolicyDef
   {
      public string CreatePrivilege { get; set; }
      public string ReadPrivilege { get; set; }
      public string UpdatePrivilege { get; set; }
      public string DeletePrivilege { get; set; }
   }

   public class ComputeResourceSummary
   {
      public int TotalCpu { get; set; }
      public long TotalMemory { get; set; }
      public short NumCpuCores { get; set; }
      public short NumCpuThreads { get; set; }
      public int EffectiveCpu { get; set; }
      public long EffectiveMemory { get; set; }
      public int NumHosts { get; set; }
      public int NumEffectiveHosts { get; set; }
      public ManagedEntityStatus OverallStatus { get; set; }
   }

   public class HostVMotionInfo
   {
      public HostVMotionNetConfig NetConfig { get; set; }
      public HostIpConfig IpConfig { get; set; }
   }

   public class HostVMotionNetConfig
   {
      public string[] CandidateVnic { get; set; }
      public string SelectedVnic { get; set; }
   }

   public class HostRuntimeInfoDasHostState
   {
      public string State { get; set; }
   }

   public enum HostSystemPowerState { poweredOn, poweredOff, standBy, unknown }

   public class HostSystemInfo
   {
      public string Vendor { get; set; }
      public string Model { get; set; }
      public string Uuid { get; set; }
   }

   public class HostConfigSummary
   {
      public string Name { get; set; }
      public int Port { get; set; }
      public AboutInfo Product { get; set; }
      public bool VmotionEnabled { get; set; }
   }

   public class DVSSummary
   {
      public string Name { get; set; }
      public string Uuid { get; set; }
      public int NumPorts { get; set; }
      public ManagedObjectReference[] HostMember { get; set; }
      public ManagedObjectReference[] Vm { get; set; }
      public ManagedObjectReference[] Host { get; set; }
      public string[] PortgroupName { get; set; }
      public string Description { get; set; }
   }

   public enum HttpNfcLeaseState { initializing, ready, done, error }

   public class HostNetworkConfigResult
   {
      public string[] VnicDevice { get; set; }
      public string[] ConsoleVnicDevice { get; set; }
   }

}

namespace EvteTo.Vim
{
   public class HostConnectInfo
   {
      public string ServerIp { get; set; }
      public HostListSummary Host { get; set; }
   }
}

namespace EvteTo.Vim
{
   public class HostPatchManagerLocator
   {
      public string Url { get; set; }
      public string Proxy { get; set; }
   }
}
