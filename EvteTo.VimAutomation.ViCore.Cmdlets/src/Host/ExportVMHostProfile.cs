using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para type="synopsis">Exports a host profile to a file on the local system.</para>
   /// <para type="description">The Export-VMHostProfile cmdlet exports a host profile to a file on the local system, or to a specified location.</para>
   /// </summary>
   /// <example>
   ///   <code>
   /// PS C:\ >$profile | Export-VMHostProfile -FilePath "c:\Temp\MyExportedHostProfile.pf"
   ///   </code>
   /// </example>
   /// <example>
   ///   <code>
   /// PS C:\ >$profile = Get-VMHostProfile -Name "MyHostProfile"
   /// PS C:\ >Get-Entity | Export-VMHostProfile -Profile $profile -FilePath "Test:\dir1\dir2\MyExportedHostProfile.pf
   ///   </code>
   ///   <para>The first command stores the host profile "MyHostProfile" in $profile. The second command exports $profile to the ".\dir1\dir2" directory of the test PSDrive.</para>
   /// </example>
   [Cmdlet(VerbsData.Export, "VMHostProfile", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
   public class ExportVMHostProfile : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      private string _filePath;

      /// <summary>
      /// <para type="description">Specifies the absolute path and file name to where you want to export the host profile.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, Mandatory = true)]
      public string FilePath
      {
         get { return _filePath; }
         set { _filePath = value; }
      }

      private VMHostProfile _profile;

      /// <summary>
      /// <para type="description">Specifies the source host profile which you want to export to the specified location.</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof (VMHostProfile))]
      [ViParameter(Mandatory = true)]
      public VMHostProfile Profile
      {
         get { return _profile; }
         set { _profile = value; }
      }

      private bool _force;

      /// <summary>
      /// <para type="description">Overwrites an existing file when exporting.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      private VIServer _server;

      /// <summary>
      /// <para type="description">Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. 
      /// For more information about default servers, see the description of the Connect-VIServer cmdlet.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof (VIServer), Critical = true)]
      public VIServer Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      /// <summary>
      /// With no Server given, null leaves the choice of connections to the base class defaults.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Server holds one value here, so it is wrapped in a one-element array for the shared
            // helper.
            if (_server == null)
            {
               return null;
            }

            return GetConnectionListFromParameter(new[] {_server});
         }
      }


      #region BaseCmdlet Overrides

      /// <summary>
      /// No objects are affected by this cmdlet.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         // Exporting writes a local file and changes no inventory object.
         get { return null; }
      }

        protected override void GetMoListFromCmdletParameter(
            out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
            out string parameterName,
            out bool isServerParameterObnOnly)
        {
            parameterName = "Profile";
            // Exactly one profile is processed per record, so the list always holds one element.
            moList = new Sdk.Interop.V1.VIObjectCoreInterop[] { MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_profile) };
            // Server only narrows how the Profile name is looked up.
            isServerParameterObnOnly = true;
        }

        protected override List<TaskInterop> DoWork(
            VIAutomation client,
            List<VIObjectCoreInterop> moList)
        {
            // The path is resolved again for every profile; with one profile per record that is a
            // single file write.
            foreach (VMHostProfileInterop profileInterop in moList)
            {
                try
                {
                    // The service result is written straight to the pipeline; no task is returned
                    // for the base class to track.
                    WriteObject(
                        client.SystemManagementService.ExportVMHostProfile(
                            GetAbsoluteFilePath(_filePath), profileInterop, _force));
                }
                catch (VimException vimException)
                {
                   _messageHelper.WriteNonTerminatingError(vimException);
                }
                catch (IOException ex)
                {
                    throw ex.MakeDistributedTerminatingError();
                }
                catch (Exception ex)
                {
                    throw ex.MakeDistributedTerminatingError();
                }
            }

            return null;
        }

      #endregion

      #region Private methods

      /// <summary>
      /// Turns a PowerShell path, which may use a PSDrive or a relative location, into a provider
      /// path without requiring the file to exist. For example "Test:\dir1\x.pf" maps to the file
      /// system folder that the Test drive is rooted at.
      /// </summary>
      private string GetAbsoluteFilePath(string path)
      {
         ProviderInfo provider;
         PSDriveInfo drive;

         string absolutePath = SessionState.Path.GetUnresolvedProviderPathFromPSPath(path, out provider, out drive);
         return absolutePath;
      }

      #endregion

   }
}
