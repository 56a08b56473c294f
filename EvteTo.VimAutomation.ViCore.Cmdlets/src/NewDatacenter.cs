/*
 * Defines the New-Datacenter cmdlet, which creates a datacenter with the given name inside a
 * folder through the inventory service and writes the resulting Datacenter.
 * TryValidateParameterListEx_OnProcessRecord checks that Location can parent a datacenter, and
 * GetMoListFromCmdletParameter converts Location into the single managed object. DoWork casts that
 * object from moList[0] back to a container for the create call. Connections come from -Server,
 * and Datacenter is reported to the base class as the affected type.
 */
using System;
using System.Management.Automation ;
using EvteTo.VimAutomation.Sdk.Interop.V1 ;
using EvteTo.VimAutomation.Sdk.Util10 ;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet ;
using EvteTo.VimAutomation.ViCore.Interop.V1 ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service ;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task ;
using EvteTo.VimAutomation.ViCore.Types.V1 ;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory ;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet ;
using EvteTo.VimAutomation.ViCore.Util10 ;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider ;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Helpers;
using System.Collections.Generic ;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using VIConnection = EvteTo.VimAutomation.Sdk.Types.V1.VIConnection;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    [Cmdlet(VerbsCommon.New, "Datacenter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    public class NewDatacenter : BaseCmdlet
    {
        #region Constructors

        public NewDatacenter()
        {
            // The operation name is also the action text in DoWork's ShouldProcess call.
            _opName = ResourceHelper.ResourceService.GetString("Core_NewDatacenter_Ctor_OperationName");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Starts at the shared default-container instance rather than null; because Location is at
        /// position 1, "New-Datacenter Dc1 Folder1" binds Dc1 to Name and Folder1 to Location,
        /// which the transformation attribute turns into a Folder.
        /// </summary>
        private VIContainer _location = Framework.DefaultValue.DefaultContainerValue.Instance;

        private string _name;

        /// <summary>
        /// Gets or sets the entity.
        /// </summary>
        /// <value>The entity.</value>
        [Parameter(ValueFromPipeline = true, Position = 1)]
        [ObnArgumentTransformation(new Type[] {typeof(Folder)}, Critical = true)]
        [ViParameter(Mandatory = true)]
        [ProviderContext(SearchUp = false)]
        public VIContainer Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Gets or sets the name of the <see cref="Datacenter"/>.
        /// </summary>
        /// <value>The name of the datacenter.</value>
        [Parameter(Position = 0, ValueFromPipeline = false, Mandatory = true)]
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
        /// Null when -Server is omitted; ConnectionListFromParameter hands it straight to
        /// GetConnectionListFromParameter.
        /// </summary>
        private VIServer[] _server;
        /// <summary>
        /// Gets or sets the Server.
        /// </summary>
        /// <value>The Server.</value>
        [Parameter]
        [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // Returns true on every path that does not throw, so a Location that cannot parent a
            // datacenter can be rejected only by an exception from this conversion or the helper.
            var containerInterop = MoHelper.ConvertToVersion<VIContainerInterop>(_location);
            SharedParameterHelper.TryValidateDatacenterParentContainer(containerInterop);
            return true;   
        }
        
        /// <summary>
        /// Converts the cmdlet parameter to high-level interop objects
        /// </summary>
        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Location is converted to the core interop type here, and DoWork later casts
            // moList[0] to VIContainerInterop.
            moList = new Sdk.Interop.V1.VIObjectCoreInterop[]{MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(Location)};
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


        /// <summary>
        /// Define affected object type so we can check permissions.
        /// </summary>
        protected override Type[] AffectedObjectTypes
        {
            // Unlike New-Cluster, which returns null here, this names Datacenter for the base
            // class's permission check.
            get { return new Type[] { typeof(Datacenter)}; }
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<Interop.V1.VIObjectCoreInterop> moList)
        {            
            // This is the two-argument ShouldProcess: the target is the parent location's name
            // plus " datacenter", for example "Folder1 datacenter", and the action is _opName; the
            // new datacenter's own Name does not appear.
            if (ShouldProcess(Location.Name + " datacenter", _opName))
            {
                Datacenter dataCenter = client.InventoryService.NewDatacenter((VIContainerInterop)moList[0], Name);
                WriteObject(dataCenter);
            }

            // Returns null rather than an empty list, on both the confirmed and the declined path.
            return null;
        }
    }
}
