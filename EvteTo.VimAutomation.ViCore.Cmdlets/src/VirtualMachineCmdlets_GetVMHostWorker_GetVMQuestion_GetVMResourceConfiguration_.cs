/*
 * Lists hosts, pending virtual machine questions and virtual machine resource configurations for a
 * vSphere connection. GetVMQuestion and GetVMResourceConfiguration are cmdlets that implement
 * ParallelConnectionExecutor. Each one's CreateWorker builds a worker per connection with that
 * connection's objects, and its own DoWork throws because the work happens in the worker. Each
 * worker's DoWork calls a service on Client, sends results to WriteOutput, and returns null.
 * GetVMHostWorker sorts the objects it receives into filter lists by type and then streams
 * matching hosts from the inventory service.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{

	/// <summary>
	/// Takes name, id, state and recursion filters from its creator and applies them to one
	/// connection's object list.
	/// </summary>
	public class GetVMHostWorker : CmdletWorker
	{
		private readonly string[] _name;
		private readonly string[] _id;
		private readonly bool _noRecursion;
		private readonly VMHostState[] _state;

		public GetVMHostWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name, string[] id, bool noRecursion, VMHostState[] state) : base(outputSink, connectionId, moList)
		{
			_name     = name;
			_state    = state;
			_id       = id;
			_noRecursion = noRecursion;
		}

		protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
		{
			// Objects are sorted by their runtime type. ResourcePool is tested first, so an object
			// matching several tests lands only in the first matching list. Objects matching no
			// test are ignored. VIContainer and DistributedSwitch objects share the vicos list.
			var vicos = new List<Sdk.Types.V1.VIObject>();
			var vms = new List<VirtualMachine>();
			var rps = new List<ResourcePool>();
			var srs = new List<StorageResource>();
			if (moList != null)
			{
				foreach (var mo in moList)
				{
					var pool = mo as ResourcePool;
					if (pool != null)
						rps.Add(pool);
					else if (mo is VirtualMachine)
						vms.Add((VirtualMachine)mo);
					else if (mo is VIContainer)
						vicos.Add(mo as VIContainer);
					else if (mo is StorageResource)
						srs.Add((StorageResource)mo);
					else if (mo is DistributedSwitch)
						vicos.Add(mo as DistributedSwitch);
				}
			}
		    // An empty list becomes null, so filters the caller did not use are passed as null
		    // instead of as empty arrays.
		    var parentIds = rps.Count == 0 ? null : rps.ToArray();
		    var rsIds = vms.Count == 0 ? null : vms.ToArray();

		    var ids = srs.Count == 0 ? null : srs.ToArray();

			// An id lookup takes precedence over everything else. The name, container, storage,
			// state, pool and VM filters are not applied, and the method returns once the stream
			// ends.
			if (!_id.IsEmpty())
			{
				// While this scope is active, the error callback is set up with
				// ManagedObjectNotFound as its collected type during the id lookup.
				using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
				{
					foreach (var hostObject in Client.InventoryService.GetVMHostStream(_id, null, null, true, (IList<DatastoreInterop>)null, null, null, null))
					{
						WriteOutput(hostObject);
					}
				}
				return null;
			}

		    // Recursion is the inverse of _noRecursion, so by default hosts are also searched
		    // below the given containers.
		    var objects = Client.InventoryService.GetVMHostStream(null, _name,
                MoHelper.ConvertToVersion<VIObjectInterop>(vicos), !_noRecursion, MoHelper.ConvertToVersion<StorageResourceInterop>(ids), _state,
		        parentIds.ConvertToVersion<ResourcePoolInterop>(), rsIds.ConvertToVersion<VirtualMachineInterop>());

		    foreach (var hostObject in objects)
		    {
		        WriteOutput(hostObject);
		    }
			return null;
		}

	}

	[Cmdlet("Get", "VMQuestion", ConfirmImpact = ConfirmImpact.None)]
	public class GetVMQuestion : BaseCmdlet, ParallelConnectionExecutor
	{
		#region Cmdlet Parameters

		/// <summary>
		/// Starts as the framework's default VM array, so VM keeps that value when the parameter is
		/// not bound.
		/// </summary>
		private VirtualMachine[] _vm = Framework.DefaultValue.DefaultVmValue.ArrayInstance;
		[Parameter(Mandatory = false, ValueFromPipeline = true)]
		[ProviderContext(SearchUp = false, AcceptableType = typeof(VirtualMachine))]
		[ObnArgumentTransformation(typeof(VirtualMachine), Critical = false)]
		public VirtualMachine[] VM
		{
			get { return _vm; }
			set { _vm = value; }
		}

		private List<VirtualMachineInterop> vmList = new List<VirtualMachineInterop>();

		private string _questionText;
		[Parameter(Position = 0)]
		[Alias("Text")]
		[ValidateNotNull]
		public string QuestionText
		{
			get { return _questionText; }
			set { _questionText = value; }
		}

		private string _questionId;
		[Parameter]
		[ValidateNotNull]
		public string QuestionId
		{
			get { return _questionId; }
			set { _questionId = value; }
		}

		private VIServer[] _server;
		[Parameter]
		[ObnArgumentTransformation(typeof(VIServer), Critical = true)]
		public VIServer[] Server
		{
			get { return _server; }
			set { _server = value; }
		}

		#endregion


		#region BaseCmdlet Overrides

		protected override Type[] AffectedObjectTypes
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The VM values become the object list, and the Server parameter is flagged as used only
		/// for resolving object names.
		/// </summary>
		protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
		{
			moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vm);
			parameterName = nameof(VM);
			isServerParameterObnOnly = true;
		}

		#endregion

		/// <summary>
		/// The cmdlet runs through CreateWorker, so this override throws to show that it is not
		/// meant to be used.
		/// </summary>
		protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
		{
			throw new NotImplementedException("The cmdlet logic is implemented in GetVMQuestionWorker class");
		}

		/// <summary>
		/// The base list is downcast to the ViCore interop type, and the question id and text
		/// filters are copied into the worker.
		/// </summary>
		public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
		{
			 return new GetVMQuestionWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(), _questionId, _questionText);
		}

		public void WriteOutput(object obj)
		{
			 WriteObject(obj);
		}
	}

	public class GetVMQuestionWorker : CmdletWorker
	{
		private readonly string _questionId;
		private readonly string _questionText;

		public GetVMQuestionWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string questionId, string questionText) : base(outputSink, connectionId, moList)
		{
			_questionId = questionId;
			_questionText = questionText;
		}

		/// <summary>
		/// Two paths, both reporting a VimException through ErrorService so the loop continues.
		/// When no VMs were given (moList null), every VM on the connection is queried and every
		/// result is written. Otherwise each given VM is queried by Uid, and null results are
		/// skipped.
		/// </summary>
		protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
		{
			VMQuestionInterop[] question;
			if (moList == null)
			{
				// Only the "name" property is requested, because just the MoRef of each entity is
				// needed below.
				var vms = Client.MoService.GetViNetEntityView(typeof (VirtualMachine).Name, null, null, new[] { "name" });
				foreach (var vmEntity in vms)
				{
					// The VM's identifier is built by appending a VirtualMachine RDN with the
					// MoRef to the connection id.
					var distinguishedName = DistinguishedName.AppendRdn(Client.ConnectionId, "VirtualMachine", vmEntity.MoRef.ToString());
					try
					{
						question = Client.VmService.GetVMQuestion(distinguishedName, _questionText, _questionId);
                        WriteOutput(question, true);
					}
					catch (VimException e)
					{
						CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
					}
				}
			}
			else
			{
				foreach (var vm in moList)
				{
					// Reset for each VM, so a failed call does not leave the previous VM's
					// question in the variable.
					question = null;
					try
					{
						question = Client.VmService.GetVMQuestion(vm.Uid, _questionText, _questionId);
						if (question != null)
						{
							WriteOutput(question, true);
						}
					}
					catch (VimException e)
					{
						CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
					}
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Returns the resource configuration of each given VM, one object per VM, running per
	/// connection through GetVMResourceConfigurationWorker.
	/// </summary>
	[Cmdlet("Get", "VMResourceConfiguration", ConfirmImpact = ConfirmImpact.None)]
	public class GetVMResourceConfiguration : BaseCmdlet, ParallelConnectionExecutor
	{
		#region Cmdlet Parameters

		[Parameter]
		[ObnArgumentTransformation(typeof(VIServer), Critical = true)]
		public VIServer[] Server
		{
			get { return _server; }
			set { _server = value; }
		}
		private VIServer[] _server;

		private VirtualMachine[] _vm = Framework.DefaultValue.DefaultVmValue.ArrayInstance;
		[ProviderContext]
		[Parameter(Position = 0, ValueFromPipeline = true)]
		[ValidateNotNullOrEmpty]
		[ViParameter(Mandatory = true)]
		[ObnArgumentTransformation(typeof(VirtualMachine))]
		public VirtualMachine[] VM
		{
			get { return _vm; }
			set { _vm = value; }
		}

		#endregion

		#region BaseCmdlet Overrides

		protected override Type[] AffectedObjectTypes
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The VM property is used here, which reads the same _vm field.
		/// </summary>
		protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
		{
			moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(VM);
			parameterName = nameof(VM);
			isServerParameterObnOnly = true;
		}
		#endregion

		protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> refs)
		{
			throw new NotImplementedException("The cmdlet logic is implemented in GetVMResourceConfigurationWorker class");
		}

		public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
		{
			 return new GetVMResourceConfigurationWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>());
		}

		public void WriteOutput(object obj)
		{
			 WriteObject(obj);
		}
	}

	public class GetVMResourceConfigurationWorker : CmdletWorker
	{
		public GetVMResourceConfigurationWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList) : base(outputSink, connectionId, moList)
		{
		}

		/// <summary>
		/// Each entry is cast to VirtualMachineInterop, and each VM yields one WriteOutput call. A
		/// VimException for one VM goes to ErrorService, and the remaining VMs are still processed.
		/// </summary>
		protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
		{
			foreach (VirtualMachineInterop vm in moList)
			{
				try
				{
					WriteOutput(Client.VmService.GetVMResourceConfiguration(vm));
				}
				catch (VimException e)
				{
					CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
				}
			}

			return null;
		}
	}
}
