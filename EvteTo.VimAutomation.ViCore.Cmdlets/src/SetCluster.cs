namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using System.Text;
   
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10.Utils;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

   /// <summary>
   /// <para type="synopsis">Configures a cluster.</para>
   /// <para type="description">The Set-Cluster cmdlet configures an existing cluster.</para>
   /// </summary>
   /// <example>
   ///   <code>PS C:\> Get-Cluster -Name Cluster01 | Set-Cluster -DRSEnabled $false -Confirm:$false</code>
   ///   <para>The first command gets the cluster named Cluster01 and passes it to the current command by using the pipeline operator. The current command modifies the current DRS setting of the cluster by disabling it. The command does not prompt you for confirmation before performing the operation.</para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Set-Cluster -Cluster Production01 -Name Production02 -Confirm:$false</code>
   ///   <para>This command renames cluster Production01 to Production02. The command does not prompt you for confirmation before performing the operation.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Set, "Cluster", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class SetCluster : BaseCmdlet
   {
      #region Constructors

      /// <summary>
      /// <para type="description">Initializes a new instance of the SetCluster cmdlet class.</para>
      /// </summary>
      public SetCluster()
      {
         // The backup helper records bound parameters, but the nine properties listed below are
         // not saved through it; Profile is filtered separately by the nested helper class.
         _parameterBackupHelper = new CustomParameterBackupHelper(this);
         _parameterBackupHelper.SetPropertySkipList(
            new string[]
               {
                  "HARestartPriority",
                  "HAIsolationResponse",
                  "VMSwapfilePolicy",
                  "HAEnabled",
                  "HAAdmissionControlEnabled",
                  "HAFailoverLevel",
                  "DrsEnabled",
                  "DrsMode",
                  "DrsAutomationLevel",
               }
         );
      }

      #endregion



      #region Parameters

      /// <summary>
      /// <para type="description">
      /// Specifies the HA restart priority of virtual machines on this cluster.
      /// The value is used for scenario when host is found to be failed, 
      /// and further reaction from HA must be issued for VM restart.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public HARestartPriority HARestartPriority
      {
         get
         {
            return _haRestartPriority;
         }
         set
         {
            _haRestartPriority = value;
            _haRestartPrioritySpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies the HA isolation response of virtual machines on this cluster.
      /// If a host becomes isolated due to losing connectivity to the management network, 
      /// HA can be configured to shut down or power off the affected virtual machines, leave virtual machines powered on, or disable host monitoring.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public HAIsolationResponse HAIsolationResponse
      {
         get
         {
            return _haIsolationResponse;
         }
         set
         {
            _haIsolationResponse = value;
            _haIsolationResponseSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies the policy for virtual machine swap file placement on this cluster.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public VMSwapfilePolicy VMSwapfilePolicy
      {
         get
         {
            return _vmSwapfilePolicy;
         }
         set
         {
            _vmSwapfilePolicy = value;
            _vmSwapfilePolicySpecified = true;
         }
      }

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = true)]
      [ObnArgumentTransformation(typeof(Cluster))]
      public Cluster[] Cluster
      {
         get
         {
            return _cluster;
         }
         set
         {
            _cluster = value;
         }
      }

      private Cluster[] _cluster = DefaultClusterValue.ArrayInstance;

      /// <summary>
      /// <para type="description">Specifies a new name for the cluster.</para>
      /// </summary>
      [Parameter(Position = 1)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies whether to enable HA (high availability). If HA is enabled on a cluster, 
      /// virtual machines that are on hosts when the host fails can be restarted on other hosts that are running in the cluster.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public bool HAEnabled
      {
         get
         {
            return _HAEnabled;
         }
         set
         {
            _HAEnabled = value;
            _haEnabledSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies whether to enable HA (high availability) admission control. HA admission control determines 
      /// whether virtual machines from a failed host can be restarted on the remaining hosts in the cluster.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public bool HAAdmissionControlEnabled
      {
         get
         {
            return _HAAdmissionControlEnabled;
         }
         set
         {
            _HAAdmissionControlEnabled = value;
            _haAdmissionControlEnabledSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies the number of hosts that can fail before HA is unable to restart all virtual machines that were running on those hosts. 
      /// Valid values are from 1 to 4. For more information, see the vSphere Availability documentation.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public int HAFailoverLevel
      {
         get
         {
            return _HAFailoverLevel;
         }
         set
         {
            _HAFailoverLevel = value;
            _haFailoverLevelSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies whether to enable DRS (Distributed Resource Scheduler). If DRS is enabled, 
      /// the vCenter Server system manages the resources of all hosts within a cluster as a single pool of resources.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public bool DrsEnabled
      {
         get
         {
            return _DRSEnabled;
         }
         set
         {
            _DRSEnabled = value;
            _drsEnabledSpecified = true;
         }
      }

      /// <summary>
      /// The DRS mode.
      /// </summary>
      [Parameter]
      [Obsolete("Use 'DrsAutomationLevel' instead.")]
      [ValidateNotNullOrEmpty]
      public DrsMode DrsMode
      {
         get
         {
            return Sdk.Util10.CommonUtil.ConvertEnumNameBased<DrsMode>(_DRSAutomationLevel);
         }
         set
         {
            this.RegisterObsoleteWarning(Strings.Core_SetCluster_DrsMode_Obsolete, true);
            _DRSAutomationLevel = Sdk.Util10.CommonUtil.ConvertEnumNameBased<DrsAutomationLevel>(value);
            _drsAutomationLevelSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// The DRS automation level is a cluster feature that determines how vSphere DRS 
      /// distributes virtual machines across the cluster's hosts.
      /// </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public DrsAutomationLevel DrsAutomationLevel
      {
         get
         {
            return _DRSAutomationLevel;
         }
         set
         {
            _DRSAutomationLevel = value;
            _drsAutomationLevelSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">
      /// The profile creation.
      /// </para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VMHostProfile))]
      [Parameter]
      public VMHostProfile Profile
      {
         get
         {
            return _profile;
         }
         set
         {
            _profile = value;
            _profileSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">The server on which the cmdlet is operating.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(
         typeof(VIServer),
         Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Specifies that the command is performed asynchronously.
      /// </para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get
         {
            return _runAsync;
         }
         set
         {
            _runAsync = value;
         }
      }
      #endregion



      #region Overrides

      private class CustomParameterBackupHelper : ParameterBackupHelper
      {
         private readonly SetCluster _cmdlet;
         public CustomParameterBackupHelper(SetCluster cmdlet)
            : base(cmdlet)
         {
            _cmdlet = cmdlet;
         }

         public override void SaveSingleProperty(System.Reflection.PropertyInfo parameter)
         {
            // Profile is saved only when the caller actually bound it, so an unbound null profile
            // is never recorded as a value; every other property passes straight through to the
            // base helper.
            if (parameter.Name != "Profile" || _cmdlet._profileSpecified)
            {
               base.SaveSingleProperty(parameter);
            }
         }
      }

      /// <summary>
      /// <para type="description">
      /// Info message that provides affected object types.
      /// </para>
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[] { typeof(Cluster) };
         }
      }
      
      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      /// <summary>
      /// <para type="description">
      /// Does additional parameter validation on ProcessRecord.
      /// </para>
      /// </summary>
      /// <remarks>
      /// This is a basic parameter validation and could happen as is, while on BeginProcessing
      /// or on EndProcessing.
      /// 
      /// While the logic of this operation consider the virtue of that the choice is not
      /// perfect yet. Reason to force it on Process it also to avoid situation what logic will fail
      /// on 90's item of operation with the list.
      /// 
      /// Error happened while we will be on 100's element is not'a normal cases. It's highly likely
      /// that every operation attempt will fail, and from client's perspective there others way to
      /// avoid it.
      /// 
      /// As a result of that we need to do this check outside EndProcessing to make sure that
      /// final aggregated result will match expectations.
      /// </remarks>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // RunAsync applies only to the cluster reconfiguration task; a profile-only call produces
         // no task to run in the background, so the switch is rejected rather than silently
         // ignored.
         if ((_runAsync) && (!ShouldUpdateCluster()))
         {
            throw new ParameterBindingException(ResourceHelper.ResourceService.GetString("Core_SetCluster_TryValidateParameterList_RunAsyncNotSupported"));
         }

         // At least one change must be requested; with nothing bound there is no work, and this
         // check fails each pipeline record instead of producing an empty result.
         if ((!ShouldUpdateCluster()) &&
             (!_profileSpecified))
         {
            throw new ParameterBindingException(ResourceHelper.ResourceService.GetString("Core_SetCluster_TryValidateParameterList_ParametersNotSpecified"));
         }

         // AsSpecifiedByCluster is a valid enum value but not an allowed target for a cluster, so
         // binding it explicitly is rejected while leaving the parameter out is still allowed.
         if ((_haIsolationResponseSpecified) && 
             (_haIsolationResponse == HAIsolationResponse.AsSpecifiedByCluster))
         {
            throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetCluster_TryValidateParameterList_Invalid_HaIsolationResponse", "HaIsolationResponse");
         }

         // Disabled and AsSpecifiedByCluster are refused here; only the remaining automation levels
         // can be set on a cluster through this cmdlet. The obsolete DrsMode parameter writes the
         // same field, so it is checked by this rule too.
         if (_drsAutomationLevelSpecified)
         {
            if ((_DRSAutomationLevel == DrsAutomationLevel.Disabled) ||
                (_DRSAutomationLevel == DrsAutomationLevel.AsSpecifiedByCluster))
            {
               throw ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_SetCluster_TryValidateParameterList_Invalid_DRSAutomationLevel", "DRSAutomationLevel", _DRSAutomationLevel.ToString());
            }
         }

         // The swap file policy is passed as null when unbound, so the shared check tells "not
         // specified" apart from an explicit value.
         SharedParameterHelper.TryValidateClusterVMSwapfilePolicy((_vmSwapfilePolicySpecified) ? (VMSwapfilePolicy?)_vmSwapfilePolicy : null);

         return true;
      }
      
      /// <summary>
      /// <para type="description">
      /// Returns list of MoInterop objects from input cmdlet parameter.
      /// </para>
      /// </summary>
      /// <param name="moList">List of managed objects returned from input cmdlet parameter.</param>
      /// <param name="parameterName">Parameter name to which cmdlet input was set.</param>
      /// <param name="isServerParameterObnOnly"></param>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Every cluster in the parameter is converted, and the Server parameter is used only to
         // resolve names, never as an independent target.
         moList = MoHelper.ConvertToVersion<ClusterInterop>(Cluster).ToArray();
         parameterName = "Cluster";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Returning after a non-terminating error lets processing continue with the next cluster;
      /// only errors that would fail every item abort the whole command.
      /// </summary>
      private bool ErrorCallback(VimException error)
      {
         bool criticalError = false;
         if (error is InvalidName)
         {
            criticalError = true;
         }

         // A missing object counts as fatal only when it is the profile being applied, since the
         // same profile is used for every cluster and would fail for all of them.
         if ((error is ManagedObjectNotFound) && (Profile != null) && (Profile.Id == ((ManagedObjectNotFound)error).Obj))
         {
            criticalError = true;
         }

         var viServerConnectionException = (error as Sdk.Types.V1.ErrorHandling.VimException.ViServerConnectionException);
         if ((viServerConnectionException != null) && (Profile != null))
         {
            // A lost connection is fatal only when it is the connection that owns the profile; the
            // compound assignment keeps any earlier critical flag set.
            criticalError |= viServerConnectionException.ConnectionId == DistinguishedName.GetConnectionDn(Profile.Uid);
         }

         if (criticalError)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(error);
         }

         _messageHelper.WriteNonTerminatingError(error);

         return true;
      }

      /// <summary>
      /// <para type="description">
      /// Performs updated operation by calling client.DoWork(m).
      /// </para>
      /// </summary>
      /// <param name="client">Will be used to make a call to server.</param>
      /// <param name="moList">Input cmdlet parameter converted to list of managed objects.</param>
      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         var result = new List<TaskInterop>();
         // The callback scope routes errors raised during the work below through ErrorCallback
         // until the scope is disposed.
         using (var callbackScope = new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
         {
            var caption = ResourceHelper.ResourceService.GetString("Core_SetCluster_DoWork_ActionCaption");
            var message = ResourceHelper.ResourceService.GetString("Core_SetCluster_DoWork_ActionMessage");
            // The summary of requested changes is built once and reused in the confirmation prompt
            // for every cluster.
            var action = GetSpecifiedParameters();
            foreach (ClusterInterop clusterInterop in moList)
            {
               var resourceMessage = string.Format(message, clusterInterop.Name, action);
               // Confirmation is asked per cluster, so declining one cluster skips only that
               // cluster and leaves the others unaffected.
               bool shouldProcess = ShouldProcess(resourceMessage,
                                                  resourceMessage,
                                                  caption);
               if (shouldProcess)
               {
                  try
                  {
                     // Each nullable below is null when its parameter was not bound, which tells
                     // the service to leave that setting unchanged rather than resetting it to the
                     // type default, for example false or 0.
                     if (ShouldUpdateCluster())
                     {
                        var computeResourceService = client.ComputeResourceService;
                        var cluster = MoHelper.ConvertToVersion<ClusterInterop>(clusterInterop);
                        var clusterName = Name;
                        var enableHa = (_haEnabledSpecified) ? new bool?(HAEnabled) : null;
                        var enableAdmissionControl = (_haAdmissionControlEnabledSpecified) ? new bool?(HAAdmissionControlEnabled) : null;
                        var failoverLevel = (_haFailoverLevelSpecified) ? new int?(HAFailoverLevel) : null;
                        var haRestartPriority = (_haRestartPrioritySpecified) ? new HARestartPriority?(HARestartPriority) : null;
                        var haIsolationResponse = (_haIsolationResponseSpecified) ? new HAIsolationResponse?(HAIsolationResponse) : null;
                        var vmSwapfilePolicy = (_vmSwapfilePolicySpecified) ? new VMSwapfilePolicy?(VMSwapfilePolicy) : null;
                        var enableDrs = (_drsEnabledSpecified) ? new bool?(DrsEnabled) : null;
                        var drsAutomationLevel = (_drsAutomationLevelSpecified) ? new DrsAutomationLevel?(DrsAutomationLevel) : null;

                        var task = computeResourceService.SetCluster(
                           cluster,
                           clusterName,
                           enableHa,
                           enableAdmissionControl,
                           failoverLevel,
                           haRestartPriority,
                           haIsolationResponse,
                           vmSwapfilePolicy,
                           enableDrs,
                           drsAutomationLevel,
                           ShouldRunAsync);
                        // A null task means nothing was started for this cluster, so only real
                        // tasks are returned for waiting or background reporting.
                        if (task != null)
                        {
                           result.Add(task);
                        }
                     }

                     // The profile is associated after the cluster update, so a failure in the
                     // update reaches the catch below and the association is skipped for that
                     // cluster.
                     if (_profileSpecified)
                     {
                        client.SystemManagementService.AssociateVMHostProfile(clusterInterop, MoHelper.ConvertToVersion<VMHostProfileInterop>(_profile));
                     }
                  }
                  catch (VimException viEx)
                  {
                     // An invalid failover level would fail in the same way on every cluster, so
                     // it is rethrown to stop the run; other server errors are reported and the
                     // loop moves on.
                     if (viEx.ErrorId == "Client20_ComputeResourceServiceImpl_SetCluster_InvalidArgument_HAFailoverLevel")
                     {
                        throw;
                     }
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(viEx);
                     continue;
                  }
               }
            }
         }
         return result;
      }

      #endregion



      #region Utility methods

      private string GetSpecifiedParameters()
      {
         var result = new StringBuilder();

         if (!string.IsNullOrEmpty(Name))
         {
            // Each entry starts on a new line of the confirmation text, for example "Name: Prod02"
            // followed by "HAEnabled: True".
            result.AppendFormat("\t\nName: {0}", Name);
         }

         if (_haEnabledSpecified)
         {
            result.AppendFormat("\t\nHAEnabled: {0}", HAEnabled);
         }

         if (_haAdmissionControlEnabledSpecified)
         {
            result.AppendFormat("\t\nHAAdmissionControlEnabled: {0}", HAAdmissionControlEnabled);
         }

         if (_haFailoverLevelSpecified)
         {
            result.AppendFormat("\t\nHAFailoverLevel: {0}", HAFailoverLevel);
         }

         if (_drsEnabledSpecified)
         {
            result.AppendFormat("\t\nDrsEnabled: {0}", DrsEnabled);
         }

         if (_drsAutomationLevelSpecified)
         {
            result.AppendFormat("\t\nDrsAutomationLevel: {0}", DrsAutomationLevel);
         }

         if (_haRestartPrioritySpecified)
         {
            result.AppendFormat("\t\nHARestartPriority: {0}", HARestartPriority);
         }

         if (_haIsolationResponseSpecified)
         {
            result.AppendFormat("\t\nHAIsolationResponse: {0}", HAIsolationResponse);
         }

         if (_vmSwapfilePolicySpecified)
         {
            result.AppendFormat("\t\nVMSwapfilePolicy: {0}", VMSwapfilePolicy);
         }

         if (_profileSpecified)
         {
            // An explicitly bound null profile is shown as "-" so the prompt still shows that the
            // profile parameter was given.
            result.AppendFormat("\t\nProfile: {0}", (_profile != null) ? _profile.Name : "-");
         }

         return result.ToString();
      }

      /// <summary>
      /// Determines whether or not the command should operate on the cluster. 
      /// If false - the Cluster parameter is not valid.
      /// </summary>
      private bool ShouldUpdateCluster()
      {
         // The profile counts here only when non-null, while the checks that use this also look at
         // whether a profile was bound, so a profile-only call passes validation but skips the
         // cluster update step.
         return (!string.IsNullOrEmpty(_name)) ||
                (_drsEnabledSpecified) || (_drsAutomationLevelSpecified) ||
                (_haEnabledSpecified) || (_haAdmissionControlEnabledSpecified) || (_haFailoverLevelSpecified) || (_haIsolationResponseSpecified) || (_haRestartPrioritySpecified) ||
                (_vmSwapfilePolicySpecified) ||
                (_profile != null);
      }

      #endregion



      #region Fields

      private bool _DRSEnabled;
      private bool _drsEnabledSpecified;
      /// <summary>
      /// This field backs both DrsAutomationLevel and the obsolete DrsMode; whichever parameter
      /// binds last wins.
      /// </summary>
      private DrsAutomationLevel _DRSAutomationLevel;
      private bool _drsAutomationLevelSpecified;
      private bool _HAAdmissionControlEnabled;
      private bool _haAdmissionControlEnabledSpecified;
      private bool _HAEnabled;
      private bool _haEnabledSpecified;
      private int _HAFailoverLevel;
      private bool _haFailoverLevelSpecified;
      private string _name;
      private bool _runAsync;
      private HARestartPriority _haRestartPriority;
      private bool _haRestartPrioritySpecified;
      private HAIsolationResponse _haIsolationResponse;
      private bool _haIsolationResponseSpecified;
      private VMSwapfilePolicy _vmSwapfilePolicy;
      private bool _vmSwapfilePolicySpecified;
      private VMHostProfile _profile;
      private bool _profileSpecified;
      private VIServer[] _server;
      #endregion
   }
}
