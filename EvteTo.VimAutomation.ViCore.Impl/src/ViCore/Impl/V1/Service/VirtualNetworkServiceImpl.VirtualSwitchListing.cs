using System;
using System.Collections.Generic;

using EvteTo.Vim;

using VimInterop50 = EvteTo.Vim;
using InteropHost = EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using InteropVM = EvteTo.VimAutomation.ViCore.Impl.V1.VM;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualNetworkServiceImpl : Interop.V1.Service.VirtualNetworkService
   {

      /// <summary>
      /// Yields each switch at most once: every switch whose port group name ends with some adapter's
      /// non-empty network name. Because this is an iterator, nothing runs until the result is
      /// enumerated.
      /// </summary>
      protected System.Collections.Generic.IEnumerable<Interop.V1.Host.Networking.VirtualSwitchInterop> GetVirtualSwitchImpl(
         string hostId, System.Collections.Generic.IEnumerable<Interop.V1.VirtualDevice.NetworkAdapterInterop> networkAdapterStream)
      {

         VimInterop50.HostSystem hostsys;
         // The adapters are collected into a list first because they are scanned again for every
         // port group.
         List<Interop.V1.VirtualDevice.NetworkAdapterInterop> networkAdapterStreamList = CommonUtil.CollectStreamToList(networkAdapterStream);
         hostsys = this.GetHostSystemProperties(hostId,
            new string[] { "configManager.networkSystem", "config.network.vswitch" });

         // Stays empty when the host reports no network system reference.
         string networkSystem = "";
         if (hostsys.ConfigManager != null && hostsys.ConfigManager.NetworkSystem != null)
         {
            networkSystem = hostsys.ConfigManager.NetworkSystem.ToString();
         }

         if (hostsys.Config != null && hostsys.Config.Network != null && hostsys.Config.Network.Vswitch != null)
         {
            VimInterop50.HostVirtualSwitch[] its = hostsys.Config.Network.Vswitch;

            foreach (VimInterop50.HostVirtualSwitch hostVSwitch in its)
            {
               bool match = false;
               foreach (string network in hostVSwitch.Portgroup)
               {
                  foreach (var networkAdapter in networkAdapterStreamList)
                  {
                     // Empty or null network names are skipped, since every string ends with an
                     // empty string.
                     if (!String.IsNullOrEmpty(networkAdapter.NetworkName) && network.EndsWith(networkAdapter.NetworkName))
                     {
                        yield return InitVirtualSwitch(hostVSwitch, networkSystem, hostId);
                        match = true;
                        break;
                     }
                  }

                  // This break stops the search of the current switch after its first match, so
                  // each switch is returned at most once.
                  if (match) break;
               }

               if (match) continue;
            }
         }
      }
   }
}
