using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Security;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Cmdlets.Utilities;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para>This cmdlet performs actions on the host firmware.</para>
   /// <para>
   /// Back up (calling with <c>-BackupConfiguration</c> parameter set) all firmware configuration on a host
   /// by creating a <c>configBundle.tgz</c> file. When host is responding to this request, it needs some time to generate the firmware backup.
   /// The whole operation can last up to 30 seconds. Make sure to collect the bundle only after 30 seconds
   /// or later.
   /// </para>
   /// <para>
   /// Restore (calling with <c>-Restore</c> parameter set) all firmware configuration on a host from a backup
   /// file.This operation does not require the current host password and will override the existing
   /// configuration. In same time, with this cmdlet we could reset (we will not recommend doing it) and reset to defaults.<br/>
   /// Rebooting the host might be necessary according to the type of configuration that is restored.
   /// It is highly recommended to follow this section only if you are familiar with host firmware concepts.<br/>
   /// <b>Warning!</b> Firmware configuration changes can leave the host in an unusable state.
   /// You should take a host profile backup before changing the firmware
   /// configuration. Host profiles can be used to restore said backup.
   /// </para>
   /// </summary>
   /// <example>
   ///   <summary>This example backs up the firmware configuration of <c>host.domain.local</c>.</summary>
   ///   <code>Set-VMHostFirmware -BackupConfiguration -DestinationPath 'C:\Backup' -VMHost 'host.domain.local'</code>
   ///   <code>Set-VMHostFirmware -Host 'host.domain.local' -BackupConfiguration -DestinationPath 'C:\Backup'</code>
   /// </example>
   /// <example>
   ///   <summary>This example restores the firmware configuration from a bundle file.</summary>
   ///   <code>Set-VMHostFirmware -Restore -SourcePath 'C:\Backup\config_host.domain.local.tgz' -VMHost 'host.domain.local' -HostUser 'root'</code>
   /// </example>
   [Cmdlet(VerbsCommon.Set, "VMHostFirmware", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMHostFirmware : BaseCmdlet
   {
      #region Fields

      /// <summary>
      /// These names must match the ParameterSetName values in the attributes and the switch cases
      /// below; a mismatch sends no request and writes a null result.
      /// </summary>
      private const string BACKUP_PARAMETER_SET = "Backup";
      private const string RESET_PARAMETER_SET = "Reset";
      private const string RESTORE_PARAMETER_SET = "Restore";

      private bool _backupConfiguration;
      private string _destinationPath;
      private bool _resetToDefaults;
      private bool _restore;
      private bool _force;
      private string _sourcePath;
      private string _hostUser;
      private SecureString _hostPassword;
      private PSCredential _hostCredential;
      private VIServer[] _server;

      /// <summary>
      /// The default lets the host come from the provider or pipeline context when -VMHost is not
      /// given.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      #endregion

      #region Parameters

      /// <summary>
      /// <para type="description">The <c>VMHost</c> on which to set the firmware.</para>
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = true, AcceptableType = typeof(VMHost))]
      [ObnArgumentTransformation(typeof(VMHost))]
      [VmHostContextParameter]
      [Alias("Host")]
      [ValidateNotNull]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>
      /// <para type="description"> This parameter is obsolete. The functionality is moved to Get-VMHostFirmware. </para>
      /// <para type="description">Specifies whether to back up firmware.</para>
      /// </summary>
      [Parameter(ParameterSetName = BACKUP_PARAMETER_SET)]
      [Obsolete("The functionality is moved to Get-VMHostFirmware.")]
      public SwitchParameter BackupConfiguration
      {
         get { return _backupConfiguration; }
         set { _backupConfiguration = value; }
      }

      /// <summary>
      /// <para type="description">This parameter is obsolete. The functionality is moved to Get-VMHostFirmware. </para>
      /// <para type="description">Specifies the destination path in which to store the backup file.</para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = BACKUP_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      [Obsolete("The functionality is moved to Get-VMHostFirmware.")]
      public string DestinationPath
      {
         get { return _destinationPath; }
         set { _destinationPath = value; }
      }

      /// <summary>
      /// <para type="description">Specifies whether to reset the firmware to the default settings.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESET_PARAMETER_SET)]
      public SwitchParameter ResetToDefaults
      {
         get { return _resetToDefaults; }
         set { _resetToDefaults = value; }
      }

      /// <summary>
      /// <para type="description">Specifies whether to restore firmware that is selected in SourcePath field.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESTORE_PARAMETER_SET)]
      public SwitchParameter Restore
      {
         get { return _restore; }
         set { _restore = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the path to the configuration file to restore.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESTORE_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public string SourcePath
      {
         get { return _sourcePath; }
         set { _sourcePath = value; }
      }

      /// <summary>
      /// <para type="description">Specifies whether to continue with the operation even if the
      /// host has been, or is currently being, used to manage a system.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESTORE_PARAMETER_SET)]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the credential of the user to connect to the host.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESTORE_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public PSCredential HostCredential
      {
         get { return _hostCredential; }
         set { _hostCredential = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the user to connect to the host with.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESTORE_PARAMETER_SET)]
      [ValidateNotNullOrEmpty]
      public string HostUser
      {
         get { return _hostUser; }
         set { _hostUser = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the password to connect to the host with.</para>
      /// </summary>
      [Parameter(ParameterSetName = RESTORE_PARAMETER_SET)]
      [SecureStringArgumentTransformation]
      public SecureString HostPassword
      {
         get { return _hostPassword; }
         set { _hostPassword = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the vSphere Servers on which to run this cmdlet.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region Public Methods

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Gets the list of objects from the cmdlet parameter value (in this case VMHost).
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // The server parameter only resolves names here, so hosts given by name are looked up on
         // the servers passed in.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(VMHost).ToArray();
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Credentials are checked only when a source path was given; a restore with no path skips
         // the prompt and the host password.
         if (ParameterSetName == RESTORE_PARAMETER_SET)
         {
            if (!string.IsNullOrEmpty(_sourcePath))
            {
               // This may fill _hostUser and _hostPassword from the credential or by asking
               // through Host.UI, before any record is processed.
               SharedParameterHelper.TryValidateCredential(_hostCredential,
                                               ref _hostUser, ref _hostPassword,
                                               "host", true,
                                                           Host.UI);
            }
         }
         else if (ParameterSetName == BACKUP_PARAMETER_SET)
         {
            // The backup set still works but warns that it is obsolete.
            RegisterObsoleteWarning(Resources.Strings.Core_SetVMHostFirmware_Backup_Obsolete, false);
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if (ParameterSetName == BACKUP_PARAMETER_SET)
         {
            // The destination must be an existing directory; a missing one fails the whole record
            // before any host is contacted.
            DirectoryInfo d = new DirectoryInfo(_destinationPath);
            if (!d.Exists)
            {
               throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmHostFirmware_TryValidateParameterList_NonExistingDestinationPath", "DestinationPath");
            }
         }

         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Built once, because the parameter set does not change between hosts.
         string opName = GetOperationName();
         foreach (VMHostInterop host in moList)
         {
            string action = string.Format(Resources.Strings.Core_SetVmHostFirmware_DoWork_ActionMessage, opName, host.Name);
            string actionCaption = Resources.Strings.Core_SetVmHostFirmware_DoWork_ActionCaption;
            // Each host gets its own confirmation; a declined host writes nothing.
            if (ShouldProcess(action, action, actionCaption))
            {
               object result = null;
               switch (ParameterSetName)
               {
                  case BACKUP_PARAMETER_SET:
                     result = client.SystemManagementService.BackupVmHostFirmware(host, _destinationPath);
                     break;
                  case RESET_PARAMETER_SET:
                     result = client.SystemManagementService.ResetVmHostFirmware(host);
                     break;
                  case RESTORE_PARAMETER_SET:
                     // An empty source path is passed on as null; otherwise the file is resolved
                     // for each host, since a directory maps to a different bundle per host.
                     string newSourcePath = (string.IsNullOrEmpty(_sourcePath)) ? null : GetSourcePath(host);
                     // The properties are read here, so values filled in at begin processing from
                     // a credential are the ones used.
                     result = client.SystemManagementService.RestoreVmHostFirmware(host, Force, newSourcePath, HostUser, HostPassword);
                     break;
               }

               // Whatever the service returned for the chosen action is written, one object per
               // confirmed host.
               WriteObject(result);
            }
         }
         return new List<TaskInterop>();
      }

      private string GetOperationName()
      {
         // Stays empty if the parameter set matches none of the three names.
         string opName = "";

         switch (ParameterSetName)
         {
            case BACKUP_PARAMETER_SET:
               opName = Resources.Strings.Core_SetVmHostFirmware_OperationName_Backup;
               break;
            case RESET_PARAMETER_SET:
               opName = Resources.Strings.Core_SetVmHostFirmware_OperationName_Reset;
               break;
            case RESTORE_PARAMETER_SET:
               opName = Resources.Strings.Core_SetVmHostFirmware_OperationName_Restore;
               break;
         }
         return opName;
      }

      /// <summary>
      /// A file path is used as it is; a directory is taken to hold one bundle per host, named
      /// after the host or server.
      /// </summary>
      private string GetSourcePath(VMHostInterop vmHost)
      {
         string path = _sourcePath;

         if (Directory.Exists(_sourcePath))
         {
            // The host name is used, as in the bundle the backup writes, whether connected straight
            // to the host or through a management server. E.g. a directory C:\Backup and host esx1
            // gives C:\Backup\configBundle-esx1.tgz.
            string vmomiServer = vmHost.Name;

            path = Path.Combine(_sourcePath, string.Format("configBundle-{0}.tgz", vmomiServer));
         }

         // A missing bundle fails this host with an invalid argument error that quotes the path
         // the user gave, not the combined one.
         if (!File.Exists(path))
         {
            throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
               "Core_SetVMHostFirmware_TryValidateParameterLis_FileNotFound", "SourcePath", _sourcePath);
         }
         return path;
      }

      #endregion
   }
}
