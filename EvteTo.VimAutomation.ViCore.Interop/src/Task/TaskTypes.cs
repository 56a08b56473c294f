/*
 * Task contracts and errors for the ViCore cmdlets: an interface through which a cmdlet's task
 * info can take over converting a successful task's result, two ViError types for storage DRS
 * placement errors, and a fixed set of task names. The two errors fix their own category and
 * severity, so callers pass only an error id, a message and a connection id, plus a target object
 * for the first. The names are built once, when the static class is first touched, and every
 * reader then shares those same instances.
 */
using System;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Task
{
   /// <summary>
   /// Task information of a cmdlet that converts the task result itself when the task succeeds.
   /// </summary>
   public interface ResultConvertingCmdletTaskInfo : CmdletTaskInfo
   {
      /// <summary>
      /// Read-only flag for whether this task info converts a successful result itself, the case
      /// that ConvertResultOnSuccess serves.
      /// </summary>
      bool ConvertsOnSuccess { get; }

      /// <summary>
      /// Receives the finished task both as its TaskInterop and as its TaskInfo, and returns the
      /// converted result typed as object, so callers must cast it to whatever type the
      /// implementation produces.
      /// </summary>
      object ConvertResultOnSuccess(TaskInterop task, TaskInfo taskInfo);
   }

   /// <summary>
   /// Thrown when a VM is to be placed through storage DRS on a datastore cluster whose storage DRS
   /// is disabled.
   /// </summary>
   public class SdrsDisabledOnDatastoreClusterException : ViError
   {
      /// <summary>
      /// Category is fixed to InvalidOperation and severity to Error; the two nulls leave empty the
      /// base arguments that sit between the target object and the connection id.
      /// </summary>
      public SdrsDisabledOnDatastoreClusterException(string errorId, string message, object targetObject, string connectionId)
         : base(errorId, ErrorCategory.InvalidOperation, message, VimExceptionSeverity.Error, targetObject, null, null, connectionId)
      {
      }
   }

   /// <summary>
   /// Thrown when a storage DRS rule given for a VM names a disk of another VM.
   /// </summary>
   public class AlienDiskInSdrsRuleException : ViError
   {
      /// <summary>
      /// Unlike SdrsDisabledOnDatastoreClusterException, no target object is taken, so three nulls
      /// go to the base, and the category is InvalidArgument because the rule supplied by the
      /// caller is what is wrong.
      /// </summary>
      public AlienDiskInSdrsRuleException(string errorId, string message, string connectionId)
         : base(errorId, ErrorCategory.InvalidArgument, message, VimExceptionSeverity.Error, null, null, null, connectionId)
      {
      }
   }

   /// <summary>
   /// Names of the tasks the ViCore cmdlets run.
   /// </summary>
   public static class CmdletTaskNameListViCore
   {
      /// <summary>
      /// Each name wraps a string equal to its field name, e.g. ADD_VM_HOST_STANDALONE wraps
      /// "ADD_VM_HOST_STANDALONE", and the fields run in alphabetical order; a new entry keeps both
      /// patterns. Because the fields are readonly, they cannot be reassigned, so every user refers
      /// to the one instance made when the class is initialized.
      /// </summary>
      public static readonly CmdletTaskName ADD_VM_HOST_STANDALONE = new CmdletTaskName("ADD_VM_HOST_STANDALONE");
      public static readonly CmdletTaskName ADD_VM_HOST_TO_CLUSTER = new CmdletTaskName("ADD_VM_HOST_TO_CLUSTER");
      public static readonly CmdletTaskName APPLY_VMHOST_PROFILE = new CmdletTaskName("APPLY_VMHOST_PROFILE");
      public static readonly CmdletTaskName CLONE_VAPP = new CmdletTaskName("CLONE_VAPP");
      public static readonly CmdletTaskName COPY_DATASTORE_ITEM = new CmdletTaskName("COPY_DATASTORE_ITEM");
      public static readonly CmdletTaskName COPY_VIRTUALHARDDISK = new CmdletTaskName("COPY_VIRTUALHARDDISK");
      public static readonly CmdletTaskName DELETE_DATASTORE_ITEM = new CmdletTaskName("DELETE_DATASTORE_ITEM");
      public static readonly CmdletTaskName GET_LOG_BUNDLE = new CmdletTaskName("GET_LOG_BUNDLE");
      public static readonly CmdletTaskName MOVE_CLUSTER = new CmdletTaskName("MOVE_CLUSTER");
      public static readonly CmdletTaskName MOVE_DATACENTER = new CmdletTaskName("MOVE_DATACENTER");
      public static readonly CmdletTaskName MOVE_DATASTORE = new CmdletTaskName("MOVE_DATASTORE");
      public static readonly CmdletTaskName MOVE_FOLDER = new CmdletTaskName("MOVE_FOLDER");
      public static readonly CmdletTaskName MOVE_TEMPLATE = new CmdletTaskName("MOVE_TEMPLATE");
      public static readonly CmdletTaskName MOVE_VAPP = new CmdletTaskName("MOVE_VAPP");
      public static readonly CmdletTaskName MOVE_VIRTUALHARDDISK = new CmdletTaskName("MOVE_VIRTUALHARDDISK");
      public static readonly CmdletTaskName MOVE_VM = new CmdletTaskName("MOVE_VM");
      /// <summary>
      /// Host moves have two names, standalone and to a cluster, matching the two ADD_VM_HOST names
      /// at the top of the list.
      /// </summary>
      public static readonly CmdletTaskName MOVE_VM_HOST_STANDALONE = new CmdletTaskName("MOVE_VM_HOST_STANDALONE");
      public static readonly CmdletTaskName MOVE_VM_HOST_TO_CLUSTER = new CmdletTaskName("MOVE_VM_HOST_TO_CLUSTER");
      public static readonly CmdletTaskName NEW_CD_DRIVE = new CmdletTaskName("NEW_CD_DRIVE");
      public static readonly CmdletTaskName NEW_DRSRULE = new CmdletTaskName("NEW_DRSRULE");
      public static readonly CmdletTaskName NEW_FLOPPY_DRIVE = new CmdletTaskName("NEW_FLOPPY_DRIVE");
      public static readonly CmdletTaskName NEW_HARD_DISK = new CmdletTaskName("NEW_HARD_DISK");
      public static readonly CmdletTaskName NEW_NETWORK_ADAPTER = new CmdletTaskName("NEW_NETWORK_ADAPTER");
      public static readonly CmdletTaskName NEW_SCSI_CONTROLLER = new CmdletTaskName("NEW_SCSI_CONTROLLER");
      public static readonly CmdletTaskName NEW_SNAPSHOT = new CmdletTaskName("NEW_SNAPSHOT");
      public static readonly CmdletTaskName NEW_TEMPLATE = new CmdletTaskName("NEW_TEMPLATE");
      public static readonly CmdletTaskName NEW_VM = new CmdletTaskName("NEW_VM");
      public static readonly CmdletTaskName NEW_VM_CUSTOMIZATION = new CmdletTaskName("NEW_VM_CUSTOMIZATION");
      public static readonly CmdletTaskName REGISTER_TEMPLATE = new CmdletTaskName("REGISTER_TEMPLATE");
      public static readonly CmdletTaskName REGISTER_VM = new CmdletTaskName("REGISTER_VM");
      public static readonly CmdletTaskName REMOVE_CLUSTER = new CmdletTaskName("REMOVE_CLUSTER");
      public static readonly CmdletTaskName REMOVE_DATACENTER = new CmdletTaskName("REMOVE_DATACENTER");
      public static readonly CmdletTaskName REMOVE_DRSRULE = new CmdletTaskName("REMOVE_DRSRULE");
      public static readonly CmdletTaskName REMOVE_FOLDER = new CmdletTaskName("REMOVE_FOLDER");
      public static readonly CmdletTaskName REMOVE_RESOURCE_POOL = new CmdletTaskName("REMOVE_RESOURCE_POOL");
      public static readonly CmdletTaskName REMOVE_SNAPSHOT = new CmdletTaskName("REMOVE_SNAPSHOT");
      public static readonly CmdletTaskName REMOVE_TEMPLATE = new CmdletTaskName("REMOVE_TEMPLATE");
      public static readonly CmdletTaskName REMOVE_VAPP = new CmdletTaskName("REMOVE_VAPP");
      public static readonly CmdletTaskName REMOVE_VIRTUAL_DEVICE = new CmdletTaskName("REMOVE_VIRTUAL_DEVICE");
      /// <summary>
      /// A general removal name beside the type-specific REMOVE names around it.
      /// </summary>
      public static readonly CmdletTaskName REMOVE_VI_OBJECT = new CmdletTaskName("REMOVE_VI_OBJECT");
      public static readonly CmdletTaskName REMOVE_VM = new CmdletTaskName("REMOVE_VM");
      public static readonly CmdletTaskName REMOVE_VM_HOST = new CmdletTaskName("REMOVE_VM_HOST");
      public static readonly CmdletTaskName RESTART_VM = new CmdletTaskName("RESTART_VM");
      public static readonly CmdletTaskName SET_CD_DRIVE = new CmdletTaskName("SET_CD_DRIVE");
      public static readonly CmdletTaskName SET_CLUSTER = new CmdletTaskName("SET_CLUSTER");
      /// <summary>
      /// A rename has its own name, apart from SET_CLUSTER.
      /// </summary>
      public static readonly CmdletTaskName SET_CLUSTER_RENAME = new CmdletTaskName("SET_CLUSTER_RENAME");
      public static readonly CmdletTaskName SET_DATACENTER = new CmdletTaskName("SET_DATACENTER");
      /// <summary>
      /// Entering and leaving datastore maintenance mode are two separate names, as are joining and
      /// leaving a domain further down; for hosts only an exit name exists in this list.
      /// </summary>
      public static readonly CmdletTaskName SET_DATASTORE_ENTER_MAINTENANCE_MODE = new CmdletTaskName("SET_DATASTORE_ENTER_MAINTENANCE_MODE");
      public static readonly CmdletTaskName SET_DATASTORE_EXIT_MAINTENANCE_MODE = new CmdletTaskName("SET_DATASTORE_EXIT_MAINTENANCE_MODE");
      public static readonly CmdletTaskName SET_DRSRULE = new CmdletTaskName("SET_DRSRULE");
      public static readonly CmdletTaskName SET_FLOPPY_DRIVE = new CmdletTaskName("SET_FLOPPY_DRIVE");
      public static readonly CmdletTaskName SET_FOLDER = new CmdletTaskName("SET_FOLDER");
      public static readonly CmdletTaskName SET_NETWORK_ADAPTER = new CmdletTaskName("SET_NETWORK_ADAPTER");
      public static readonly CmdletTaskName SET_SCSI_CONTROLLER = new CmdletTaskName("SET_SCSI_CONTROLLER");
      public static readonly CmdletTaskName SET_TEMPLATE = new CmdletTaskName("SET_TEMPLATE");
      public static readonly CmdletTaskName SET_VM_HOST_AUTHENTICATION_JOINDOMAIN = new CmdletTaskName("SET_VM_HOST_AUTHENTICATION_JOINDOMAIN");
      public static readonly CmdletTaskName SET_VM_HOST_AUTHENTICATION_LEAVEDOMAIN = new CmdletTaskName("SET_VM_HOST_AUTHENTICATION_LEAVEDOMAIN");
      public static readonly CmdletTaskName SET_VM_HOST_DISCONNECT = new CmdletTaskName("SET_VM_HOST_DISCONNECT");
      public static readonly CmdletTaskName SET_VM_HOST_EXIT_MAINTENANCE_MODE = new CmdletTaskName("SET_VM_HOST_EXIT_MAINTENANCE_MODE");
      public static readonly CmdletTaskName SET_VM_HOST_RECONNECT = new CmdletTaskName("SET_VM_HOST_RECONNECT");
      public static readonly CmdletTaskName SET_VM_RESOURCE_CONFIGURATION = new CmdletTaskName("SET_VM_RESOURCE_CONFIGURATION");
      public static readonly CmdletTaskName START_VAPP = new CmdletTaskName("START_VAPP");
      public static readonly CmdletTaskName START_VM = new CmdletTaskName("START_VM");
      public static readonly CmdletTaskName STOP_VAPP = new CmdletTaskName("STOP_VAPP");
      public static readonly CmdletTaskName STOP_VM = new CmdletTaskName("STOP_VM");
      public static readonly CmdletTaskName SUSPEND_VM = new CmdletTaskName("SUSPEND_VM");
      public static readonly CmdletTaskName UPDATE_VM = new CmdletTaskName("UPDATE_VM");
      public static readonly CmdletTaskName UPDATE_VM_CUSTOMIZATION = new CmdletTaskName("UPDATE_VM_CUSTOMIZATION");
      public static readonly CmdletTaskName UPDATE_VM_DRS_AND_DAS_CONFIG = new CmdletTaskName("UPDATE_VM_DRS_AND_DAS_CONFIG");
      public static readonly CmdletTaskName UPGRADE_TOOLS = new CmdletTaskName("UPGRADE_TOOLS");
   }
}
