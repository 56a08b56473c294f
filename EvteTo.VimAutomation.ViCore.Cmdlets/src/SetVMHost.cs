/*
 * Implements a PowerShell cmdlet that changes host settings: state, VM swapfile policy and
 * datastore, host profile and time zone, with optional evacuation or asynchronous running. The
 * parameter setters record through "specified" flags which values were actually given, and
 * TryValidateParameterListEx_OnProcessRecord rejects invalid combinations. DoWork runs
 * ShouldProcess for each converted host, optionally checks for powered-on VMs, and passes only the
 * given values to ComputeResourceService.UpdateVmHost. During that loop ErrorCallback decides
 * whether an error is terminating. DoWrite reloads each changed host from a freshly invalidated
 * cache before writing it.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Management.Automation;
   using System.Collections.Generic;
   using System.Text;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10.Surrogate;
   using EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
   using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;


   /// <summary>
   /// <para type="synopsis">The Set-VMHost cmdlet changes configuration setting of an ESX/ESXi server.</para>
   /// </summary>
   /// <include file='doc/Set-Command.xml' path='docs/member[@name="Set-VMHost"]/*'/>
   [Cmdlet("Set", "VMHost", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVMHost : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region -Param fields

      /// <summary>
      /// Hosts to change. GetMoListFromCmdletParameter converts them to VMHostInterop, and the
      /// TimeZone check iterates them.
      /// </summary>
      private VMHost[] _host = DefaultVmHostValue.ArrayInstance;

      private VMHostState _state;
      /// <summary>
      /// An enum cannot express "not given", so this flag separates an omitted State from its
      /// default value; DoWork passes null for State when the flag is false.
      /// </summary>
      private bool _stateSpecified = false;

      private VMSwapfilePolicy _vmSwapfilePolicy;
      /// <summary>
      /// Works like _stateSpecified: when it is false, DoWork passes a null policy instead of the
      /// default enum value.
      /// </summary>
      private bool _vmSwapfilePolicySpecified;

      private Datastore _vmSwapfileDatastore;

      private VMHostProfile _profile;
      /// <summary>
      /// True even when null is bound explicitly, so UpdateVmHost can tell a null profile that was
      /// given apart from an omitted one. The Profile setter has one exception to this.
      /// </summary>
      private bool _profileSpecified;

      private bool _evacuate = false;

      private VMHostTimeZone _timeZone;

      private VIServer[] _server;

      private bool _runAsync;

      #endregion


      public SetVMHost()
         : base()
      {
         // The custom helper saves Profile only when it was specified. State, VMSwapfileDatastore
         // and VMSwapfilePolicy are put on the helper's property skip list.
         _parameterBackupHelper = new CustomParameterBackupHelper(this);
         _parameterBackupHelper.SetPropertySkipList(new[] { "State", "VMSwapfileDatastore", "VMSwapfilePolicy" });
      }


      #region -Params

      [ProviderContext(SearchUp = true)]
      [VmHostContextParameter()]
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Alias("Host")]
      [ViParameter(Mandatory = true)]
      public VMHost[] VMHost
      {
         get { return _host; }
         set { _host = value; }
      }

      [Parameter(Position = 0, ValueFromPipeline = false)]
      [ValidateNotNullOrEmpty]
      public VMHostState State
      {
         get { return _state; }
         set
         {
            // NotResponding cannot be requested through this cmdlet. The setter rejects it as soon
            // as the value is bound.
            if (value == VMHostState.NotResponding)
            {
               // The throw comes before the assignments, so a rejected NotResponding leaves
               // _stateSpecified false.
               throw new System.ArgumentException(ResourceHelper.ResourceService.GetString("Core_SetVMHost_State_WrongParamMessage"));
            }
            _state = value;
            _stateSpecified = true;
         }
      }

      /// <summary>
      /// The ValidateSet limits this parameter to WithVm or InHostDatastore, in any letter case.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [ValidateSet("WithVm", "InHostDatastore", IgnoreCase = true)]
      [Parameter]
      public VMSwapfilePolicy VMSwapfilePolicy
      {
         get { return _vmSwapfilePolicy; }
         set
         {
            _vmSwapfilePolicy = value;
            _vmSwapfilePolicySpecified = true;
         }
      }

      [ObnArgumentTransformation(typeof(Datastore), Critical = true)]
      [ValidateNotNullOrEmpty]
      [Parameter]
      public Datastore VMSwapfileDatastore
      {
         get { return _vmSwapfileDatastore; }
         set { _vmSwapfileDatastore = value; }
      }

      [ObnArgumentTransformation(typeof(VMHostProfile))]
      [Parameter]
      public VMHostProfile Profile
      {
         get { return _profile; }
         set
         {
            // Binding null while the current value is a StringWrapperVMHostProfile clears the
            // flag. Any other assignment sets it, including null on a fresh cmdlet, which later
            // reaches UpdateVmHost as null with profileSpecified true.
            if (value == null && (_profile is StringWrapperVMHostProfile))
            {
               _profileSpecified = false;
            }
            else
            {
               _profileSpecified = true;
            }
            _profile = value;
         }
      }

      [Parameter]
      public SwitchParameter Evacuate
      {
         get { return _evacuate; }
         set { _evacuate = value; }
      }

      [ObnArgumentTransformation(typeof(VMHostTimeZone), Critical = true, ContextPrincipalName = "VMHost")]
      [Parameter]
      public VMHostTimeZone TimeZone
      {
         get { return _timeZone; }
         set { _timeZone = value; }
      }

      /// <summary>
      /// <para type="description">ESX/ESXi Server or vCenter Server on which the operation should be performed. If this parameter is not set the value is inferred from the specified group of objects or it is the last connection which has been established.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }


      #endregion


      /// <summary>
      /// Drives both DoWork, which passes it to UpdateVmHost, and DoWrite, which writes results
      /// unchanged when it is true.
      /// </summary>
      protected override bool ShouldRunAsync => _runAsync;


      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new[] { typeof(VMHost) };
         }
      }


      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // RunAsync is accepted only together with State, whatever other parameters are given.
         if (_runAsync && !_stateSpecified)
         {
            throw new ParameterBindingException(ResourceHelper.ResourceService.GetString("Core_SetVMHost_TryValidateParameterList_RunAsyncNotSupported"));
         }

         // At least one change must be requested: Evacuate and RunAsync alone, for example
         // "-VMHost h -RunAsync", fail the first check, and "-VMHost h -Evacuate" fails here.
         if (!_stateSpecified && !_profileSpecified && !_vmSwapfilePolicySpecified && _vmSwapfileDatastore == null &&
             this._timeZone == null)
         {
            throw new ParameterBindingException(ResourceHelper.ResourceService.GetString("Core_SetVMHost_TryValidateParameterList_ParametersNotSpecified"));
         }

         if (_evacuate)
         {
            // Evacuation is supported only with state maintenance
            if (!_stateSpecified || (_stateSpecified && _state != VMHostState.Maintenance))
            {
               throw new ParameterBindingException(ResourceHelper.ResourceService.GetString("Core_SetVMHost_TryValidateParameterList_EvacuationNotSupported"));
            }
         }
         if (this._timeZone != null)
         {
            // Every host must match the time zone's VMHostId and its connection DN. One time zone
            // carries a single host id, so "-VMHost a,b -TimeZone (zone of a)" throws on b.
            foreach (VMHost h in _host)
            {
               bool isSameConnection = DistinguishedName.GetConnectionDn(_timeZone.Uid) == DistinguishedName.GetConnectionDn(h.Uid);
               if (this._timeZone.VMHostId != h.Id || !isSameConnection)
               {               
                  throw new ParameterBindingException(
                     Strings.Core_SetVMHost_TryValidateParameterList_OnProcessRecord_TimeZoneFromDifferentVMHost);
               }
            }
         }
         return true;
      }


      #region ServiceBasedCmdlet
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The hosts are the objects to process; isServerParameterObnOnly is set to true.
         moList = MoHelper.ConvertToVersion<VMHostInterop>(VMHost).ToArray();
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Ends the whole command only when the error concerns the swapfile datastore's connection,
      /// when that connection is down, or when the error is tied to the profile's connection or to
      /// the profile object not being found. Every other error is written as non-terminating, and
      /// the callback returns true.
      /// </summary>
      private bool ErrorCallback(VimException error)
      {
         bool fail = false;

         if (VMSwapfileDatastore != null)
         {
            DatastoreInterop d = VMSwapfileDatastore.ConvertToVersion<DatastoreInterop>();
            if (error is ViServerConnectionException)
            {
               string id = DistinguishedName.GetConnectionDn(d.Uid);
               fail |= error.ConnectionId == id;
            }

            fail |= !d.Client.ConnectivityService.IsConnected;
         }

         if (Profile != null)
         {
            VMHostProfileInterop p = Profile.ConvertToVersion<VMHostProfileInterop>();
            if (error is ViServerConnectionException)
            {
               fail |= error.ConnectionId == p.Client.ConnectionId;
            }

            if (error is ManagedObjectNotFound)
            {
               fail |= ((ManagedObjectNotFound)error).Obj == Profile.Id;
            }
         }

         if (fail)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError(error);
         }

         _messageHelper.WriteNonTerminatingError(error);
         return true;
      }

      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> tasks =
            new List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();

         // The scope installs ErrorCallback for the whole host loop and is disposed when the loop
         // ends.
         using (ErrorCallbackScope scope = new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
         {
            String targetMessage = ResourceHelper.ResourceService.GetString("Core_SetVMHost_DoWork_ActionMessage");
            
            foreach (VMHostInterop vmHost in MoHelper.ConvertToVersion<VMHostInterop>(moList))
            {
               // ShouldProcess
               if (ShouldProcess(targetMessage + GetSpecifiedParameters(), targetMessage, targetMessage))
               {
                  try
                  {
                     // The powered-on check runs only for a host being put into maintenance
                     // without -Evacuate or -RunAsync. In every other case the request goes to
                     // UpdateVmHost unchecked.
                     if (_stateSpecified && _state == VMHostState.Maintenance && !_evacuate && !RunAsync)
                     {
                        CheckForPoweredOnVm(client, vmHost);
                     }

                     // Omitted values reach the service as null: State, the policy and the
                     // datastore id. The profile flag is passed separately, so an explicitly null
                     // profile differs from an omitted one.
                     var task = client.ComputeResourceService.UpdateVmHost(vmHost,
                                                           _stateSpecified ? State : (VMHostState?)null,
                                                           ShouldRunAsync,
                                                           _vmSwapfilePolicySpecified ? VMSwapfilePolicy : (VMSwapfilePolicy?)null,
                                                           this._vmSwapfileDatastore != null ? _vmSwapfileDatastore.Id : null,
                                                           MoHelper.ConvertToVersion<VMHostProfileInterop>(
                                                              _profile),
                                                           _profileSpecified,
                                                           _evacuate,
                                                           MoHelper.ConvertToVersion<VMHostTimeZoneInterop>(_timeZone));
                     // A null result is not added, so the returned list holds only the tasks that
                     // were actually returned.
                     if (task != null)
                     {
                        tasks.Add(task);
                     }

                  }
                  catch (VimException ex)
                  {
                     // A VimException from the check or the update goes to ErrorService for the
                     // current host, and the loop moves on to the next host.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                  }
               }
            }
         }

         return tasks;
      }
      #endregion


      protected override void DoWrite(object obj, string connectionId)
      {
         // With RunAsync set, the result is written unchanged, without a reload.
         if (ShouldRunAsync)
         {
            WriteObject(obj);
            return;
         }

         VIAutomation client = null;
         // A client is looked up only for a real connection; under LocalRootDn it stays null.
         if (connectionId != DistinguishedName.LocalRootDn)
         {
            client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);
         }

         if (obj is string)
         {
            // A string result is a distinguished name whose RDN value is the host id. The VMHost
            // cache is invalidated first so that GetMoById returns the host's updated state.
            client.MoCacheService.InvalidateCacheByType(typeof(VMHost));
            WriteObject(client.MoService.GetMoById<VMHostInterop>(DistinguishedName.GetRdnValue((string)obj)));
            return;
         }

         if (obj is VIObjectInterop)
         {
            // Under LocalRootDn the object is written as it is; otherwise the host is fetched
            // again by its id after the cache is invalidated.
            object resultMo = obj;
            if (connectionId != DistinguishedName.LocalRootDn)
            {
               client.MoCacheService.InvalidateCacheByType(typeof(VMHost));
               resultMo = client.MoService.GetMoById<VMHostInterop>(((VIObjectInterop)obj).Id);
            }
            WriteObject(resultMo);
         }
      }

      /// <summary>
      /// Checks if there is a powered on VM on this host. If there is, the host must belong to a cluster
      /// whose DRS is fully automated, otherwise a VimException is thrown.
      /// </summary>
      /// <param name="client">Client on which the call is performed.</param>
      /// <param name="host">Host for which the check is performed.</param>
      private void CheckForPoweredOnVm(VIAutomation client, VMHostInterop host)
      {
         // The host itself is the container that scopes GetVM, so only VMs on this host are
         // examined.
         List<VIContainerInterop> hosts = new List<VIContainerInterop>();
         hosts.Add(host);

         List<VirtualMachineInterop> vms = client.InventoryService.GetVM(null, null, null, hosts, true, null, null);
         bool existsPoweredOn = false;
         // The loop stops at the first powered-on VM, because one is enough to need the cluster
         // check.
         foreach (var vm in vms)
         {
            if (vm.PowerState == PowerState.PoweredOn)
            {
               existsPoweredOn = true;
               break;
            }
         }

         if (existsPoweredOn)
         {
            // Only the first returned cluster's DRS automation level is checked.
            var parentClusters = client.InventoryService.GetCluster(
               null, null, null, true, new VMHostInterop[] { host }, null);
            if (parentClusters != null && parentClusters.Count > 0)
            {
               if (parentClusters[0].DrsAutomationLevel != DrsAutomationLevel.FullyAutomated && !_runAsync)
               {
                  throw ExceptionHelper.CreateClientSideException(
                     "Core_SetVMHost_CheckForPoweredOnVm_DrsNotFullyAutomated", EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                     host, null, typeof(ViError), ResourceHelper.ResourceService, client.ConnectionId, host.Name);
               }
            }
            else
            {
               // A powered-on VM on a host outside any cluster (null or empty result) always fails
               // the request.
               throw ExceptionHelper.CreateClientSideException(
                  "Core_SetVMHost_DoWork_HasPoweredOnVm", EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                  host, null, typeof(ViError), ResourceHelper.ResourceService, client.ConnectionId, host.Name);
            }
         }
      }

      /// <summary>
      /// Gets the specified parameters in a string.
      /// </summary>
      /// <returns>A string containing specified parameters Name and value.</returns>
      private string GetSpecifiedParameters()
      {
         // Example: with State Maintenance and Evacuate the result is " State: 'Maintenance',
         // VMSwapfilePolicy: '', VMSwapfileDatastore: '', -Evacuate"; null arguments are formatted
         // as empty text.
         StringBuilder sb = new StringBuilder();
         if (this._stateSpecified)
         {
            sb.AppendFormat(" State: '{0}'", this.State);
         }
         sb.AppendFormat(", VMSwapfilePolicy: '{0}', VMSwapfileDatastore: '{1}'",
                         _vmSwapfilePolicySpecified ? (object)this.VMSwapfilePolicy : null, this.VMSwapfileDatastore);
         if (_profileSpecified)
         {
            // "-" marks a Profile that was given explicitly as null.
            sb.AppendFormat(", Profile: '{0}'", _profile != null ? _profile.Name : "-");
         }

         if (_evacuate)
         {
            sb.Append(", -Evacuate");
         }

         if (_timeZone != null)
         {
            sb.AppendFormat(", TimeZone: '{0}'", _timeZone.Key);
         }

         // Trim removes only comma characters at the ends, for example the leading comma left when
         // State is absent; the space after it remains.
         return sb.ToString().Trim(new[] { ',' });
      }

      /// <summary>
      /// Give "special" treatment to Profile parameter<br/>
      /// </summary>
      private class CustomParameterBackupHelper : ParameterBackupHelper
      {
         private readonly SetVMHost _cmdlet;

         public CustomParameterBackupHelper(SetVMHost cmdlet)
            : base(cmdlet)
         {
            this._cmdlet = cmdlet;
         }

         public override void SaveSingleProperty(System.Reflection.PropertyInfo parameter)
         {
            // Every property except Profile is passed to the base; Profile is saved only when
            // _profileSpecified is true.
            if (parameter.Name != "Profile" || _cmdlet._profileSpecified)
            {
               base.SaveSingleProperty(parameter);
            }
         }
      }
   }
}
