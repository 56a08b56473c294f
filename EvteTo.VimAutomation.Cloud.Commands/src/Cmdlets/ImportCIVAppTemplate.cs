using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using Catalog = EvteTo.VimAutomation.Cloud.Types.V1.Catalog;
using File = System.IO.File;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;


namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   using Resources = EvteTo.VimAutomation.Cloud.Commands.Resources.Strings;
   /// <summary>
   /// <para type="synopsis">
   /// Imports a VM or vApp and converts it to a Cloud vApp Template
   /// </para>
   /// <para type="description">
   /// The Import-CIVAppTemplate cmdlet imports a VM or .ovf vApp and converts it to a cloud
   /// vApp template that is placed in a cloud catalog.
   /// </para>
   /// <para type="link">Get-CIOrgVdc</para>
   /// <para type="link">Get-CIVApp</para>
   /// <para type="link">Get-CIVAppTemplate</para>
   /// <para type="link">Get-CIVM</para>
   /// </summary>
   /// <example>
   /// <code>cl1:\PS &gt; Get-VM "compute-0-30" | Import-CIVAppTemplate -Name "compute-0-30-vAppTemplate" -Catalog "43b666b4-4f08-4f6a-b7b7-293b318926f5" -Org "abcd" -OrgVdc "clientvdc01"</code>
   /// <para>
   /// This example imports the VM called "compute-0-30" into a catalog, and stores the copy of the VM to a vApp template with
   /// the name "compute-0-30-vAppTemplate". The catalog id used in this example should be the ReadOnly id as you can see from
   /// the catalog, rather than just the id. (use Get-Catalog and check the .id property).
   /// </para>
   /// </example>
   /// <example>
   /// <code>PS C:\>Get-VM | Select-Object -First 1 | Export-VApp -Destination .\myVApp.ovf</code>
   /// <para>
   /// This example retrieve the first VM from VIServer and export it to vApp called "myVApp.ovf".
   /// </para>
   /// </example>
   /// <example>
   /// <code>PS C:\>Import-CIVAppTemplate -Name 'VApp Template' -Catalog 'vcd_catalog_name' -OrgVdc "vcd_orgvdc_name' -SourcePath "my_vApp.ovf"</code>
   /// <para>
   /// Import the VApp from my_vApp.ovf in Catalog vcd_catalog_name. The VApp will be stored as vApp Template with name 'VApp Template' in Organization vDC of vcd_orgvdc_name.
   /// </para>
   /// </example>
   /// <para type="inputType">
   /// <maml:navigationLink xmlns:maml="http://schemas.microsoft.com/maml/2004/10">
   ///   <maml:linkText>EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine</maml:linkText>
   ///   <maml:uri></maml:uri>
   /// </maml:navigationLink>
   /// </para>
   /// <para type="inputType">
   /// <maml:navigationLink xmlns:maml="http://schemas.microsoft.com/maml/2004/10">
   ///   <maml:linkText>string</maml:linkText>
   ///   <maml:uri></maml:uri>
   /// </maml:navigationLink>
   /// </para>
   /// <para type="inputType">
   /// <maml:navigationLink xmlns:maml="http://schemas.microsoft.com/maml/2004/10">
   ///   <maml:linkText>EvteTo.VimAutomation.Cloud.Types.V1.Catalog</maml:linkText>
   ///   <maml:uri></maml:uri>
   /// </maml:navigationLink>
   /// </para>
   /// <para type="inputType">
   /// <maml:navigationLink xmlns:maml="http://schemas.microsoft.com/maml/2004/10">
   ///   <maml:linkText>EvteTo.VimAutomation.Cloud.Types.V1.OrgVdc</maml:linkText>
   ///   <maml:uri></maml:uri>
   /// </maml:navigationLink>
   /// </para>
   /// <para type="returnValue">
   /// <maml:navigationLink xmlns:maml="http://schemas.microsoft.com/maml/2004/10">
   ///   <maml:linkText>EvteTo.VimAutomation.Cloud.Types.V1.CIVAppTemplate</maml:linkText>
   ///   <maml:uri></maml:uri>
   /// </maml:navigationLink>
   /// </para>
   [Cmdlet(VerbsData.Import, "CIVAppTemplate", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   [OutputType(typeof(CIVAppTemplate))]
   public class ImportCIVAppTemplate : CIBaseCmdlet
   {
      /// <summary>
      /// The name of the default parameter set.
      /// </summary>
      private const string DefaultParamSet = "Default";
      /// <summary>
      /// The name of the import VAppTemplate from Ovf parameter set.
      /// </summary>
      private const string FromOvfParamSet = "fromOvf";
      /// <summary>
      /// The name of the resume upload parameter set.
      /// </summary>
      private const string ResumeUploadParamSet = "resumeUpload";

      #region CmdletParameters

      /// <summary>
      /// <para type="description">
      /// The virtual machine to be imported.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet, Mandatory = true, ValueFromPipeline = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public VirtualMachine VM
      {
         get { return _vm; }
         set { _vm = value; }
      }
      private VirtualMachine _vm;
      /// <summary>
      /// <para type="description">
      /// A host name the VM will have after being imported, if it's not specified VM name will be used instead.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      public string ComputerName
      {
         get { return _computerName; }
         set { _computerName = value; }
      }
      private string _computerName;
      /// <summary>
      /// <para type="description">
      /// New vApp Template description, if it's not specified VM description will be used instead.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      public string Description
      {
         get { return _description; }
         set { _description = value; }
      }
      private string _description;

      /// <summary>
      /// <para type="description">
      /// Organization Virtual Datacenter into which the VApp is imported.
      /// </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = DefaultParamSet)]
      [Parameter(Mandatory = true, ParameterSetName = FromOvfParamSet, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(OrgVdc))]
      [ValidateNotNullOrEmpty]
      [Alias("Vdc")]
      [ViParameter(Mandatory = true, ParameterSetName = FromOvfParamSet)]
      [ViParameter(Mandatory = true, ParameterSetName = DefaultParamSet)]
      public OrgVdc OrgVdc
      {
         get { return _orgVdc; }
         set { _orgVdc = value; }
      }
      private OrgVdc _orgVdc;
      /// <summary>
      /// <para type="description">
      /// No copy vApp template, switch used in conjunction with --gold-master to save time. 
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      public SwitchParameter NoCopy
      {
         get { return _noCopy; }
         set { _noCopy = value; }
      }

      private SwitchParameter _noCopy;
      /// <summary>
      /// <para type="description">
      /// A Catalog where the vApp template will be imported. In case the parameters are ambiguous, declared by vApp and Catalog.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      [Parameter(ParameterSetName = FromOvfParamSet)]
      [ViParameter(ParameterSetName = DefaultParamSet)]
      [ViParameter(ParameterSetName = FromOvfParamSet)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Catalog))]
      public Catalog Catalog
      {
         get { return _catalog; }
         set { _catalog = value; }
      }
      private Catalog _catalog;
      /// <summary>
      ///<para type="description">
      /// Switch to prepare VM with hardware version 9, which can limit the potential features of given VM.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      public SwitchParameter GoldMaster
      {
         get { return _goldMaster; }
         set { _goldMaster = value; }
      }
      private SwitchParameter _goldMaster;

      /// <summary>
      /// <para type="description">
      /// Vapp Name.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParamSet)]
      [Parameter(ParameterSetName = FromOvfParamSet)]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string _name;

      /// <summary>
      /// <para type="description">
      /// Filesystem path to OVF source package from which the VApp should be imported.
      /// </para>
      /// </summary>
      [Parameter(ParameterSetName = FromOvfParamSet, Mandatory = true)]
      [Parameter(ParameterSetName = ResumeUploadParamSet)]
      public string SourcePath
      {
         get { return _sourcePath; }
         set { _sourcePath = value; }
      }
      private string _sourcePath;
      /// <summary>
      /// <para type="description">
      /// Resumes interrupted VApp import from SourcePath
      /// </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = ResumeUploadParamSet)]
      public SwitchParameter ResumeUpload
      {
         get { return _resumeUpload; }
         set { _resumeUpload = value; }
      }

      private SwitchParameter _resumeUpload;
      /// <summary>
      /// <para type="description">
      /// Vapp Template which upload should be resumed
      /// </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = ResumeUploadParamSet, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true, ParameterSetName = ResumeUploadParamSet)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIVAppTemplate))]
      public CIVAppTemplate VAppTemplate
      {
         get { return _vAppTemplate; }
         set { _vAppTemplate = value; }
      }
      private CIVAppTemplate _vAppTemplate;
      /// <summary>
      /// <para type="description">
      /// Specifies whether the operation should be asynchronous - it submits the operation and does not wait 
      /// for its completion before returning control to the user. 
      /// </para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      private SwitchParameter _runAsync = false;

      /// <summary>
      /// <para type="description">
      /// The Server(s) for which to import the VApp Template. 
      /// If the parameter is not specified the function will use the default Server(s).
      /// </para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer))]
      [ValidateNotNullOrEmpty]
      public CIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private CIServer[] _server;
      #endregion

      /// <summary>
      /// The base cmdlet reads this to decide whether to wait for the returned tasks or hand them
      /// back right away.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get
         {
            return RunAsync;
         }
      }
      #region Implementation of Cmdlet members

      /// <summary>
      /// Gets list of MOs and MO references from the cmdlet parameters.
      /// </summary>
      /// <param name="moList">
      /// Output parameter, filled with the retrieved MO list.
      /// </param>
      /// <param name="parameterName">
      /// Output parameter, contains name of the cmdlet parameter from which the MO list was resolved.
      /// </param>
      /// <param name="isServerParameterObnOnly">
      /// Output parameter, determines whether the Server parameter can be OBN only or not. 
      /// If the Server parameter has extra, not-OBN-able value, load balancing is disabled.
      /// </param>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         List<VIObjectCoreInterop> moListAccumulator = new List<VIObjectCoreInterop>();
         moList = null;
         parameterName = null;

         switch (ParameterSetName)
         {
            case (DefaultParamSet):
            case (FromOvfParamSet):
            {
               if (!CommonUtil.IsEmpty(OrgVdc))
               {
                  parameterName = "OrgVdc";
                  moListAccumulator.Add(MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgVdc));
               }
            } break;

            case (ResumeUploadParamSet):
            {
               if (!CommonUtil.IsEmpty(VAppTemplate))
               {
                  parameterName = "VAppTemplate";
                  moListAccumulator.Add(MoHelper.ConvertToVersion<VIObjectCoreInterop>(VAppTemplate));
               }
            } break;
         }

         // An empty result leaves moList null rather than an empty array; the Do methods test for
         // both.
         if (moListAccumulator.Count > 0)
         {
            moList = moListAccumulator.ToArray();
         }

         // False here means the Server value is not limited to object-by-name resolution, so load
         // balancing across servers is off.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Does the work for the cmdlet.
      /// </summary>
      /// <param name="client">
      /// Reference to the current client.
      /// </param>
      /// <param name="moList">
      /// List of retrieved MOs (retrieved from the cmdlet parameter list).
      /// </param>
      /// <returns>
      /// Output from the cmdlet.
      /// </returns>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var taskList = new List<TaskInterop>();
         switch (ParameterSetName)
         {
            case (DefaultParamSet):
            {
               ImportVmAsVAppTemplate(client, moList, taskList);
            } break;

            case (FromOvfParamSet):
            {
               ImportVAppFromOvf(client, moList, taskList);
            } break;

            case (ResumeUploadParamSet):
            {
               ResumeVAppUpload(client, moList, taskList);
            } break;
         }

         return taskList;
      }

      private void ImportVmAsVAppTemplate(CIClient client, List<VIObjectCoreInterop> moList, List<TaskInterop> taskList)
      {
         try
         {
            // Use the VM name if no name is specified
            var computerName = _name ?? _vm.Name;

            var catalog = MoHelper.ConvertToVersion<CatalogInterop>(_catalog);
            OrgVdcInterop targetVdc = null;
            if (!CommonUtil.IsEmpty(moList))
            {
               targetVdc = moList[0] as OrgVdcInterop;
            }

            // Confirmation messages
            var confirmationMessage = string.Format(Resources.Core_ImportCloudVAppTemplate_VM_DoWork_ActionMessage, _vm.Name, computerName);
            var confirmationTarget = string.Format(Resources.Core_ImportCloudVAppTemplate_VM_Target, _vm.Name);

            // Validate all parameters
            if (catalog != null)
            {
               // Checks that the catalog belongs to the same server connection as the OrgVdc, so
               // an import cannot join objects from two sessions.
               AssertSameClient(new[] { VIParameterSetNames.OrgVdc, VIParameterSetNames.Catalog }, client, new CIObjectInterop[] { catalog });
            }

            // Doing the job
            if (ShouldProcess(confirmationTarget, confirmationMessage))
            {
               // With -WhatIf or a declined prompt nothing is added, so the task list comes back
               // empty and no import happens.
               taskList.Add(
                  client.VAppTemplateService.ImportVmAsVAppTemplate(computerName, MoHelper.ConvertToVersion<VirtualMachineInterop>(_vm), targetVdc, catalog,
                     _description, _computerName, _noCopy, _goldMaster, _runAsync));
            }
         }
         catch (CIException ex)
         {
            // Service errors are written as non-terminating errors, so later pipeline records are
            // still processed after one import fails.
            _messageHelper.WriteNonTerminatingError(ex);
         }
         catch (Exception ex)
         {
            // Any other exception is tagged with the connection id, so the error shows which
            // server it came from.
            MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
         }
      }

      private void ResumeVAppUpload(CIClient client, List<VIObjectCoreInterop> moList, List<TaskInterop> result)
      {
         try
         {
            CIVAppTemplateInterop vAppTemplate = null;
            if (!CommonUtil.IsEmpty(moList))
            {
               // The resume set resolves only VAppTemplate; if moList is empty the template stays
               // null and Name below throws, which the general catch reports as a non-terminating
               // error.
               vAppTemplate = moList[0] as CIVAppTemplateInterop;
            }

            // Confirmation messages
            var confirmationMessage = string.Format(Resources.Core_ImportCloudVAppTemplate_OVFResume_DoWork_ActionMessage, vAppTemplate.Name);
            var confirmationTarget = string.Format(Resources.Core_ImportCloudVAppTemplate_OVF_Target, vAppTemplate.Name);

            // Doing the job
            if (ShouldProcess(confirmationTarget, confirmationMessage))
            {
               // The Stopping callback lets the service check for Ctrl+C during a long upload;
               // SourcePath is passed as given, without ExpandPath, and may be null since it is
               // optional here.
               result.Add(
                  client.VAppTemplateService.ResumeVAppTemplateImport(
                  vAppTemplate,
                  _sourcePath,
                  _runAsync, () => Stopping));
            }
         }
         catch (CIException ex)
         {
            MessageHelper.WriteNonTerminatingError(ex);
         }
         catch (Exception ex)
         {
            MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
         }
      }

      private void ImportVAppFromOvf(CIClient client, List<VIObjectCoreInterop> moList, List<TaskInterop> result)
      {
         try
         {
            OrgVdcInterop orgVdc = null;
            if (!CommonUtil.IsEmpty(moList))
            {
               orgVdc = moList[0] as OrgVdcInterop;
            }

            // The name comes from the raw path before expansion, so ".\pkg\my_vApp.ovf" gives
            // "my_vApp" when -Name is absent.
            var name = _name ?? Path.GetFileNameWithoutExtension(_sourcePath);
            // A relative path resolves against the PowerShell current file-system location, not
            // the process working directory, which can differ.
            var ovfSource = ExpandPath(_sourcePath);
            // Checked before the confirmation prompt, so a missing file fails even under -WhatIf;
            // the error is terminating and is not caught by the catch blocks below.
            AssertFileExists(ovfSource);

            // Confirmation messages
            var confirmationMessage = string.Format(Resources.Core_ImportCloudVAppTemplate_OVF_DoWork_ActionMessage, name, _sourcePath);
            var confirmationTarget = string.Format(Resources.Core_ImportCloudVAppTemplate_OVF_Target, name);

            // Do the job
            var catalog = MoHelper.ConvertToVersion<CatalogInterop>(_catalog);
            if (catalog != null)
            {
               AssertSameClient(new[] { VIParameterSetNames.OrgVdc, VIParameterSetNames.Catalog }, client, new CIObjectInterop[] { catalog });
            }

            if (ShouldProcess(confirmationTarget, confirmationMessage))
            {
               result.Add(
                  client.VAppTemplateService.ImportVAppTemplate(
                     name,
                     ovfSource,
                     orgVdc,
                     catalog,
                     _runAsync, () => Stopping));
            }
         }
         catch (CIException ex)
         {
            MessageHelper.WriteNonTerminatingError(ex);
         }
         catch (Exception ex)
         {
            MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
         }
      }

      private static void AssertFileExists(string path)
      {
         // File.Exists returns false for directories and for paths it cannot read, so these also
         // report as not found.
         if (!File.Exists(path))
         {
            var ex = new FileNotFoundException(string.Format(Resources.Core_ImportCloudVAppTemplate_OVF_OvfSourceNotFound, path));
            throw ExceptionHelper.MakeDistributedTerminatingError<Exception>(ex);
         }
      }

      private string ExpandPath(string path)
      {
         string newPath;
         string drive;
         // IsPSAbsolute accepts PowerShell drive paths such as "C:\x.ovf" or provider drives;
         // anything else is joined to the current location.
         if (SessionState.Path.IsPSAbsolute(path, out drive))
         {
            newPath = path;
         }
         else
         {
            newPath = SessionState.Path.Combine(SessionState.Path.CurrentFileSystemLocation.Path, path);
         }

         return newPath;
      }
      #endregion
   }
}
