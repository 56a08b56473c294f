namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

   /// <summary>
   /// <para type="synopsis">Configures a floppy drive.</para>
   /// <para type="description">The Set-FloppyDrive cmdlet configures the media backing(Floppy image/Host floppy device)
   ///  and startup connectivity settings of an existing floppy drive.</para>
   /// </summary>
   /// <example>
   ///   <code>PS C:\> Get-FloppyDrive -Vm MyVM | Set-FloppyDrive -NoMedia</code>
   ///   <para>
   ///   This command configures all floppy drives of the virtual machine MyVM by removing their media
   ///   </para>
   /// </example>
   /// <example>
   ///   <code>PS C:\> Get-FloppyDrive -VM MyVM -Name "Floppy *" | 
   /// Set-FloppyDrive -FloppyImagePath "[ISO-Datastore-01] floppyImg.FLP" -Confirm:$false</code>
   ///   <para>
   ///   This command configures all floppy drives of the virtual machine MyVM by setting their media
   ///   to a floppy image without confirmation.
   ///   </para>
   /// </example>
   [Cmdlet(VerbsCommon.Set, "FloppyDrive", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class SetFloppyDrive : VirtualDeviceSetter
   {
      #region Cmdlet Parameters

      private EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.FloppyDrive[] _floppy;

      /// <summary>
      /// <para type="description">The floppy drive to configure.</para>
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNull]
      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.FloppyDrive[] Floppy
      {
         get { return _floppy; }
         set { _floppy = value; }
      }

      private string _floppyImagePath;

      /// <summary>
      /// <para type="description">The full path to .FLP file.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string FloppyImagePath
      {
         get { return _floppyImagePath; }
         set { _floppyImagePath = value; }
      }

      private string _hostDevice;

      /// <summary>
      /// <para type="description">The host floppy device to use. This parameter should be in the
      ///  form of <c>/dev/fdx</c>, where <c>x</c> is a number. The floppy drives on the host are numbered starting from 0.
      ///  If you specify 2, that means you are using the floppy drive-C (/dev/fd2) on the host.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      public string HostDevice
      {
         get { return _hostDevice; }
         set { _hostDevice = value; }
      }

      private bool _noMedia;

      /// <summary>
      /// <para type="description">Client device without media attached to the floppy drive.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter NoMedia
      {
         get { return _noMedia; }
         set { _noMedia = value; }
      }

      private bool _startConnected;
      private bool _startConnectedSpecified;

      /// <summary>
      /// <para type="description">Determines whether the floppy drive is configured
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
      private bool _connectedSpecified;

      /// <summary>
      /// <para type="description">Determines whether the floppy drive is connected.</para>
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

      public SetFloppyDrive()
      {
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Connected", "StartConnected" });
      }

      #endregion

      /// <summary>
      /// Hands the piped floppy drives to the base class under the parameter name "Floppy", so
      /// errors and server resolution refer to the name the user typed.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(Floppy);
         parameterName = "Floppy";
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
      /// At most one media choice is allowed: an image path, a host device or NoMedia. Supplying
      /// none of them is accepted, and then only the connection flags change. Supplying two or more
      /// stops the record with a binding error before any drive is touched.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         var mediaConfigCount = 0;
         // The path is checked against null, not emptiness, so an empty string counts as a media
         // choice. ValidateNotNull only rules out an explicit null.
         if (_floppyImagePath != null)
         {
            mediaConfigCount += 1;
         }
         if (_hostDevice != null)
         {
            mediaConfigCount += 1;
         }
         if (_noMedia)
         {
            mediaConfigCount += 1;
         }

         // For example, FloppyImagePath together with NoMedia gives a count of 2 and throws, while
         // NoMedia alone gives a count of 1 and passes.
         if (mediaConfigCount > 1)
         {
            throw new ParameterBindingException(Strings.Core_SetFloppyDrive_TryValidateParameterList_InvalidParameters);
         }

         return true;
      }

      /// <summary>
      /// Sends one change per floppy drive. A drive the user declines in the confirmation is
      /// skipped, and a drive that fails is reported as a non-terminating error, so the other
      /// drives still get their changes.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var tasks = new List<TaskInterop>();
         // NullToDefault lets an empty or null list fall through to an empty loop, which returns
         // an empty task list.
         List<FloppyDriveInterop> moListAsDevice = CommonUtil.DowncastList<VIObjectCoreInterop, FloppyDriveInterop>(CommonUtil.NullToDefault(moList));
         string actionMessage = String.Format(ResourceHelper.ResourceService.GetString("Core_SetFloppyDrive_DoWork_ActionMessage"), JoinPassedParameters(", "));

         foreach (var floppy in moListAsDevice)
         {
            if (ShouldProcess(floppy.Name, actionMessage))
            {
               try
               {
                  // Unset Connected and StartConnected are passed as null, meaning "leave
                  // unchanged". The media choice is already limited to one by the record
                  // validation.
                  tasks.Add(client.VirtualDeviceService.SetVirtualFloppyDrive(floppy,
                     _floppyImagePath, _hostDevice,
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
      /// Builds the "Name: value" list for the confirmation prompt. An empty image path or host
      /// device is left out here even though validation counted it as a media choice. NoMedia is
      /// always listed.
      /// </summary>
      private string JoinPassedParameters(string separator)
      {
         var sb = new System.Text.StringBuilder();

         if (!String.IsNullOrEmpty(FloppyImagePath)) { sb.AppendFormat("{0}: {1}{2}", "FloppyImagePath", FloppyImagePath, separator); }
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
