using System;
using System.Xml.Serialization;
using System.Xml;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Represents an vCloud host.
    /// </summary>
    public class Host : Entity //do not expose ResourceEntity as it includes Status which is not valid on some targets. (eg vApp)
    {
        /// <summary>
        /// Optional
        /// True if this host is ready.
        /// </summary>
        private bool _ready;

        /// <summary>
        /// Optional
        /// True if this host is available.
        /// </summary>
        private bool _available;

        /// <summary>
        /// Optional
        /// True if this host is enabled.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Optional
        /// True if this host is busy.
        /// </summary>
        private bool _busy;

        /// <summary>
        /// Optional
        /// True if this host is enabled for host spanning.
        /// </summary>
        private bool _enableHostForHostSpanning;

        /// <summary>
        /// Optional
        /// Denotes the CPU type.
        /// </summary>
        private string _cpuType;

        /// <summary>
        /// Optional
        /// Denotes the number of CPU packages.
        /// </summary>
        private int _numOfCpusPackages;

        /// <summary>
        /// Optional
        /// Denotes the number of logical CPU.
        /// </summary>
        private int _numOfCpusLogical;

        /// <summary>
        /// Optional
        /// Denotes the total CPU.
        /// </summary>
        private long _cpuTotal;

        /// <summary>
        /// Optional
        /// Denotes the amount of memory used.
        /// </summary>
        private double _memUsed;

        /// <summary>
        /// Optional
        /// Denotes the total memory.
        /// </summary>
        private double _memTotal;

        /// <summary>
        /// Optional
        /// Host OS name.
        /// </summary>
        private string _hostOsName;

        /// <summary>
        /// Optional
        /// Host OS version.
        /// </summary>
        private string _hostOsVersion;

        /// <summary>
        /// Optional
        /// Denotes system messages.
        /// </summary>
        private string _systemMessages;

        /// <summary>
        /// Optional
        /// vCenter property page URI. Only filled in when queried by a system administrator.
        /// </summary>
        private string _vimPropertyPageUrl;

        /// <summary>
        /// Optional
        /// Only filled in when queried by a system administrator. 
        /// Display name of vCenter managed object reference for this host. For example, host-123.
        /// </summary>
        private string _vmMoRef;

        /// <summary>
        /// manual call 
        /// </summary>
        /// <param name="schemaObject"></param>
        /// <param name="client"></param>
        internal Host(HostType schemaObject, CloudClient client)
            : base((EntityType)schemaObject, client)
        {
            // Fills the host fields from the schema object right after the base constructor has
            // handled the shared entity fields.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Populates this view object with the data from the corresponding server object.
        /// </summary>
        /// <param name="schemaObjectData">The server object.</param>
        /// <param name="client">The CloudClient object used to communicate with the server.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base entity fields are filled first, then the host-specific ones.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            HostType schemaObject = (HostType)schemaObjectData;
            // Host fields are plain values, not nullable, so an element the server leaves out
            // arrives as false, 0 or null rather than as unset.
            _ready = schemaObject.Ready;
            _available = schemaObject.Available;
            _enabled = schemaObject.Enabled;
            _busy = schemaObject.Busy;
            _enableHostForHostSpanning = schemaObject.EnableHostForHostSpanning;
            _cpuType = schemaObject.CpuType;
            _numOfCpusPackages = schemaObject.NumOfCpusPackages;
            _numOfCpusLogical = schemaObject.NumOfCpusLogical;
            _cpuTotal = schemaObject.CpuTotal;
            _memUsed = schemaObject.MemUsed;
            _memTotal = schemaObject.MemTotal;
            _hostOsName = schemaObject.HostOsName;
            _hostOsVersion = schemaObject.HostOsVersion;
            _systemMessages = schemaObject.SystemMessages;
            _vimPropertyPageUrl = schemaObject.VimPropertyPageUrl;
            _vmMoRef = schemaObject.VmMoRef;
            // Called only after every field is assigned so any hook sees a complete host.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// required All implementations of this base class must provide this constructor
        /// </summary>
        /// <param name="href">required</param>
        /// <param name="client">required</param>
        public Host(string href, CloudClient client)
            : base(href, client)
        {
        }
        /// <summary>
        /// Parameterless constructor leaves every field at its default and no client attached.
        /// </summary>
        public Host()
        {
        }

        /// <summary>
        /// Optional. True if this host is ready.
        /// </summary>
        public bool Ready
        {
            get
            {
                return _ready;
            }
            set
            {
                _ready = value;
            }
        }

        /// <summary>
        /// Optional. True if this host is available.
        /// </summary>
        public bool Available
        {
            get
            {
                return _available;
            }
            set
            {
                _available = value;
            }
        }

        /// <summary>
        /// Optional. True if this host is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        /// <summary>
        /// Optional. True if this host is busy.
        /// </summary>
        public bool Busy
        {
            get
            {
                return _busy;
            }
            set
            {
                _busy = value;
            }
        }

        /// <summary>
        /// Optional. True if this host is enabled for host spanning.
        /// </summary>
        public bool EnableHostForHostSpanning
        {
            get
            {
                return _enableHostForHostSpanning;
            }
            set
            {
                _enableHostForHostSpanning = value;
            }
        }

        /// <summary>
        /// Optional. Denotes the CPU type.
        /// </summary>
        public string CpuType
        {
            get
            {
                return _cpuType;
            }
            set
            {
                _cpuType = value;
            }
        }

        /// <summary>
        /// Optional. Denotes the number of CPU packages.
        /// </summary>
        public int NumOfCpusPackages
        {
            get
            {
                return _numOfCpusPackages;
            }
            set
            {
                _numOfCpusPackages = value;
            }
        }

        /// <summary>
        /// Optional. Denotes the number of logical CPU.
        /// </summary>
        public int NumOfCpusLogical
        {
            get
            {
                return _numOfCpusLogical;
            }
            set
            {
                _numOfCpusLogical = value;
            }
        }

        /// <summary>
        /// Optional. Denotes the total CPU.
        /// </summary>
        public long CpuTotal
        {
            get
            {
                return _cpuTotal;
            }
            set
            {
                _cpuTotal = value;
            }
        }

        /// <summary>
        /// Optional. Denotes the amount of memory used.
        /// </summary>
        public double MemUsed
        {
            get
            {
                return _memUsed;
            }
            set
            {
                _memUsed = value;
            }
        }

        /// <summary>
        /// Optional. Denotes the total memory.
        /// </summary>
        public double MemTotal
        {
            get
            {
                return _memTotal;
            }
            set
            {
                _memTotal = value;
            }
        }

        /// <summary>
        /// Optional. Host OS name.
        /// </summary>
        public string HostOsName
        {
            get
            {
                return _hostOsName;
            }
            set
            {
                _hostOsName = value;
            }
        }

        /// <summary>
        /// Optional. Host OS version.
        /// </summary>
        public string HostOsVersion
        {
            get
            {
                return _hostOsVersion;
            }
            set
            {
                _hostOsVersion = value;
            }
        }

        /// <summary>
        /// Optional. Denotes system messages.
        /// </summary>
        public string SystemMessages
        {
            get
            {
                return _systemMessages;
            }
            set
            {
                _systemMessages = value;
            }
        }

        /// <summary>
        /// Optional. vCenter property page URI. Only filled in when queried by a system administrator.
        /// </summary>
        public string VimPropertyPageUrl
        {
            get
            {
                return _vimPropertyPageUrl;
            }
            set
            {
                _vimPropertyPageUrl = value;
            }
        }

        /// <summary>
        /// Optional. Only filled in when queried by a system administrator. 
        /// Display name of vCenter managed object reference for this host. For example, host-123.
        /// </summary>
        public string VmMoRef
        {
            get
            {
                return _vmMoRef;
            }
            set
            {
                _vmMoRef = value;
            }
        }

        /// <summary>
        /// Populates the corresponding server object with the data 
        /// in this view object.
        /// </summary>
        /// <returns>The server object populated. Return null if there are no changes to send.</returns>
        internal override object GetSchemaObject()
        {

            // Copies entity fields and then every host field into a new HostType; this always
            // returns a populated object.
            var schemaObject = new HostType();
            schemaObject.id = Id;
            schemaObject.name = Name;
            schemaObject.type = Type;
            schemaObject.href = Href;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])AnyAttr;
            // Each extension and link is converted one by one; a null collection leaves the
            // matching schema array null.
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }
            if (Link != null)
            {
                schemaObject.Link = new LinkType[Link.Length];
                for (int i = 0; i < Link.Length; i++)
                {
                    schemaObject.Link[i] = (LinkType)Link[i].GetSchemaObject();
                }
            }
            schemaObject.Description = Description;
            // Tasks is only converted when present, so a host with no running tasks sends none.
            if (Tasks != null) schemaObject.Tasks = (TasksInProgressType)Tasks.GetSchemaObject();
            // Booleans and numbers are always written, so defaults such as false or 0 are sent
            // even when never read from the server.
            schemaObject.Ready = Ready;
            schemaObject.Available = Available;
            schemaObject.Enabled = Enabled;
            schemaObject.Busy = Busy;
            schemaObject.EnableHostForHostSpanning = EnableHostForHostSpanning;
            schemaObject.CpuType = CpuType;
            schemaObject.NumOfCpusPackages = NumOfCpusPackages;
            schemaObject.NumOfCpusLogical = NumOfCpusLogical;
            schemaObject.CpuTotal = CpuTotal;
            schemaObject.MemUsed = MemUsed;
            schemaObject.MemTotal = MemTotal;
            schemaObject.HostOsName = HostOsName;
            schemaObject.HostOsVersion = HostOsVersion;
            schemaObject.SystemMessages = SystemMessages;
            schemaObject.VimPropertyPageUrl = VimPropertyPageUrl;
            schemaObject.VmMoRef = VmMoRef;

            return schemaObject;

        }





     
        /// <summary>
        /// Refreshes the data of this view object from the server.
        /// </summary>
        public override void UpdateViewData()
        {
            // Fetched from Href, or from the original href when Href is null, and then fully
            // repopulated.
            HostType schemaObject;
            try
            {
                schemaObject = Client.RestClient.GetForObject<HostType>(this.GetHref());
            }
            catch (Exception ex)
            {
                // Errors are rethrown in the client's own exception form before any local field
                // changes.
                throw ExceptionUtil.ConvertException(ex, Client); ;
            }
            PopulateFromSchemaObject(schemaObject, Client);
        }


        #region Host Operations

        /// <summary>
        /// Disable this host. Prevents new deployments from being provisioned to this host (async)
        /// </summary>
        /// <returns></returns>
        public virtual Task Disable_Task()
        {
            // The disable action takes no request body, so null is posted.
            object content = null;
            //operation invocation 
            TaskType taskView;
            // The operation URL is built from the client's base address, this host's Href and a
            // template whose {id} names this host.
            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/disable");
            try
            {
                taskView = Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                // A failed POST is rethrown converted; no Task is built in that case.
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task retObj = new Task(taskView, Client);

            return retObj;
        }    /// <summary>
             /// Disable this host. Prevents new deployments from being provisioned to this host (synchronous)
             /// </summary>

        public void Disable()
        {
            // Blocks until the server task for the disable finishes.
            Task task = this.Disable_Task();
            task.Wait();
        }

        /// <summary>
        /// Enable this host. Allows new deployments to be provisioned to this host (async)
        /// </summary>
        /// <returns></returns>
        public virtual Task Enable_Task()
        {
            // Enable also posts no body; only the action path differs from Disable.
            object content = null;
            //operation invocation 
            TaskType taskView;
            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/enable");
            try
            {
                taskView = Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task retObj = new Task(taskView, Client);

            return retObj;
        }    /// <summary>
             /// Enable this host. Allows new deployments to be provisioned to this host (synchronous)
             /// </summary>

        public void Enable()
        {
            // Blocks until the enable task finishes.
            Task task = this.Enable_Task();
            task.Wait();
        }

        /// <summary>
        /// Prepares a host to be used with vCloud by deploying vShield, vms.
        /// This operation requires additional network and vCenter configuration. (async)
        /// </summary>
        /// <param name="password">vCenter root password.</param>
        /// <param name="username">vCenter user name of the form vcenter_domain\user_name.</param>
        /// <returns></returns>
        public virtual Task Prepare_Task(string password, string username)
        {
            // Builds the prepare body from the two credentials; they are sent as given, with no
            // checks on null or empty values.
            var content = new PrepareHostParamsType();
            content.Password = password;
            content.Username = username;
            TaskType taskView;
            // Both Prepare_Task overloads post to the same prepare action and differ only in how
            // the body is built.
            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/prepare");
            try
            {
                taskView =  Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client); ;
            }

            Task retObj = new Task(taskView, Client);

            return retObj;

        }    /// <summary>
             /// Prepares a host to be used with vCloud by deploying vShield, vms.
             /// This operation requires additional network and vCenter configuration. (synchronous) 
             /// </summary>

        public void Prepare(string password, string username)
        {
            // Waits on the task from the credential overload; the PrepareHostParams overload has
            // no blocking form.
            Task task = this.Prepare_Task(password, username);
            task.Wait();
        }

        /// <summary>
        /// Prepares a host to be used with vCloud by deploying vShield, vms.
        /// This operation requires additional network and vCenter configuration. (async)
        /// </summary>
        /// <param name="prepareHostParams">Parameters for Prepare() operation.</param>
        /// <returns></returns>
        public virtual Task Prepare_Task(PrepareHostParams prepareHostParams)
        {
            // Converts the caller's params object to its schema type before posting it as the
            // prepare body.
            var content = CommonUtils.ConvertSingleObjectToSchemaObject<PrepareHostParamsType>(prepareHostParams);
            TaskType taskView;
            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/prepare");
            try
            {
                taskView = Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client); ;
            }

            Task retObj = new Task(taskView, Client);

            return retObj;

        }
        /// <summary>
        /// Repairs a host to make the host usable for vCloud again. (async)
        /// </summary>
        /// <returns></returns>
        public virtual Task Repair_Task()
        {
            // Repair posts no body and returns a Task for the server-side repair.
            object content = null;
            //operation invocation 
            TaskType taskView;
            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/repair");
            try
            {
                taskView = Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task retObj = new Task(taskView, Client);

            return retObj;
        }    /// <summary>
             /// Repairs a host to make the host usable for vCloud again. (synchronous)
             /// </summary>

        public void Repair()
        {
            // Blocks until the repair task finishes.
            Task task = this.Repair_Task();
            task.Wait();
        }

        /// <summary>
        /// Unprepares a host, uninstalls all vCloud vms and network vibs. (async)
        /// </summary>
        /// <returns></returns>
        public virtual Task Unprepare_Task()
        {
            // Unprepare posts no body and returns a Task for the server-side uninstall.
            object content = null;
            //operation invocation 
            TaskType taskView;
            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/unprepare");
            try
            {
                taskView =Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task retObj = new Task(taskView, Client);

            return retObj;
        }    /// <summary>
             /// Unprepares a host, uninstalls all vCloud vms and network vibs. (synchronous)
             /// </summary>

        public void Unprepare()
        {
            // Blocks until the unprepare task finishes.
            Task task = this.Unprepare_Task();
            task.Wait();
        }

        /// <summary>
        /// Upgrades a host to the current version of vCloud. (async)
        /// </summary>
        /// <returns></returns>
        public virtual Task Upgrade_Task()
        {
            // Upgrade posts no body and returns a Task for the server-side upgrade.
            object content = null;
            //operation invocation 
            TaskType taskView;

            String href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/extension/host/{id}/action/upgrade");
            try
            {
                taskView = Client.RestClient.PostForObject<TaskType>(href, content);
                
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task retObj = new Task(taskView, Client);

            return retObj;
        }    /// <summary>
             /// Upgrades a host to the current version of vCloud. (synchronous)
             /// </summary>

        public void Upgrade()
        {
            // Blocks until the upgrade task finishes.
            Task task = this.Upgrade_Task();
            task.Wait();
        }



#endregion


    }
}
