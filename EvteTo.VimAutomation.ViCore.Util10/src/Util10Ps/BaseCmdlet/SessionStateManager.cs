using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Keeps the default servers of the PowerShell session in $global:DefaultVIServer (the server
   /// connected last) and $global:DefaultVIServers (all default servers, the last connected first).
   /// </summary>
   public static class SessionStateManager
   {
      private const string DefaultVIServerVariable = "global:DefaultVIServer";
      private const string DefaultVIServersVariable = "global:DefaultVIServers";

      /// <summary>
      /// The servers in $global:DefaultVIServers; null when the variable is not set.
      /// </summary>
      public static VIServerInterop[] GetDefaultVISeversFromPSVariable(SessionState sessionState)
      {
         object value = sessionState.PSVariable.GetValue(DefaultVIServersVariable);
         if (value == null)
         {
            return null;
         }
         IEnumerable items = PSObject.AsPSObject(value).BaseObject as IEnumerable ?? new[] { value };
         return items.Cast<object>()
            .Select(item => (item is PSObject ? ((PSObject)item).BaseObject : item) as VIServerInterop)
            .Where(server => server != null)
            .ToArray();
      }

      public static VIServerInterop GetDefaultVISeverFromPSVariable(SessionState sessionState)
      {
         object value = sessionState.PSVariable.GetValue(DefaultVIServerVariable);
         return (value is PSObject ? ((PSObject)value).BaseObject : value) as VIServerInterop;
      }

      public static void ClearDefaultVISeverPSVariable(SessionState sessionState)
      {
         sessionState.PSVariable.Set(DefaultVIServerVariable, null);
      }

      /// <summary>
      /// Puts the servers first in $global:DefaultVIServers (a server of the same Uid is replaced) and
      /// makes the last of them $global:DefaultVIServer. In Single mode (DefaultVIServerMode) they
      /// replace the servers there.
      /// </summary>
      public static void AddServerToDefaultVIServersPSVariables(List<VIServerInterop> servers, SessionState sessionState, PSHost host)
      {
         if (servers == null || servers.Count == 0)
         {
            return;
         }
         List<VIServerInterop> defaultServers = new List<VIServerInterop>();
         for (int i = servers.Count - 1; i >= 0; i--)
         {
            if (servers[i] != null && !defaultServers.Any(s => IsSameServer(s, servers[i])))
            {
               defaultServers.Add(servers[i]);
            }
         }
         foreach (VIServerInterop server in (SettingsManager.AllowMultipleServerConnections ? GetDefaultVISeversFromPSVariable(sessionState) : null) ?? new VIServerInterop[0])
         {
            if (!defaultServers.Any(s => IsSameServer(s, server)))
            {
               defaultServers.Add(server);
            }
         }
         sessionState.PSVariable.Set(DefaultVIServersVariable, defaultServers.ToArray());
         sessionState.PSVariable.Set(DefaultVIServerVariable, defaultServers.FirstOrDefault());
      }

      /// <summary>
      /// Takes the server out of $global:DefaultVIServers; when it was (or nothing is)
      /// $global:DefaultVIServer, the first remaining server becomes the default.
      /// </summary>
      public static void RemoveServerFromDefaultVISeversPSVariable(VIServer server, SessionState sessionState, PSHost host)
      {
         VIServerInterop[] current = GetDefaultVISeversFromPSVariable(sessionState);
         if (current == null)
         {
            return;
         }
         VIServerInterop[] remaining = current.Where(s => !IsSameServer(s, server)).ToArray();
         sessionState.PSVariable.Set(DefaultVIServersVariable, remaining);
         VIServerInterop defaultServer = GetDefaultVISeverFromPSVariable(sessionState);
         if (defaultServer == null || IsSameServer(defaultServer, server))
         {
            sessionState.PSVariable.Set(DefaultVIServerVariable, remaining.FirstOrDefault());
         }
      }

      private static bool IsSameServer(VIServer left, VIServer right)
      {
         return ReferenceEquals(left, right) || (left != null && right != null && left.Uid != null && left.Uid == right.Uid);
      }
   }
}
