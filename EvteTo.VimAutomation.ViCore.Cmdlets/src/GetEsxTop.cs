using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using SdkInterop = EvteTo.VimAutomation.Sdk.Interop.V1;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
	/// <summary>
	/// The Get-EsxTop cmdlet is used to retrieve Esxtop information from specified objects.
	/// </summary>
	[Cmdlet(VerbsCommon.Get, "EsxTop", DefaultParameterSetName = CounterValuesParameterSet, ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
	public class GetEsxTop : BaseCmdlet, ParallelConnectionExecutor
	{
		#region Parameter Sets

		/// <summary>
		/// These names double as ParameterSetName values; the worker compares against them to pick
		/// which runtime data call to make, so renaming one here without the attributes breaks
		/// dispatch.
		/// </summary>
		internal const string CounterParameterSet = "Counter";
		internal const string CounterValuesParameterSet = "CounterValues";
		internal const string TopologyParameterSet = "TopologyInfo";

		#endregion

		#region Parameters

		/// <summary>
		/// -CounterName parameter.
		/// </summary>
		[Parameter(ParameterSetName = CounterParameterSet, Position = 0)]
		[Parameter(ParameterSetName = CounterValuesParameterSet, Position = 0)]
		[ValidateNotNullOrEmpty]
		public string[] CounterName
		{
			get { return _counterName; }
			set { _counterName = value; }
		}
		private string[] _counterName;

		/// <summary>
		/// -Counter parameter.
		/// </summary>
		[Parameter(ParameterSetName = CounterParameterSet, Mandatory = true)]
		public SwitchParameter Counter
		{
			get { return _counter; }
			set { _counter = value; }
		}
		private SwitchParameter _counter;

		/// <summary>
		/// -TopologyInfo parameter.
		/// </summary>
		[Parameter(ParameterSetName = TopologyParameterSet, Mandatory = true)]
		public SwitchParameter TopologyInfo
		{
			get { return _topologyInfo; }
			set { _topologyInfo = value; }
		}
		private SwitchParameter _topologyInfo;

		/// <summary>
		/// -Topology parameter.
		/// </summary>
		[Parameter(ParameterSetName = TopologyParameterSet, Position = 0)]
		[ValidateNotNullOrEmpty]
		public string[] Topology
		{
			get { return _topology; }
			set { _topology = value; }
		}
		private string[] _topology;

		/// <summary>
		/// -Server parameter.
		/// </summary>
		[Parameter(ValueFromPipeline = true)]
		[ValidateNotNullOrEmpty]
		[ObnArgumentTransformation(typeof(VIServer), Critical = true)]
		public VIServer[] Server
		{
			get { return _server; }
			set { _server = value; }
		}
		private VIServer[] _server;

		#endregion
		
		#region CmdletWorkerBase implementation

		protected override Type[] AffectedObjectTypes
		{
			get { return null; }
		}

		/// <summary>
		/// Gets list of ESX connections which are used as input to the cmdlet.
		/// </summary>
		public override List<VIConnection> ConnectionListFromParameter
		{
			get 
			{
				// With no -Server given, only default connections that are host agents are used,
				// since this data is read per host rather than through a management server.
				if (_server == null)
				{
					// May return null when no default connection is a host agent.
					return GetEsxConnectionList();
				}
				else
				{
					return base.ConnectionListFromParameter; 
				}
			}
		}

		/// <summary>
		/// Do the cmdlet's work logic.
		/// </summary>
		/// <param name="client">IViAutomation interface to the VI API.</param>
		/// <param name="moList">List of object references passed to the cmdlet's -InputObject parameter.</param>
		protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
		{
			// Work runs per connection through CreateWorker; this path is never meant to be
			// reached.
			throw new NotImplementedException("The cmdlet logic is implemented in GetEsxTopWorker class");
		}

		/// <summary>
		/// Gets the default server connections that are ESX hosts.
		/// </summary>
		private List<VIConnection> GetEsxConnectionList()
		{
			VIServerInterop[] viServerInterop = SessionStateManager.GetDefaultVISeversFromPSVariable(SessionState);
			List<VIConnection> esxList = new List<VIConnection>();
			if (viServerInterop != null)
			{
				foreach (VIServerInterop server in viServerInterop)
				{
					// Asks each default server for its API info; only ApiType.HostAgent
					// connections are kept.
					if (server.Client.ConnectivityService.GetApiInfo().ApiType == ApiType.HostAgent)
					{
						esxList.Add(server);
					}
				}
			}

			// An empty list is turned into null rather than returned as is.
			return (esxList.Count > 0) ? esxList : null;
		}

		#endregion

		#region ParallelConnectionExecutor implementation

		/// <summary>
		/// Creates worker object for the waiter.
		/// </summary>
		/// <param name="outputSink">An object used to store process output and exception.</param>
		/// <param name="connectionId">Connection id to the VI API.</param>
		/// <param name="moList">Object references passed to the cmdlet's -InputObject parameter.</param>
		/// <returns>CmdletWorkerBase object.</returns>
		public CmdletWorker CreateWorker(ThreadSafeList outputSink, 
			string connectionId, List<SdkInterop.VIObjectCoreInterop> moList)
		{
			// The parameter set name is passed along because the worker has no access to the
			// cmdlet and must choose the request from it alone.
			return new GetEsxTopWorker(
				outputSink,
				connectionId,
				moList.DowncastList<SdkInterop.VIObjectCoreInterop, VIObjectCoreInterop>(),
				_counterName, _topology, ParameterSetName);
		}

		/// <summary>
		/// Use WriteObject instead of the default WritePsObject.
		/// The PSObject wrapping of dynamic types obscures some of their members.
		/// </summary>
		/// <param name="obj">Object to write out.</param>
		public void WriteOutput(object obj)
		{
			WriteObject(obj);
		}

		#endregion
	}

	/// <summary>
	/// Worker object for the Get-EsxTop cmdlet.
	/// </summary>
	public class GetEsxTopWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
	{
		#region Private members

		/// <summary>
		/// Parameter property values.
		/// </summary>
		private readonly string _parameterSetName;
		private readonly string[] _counterName;
		private readonly string[] _topology;

		#endregion

		#region Constructor

		public GetEsxTopWorker(ThreadSafeList outputSink, 	
			string connectionId, List<VIObjectCoreInterop> moList,
			string[] counterName, string[] topology, string parameterSetName)	: 
			base(outputSink, connectionId, moList)
		{
			_counterName = counterName;
			_topology = topology;
			_parameterSetName = parameterSetName;
		}

		#endregion

		#region CmdletWorker overrides
		
		/// <summary>
		/// Does the work logic of the cmdlet.
		/// </summary>
		/// <param name="moList">The current list of objects in the pipeline.</param>
		/// <returns>List of tasks.</returns>
		protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
		{
			object result;

			// Any name other than the two counter sets falls through to the topology branch.
			if (_parameterSetName == GetEsxTop.CounterParameterSet)
			{
				result = Client.RuntimeDataService.GetEsxTopCounter(_counterName);
			}
			else if (_parameterSetName == GetEsxTop.CounterValuesParameterSet)
			{
				// The cast assumes the service returns a dictionary keyed by counter name, each
				// holding a list of per-instance property dictionaries; any other shape throws
				// InvalidCastException.
				result = WrapCounterValues(
					(Dictionary<string, List<Dictionary<string, object>>>)Client.RuntimeDataService.GetEsxTopCounterValue(_counterName),
					Client);
			}
			else // GetEsxTop.TopologyParameterSet
			{
				result = WrapTopologyInfo(
					(Dictionary<string, List<Dictionary<string, object>>>)Client.RuntimeDataService.GetEsxTopTopologyInfo(_topology),
					Client);
			}

			// The true flag enumerates the result, so each wrapped object goes out as its own
			// pipeline item.
			WriteOutput(result, true);

			return null;
		}

		#endregion

		#region Private wrapping methods

		/// <summary>
		/// Wraps the entries of each topology into an extended TopologyInfo object.
		/// </summary>
		private static PSObject[] WrapTopologyInfo(Dictionary<string, List<Dictionary<string, object>>> topologyList,
			VIAutomation client)
		{
			List<PSObject> resultList = new List<PSObject>();

			// One TopologyInfo object per key, with all rows of that topology attached as a single
			// Entries property.
			foreach (var topologyPair in topologyList)
			{
				var topologyInfo = client.RuntimeDataService.CreateTopologyInfo(topologyPair.Key);
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("Entries", topologyPair.Value);
				resultList.Add(WrapObject(topologyInfo, dictionary, client));
			}

			return resultList.ToArray();
		}

		/// <summary>
		/// Recursively turns nested dictionaries into DynamicData objects and lists of dictionaries
		/// into arrays of them, so nested data reads as properties rather than raw dictionaries.
		/// Other values are attached unchanged; a duplicate key would make Add throw, though source
		/// dictionaries cannot hold one.
		/// </summary>
		private static PSObject WrapObject(object obj, Dictionary<string, object> properties, VIAutomation client)
		{
			var wrappedProperties = new Dictionary<string, object>();
			foreach (var property in properties)
			{
				if (property.Value is Dictionary<string, object>)
				{
					var dynamicData = (DynamicData)client.RuntimeDataService.CreateDynamicDataObject();
					wrappedProperties.Add(property.Key, WrapObject(dynamicData, (Dictionary<string, object>)property.Value, client));
				}
				else if (property.Value is List<Dictionary<string, object>>)
				{
					var list = new List<object>();
					foreach (var topologyInfo in ((List<Dictionary<string, object>>)property.Value))
					{
						var entryData = (DynamicData)client.RuntimeDataService.CreateDynamicDataObject();
						list.Add(WrapObject(entryData, topologyInfo, client));
					}
					wrappedProperties.Add(property.Key, list.ToArray());
				}
				else
				{
					wrappedProperties.Add(property.Key, property.Value);
				}
			}
			return ObjectCustomizationUtil.ExtendObject(obj, wrappedProperties);
		}

		private static List<PSObject> WrapCounterValues(Dictionary<string, List<Dictionary<string, object>>> counterValues,
			VIAutomation client)
		{
			List<PSObject> resultList = new List<PSObject>();

			//for each dictionary, create the CounterValue object and add the Instance dictionary to it
			foreach (var counterValuesPair in counterValues)
			{
				// Each instance becomes its own CounterValue, so a counter with three instances
				// yields three output objects.
				foreach (var instance in counterValuesPair.Value)
				{
					var obj = client.RuntimeDataService.CreateCounterValue(counterValuesPair.Key);

					resultList.Add(ObjectCustomizationUtil.ExtendObject(obj, instance));
				}
			}

			return resultList;
		}

		#endregion
	}
}
