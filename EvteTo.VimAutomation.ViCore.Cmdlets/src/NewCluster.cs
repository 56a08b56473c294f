/*
 * Defines the New-Cluster cmdlet, which creates a cluster inside a folder or datacenter container
 * by calling the compute resource service's NewCluster and writing what it returns. Each optional
 * setting keeps "not given" apart from a given value: switches live in nullable booleans, and the
 * other settings pair a value field with a Specified flag. DoWork turns every unset setting into a
 * null argument. TryValidateParameterListEx_OnProcessRecord checks the location and option values,
 * GetMoListFromCmdletParameter hands Location to the base class as its single object, and DoWork
 * gets that object back as moList[0].
 */
using System ;
using System.Collections.Generic ;
using System.Management.Automation ;
using EvteTo.VimAutomation.Sdk.Interop.V1 ;
using EvteTo.VimAutomation.Sdk.Types.V1 ;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling ;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException ;
using EvteTo.VimAutomation.Sdk.Util10 ;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet ;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources ;
using EvteTo.VimAutomation.ViCore.Interop.V1 ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task ;
using EvteTo.VimAutomation.ViCore.Types.V1 ;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling ;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory ;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet ;
using EvteTo.VimAutomation.ViCore.Util10 ;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider ;
using Cluster = EvteTo.VimAutomation.ViCore.Types.V1.Cluster ;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// SupportsShouldProcess enables -WhatIf and -Confirm, which DoWork honours through
    /// ShouldProcess; Medium impact means a confirmation prompt appears when $ConfirmPreference is
    /// Medium or lower.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "Cluster", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    public class NewCluster : BaseCmdlet
    {
        #region Constructors

        public NewCluster()
        {
            // _opName is inherited from the base class and is also formatted into DoWork's
            // confirmation message.
            _opName = ResourceHelper.ResourceService.GetString("Core_NewCluster_Ctor_OperationName");
            // The strings must match the option property names exactly; these are the settings the
            // parameter backup helper is told to skip, so renaming or adding an option property
            // means updating this list too.
            _parameterBackupHelper.SetPropertySkipList("DrsEnabled",
                                                       "HAEnabled",
                                                       "HAAdmissionControlEnabled",
                                                       "HARestartPriority",
                                                       "HAIsolationResponse",
                                                       "VMSwapfilePolicy",

                                                       "HAFailoverLevel",
                                                       "DrsMode",
                                                       "DrsAutomationLevel");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shared backing store for both DrsAutomationLevel and the obsolete DrsMode; the flag
        /// below records whether either was set, since the enum default alone cannot tell an
        /// omitted parameter from an explicit one.
        /// </summary>
        private Cluster.DrsAutomationLevel _DRSAutomationLevel;
        private bool _drsAutomationLevelSpecified;

        /// <summary>
        /// Null until the switch is bound; -DrsEnabled:$false stores false, so DoWork can send null
        /// (leave unset) apart from an explicit false, and the two HA switch fields below work the
        /// same way.
        /// </summary>
        private bool? _DRSEnabled;

        private bool? _HAAdmissionControlEnabled;

        private bool? _HAEnabled;

        /// <summary>
        /// ValidateRange limits binding to 1 through 4; a value such as 5 is rejected before the
        /// setter runs, so the Specified flag stays false.
        /// </summary>
        private int _HAFailoverLevel;
        private bool _haFailoverLevelSpecified;

        private string _name;

        /// <summary>
        /// Starts at the shared default-container instance rather than null.
        /// </summary>
        private VIContainer _location = Framework.DefaultValue.DefaultContainerValue.Instance;

        private Cluster.HARestartPriority _haRestartPriority;
        private bool _haRestartPrioritySpecified;

        private Cluster.HAIsolationResponse _haIsolationResponse;
        private bool _haIsolationResponseSpecified;

        private VMSwapfilePolicy _vmSwapfilePolicy;
        private bool _vmSwapfilePolicySpecified;

        /// <summary>
        /// Null when -Server is omitted; passed as it is to GetConnectionListFromParameter.
        /// </summary>
        private VIServer[] _server;

        /// <summary>
        /// Defines the priority with which the virtual machines are restarted in the cluster
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public Cluster.HARestartPriority HARestartPriority
        {
            get
            {
                return _haRestartPriority;
            }
            set
            {
                _haRestartPriority = value;
                // Setting the flag here is what makes DoWork send this priority; without it the
                // value goes out as null.
                _haRestartPrioritySpecified = true;
            }
        }

        /// <summary>
        /// Defines what action will be taken if cluster's hosts lose access to their
        /// respective management networks.
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public Cluster.HAIsolationResponse HAIsolationResponse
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
        /// Defines where the virtual machines for the cluster will store their swap 
        /// files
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


        /// <summary>
        /// Gets or sets the name of the cluster.
        /// </summary>
        /// <value>The name of the cluster.</value>
        [Parameter(Position = 0, ValueFromPipeline = false, Mandatory = true)]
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
        /// Gets or sets the entity.
        /// </summary>
        /// <value>The entity.</value>
        [Parameter(ValueFromPipeline = true)]
        [ObnArgumentTransformation(new Type[] {typeof(Folder), typeof(Datacenter)}, Critical = true)]
        [ViParameter(Mandatory = true)]
        [ProviderContext(SearchUp = false)]
        public VIContainer Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Enable/disable HA for this cluster
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public SwitchParameter HAEnabled
        {
            // Reads false both when the switch was omitted and when it was set to false; only the
            // field keeps the difference, which is why DoWork passes _HAEnabled rather than this
            // property.
            get { return _HAEnabled ?? false; }
            set { _HAEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the ha admission control.
        /// </summary>
        /// <value>The ha admission control.</value>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public SwitchParameter HAAdmissionControlEnabled
        {
            get { return _HAAdmissionControlEnabled ?? false; }
            set { _HAAdmissionControlEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the num of host failures tolerated.
        /// </summary>
        /// <value>The num host failures tolerated.</value>
        [Parameter]
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, 4)]
        public int HAFailoverLevel
        {
            get { return _HAFailoverLevel; }
            set
            {
                _HAFailoverLevel = value;
                _haFailoverLevelSpecified = true;
            }
        }

        /// <summary>
        /// Enable/disable DRS for this cluster
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public SwitchParameter DrsEnabled
        {
            get { return _DRSEnabled ?? false; }
            set { _DRSEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the DRS mode class for this cluster.
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        [Obsolete("Use 'DrsAutomationLevel' instead.")]
        public Cluster.DrsMode DrsMode
        {
            get
            {
                // With neither DrsMode nor DrsAutomationLevel given, returns the DrsMode default
                // instead of converting the unset level.
                if (!_drsAutomationLevelSpecified)
                {
                    return default(Cluster.DrsMode);
                }

                // DrsMode has no field of its own; its value is derived from the shared automation
                // level through CommonUtil.ConvertEnumNameBased.
                return CommonUtil.ConvertEnumNameBased<Cluster.DrsMode>(_DRSAutomationLevel);
            }

            set
            {
                // Writes through to the shared level field, so if both DrsMode and
                // DrsAutomationLevel are bound, whichever setter runs last decides the level sent
                // to the service.
                _DRSAutomationLevel = CommonUtil.ConvertEnumNameBased<Cluster.DrsAutomationLevel>(value);
                _drsAutomationLevelSpecified = true;
                // Registers the deprecation message with the base class; the DrsAutomationLevel
                // setter does not.
                RegisterObsoleteWarning(Strings.Core_NewCluster_DrsMode_Obsolete, true);
            }
        }

        /// <summary>
        /// Gets or sets the DRS automation level class for this cluster.
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        public Cluster.DrsAutomationLevel DrsAutomationLevel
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
        /// Gets or sets the Server.
        /// </summary>
        /// <value>The Server.</value>
        [Parameter]
        [ObnArgumentTransformation(new Type[] {typeof(VIServer)}, Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        #region Implementation


        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // This method returns true on every path that does not throw, so a rejected location
            // or option can surface only as an exception from these helpers or the check below.
            var containerInterop = MoHelper.ConvertToVersion<VIContainerInterop>(_location);
            SharedParameterHelper.AssertValidClusterContainer(containerInterop);

            // Rejects only an explicitly passed isolation response whose underlying value is 0; an
            // omitted parameter also holds 0, the enum default, but passes because its flag is
            // false.
            if (_haIsolationResponseSpecified && _haIsolationResponse == 0)
            {
                throw new InvalidArgument("Core_NewCluster_TryValidateParameterList_Invalid_HaIsolationResponse",
                    Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, Strings.Core_NewCluster_TryValidateParameterList_Invalid_HaIsolationResponse,
                    VimExceptionSeverity.Application);
            }

            // Passes null when -VMSwapfilePolicy was omitted, so the shared helper validates only
            // a value the caller actually supplied.
            var vmSwapfilePolicy = _vmSwapfilePolicySpecified ? new VMSwapfilePolicy?(_vmSwapfilePolicy) : null;
            SharedParameterHelper.TryValidateClusterVMSwapfilePolicy(vmSwapfilePolicy);

            return true;   
        }

        #endregion

        #region BaseCmdlet Overrides

        /// <summary>
        /// Define affected object types so we can check permissions.
        /// </summary>
        protected override Type[] AffectedObjectTypes
        {
            // Returns null, whereas New-Datacenter lists Datacenter here.
            get { return null; }
        }

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Location becomes the only entry in moList; DoWork reads it back as moList[0] and
            // casts it to VIContainerInterop, matching the conversion done here.
            moList = new Sdk.Interop.V1.VIObjectCoreInterop[]{MoHelper.ConvertToVersion<VIContainerInterop>(Location)};
            parameterName = "Location";
            isServerParameterObnOnly = false;
        }

        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                return GetConnectionListFromParameter(Server);
            }
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
        {
            try
            {
                // The message is built from the operation name and the parent container's name;
                // the new cluster's Name is not part of it.
                var actionMessage = String.Format(ResourceHelper.ResourceService.GetString("Core_NewCluster_DoWork_ActionMessage"),
                                           _opName, Location.Name);

                var actionCaption = ResourceHelper.ResourceService.GetString("Core_NewCluster_DoWork_ActionCaption");

                // The same text is passed as both description and warning; when the user declines
                // or -WhatIf is set, nothing is created and an empty list is still returned.
                var actionOk = ShouldProcess(actionMessage, actionMessage, actionCaption);

                if (actionOk)
                {
                    ComputeResourceService computeResourceService = client.ComputeResourceService;

                    // Each optional setting is null unless its flag or nullable field shows the
                    // caller gave it. For example, with only -HAEnabled and -HAFailoverLevel 2,
                    // the call receives true, null for admission control, 2, and then null for
                    // every remaining option.
                    var retVal = computeResourceService.NewCluster(Name,
                        (VIContainerInterop)moList[0],
                        _HAEnabled,
                        _HAAdmissionControlEnabled,
                        _haFailoverLevelSpecified ? new int?(_HAFailoverLevel) : null,
                        _DRSEnabled,
                        _drsAutomationLevelSpecified ? new Cluster.DrsAutomationLevel?(_DRSAutomationLevel) : null,
                        _haRestartPrioritySpecified ? new Cluster.HARestartPriority?(_haRestartPriority) : null,
                        _haIsolationResponseSpecified ? new Cluster.HAIsolationResponse?(_haIsolationResponse) : null,
                        _vmSwapfilePolicySpecified ? new VMSwapfilePolicy?(_vmSwapfilePolicy) : null);

                    // Writes the service's return value directly; nothing is reported through the
                    // returned task list.
                    WriteObject(retVal);
                }
            }
            catch (VimException vimException)
            {
                // Failures become non-terminating errors, so the pipeline moves on to its next
                // input; a VimException goes through the instance helper, and any other exception
                // goes through MessageHelper with the connection id.
                _messageHelper.WriteNonTerminatingError(vimException);
            }
            catch (Exception e)
            {
                MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
            }

            // Returns an empty list on every path, whether the action was confirmed, declined or
            // failed.
            return new List<TaskInterop>();
        }

        #endregion
    }
}
