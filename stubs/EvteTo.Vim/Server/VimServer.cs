// Stand-in for the Vim server (in-process), written from the callers in this project: one per server name, holding its inventory in memory.
//
// Rules of this stand-in:
// - VimClient.Connect binds to the server named by the host of the service URL; the first connect to a name creates it
//   with only the root folder and the managers (with the system roles, four alarm definitions and four statistics intervals).
//   A name that starts with "esx" is a host reached directly (apiType HostAgent): it is made with datacenter "ha-datacenter"
//   holding one standalone host of that name (it adds no other host and makes no other datacenter, nor folders or clusters).
//   A name that starts with "vc20" is a server of API version 2.0 (where creating and removing statistics intervals is offered).
//   A name that starts with "esx50" is a host reached directly of API version 5.0 (where host groups are offered).
//   All further state comes from the calls made to it. Adding a host needs a host name and a non-empty user name.
//   A folder moves only into a folder of its own kind; a datacenter's own folders are neither moved nor removed.
//   A host leaves a cluster (into another cluster or a folder) only in maintenance mode. It enters maintenance or standby
//   only without powered-on VMs, but in a fully automated DRS cluster they move to another usable host of the cluster.
//   esxcli system.syslog.config keeps the remote log host in the host's advanced option Syslog.global.logHost.
//   A host has a fixed set of advanced options: setting one it lacks is an InvalidName fault.
// - Login: the user name must not be empty. A user the server does not know yet becomes known with the password it logs
//   in with (or the one given when a host account of that name is created); a known user must give that same password.
//   Anything else is an InvalidLogin fault. Each login makes a new session; its key comes back as the session cookie.
// - Every call but Login, LoginBySSPI, RetrieveServiceContent and reading the SessionManager needs a live session
//   (NotAuthenticated fault otherwise). Logout ends the caller's session.
// - A VM's guest gets the tools when the tools installer is mounted; they run while that VM is powered on (guest power
//   operations and guest operations need them).
// - A cluster with HA on has its first five connected hosts primary, the others secondary; its HA slots come from the
//   reservations of its powered-on VMs and the size of its hosts.
// - DRS runs when a cluster is reconfigured, when its recommendations are refreshed and after one is applied: with DRS on,
//   enabled VM-VM rules broken by powered-on VMs give migration recommendations (Drs.cs); applying one moves the VM;
//   fully automated DRS moves the VMs itself.
// - A host's firmware configuration bundles are files under <temp>/vim-server-stand-in/<server>/firmware/<host id>/ (downloads:
//   backups, upload: what a restore sends), served on a loopback endpoint (HostAdmin: HTTP and HTTPS on one port, uploads need
//   basic credentials with a user name); a restore needs maintenance mode and applies the uploaded bundle.
// - On a host reached directly the user directory is the host's: the users who log in (with the description and shell access
//   of their host account) and its groups; removing a host account forgets that user's password.
// - Patches install only in maintenance mode: a web location is fetched into <temp>/vim-server-stand-in/<server>/patches/<host
//   id>/, a host location (/vmfs/volumes/<datastore>/<path>) must be a file of that datastore; each becomes the bulletin
//   named after its file.
// - A host profile holds the advanced options of its reference host when made (or of the exported profile it is imported
//   from) but Misc.HostName, whose value it requires as input to apply; a host complies when it has each option's value.
// - A host's network and storage derive their parts from its state (HostNetwork.cs, HostStorage.cs): a port group's teaming
//   policy is its switch's where it sets none; the route table holds the default gateway, the networks of static VMkernel
//   addresses and the static routes; the SCSI topologies follow the LUN paths. A host has a spare disk to format as VMFS.
// - A VM powered on from a .vmx path other than the one it was last powered on from (its files were moved, e.g. by a
//   relocation to another datastore) has a pending question "moved or copied?" (Cancel / I moved it / I copied it) until
//   answered: copied gives it a new uuid, Cancel powers it off.
// - The guest of a VM is the folder <temp>/vixcom-guests/<server name:its .vmx path, other chars than letters, digits, '-', '.', '_'
//   made '_'> (the one the VixCOM stand-in uses), emptied when a VM is created. Guest operations map guest paths into it;
//   programs run to their end on this machine through /bin/sh in that folder; file transfers go through one-time URLs of
//   the loopback endpoint. While the tools run the guest reports its family (from the guest id), a NIC per ethernet card and a disk per virtual disk;
//   a Linux guest then also shows its cards in its folder as sys/class/net/eth<n>/address (the guest scripts read them),
//   and its tools report the static address of etc/sysconfig/network-scripts/ifcfg-eth<n> as that card's IP address.
// - "*_Task" methods run at once as tasks: the task object ends in state success (with the result) or error (with the fault);
//   a clone (CloneVM_Task) is still running, cancelable, for a second after its call returns, and runs only then.
// - Statistics are sampled from the server's start, every sampling period up to now, each value computed from the
//   objects' state at that time (Perf.cs); events are those its state changes raised: each task, each entity a task or a
//   Create/Register call makes, and the direct changes listed in Events.cs (roles, permissions, fields, alarms, settings).
// - Connect also starts the server's loopback SOAP endpoint for the internal API (SoapEndpoint, InternalApi): the client's
//   calls go to "http://127.0.0.1:port/sdk" (the URL's port when free and not privileged, else a free one; its
//   ServiceUrl stays the URL it was given), and
//   the session cookie holds for both names. It answers from the same state and sessions; faults carry <XFault> details.
//   A host reached directly takes esxcli as plain SOAP (urn:vim25) there too, its "ha-dynamic-type-manager" being its own (EsxCliSoap).
// - A host's auto-start orders stay unique: an entry put at an order held moves that one and those after it down by one.
// - Datastore files: the server knows each file by path and size; the bytes of those written over HTTP (PUT on the endpoint's
//   "/folder/<path>?dcPath=..&dsName=..", GET reads them back) are kept in a folder under the temp dir, one per server, and follow
//   the file manager's copy, move and delete. A file known only by its size (VM files) reads as empty.
// - VM devices (Devices.cs): a new VM has the default devices of its config option (IDE 0 and 1); a new device gets the first free
//   key of its kind (controllers: base + bus number, so a replaced controller keeps its key) and the first free unit on its
//   controller (a SCSI controller sits on unit 7); an edit changes only what it sets. A disk's file follows its capacity and goes
//   with fileOperation destroy; a CD or floppy image must be a file of its datastore (a new floppy image is a 1.44 MB file);
//   USB devices go with their USB controller; a raw disk mapping takes the uuid of the host LUN it names; an inflated disk file makes its VM disks thick; relocating with disk locators moves those disks' files. A datastore search with
//   queries finds only files of their kinds (by extension); a disk file found has the backing type, thin provisioning and
//   controller type of the VM disk that uses it (when none does: flat, thin or not as the disk manager copied it or as the VM
//   disk it was removed from was); a VM disk added on such a file takes that type. Each host has one CD-ROM drive, /dev/cdrom, that its VMs can use as a host device.
// - A template's configuration file is its .vmtx (marking a VM as template renames it, marking it back as VM renames it to
//   .vmx); a clone's disks take the format its spec's location asks for (transform or disk locators) (Templates.cs).
// - Snapshots: each has a state file (.vmsn) in the VM's folder and file layout, holding the memory when taken with the memory
//   of a powered-on VM (Snapshots.cs). A snapshot's task has its VM as entity.
// - A host's PCI devices are its storage adapters with a PCI address (passthrough capable, not enabled); the SCSI devices it
//   passes through are its LUNs that hold no VMFS datastore. No fixed device set is given: both come from the host's storage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace EvteTo.Vim.Server
{
   /// <summary>The in-process Vim server: inventory, sessions, tasks and the property collector.</summary>
   internal sealed partial class VimServer
   {
      private static readonly Dictionary<string, VimServer> s_servers = new Dictionary<string, VimServer>(StringComparer.OrdinalIgnoreCase);

      private readonly object _lock = new object();
      private readonly Dictionary<ManagedObjectReference, ViewBase> _objects = new Dictionary<ManagedObjectReference, ViewBase>();
      private readonly Dictionary<string, UserSession> _sessions = new Dictionary<string, UserSession>();
      private readonly Dictionary<string, string> _users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
      private int _nextId = 1;
      private readonly Dictionary<Type, ViewBase> _managers = new Dictionary<Type, ViewBase>();
      private readonly ServiceContent _content;
      private readonly Folder _rootFolder;

      public string Name { get; private set; }

      /// <summary>The server of this name; made on first use.</summary>
      public static VimServer Get(string name)
      {
         lock (s_servers)
         {
            VimServer server;
            if (!s_servers.TryGetValue(name, out server))
            {
               server = new VimServer(name);
               s_servers.Add(name, server);
            }
            return server;
         }
      }

      private VimServer(string name)
      {
         Name = name;
         var si = AddFixed(new ServiceInstance(), "ServiceInstance");
         _rootFolder = AddFixed(new Folder { Name = "Datacenters", ChildType = new[] { "Folder", "Datacenter" }, ChildEntity = new ManagedObjectReference[0] }, "group-d1");
         _content = Make<ServiceContent>("rootFolder", _rootFolder.MoRef, "about", Make<AboutInfo>("name", "Vim server stand-in", "fullName", "Vim server stand-in 5.1.0 build-1", "vendor", "EvteTo", "version", "5.1.0", "build", "1", "localeVersion", "INTL", "localeBuild", "000", "osType", "linux-x64", "productLineId", HostAgent ? "embeddedEsx" : "vimServer", "apiType", HostAgent ? "HostAgent" : "VirtualCenter", "apiVersion", "5.1", "instanceUuid", Guid.NewGuid().ToString(), "licenseProductName", "Vim server stand-in", "licenseProductVersion", "5.0"), "propertyCollector", AddFixed(new PropertyCollector(), "propertyCollector").MoRef, "sessionManager", AddFixed(new SessionManager(), "SessionManager").MoRef, "taskManager", AddFixed(new TaskManager { RecentTask = new ManagedObjectReference[0] }, "TaskManager").MoRef, "searchIndex", AddFixed(new SearchIndex(), "SearchIndex").MoRef, "userDirectory", AddFixed(new UserDirectory { DomainList = new string[0] }, "UserDirectory").MoRef, "setting", AddFixed(new OptionManager(), "VpxSettings").MoRef, "authorizationManager", AddFixed(new AuthorizationManager(), "AuthorizationManager").MoRef, "perfManager", AddFixed(new PerformanceManager(), "PerfMgr").MoRef, "alarmManager", AddFixed(new AlarmManager(), "AlarmManager").MoRef, "eventManager", AddFixed(new EventManager(), "EventManager").MoRef, "extensionManager", AddFixed(new ExtensionManager(), "ExtensionManager").MoRef, "customFieldsManager", AddFixed(new CustomFieldsManager(), "CustomFieldsManager").MoRef, "customizationSpecManager", AddFixed(new CustomizationSpecManager(), "CustomizationSpecManager").MoRef, "fileManager", AddFixed(new FileManager(), "FileManager").MoRef, "virtualDiskManager", AddFixed(new VirtualDiskManager(), "virtualDiskManager").MoRef, "ovfManager", AddFixed(new OvfManager(), "OvfManager").MoRef, "dvSwitchManager", AddFixed(new DistributedVirtualSwitchManager(), "DVSManager").MoRef, "hostProfileManager", AddFixed(new HostProfileManager(), "HostProfileManager").MoRef, "complianceManager", AddFixed(new ProfileComplianceManager(), "MoComplianceManager").MoRef, "storageResourceManager", AddFixed(new StorageResourceManager(), "StorageResourceManager").MoRef, "diagnosticManager", AddFixed(new DiagnosticManager(), "DiagMgr").MoRef);
         var gom = AddFixed(new GuestOperationsManager(), "guestOperationsManager");
         gom.AuthManager = AddFixed(new GuestAuthManager(), "guestOperationsAuthManager").MoRef;
         gom.FileManager = AddFixed(new GuestFileManager(), "guestOperationsFileManager").MoRef;
         gom.ProcessManager = AddFixed(new GuestProcessManager(), "guestOperationsProcessManager").MoRef;
         _content.GuestOperationsManager = gom.MoRef;
         si.Content = _content;
         if (Name.StartsWith("vc20", StringComparison.OrdinalIgnoreCase)) _content.About.ApiVersion = "2.0";
         if (Name.StartsWith("esx50", StringComparison.OrdinalIgnoreCase)) _content.About.ApiVersion = "5.0";
         foreach (var obj in _objects.Values) _managers[obj.GetType()] = obj;
         InitManagers();
         if (HostAgent) Folder_AddStandaloneHost(Get<Folder>(Get<Datacenter>(Folder_CreateDatacenter(_rootFolder, "ha-datacenter")).HostFolder), Make<HostConnectSpec>("hostName", name, "userName", "root"), null, true, null);
         if (HostAgent) _content.AccountManager = new ManagedObjectReference("HostLocalAccountManager", "accountManager-" + All<HostSystem>().Single().MoRef.Value);
      }

      private bool HostAgent { get { return Name.StartsWith("esx", StringComparison.OrdinalIgnoreCase); } }

      partial void InitManagers();

      // ---- objects ----

      private T AddFixed<T>(T obj, string value) where T : ViewBase
      {
         var entity = obj as ManagedEntity;
         if (entity != null)
         {
            entity.CustomValue = entity.CustomValue ?? new CustomFieldValue[0];
            entity.Value = entity.Value ?? new CustomFieldValue[0];
            entity.AvailableField = entity.AvailableField ?? new CustomFieldDef[0];
            entity.DeclaredAlarmState = entity.DeclaredAlarmState ?? new AlarmState[0];
            entity.ConfigIssue = entity.ConfigIssue ?? new ConfigIssue[0];
            entity.RecentTask = entity.RecentTask ?? new ManagedObjectReference[0];
         }
         obj.MoRef = new ManagedObjectReference(typeof(T).Name, value);
         _objects[obj.MoRef] = obj;
         return obj;
      }

      /// <summary>Adds a new object with a fresh id ("prefix-N").</summary>
      internal T Add<T>(T obj, string prefix) where T : ViewBase
      {
         // "group-v" + N gives "group-v7"; plain prefixes take a dash ("vm-8").
         var dash = prefix.LastIndexOf('-');
         return AddFixed(obj, prefix + (dash > 0 && prefix.Length - dash <= 3 ? "" : "-") + Interlocked.Increment(ref _nextId));
      }

      internal void Remove(ManagedObjectReference moRef)
      {
         _objects.Remove(moRef);
      }

      internal bool Exists(ManagedObjectReference moRef)
      {
         return moRef != null && _objects.ContainsKey(moRef);
      }

      /// <summary>The object a reference names; ManagedObjectNotFound when there is none.</summary>
      internal ViewBase Get(ManagedObjectReference moRef)
      {
         ViewBase obj;
         if (moRef == null || !_objects.TryGetValue(new ManagedObjectReference(moRef.Type, moRef.Value), out obj))
         {
            // A reference may carry a base type name (e.g. ManagedEntity): look it up by value.
            obj = moRef == null ? null : _objects.Values.FirstOrDefault(o => o.MoRef.Value == moRef.Value && IsA(o, moRef.Type));
            if (obj == null) throw Faults.Raise(Faults.With(new ManagedObjectNotFound(), "obj", moRef), "The object has already been deleted or has not been completely created");
         }
         return obj;
      }

      internal T Get<T>(ManagedObjectReference moRef) where T : ViewBase
      {
         var obj = Get(moRef) as T;
         if (obj == null) throw Faults.Raise(Faults.With(new ManagedObjectNotFound(), "obj", moRef), "The object is not a " + typeof(T).Name);
         return obj;
      }

      /// <summary>The one service-level manager of a type.</summary>
      internal T Mgr<T>() where T : ViewBase
      {
         return (T)_managers[typeof(T)];
      }

      internal IEnumerable<T> All<T>() where T : ViewBase
      {
         return _objects.Values.OfType<T>().ToList();
      }

      /// <summary>True when the object's view type is, or derives from, the named type.</summary>
      internal static bool IsA(ViewBase obj, string typeName)
      {
         if (string.IsNullOrEmpty(typeName)) return true;
         for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType)
         {
            if (t.Name.Equals(typeName, StringComparison.OrdinalIgnoreCase)) return true;
         }
         return false;
      }

      // ---- calls ----

      private static readonly HashSet<string> s_openMethods = new HashSet<string> { "Login", "LoginBySSPI", "RetrieveServiceContent" };

      internal ServiceContent RetrieveServiceContent()
      {
         lock (_lock) return (ServiceContent)PropertyPath.Clone(_content);
      }

      private UserSession CheckSession(string sessionKey)
      {
         UserSession session;
         if (sessionKey == null || !_sessions.TryGetValue(sessionKey, out session))
         {
            throw Faults.Raise(new NotAuthenticated(), "The session is not authenticated.");
         }
         session.LastActiveTime = DateTime.UtcNow;
         return session;
      }

      /// <summary>Runs a method of an object: the handler "Type_Method" of the object's type or one of its bases.</summary>
      internal object Invoke(string sessionKey, ManagedObjectReference moRef, string method, object[] args)
      {
         lock (_lock)
         {
            _caller = s_openMethods.Contains(method) ? null : CheckSession(sessionKey);
            _callerKey = sessionKey;
            var obj = Get(moRef);
            var result = Dispatch(obj, method, args);
            RaiseChangeEvent(obj, method, args, result);
            Monitor.PulseAll(_lock);
            return PropertyPath.Clone(result);
         }
      }

      private UserSession _caller;
      private string _callerKey;

      private object Dispatch(ViewBase obj, string method, object[] args)
      {
         for (var t = obj.GetType(); t != typeof(object); t = t.BaseType)
         {
            var handler = GetType().GetMethod(t.Name + "_" + method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (handler == null) continue;
            var all = new object[args.Length + 1];
            all[0] = obj;
            for (int i = 0; i < args.Length; i++) all[i + 1] = PropertyPath.Clone(args[i]);
            try
            {
               return handler.Invoke(this, all);
            }
            catch (TargetInvocationException e)
            {
               System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
         }
         throw Faults.Raise(new MethodNotFound { Receiver = obj.MoRef, Method = method }, "The method " + method + " is not supported on " + obj.MoRef.Type + ".");
      }

      // Long operations (a clone copies its disks) are still running when their call returns: they can be cancelled until they end.
      private static readonly HashSet<string> s_longTasks = new HashSet<string> { "CloneVM" };
      private const int LongTaskMilliseconds = 1000;

      /// <summary>Runs a method as a task that completes before this returns (a long one a while later); the task reference comes back.</summary>
      internal ManagedObjectReference InvokeTask(string sessionKey, ManagedObjectReference moRef, string method, object[] args)
      {
         lock (_lock)
         {
            _caller = CheckSession(sessionKey);
            _callerKey = sessionKey;
            var obj = Get(moRef);
            var task = NewTask(obj, method);
            if (s_longTasks.Contains(method))
            {
               task.Info.Cancelable = true;
               var caller = _caller;
               args = args.Select(PropertyPath.Clone).ToArray();
               System.Threading.Tasks.Task.Delay(LongTaskMilliseconds).ContinueWith(_ =>
               {
                  lock (_lock)
                  {
                     if (task.Info.State != TaskInfoState.running) return;
                     _caller = caller;
                     _callerKey = sessionKey;
                     RunTask(task, obj, method, args);
                  }
               });
               return task.MoRef;
            }
            RunTask(task, obj, method, args);
            return task.MoRef;
         }
      }

      /// <summary>Runs the method of a task and ends the task with its result or fault.</summary>
      private void RunTask(Task task, ViewBase obj, string method, object[] args)
      {
         try
         {
            var result = Dispatch(obj, method, args);
            task.Info.State = TaskInfoState.success;
            task.Info.Result = result;
         }
         catch (VimException e)
         {
            task.Info.State = TaskInfoState.error;
            task.Info.Error = new LocalizedMethodFault { Fault = e.MethodFault, LocalizedMessage = e.Message };
         }
         catch (Exception e)
         {
            task.Info.State = TaskInfoState.error;
            task.Info.Error = new LocalizedMethodFault { Fault = new SystemError { Reason = e.Message }, LocalizedMessage = e.Message };
         }
         AddEvent("Task " + method + " on " + (obj is ManagedEntity ? ((ManagedEntity)obj).Name : obj.MoRef.ToString()) + (task.Info.State == TaskInfoState.success ? " completed" : " failed: " + task.Info.Error.LocalizedMessage), obj.MoRef, task.Info.State == TaskInfoState.success ? "info" : "error");
         // A task that makes an entity raises an event on it as well.
         var made = task.Info.Result as ManagedObjectReference;
         if (made != null && !made.Equals(obj.MoRef) && Exists(made) && Get(made) is ManagedEntity) AddEvent(made.Type + " " + ((ManagedEntity)Get(made)).Name + " created by task " + method, made);
         // A standalone host comes with its compute resource: the host gets the event of its adding too.
         var resource = made != null && Exists(made) ? Get(made) as ComputeResource : null;
         if (resource != null && resource.Host != null) foreach (var h in resource.Host) AddEvent("HostSystem " + ((ManagedEntity)Get(h)).Name + " added by task " + method, h);
         PropertyPath.SetValue(task.Info, "progress", 100);
         PropertyPath.SetValue(task.Info, "completeTime", DateTime.UtcNow);
         Monitor.PulseAll(_lock);
      }

      /// <summary>Runs a method as a task and hands back its result, or throws its fault.</summary>
      internal object InvokeAndWait(string sessionKey, ManagedObjectReference moRef, string method, object[] args)
      {
         var taskRef = InvokeTask(sessionKey, moRef, method, args);
         lock (_lock)
         {
            var info = ((Task)Get(taskRef)).Info;
            while (info.State == TaskInfoState.running) Monitor.Wait(_lock);
            if (info.State == TaskInfoState.error) throw Faults.Raise(info.Error.Fault, info.Error.LocalizedMessage);
            return PropertyPath.Clone(info.Result);
         }
      }

      // The server's short names of task types and methods where they are not the type and the method with its first letter lowered.
      private static readonly Dictionary<string, string> s_taskIdParts = new Dictionary<string, string>
      {
         { "VirtualMachineSnapshot", "vm.Snapshot" }, { "HostStorageSystem", "host.StorageSystem" },
         { "CreateVM", "createVm" }, { "RegisterVM", "registerVm" }, { "PowerOnVM", "powerOn" }, { "PowerOffVM", "powerOff" },
         { "SuspendVM", "suspend" }, { "ResetVM", "reset" }, { "ReconfigVM", "reconfigure" }, { "CustomizeVM", "customize" },
         { "CloneVM", "clone" }, { "ReconfigureComputeResource", "reconfigureEx" }, { "ReconfigureCluster", "reconfigure" },
         { "DisconnectHost", "disconnect" }, { "ReconnectHost", "reconnect" }, { "RebootHost", "reboot" }, { "ShutdownHost", "shutdown" },
         { "PowerDownHostToStandBy", "enterStandbyMode" }, { "PowerUpHostFromStandBy", "exitStandbyMode" }, { "CloneVApp", "clone" },
         { "PowerOnVApp", "powerOn" }, { "PowerOffVApp", "powerOff" }, { "RevertToSnapshot", "revert" }, { "RemoveSnapshot", "remove" },
         { "ApplyStorageDrsRecommendation", "applyRecommendation" }
      };

      /// <summary>The description id of a task, e.g. "Folder.createVm" for CreateVM_Task on a folder.</summary>
      internal static string TaskDescriptionId(string type, string method)
      {
         string typeId, methodId;
         if (!s_taskIdParts.TryGetValue(type, out typeId)) typeId = type;
         if (!s_taskIdParts.TryGetValue(method, out methodId)) methodId = char.ToLowerInvariant(method[0]) + method.Substring(1);
         return typeId + "." + methodId;
      }

      private Task NewTask(ViewBase obj, string method)
      {
         var task = Add(new Task(), "task");
         // A task's entity is a managed entity: a snapshot's task is its VM's.
         var entity = obj is VirtualMachineSnapshot ? Get(((VirtualMachineSnapshot)obj).Vm) : obj;
         var info = new TaskInfo { Entity = entity.MoRef, State = TaskInfoState.running };
         PropertyPath.SetValue(info, "key", task.MoRef.Value);
         PropertyPath.SetValue(info, "task", task.MoRef);
         PropertyPath.SetValue(info, "name", method + (method.EndsWith("_Task") ? "" : "_Task"));
         PropertyPath.SetValue(info, "descriptionId", TaskDescriptionId(obj.MoRef.Type, method));
         PropertyPath.SetValue(info, "entityName", entity is ManagedEntity ? ((ManagedEntity)entity).Name : null);
         PropertyPath.SetValue(info, "cancelable", false);
         PropertyPath.SetValue(info, "cancelled", false);
         PropertyPath.SetValue(info, "queueTime", DateTime.UtcNow);
         PropertyPath.SetValue(info, "startTime", DateTime.UtcNow);
         task.Info = info;
         var tm = Mgr<TaskManager>();
         tm.RecentTask = (tm.RecentTask ?? new ManagedObjectReference[0]).Concat(new[] { task.MoRef }).ToArray();
         return task;
      }

      // ---- sessions ----

      internal UserSession SessionManager_Login(SessionManager sm, string userName, string password, string locale)
      {
         string known;
         if (string.IsNullOrEmpty(userName) || (_users.TryGetValue(userName, out known) && known != (password ?? "")))
         {
            throw Faults.Raise(new InvalidLogin(), "Cannot complete login due to an incorrect user name or password.");
         }
         if (known == null) _users[userName] = password ?? "";
         return NewSession(userName, locale);
      }

      internal UserSession SessionManager_LoginBySSPI(SessionManager sm, string base64Token, string locale)
      {
         if (string.IsNullOrEmpty(base64Token)) throw Faults.Raise(new InvalidLogin(), "No SSPI token.");
         return NewSession(Environment.UserName, locale);
      }

      private UserSession NewSession(string userName, string locale)
      {
         var now = DateTime.UtcNow;
         var session = new UserSession
         {
            Key = Guid.NewGuid().ToString(), UserName = userName, FullName = userName, LoginTime = now, LastActiveTime = now,
            Locale = locale ?? "en", MessageLocale = locale ?? "en"
         };
         _sessions[session.Key] = session;
         return session;
      }

      internal void SessionManager_Logout(SessionManager sm)
      {
         _sessions.Remove(_callerKey);
      }

      internal string SessionManager_AcquireCloneTicket(SessionManager sm)
      {
         var ticket = "cst-" + Guid.NewGuid();
         _sessions[ticket] = _caller;
         return ticket;
      }

      internal DateTime ServiceInstance_CurrentTime(ServiceInstance si)
      {
         return DateTime.UtcNow;
      }


      /// <summary>Values that depend on the caller are filled in before an object is read.</summary>
      private void PrepareRead(ViewBase obj, string sessionKey)
      {
         var sm = obj as SessionManager;
         if (sm != null)
         {
            UserSession s = null;
            if (sessionKey != null) _sessions.TryGetValue(sessionKey, out s);
            sm.CurrentSession = s;
            sm.SessionList = _sessions.Values.Distinct().ToArray();
         }
         var si = obj as ServiceInstance;
         if (si != null) si.ServerClock = DateTime.UtcNow;
         if (obj is ManagedEntity) ((ManagedEntity)obj).DeclaredAlarmState = DeclaredAlarms((ManagedEntity)obj);
         if (obj is VirtualMachine) GuestAddresses((VirtualMachine)obj);
         var browser = obj as HostDatastoreBrowser;
         var owner = browser == null ? null : All<ComputeResource>().FirstOrDefault(c => c.EnvironmentBrowser != null && browser.MoRef.Equals(((EnvironmentBrowser)Get(c.EnvironmentBrowser)).DatastoreBrowser));
         if (owner != null) browser.Datastore = owner.Datastore;
         var pod = obj as StoragePod;
         if (pod != null)
         {
            // A datastore cluster sums up the datastores it holds.
            var stores = (pod.ChildEntity ?? new ManagedObjectReference[0]).Where(Exists).Select(Get).OfType<Datastore>().ToList();
            pod.Summary = Make<StoragePodSummary>("name", pod.Name, "capacity", stores.Sum(d => Convert.ToInt64(Val(d, "summary.capacity") ?? 0L)), "freeSpace", stores.Sum(d => Convert.ToInt64(Val(d, "summary.freeSpace") ?? 0L)));
         }
      }

      internal void CheckRead(string sessionKey, ViewBase obj)
      {
         if (!(obj is SessionManager)) CheckSession(sessionKey);
      }
   }
}
