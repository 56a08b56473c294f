using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// The Get-VMHostFirmware cmdlet returns the firmware configuration on 
   /// one or more VMHost systems. Optionally it backups the firmware config 
   /// bundle (of known file extension) on a client machine.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostFirmware", DefaultParameterSetName = "Default")]
   public class GetVMHostFirmware : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Parameter set names are compared as strings; BACKUP_PARAMETER_SET is internal so the
      /// worker can check against the same constant.
      /// </summary>
      private const string DEFAULT_PARAMETER_SET = "Default";
      internal const string BACKUP_PARAMETER_SET = "Backup";

      #region Parameters

      /// <summary>
      /// Single or array of VMHosts whose firmware configuration will be retrieved.
      /// </summary>
      [Parameter(Position = 0, ParameterSetName = DEFAULT_PARAMETER_SET, ValueFromPipeline = true)]
      [Parameter(Position = 0, ParameterSetName = BACKUP_PARAMETER_SET, ValueFromPipeline = true)]
      [Alias("Host")]
      [ValidateNotNull]
      [ObnArgumentTransformation(new Type[] { typeof(VMHost) })]
      [VmHostContextParameter]
      [ViParameter(Mandatory = true)]
      [Util10Ps.Provider.ProviderContext(SearchUp = true, AcceptableType = typeof(VMHost))]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// If set, the VMHost firmware configuration is backed up 
      /// on the client machine.
      /// </summary>
      [Parameter(ParameterSetName = BACKUP_PARAMETER_SET)]
      public SwitchParameter BackupConfiguration
      {
         get { return _backupConfiguration; }
         set { _backupConfiguration = value; }
      }

      /// <summary>
      /// This is the client's directory path where to put the firmware config bundle. 
      /// The parameter is relevant only if the ‘BackupConfiguration’ parameter is set.
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = BACKUP_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public String DestinationPath
      {
         get { return _destinationPath; }
         set { _destinationPath = value; }
      }

      /// <summary>
      /// The server(s) on which to operate.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical=true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;
      private VIServer[] _server;
      private Boolean _backupConfiguration;
      private String _destinationPath;

      #endregion

      protected override Type[] AffectedObjectTypes { get { return null; } }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,out bool isServerParameterObnOnly)
      {
         // Unlike the other cmdlets, this one reads through the VMHost property rather than the
         // field; both give the same value.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(VMHost);
         parameterName = "VMHost";
         // True limits Server to resolving object names only.
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// This runs per record, so the destination path is expanded and checked again for each
      /// pipeline input.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // DestinationPath is mandatory only in the Backup set, so the check is skipped in the
         // default set, where it is null.
         if (ParameterSetName == BACKUP_PARAMETER_SET)
         {
            // Convert to full path before checking that the destination folder exists.
            string fullPath = FileSystemHelper.GetExpandedPath(DestinationPath, SessionState.Path);

            // Throw an exception if the folder path does not exist.
            if (FileSystemHelper.IsPathExisting(fullPath))
            {
               // The expanded full path is stored back so the worker does not depend on the
               // session's current location; a relative "backup" becomes something like
               // C:\work\backup.
               DestinationPath = fullPath;
            }
            else
            {
               // A missing folder stops the record before any host is contacted; the folder is not
               // created.
               throw ExceptionHelper.NewInvalidArgument(
                     "Core_GetVmHostFirmware_TryValidateParameterList_NonExistingDestinationPath",
                     "DestinationPath");
            }
         }

         return true;
      }

      /// <summary>
      /// Get-VMHostFirmware cmdlet logic is implemented in the GetVMHostFirmwareWorker class
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostFirmwareWorker class");
      }
      public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       String connectionId,
                                       List<VIObjectCoreInterop> moList)
      {
         // The parameter set name goes to the worker instead of the BackupConfiguration switch, so
         // naming DestinationPath alone already selects backup.
         return new GetVMHostFirmwareWorker(outputSink,
                                          connectionId,
                                          CommonUtil.DowncastList<VIObjectCoreInterop,
                                                                  EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>(moList),
                                          _destinationPath,
                                          ParameterSetName);
      }
      public void WriteOutput(Object obj)
      {
         WriteObject(obj);
      }
   }
   /// <summary>
   /// This class gets the VMHost resource and invokes the GetVmHostFirmware or BackupVmHostFirmware API.
   /// </summary>
   public class GetVMHostFirmwareWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      private readonly string _parameterSetName;
      private readonly string _destinationPath;

      public GetVMHostFirmwareWorker(ThreadSafeList outputSink,
                                   String connectionId,
                                   List<ViCore.Interop.V1.VIObjectCoreInterop> moList,
                                   string destinationPath,
                                   string parameterSetName)
         : base(outputSink, connectionId, moList)
      {
         _destinationPath = destinationPath;
         _parameterSetName = parameterSetName;
      }

      protected override List<TaskInterop> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         foreach (VMHostInterop vmHost in moList)
         {
            // src is reset for each host so that a failed host never repeats the previous host's
            // result.
            object src = null;

            try
            {
               if (_parameterSetName == GetVMHostFirmware.BACKUP_PARAMETER_SET)
               {
                  src = Client.SystemManagementService.BackupVmHostFirmware(vmHost, _destinationPath);
               }
               else
               {
                  src = Client.SystemManagementService.GetVmHostFirmware(vmHost);
               }
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               // After an error, src stays null and nothing is written for this host.
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }

            // Output is written outside the try, so only VimException from the service call is
            // caught, and a null result is skipped without error.
            if (src != null)
            {
               WriteOutput(src);
            }
         }
         return null;
      }
   }
}
