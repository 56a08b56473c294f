using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Security;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using SdkBaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.BaseCmdlet;
using SdkTaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using SdkVIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Base of the ViCore cmdlets. It binds the parameters not given from the provider location,
   /// works on the default servers of the session, runs DoWork with the client of each connection,
   /// waits for the tasks returned (unless the cmdlet runs async) and writes their results through
   /// DoWrite. Without a DoWork of its own, a Remove cmdlet removes and a Move cmdlet moves its
   /// objects (to Destination).
   /// </summary>
   public abstract class BaseCmdlet : SdkBaseCmdlet
   {
      /// <summary>
      /// The name of the parameter set of cmdlets whose parameters fall in one set.
      /// </summary>
      protected const string DefaultParameterSet = "Default";

      /// <summary>
      /// The name of the operation, shown when the user is asked to confirm it.
      /// </summary>
      protected string _opName;

      protected ParameterHelper _parameterHelper;

      protected ParameterBinder _parameterBinder;

      protected BaseCmdlet()
      {
         _parameterHelper = new ParameterHelper(this);
         _parameterBinder = new ParameterBinder(_parameterHelper);
         _parameterBinder.Cmdlet = this;
      }

      /// <summary>
      /// The object types the cmdlet changes; their cached objects are dropped after the work.
      /// </summary>
      protected virtual Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// The default connections (for the parameter binder).
      /// </summary>
      internal List<VIConnection> DefaultConnections
      {
         get { return TryGetDefaultConnectionList(); }
      }

      /// <summary>
      /// The clients of the default connections.
      /// </summary>
      protected VIAutomation[] DefaultClientList
      {
         get
         {
            List<VIConnection> connections = TryGetDefaultConnectionList();
            return connections == null
               ? new VIAutomation[0]
               : connections.Select(connection => GetClient(connection)).Where(client => client != null).ToArray();
         }
      }

      /// <summary>
      /// The default servers of the session: all of $global:DefaultVIServers when several default
      /// servers are allowed, else $global:DefaultVIServer.
      /// </summary>
      protected override List<VIConnection> TryGetDefaultConnectionList()
      {
         IEnumerable<VIServerInterop> servers;
         if (SettingsManager.AllowMultipleServerConnections)
         {
            servers = SessionStateManager.GetDefaultVISeversFromPSVariable(SessionState);
         }
         else
         {
            VIServerInterop server = SessionStateManager.GetDefaultVISeverFromPSVariable(SessionState);
            servers = server == null ? null : new[] { server };
         }
         return servers == null ? new List<VIConnection>() : servers.Cast<VIConnection>().ToList();
      }

      protected override bool DisplayObsoleteWarnings
      {
         get { return SettingsManager.DisplayObsoleteWarnings; }
      }

      protected override void BeginProcessing()
      {
         // Without pipeline input names are resolved at the start, beside the hosts the binder fills in.
         if (!MyInvocation.ExpectingInput)
         {
            // A value not found yet (-Server names are not resolved) is sought again for the record.
            RunErrorHandled(() => RunWithoutObsoleteWarnings(() => { try { _parameterBinder.BindParameters(); } catch (VimException) { } }));
         }
         base.BeginProcessing();
      }

      protected override void ProcessRecordErrorHandled()
      {
         RunWithoutObsoleteWarnings(_parameterBinder.BindParameters);
         base.ProcessRecordErrorHandled();
      }

      protected override List<SdkTaskInterop> DoWork(VIConnection connection, List<SdkVIObjectCoreInterop> moList)
      {
         VIAutomation client = GetClient(connection);
         List<VIObjectCoreInterop> viCoreMoList = moList == null ? null : moList.Cast<VIObjectCoreInterop>().ToList();
         List<TaskInterop> tasks = DoWork(client, viCoreMoList);
         string connectionId = connection != null ? connection.Id : DistinguishedName.LocalRootDn;
         HandleTasks(tasks, client, connectionId);
         return null;
      }

      /// <summary>
      /// The cmdlet's work with the client of the connection (null when the cmdlet works without
      /// one) on the objects on it; returns the tasks to wait for.
      /// </summary>
      protected virtual List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         return DoWork(moList);
      }

      /// <summary>
      /// The work of cmdlets without their own: Remove-* removes the objects, Move-* moves them to
      /// the Destination parameter, Start-VApp starts the vApps, Wait-Tools waits for the tools of the VMs.
      /// </summary>
      protected virtual List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> tasks = new List<TaskInterop>();
         if (moList == null)
         {
            return tasks;
         }
         CmdletAttribute cmdlet = (CmdletAttribute)Attribute.GetCustomAttribute(GetType(), typeof(CmdletAttribute));
         string verb = cmdlet != null ? cmdlet.VerbName : null;
         foreach (VIObjectCoreInterop mo in moList)
         {
            string name = mo is Sdk.Types.V1.NamedObject ? ((Sdk.Types.V1.NamedObject)mo).Name : ((SdkVIObjectCoreInterop)mo).Uid;
            if (!ShouldProcess(name, _opName ?? MyInvocation.MyCommand.Name))
            {
               continue;
            }
            try
            {
               TaskInterop task = DoDefaultWork(verb, mo);
               if (task != null)
               {
                  tasks.Add(task);
               }
            }
            catch (VimException ex)
            {
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }
         return tasks;
      }

      private TaskInterop DoDefaultWork(string verb, VIObjectCoreInterop mo)
      {
         VIAutomation client = mo.Client;
         switch (verb)
         {
            case VerbsCommon.Remove:
               if (mo is Interop.V1.VM.SnapshotInterop)
               {
                  return client.VmService.RemoveSnapshot((Interop.V1.VM.SnapshotInterop)mo, GetBoolParameter("RemoveChildren"), ShouldRunAsync);
               }
               return client.InventoryService.RemoveInventory((InventoryItemInterop)mo, ShouldRunAsync);
            case VerbsCommon.Move:
               VIContainerInterop destination = Sdk.Util10.MoHelper.ConvertToVersion<VIContainerInterop>(GetParameter("Destination"));
               return client.InventoryService.MoveInventory((InventoryItemInterop)mo, destination, ShouldRunAsync);
            case VerbsLifecycle.Start:
               return client.VappService.StartVApp((Interop.V1.Inventory.VAppInterop)mo, ShouldRunAsync);
            case VerbsLifecycle.Wait:
               int timeout = GetParameter("TimeoutSeconds") is int ? (int)GetParameter("TimeoutSeconds") : -1;
               string hostUser = GetParameter("HostUser") as string;
               SecureString hostPassword = GetParameter("HostPassword") as SecureString;
               if (mo is Interop.V1.VM.Guest.VMGuestInterop)
               {
                  return client.VmGuestService.WaitTools((Interop.V1.VM.Guest.VMGuestInterop)mo, timeout, hostUser, hostPassword);
               }
               return client.VmGuestService.WaitTools((VirtualMachineInterop)mo, timeout, hostUser, hostPassword);
            default:
               throw new VimException("Core_BaseCmdlet_DoWork_NotSupported", ErrorCategory.NotImplemented,
                  string.Format("The cmdlet has no work for the verb '{0}'.", verb), VimExceptionSeverity.Terminating);
         }
      }

      private object GetParameter(string name)
      {
         PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
         object value = property != null ? property.GetValue(this, null) : null;
         return value is PSObject ? ((PSObject)value).BaseObject : value;
      }

      private bool GetBoolParameter(string name)
      {
         object value = GetParameter(name);
         return value is SwitchParameter ? ((SwitchParameter)value).IsPresent : value is bool && (bool)value;
      }

      /// <summary>
      /// Objects of a type extended with New-VIProperty go out with their extension properties.
      /// </summary>
      protected override object PrepareOutput(object output)
      {
         object value = output is PSObject ? ((PSObject)output).BaseObject : output;
         return value != null && CustomizationMetadataRepository.IsTypeExtended(value.GetType()) ? CustomizationMetadataRepository.WrapObject(value) : output;
      }

      /// <summary>
      /// Writes an output object of the connection; by default to the pipeline.
      /// </summary>
      protected virtual void DoWrite(object obj, string connectionId)
      {
         WriteObject(obj);
      }

      /// <summary>
      /// Makes the error stop the work on the other connections too.
      /// </summary>
      protected static T MakeDistributedTerminatingError<T>(T error) where T : VimException
      {
         return Util10.ExceptionHelper.MakeDistributedTerminatingError(error);
      }

      /// <summary>
      /// Reports an error of the work: the project's errors go to the error service, others stop
      /// the cmdlet.
      /// </summary>
      protected void ProcessException(Exception e)
      {
         VimException vimException = e as VimException;
         if (vimException == null)
         {
            throw e;
         }
         CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
      }

      /// <summary>
      /// Returns the tasks (async) or waits for them, writing their results; then drops the cached
      /// objects of the affected types.
      /// </summary>
      private void HandleTasks(List<TaskInterop> tasks, VIAutomation client, string connectionId)
      {
         List<SdkTaskInterop> taskList = tasks == null
            ? new List<SdkTaskInterop>()
            : tasks.Where(task => task != null).Cast<SdkTaskInterop>().ToList();
         if (taskList.Count > 0)
         {
            if (ShouldRunAsync)
            {
               foreach (SdkTaskInterop task in taskList)
               {
                  DoWrite(task, connectionId);
               }
            }
            else
            {
               // The results are converted as the tasks end: the objects they change are read afresh.
               InvalidateAffectedObjects(client);
               // The results go out once the wait has ended: a command further down the pipeline may wait for tasks of its own
               // (one task poll at a time).
               List<Action> results = new List<Action>();
               CoreServiceFactory.CoreService.TaskService.WaitForTask(taskList, (task, result, writeResultToScreen) =>
               {
                  if (writeResultToScreen) results.Add(() => TaskProgress(task, result, writeResultToScreen, connectionId, client));
                  else TaskProgress(task, result, writeResultToScreen, connectionId, client);
               });
               results.ForEach(write => write());
            }
         }
         InvalidateAffectedObjects(client);
      }

      private void InvalidateAffectedObjects(VIAutomation client)
      {
         Type[] affectedTypes = AffectedObjectTypes;
         if (client != null && affectedTypes != null && affectedTypes.Length > 0)
         {
            client.MoCacheService.InvalidateCacheByType(affectedTypes);
         }
      }

      private void TaskProgress(SdkTaskInterop task, object result, bool writeResultToScreen, string connectionId, VIAutomation client)
      {
         ProgressCallback(task, null, writeResultToScreen);
         if (!writeResultToScreen || result == null)
         {
            return;
         }
         // The finished task has changed its objects: the result written is read afresh.
         InvalidateAffectedObjects(client);
         VimException error = result as VimException;
         if (error != null)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
         }
         else if (result is IEnumerable && !(result is string))
         {
            foreach (object item in (IEnumerable)result)
            {
               DoWrite(item, connectionId);
            }
         }
         else
         {
            DoWrite(result, connectionId);
         }
      }

      private static VIAutomation GetClient(VIConnection connection)
      {
         if (connection == null)
         {
            return null;
         }
         VIObjectCoreInterop viCoreConnection = connection as VIObjectCoreInterop;
         return viCoreConnection != null && viCoreConnection.Client != null
            ? viCoreConnection.Client
            : ViCoreServiceFactory.ViCoreService.ClientManager.TryGetClientByConnectionId(connection.Id);
      }
   }
}
