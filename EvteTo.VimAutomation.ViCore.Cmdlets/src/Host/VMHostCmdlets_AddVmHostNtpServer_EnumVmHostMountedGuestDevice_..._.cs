/*
 * Adds NTP server addresses to each target host through the system management service.
 * TryValidateParameterList_OnBeginProcessing checks every NtpServer entry first and throws on the
 * first bad one. DoWork then goes through the hosts one by one. For each host it collects the
 * distinct entries the user confirms and sends them in a single call. The objects that call
 * returns are written to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Net;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
	#region Cmdlets

	[Cmdlet("Add", "VmHostNtpServer", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
	public class AddVmHostNtpServer : BaseCmdlet
	{
		private string[] _ntpServer;

		[ViParameter(Mandatory = true)]
		[Parameter(Position = 0)]
		[ValidateNotNullOrEmpty]
		public string[] NtpServer
		{
			get { return _ntpServer; }
			set { _ntpServer = value; }
		}
		private VMHost[] _vmHost = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
		[ProviderContext]
		[Alias("Host")]
		[VmHostContextParameter]
		[ViParameter(Mandatory = true)]
		[ValidateNotNullOrEmpty]
		[Parameter(Position = 1, ValueFromPipeline = true)]
		[ObnArgumentTransformation(typeof(VMHost))]
		public VMHost[] VMHost
		{
			get { return _vmHost; }
			set { _vmHost = value; }
		}

		private VIServer[] _server;
		[ObnArgumentTransformation(typeof(VIServer), Critical = true)]
		[Parameter]
		public VIServer[] Server
		{
			get { return _server; }
			set { _server = value; }
		}

		public AddVmHostNtpServer()
		{
			_opName = Strings.Core_AddVmHostNtpServer_Ctor_OperationName;
		}

		#region BaseCmdlet Overrides

		protected override Type[] AffectedObjectTypes
		{
			get
			{
				return null;
			}
		}

		public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
		{
			get
			{
				return GetConnectionListFromParameter(_server);
			}
		}

		/// <summary>
		/// Hands the VMHost values, converted to core interop objects, to the base class, which
		/// resolves them and passes them to DoWork as moList.
		/// </summary>
		protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
		{
			parameterName = nameof(VMHost);
			moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
			isServerParameterObnOnly = false;
		}
		#endregion

		protected override List<Task.TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
		{
			var actionCaption = Strings.Core_AddVmHostNtpServer_DoWork_ActionCaption;
			// Each moList entry is cast to VMHostInterop, so an entry of any other type throws
			// InvalidCastException here.
			foreach (VMHostInterop vmhost in moList)
			{
				// The list is rebuilt for every host. Duplicates are dropped before ShouldProcess
				// is asked, so NtpServer "a","b","a" prompts twice and sends ["a","b"]. Entries
				// the user declines are left out.
				var ntpServers = new List<string>();
				foreach (var ntpServer in _ntpServer)
				{
					var msg = string.Format(Strings.Core_AddVmHostNtpServer_DoWork_ActionMessage, ntpServer, 
						vmhost.Name);
					if (ntpServers.Contains(ntpServer) == false &&
						ShouldProcess(msg, msg, actionCaption))
					{
						ntpServers.Add(ntpServer);
					}
				}
				// When every entry was declined, or -WhatIf made ShouldProcess return false, no
				// service call is made for this host.
				if (ntpServers.Count > 0)
				{
					try
					{

						// Passing true enumerates the returned collection, so each element becomes
						// its own pipeline object.
						WriteObject(
						client.SystemManagementService.AddVmHostNtpServer(ntpServers.ToArray(), vmhost), true);
					}
					catch (VimException ex)
					{
						_messageHelper.WriteNonTerminatingError(ex);
					}
				}
			}
			// Results were already written inside the loop, so an empty task list is returned
			// rather than null.
			return new List<Task.TaskInterop>();
		}

		/// <summary>
		/// Each entry must be at most 63 characters long. It must also be either a name that
		/// Uri.CheckHostName recognises or a string that IPAddress.TryParse accepts, and TryParse
		/// is consulted only when CheckHostName returns Unknown. For example, "ntp1.local" passes
		/// as a DNS name, while a 64-character string fails the length check.
		/// </summary>
		protected override void TryValidateParameterList_OnBeginProcessing()
		{
			var validatedNtpServers = new List<string>();
			foreach (var ntpServer in _ntpServer)
			{
				if (ntpServer.Length > 63)
				{
					throw ExceptionHelper.NewInvalidArgument(
						"Core_SetVmHostNetwork_TryValidateParameterList_TooLongNtpServer",
						nameof(NtpServer), ntpServer);
				}
				IPAddress ip;
				if (Uri.CheckHostName(ntpServer) != UriHostNameType.Unknown ||
				    IPAddress.TryParse(ntpServer, out ip))
				{
					validatedNtpServers.Add(ntpServer);
				}
				else
				{
					throw ExceptionHelper.NewInvalidArgument(
						"Core_SetVmHostNetwork_TryValidateParameterList_InvalidNtpServer",
						nameof(NtpServer), ntpServer);
				}
			}
			// Every failing entry has already thrown, so the stored array keeps all entries in
			// their original order.
			_ntpServer = validatedNtpServers.ToArray();
		}
	}

	#endregion
}
