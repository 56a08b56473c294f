using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Management.Automation.Host;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop;

namespace EvteTo.VimAutomation.Cloud.Commands.Util
{
	/// <summary>
	/// Class for handling common Powershell Session State operations.
	/// </summary>
	public class SessionStateManager
	{
		/// <summary>
		/// The "global:" scope prefix makes every Get and Set here address the session's global
		/// variable, whatever scope the calling command runs in.
		/// </summary>
		private const string CloudServersVarName = "global:DefaultCIServers";

		/// <summary>
		/// Gets the DefaultCloudServers list from the Powershell Session State.
		/// </summary>
		/// 
		/// <param name="sessionState"> the Powershell Session State.</param>
		/// 
		/// <returns>the DefaultCloudServers list.</returns>
		public static CIServerInterop[] GetDefaultCloudSeversFromPSVariable(SessionState sessionState)
		{
			CIServerInterop[] cloudServers = null;
			PSVariable psVar = sessionState.PSVariable.Get(CloudServersVarName);
			if (psVar != null && psVar.Value != null)
			{
				// The variable may hold a PSObject wrapper, so it is unwrapped before the array
				// test; a non-array value is treated as no servers.
				Array serversArray = GetValueComingFromPSVariable(psVar.Value) as Array;
				if (serversArray != null && serversArray.Length > 0)
				{
					List<CIServerInterop> cloudServarsList = new List<CIServerInterop>();
					CIServerInterop item;
					foreach (object arrayItem in serversArray)
					{
						// Elements are unwrapped one by one as well; elements that are not
						// CIServerInterop are skipped without error.
						item = GetValueComingFromPSVariable(arrayItem) as CIServerInterop;
						if (item != null)
						{
							cloudServarsList.Add(item.ConvertToVersion<CIServerInterop>());
						}
					}

					// Returns null when the variable is missing, null, not an array or empty, but
					// an empty array when every element was skipped.
					cloudServers = cloudServarsList.ToArray();
				}
			}

			return cloudServers;
		}

		/// <summary>
		/// Removes a Cloud server from the global DefaultCloudServers list.
		/// </summary>
		/// 
		/// <param name="server">The Cloud server to be removed.</param>
		/// <param name="sessionState">The Powershell session state.</param>
		public static void RemoveServerFromDefaultCloudSeversPSVariable(CIServer server, SessionState sessionState,
																		PSHost host)
		{
			CIServer[] serversAsArray = GetDefaultCloudSeversFromPSVariable(sessionState);
			if (serversAsArray != null)
			{
				List<CIServer> servers = new List<CIServer>(serversAsArray);
				// When the server is absent, the list is still written back, so the variable is
				// rewritten with the converted servers.
				if (servers.Contains(server))
				{
					servers.Remove(server);
				}

				sessionState.PSVariable.Set(CloudServersVarName, servers.ToArray());
			}

			UpdateWindowTitle(sessionState, host);
		}

		/// <summary>
		/// Prepends a Cloud server to the global DefaultCloudServers list.
		///	</summary>
		/// 
		/// <param name="server">The Cloud server to be prepended.</param>
		/// <param name="session">The Powershell session state.</param>
		public static void AddServerToDefaultCloudServersPSVariable(List<CIServerInterop> server, SessionState session,
																	PSHost host)
		{

			List<CIServer> servers = new List<CIServer>();
			CIServer[] serversAsArray = GetDefaultCloudSeversFromPSVariable(session);
			if (serversAsArray != null)
			{
				servers.AddRange(serversAsArray);
			}

			// Existing entries are removed first so that prepending never leaves duplicates.
			foreach (CIServerInterop s in server)
			{
				if (servers.Contains(s))
				{
					servers.Remove(s);
				}
			}

			// Each insert goes to index 0, so the given servers end up in reverse order: adding
			// [A, B] to [C] gives [B, A, C].
			foreach (CIServerInterop s in server)
			{
				servers.Insert(0, s);
			}

			// This write uses AllScope options, unlike the removal, which sets the value only.
			SetAllScopePSVariable(session, CloudServersVarName, servers.ToArray());

			UpdateWindowTitle(session, host);
		}

		/// <summary>
		/// Empty method that has retained for in case the PC cannot is some issue with it.
		/// </summary>
		private static void UpdateWindowTitle(SessionState session, PSHost host)
		{
		}

		/// <summary>
		/// Gets the value of a Powershell variable.
		/// </summary>
		/// 
		/// <param name="obj">The Powershell variable.</param>
		private static object GetValueComingFromPSVariable(object obj)
		{
			if (!(obj is PSObject))
			{
				return obj;
			}

			return ((PSObject)obj).BaseObject;
		}

		/// <summary>
		/// Sets a Powershell Session State variable.
		/// </summary>
		/// 
		/// <param name="session">The Powershell Session State.</param>
		/// <param name="variableName">Name of the variable.</param>
		/// <param name="value">Value of the variable.</param>
		private static void SetAllScopePSVariable(SessionState session, string variableName, object value)
		{
			session.PSVariable.Set(new PSVariable(variableName, value, System.Management.Automation.ScopedItemOptions.AllScope));
		}
	}
}
