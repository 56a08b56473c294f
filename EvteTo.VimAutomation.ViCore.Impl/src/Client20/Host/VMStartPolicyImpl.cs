/*
 * Per-VM automatic start and stop settings on a host: the start and stop actions, both delays, an
 * optional start order and the heartbeat wait. The host start policy declares StartDelay,
 * StopAction, StopDelay and WaitForHeartbeat with the same types. Here each of those four settings
 * also has a flag telling whether the VM inherits it.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using System.ComponentModel;

   public interface VMStartPolicyImpl : EvteTo.VimAutomation.Types.Host.VMStartPolicy
   {
      string VirtualMachineId { get; }

      string VMId { get; }

      [Description("Name of the virtual machine on which this start policy exists.")]
      string VirtualMachineName { get; }

      string VmHostId { get; }

      [Description("Action taken when host power on")]
      ViCore.Types.V1.Host.VMStartPolicy.VmStartAction StartAction { get; }

      [Description("Time to delay in seconds before starting next VM")]
      int StartDelay { get; }

      /// <summary>
      /// Nullable, so a VM may have no position in the start order.
      /// </summary>
      [Description("Controls the startup order relative to other VMs.")]
      Nullable<int> StartOrder { get; }

      [Description("Action taken when host is shut down while VM is running")]
      ViCore.Types.V1.Host.VMStartPolicy.VmStopAction StopAction { get; }

      [Description("Time to wait to shut down the virtual machine if it has not already powered off")]
      int StopDelay { get; }

      [Description("Set if power-on of this virtual machine blocks until EvteTo Tools start to run")]
      bool WaitForHeartbeat { get; }

      /// <summary>
      /// StartAction and StartOrder have no inheritance flag, while each of the other four settings
      /// has one.
      /// </summary>
      [Description("Whether the StartDelay property is inherited by the start policy of the virtual machine.")]
      bool IsStartDelayInherited { get; }

      [Description("Whether the StopAction property is inherited by the start policy of the virtual machine.")]
      bool IsStopActionInherited { get; }

      [Description("Whether the StopDelay property is inherited by the start policy of the virtual machine.")]
      bool IsStopDelayInherited { get; }

      [Description("Whether the WaitForHeartbeat property is inherited by the start policy of the virtual machine.")]
      bool IsWaitForHeartbeatInherited { get; }
   }
}
