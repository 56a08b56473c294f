namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.Sdk.Util10;
   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

   /// <summary>
   /// <para type="synopsis">Configures CD/DVD drive.</para>
   /// <para type="description">The Set-CDDrive cmdlet configures the device backing and connectivity
   ///  settings of an existing CD/DVD drive.</para>
   /// </summary>
   /// <example>
   ///   <code>C:\PS>Get-CDDrive -Vm MyVM | Set-CDDrive -NoMedia -Confirm:$false</code>
   ///   <para>
   ///   This command configures all CD/DVD drives of the virtual machine MyVM by
   ///   removing their media. No confirmation dialog is shown.
   ///   </para>
   /// </example>
   ///   <example>
   ///   <code>PS C:\> Get-VM -Name MyVm1 | Get-CDDrive | Set-CDDrive -IsoPath "[ISO-Datastore-01] ubuntu.iso" 
   ///   -StartConnected $false -Confirm:$false</code>
   ///   <para>
   ///   This command associates a VM's CD drive with a new .ISO (Client CD) image and disables the
   ///   connected at boot-up flag of the CD drive.
   ///   </para>
   ///   </example>
   ///   <example>
   ///   <code>PS C:\> Get-VM -Name MyVm1 | Get-CDDrive | Set-CDDrive -HostDevice "E:\Ubuntu12.iso" -Connected $true
   ///   -StartConnected $false -Confirm:$false</code>
   ///   <para>
   ///   This command associates a VM's CD drive with a host device, connects the device and
   ///   disables the connected at boot-up flag of the CD drive.
   ///   </para>
   ///   </example>
   [Cmdlet(VerbsCommon.Set, "CDDrive", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class SetCDDrive : VirtualDeviceSetter
   {
      #region Cmdlet Parameters

      private EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.CDDrive[] _cd;

      /// <summary>
      /// <para type="description">The CD/DVD drive to configure.</para>
      /// </summary>
      [ValidateNotNull]
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.CDDrive[] CD
      {
         get { return _cd; }
         set { _cd = value; }
      }

      private string _isoPath;

      /// <summary>
      /// <para type="description">The full path to .ISO file, AKA CD-ROM ISO, AKA a client CD.</para>
      /// </summary>
      [ValidateNotNull]
      [Parameter]
      public string IsoPath
      {
         get { return _isoPath; }
         set { _isoPath = value; }
      }

      private string _hostDevice;

      /// <summary>
      /// <para type="description">The host CD/DVD device to use. Guest OS has access to the physical media
      /// inserted into the host CD/DVD drive.</para>
      /// </summary>
      [ValidateNotNull]
      [Parameter]
      public string HostDevice
      {
         get { return _hostDevice; }
         set { _hostDevice = value; }
      }

      private bool _noMedia;
      
      /// <summary>
      /// <para type="description">Client device without media attached to the CD/DVD drive.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter NoMedia
      {
         get { return _noMedia; }
         set { _noMedia = value; }
      }

      private bool _startConnected;
      /// <summary>
      /// Records whether StartConnected was bound at all, so an omitted parameter reaches the
      /// service as null and leaves the drive's power-on setting as it is, instead of forcing
      /// false.
      /// </summary>
      private bool _startConnectedSpecified;

      /// <summary>
      /// <para type="description">Determines whether the CD/DVD drive is configured
      /// to connect when the VM powers up.</para>
      /// </summary>
      [Parameter]
      public bool StartConnected
      {
         get { return _startConnected; }
         set
         {
            _startConnected = value;
            _startConnectedSpecified = true;
         }
      }

      private bool _connected;
      /// <summary>
      /// Records whether Connected was bound, so an omitted parameter is passed as null and the
      /// current connection state is left alone rather than set to false.
      /// </summary>
      private bool _connectedSpecified;

      /// <summary>
      /// <para type="description">Determines whether the CD/DVD drive is connected.</para>
      /// </summary>
      [Parameter]
      public bool Connected
      {
         get { return _connected; }
         set
         {
            _connected = value;
            _connectedSpecified = true;
         }
      }

      #endregion
      
      #region Constructors

      public SetCDDrive()
      {
         // Connected and StartConnected are left out of the parameter backup, because their
         // setters also raise the matching "specified" flags that decide whether a value is sent
         // at all.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Connected", "StartConnected" });
      }

      #endregion

      /// <summary>
      /// Hands the piped CD/DVD drives to the base class under the parameter name "CD", so errors
      /// and server resolution refer to the name the user typed.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(CD);
         parameterName = "CD";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[] { typeof(VirtualMachine) };
         }
      }

      /// <summary>
      /// Sends one change per drive. A drive the user declines in the confirmation is skipped, and
      /// a drive that fails is reported as a non-terminating error, so the other drives still get
      /// their changes.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var tasks = new List<TaskInterop>();
         // NullToDefault lets an empty or null list fall through to an empty loop, which returns
         // an empty task list.
         List<CDDriveInterop> moListAsDevice = CommonUtil.DowncastList<VIObjectCoreInterop, CDDriveInterop>(CommonUtil.NullToDefault(moList));
         // The message is built once from the bound parameters and reused for every drive's
         // confirmation prompt.
         string actionMessage = String.Format(ResourceHelper.ResourceService.GetString("Core_SetCDDrive_DoWork_ActionMessage"), JoinPassedParameters(", "));

         foreach (var cddrive in moListAsDevice)
         {
            if (ShouldProcess(cddrive.Name, actionMessage))
            {
               try
               {
                  // Unset Connected and StartConnected are passed as null, meaning "leave
                  // unchanged". NoMedia is always passed as a plain bool.
                  tasks.Add(client.VirtualDeviceService.SetVirtualCDDrive(cddrive, _isoPath, _hostDevice,
                     _startConnectedSpecified ? new bool?(_startConnected) : null,
                     _connectedSpecified ? new bool?(_connected) : null,
                     _noMedia, ShouldRunAsync));
               }
               catch (VimException.VimException vimException)
               {
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
               catch (Exception ex)
               {
                  MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
               }
            }
         }

         return tasks;
      }

      /// <summary>
      /// Builds the "Name: value" list for the confirmation prompt. Empty paths and unset booleans
      /// are left out, but NoMedia is always included. For example, with IsoPath "[ds] a.iso" and
      /// nothing else bound, the result is "IsoPath: [ds] a.iso, NoMedia: False".
      /// </summary>
      private string JoinPassedParameters(string separator)
      {
         var sb = new System.Text.StringBuilder();

         if (!String.IsNullOrEmpty(IsoPath)) { sb.AppendFormat("{0}: {1}{2}", "IsoPath", IsoPath, separator); }
         if (!String.IsNullOrEmpty(HostDevice)) { sb.AppendFormat("{0}: {1}{2}", "HostDevice", HostDevice, separator); }
         if (_startConnectedSpecified) { sb.AppendFormat("{0}: {1}{2}", "StartConnected", StartConnected, separator); }
         if (_connectedSpecified) { sb.AppendFormat("{0}: {1}{2}", "Connected", Connected, separator); }
         sb.AppendFormat("{0}: {1}{2}", "NoMedia", NoMedia, separator);

         // Removes the trailing separator. NoMedia is always appended, so the builder is never
         // empty at this point.
         if (sb.Length > separator.Length)
         {
            sb.Remove(sb.Length - separator.Length, separator.Length);
         }

         return sb.ToString();
      }
   }
}
