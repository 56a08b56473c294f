/*
 * Imports a virtual machine into the cloud, either as a new vApp in an organization VDC (the
 * "Default" parameter set) or into an existing vApp. GetMoListFromCmdletParameter converts
 * whichever target object the active set binds into the interop form. DoWork takes the first
 * element of that list and routes it by set to ImportVmAsVApp or ImportVmIntoVApp. Each of those
 * asks ShouldProcess, calls the vApp service with the VM, computer name, no-copy and async flags,
 * and collects the returned task. Failures are written as non-terminating errors, so the cmdlet
 * keeps running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ViInterop = EvteTo.VimAutomation.ViCore.Interop.V1;
using SdkInterop = EvteTo.VimAutomation.Sdk.Interop.V1;
using ViTypes = EvteTo.VimAutomation.ViCore.Types.V1;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    [Cmdlet(VerbsData.Import, "CIVApp", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    [OutputType(typeof(CIVApp))]
    public class ImportCIVApp : CIBaseCmdlet
    {
        #region private fields
        /// <summary>
        /// These set names are used both in the parameter attributes and in the switches that route
        /// the work, so they must stay in step.
        /// </summary>
        private const string DefaultParamSet = "Default";
        private const string ImportIntoExistingVAppParamSet = "importIntoExistingVApp";

        private ViTypes.Inventory.VirtualMachine _vm;
        private string _computerName;
        private string _name;
        private string _description;
        private OrgVdc _orgVdc;
        private CIServer[] _server;
        private SwitchParameter _noCopy;
        private CIVApp _vApp;

        /// <summary>
        /// False unless -RunAsync is given; it is read by ShouldRunAsync and also passed to the
        /// service calls.
        /// </summary>
        private SwitchParameter _runAsync = false;

        #endregion

        #region Parameters

        /// <summary>
        /// VM to import as vApp
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
        [ValidateNotNullOrEmpty()]
        public VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine VM
        {
            get { return _vm; }
            set { _vm = value; }
        }

        /// <summary>
        /// Sets the guest OS computer name of the imported VM.
        /// </summary>
        [Parameter]
        public String ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [Parameter(ParameterSetName = DefaultParamSet)]
        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Name of the new vApp
        /// </summary>
        [Parameter(ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty()]
        public String Name
        {
            // When left unset, ImportVmAsVApp names the new vApp after the VM.
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Attempts to move the vm instead of cloning it, will fail to move if the VM is powered on.
        /// </summary>
        [Parameter]
        public SwitchParameter NoCopy
        {
            get { return _noCopy; }
            set { _noCopy = value; }
        }

        /// <summary>
        /// When set, cmdlet will return the task object without waiting for the task to complete
        /// </summary>
        [Parameter]
        public new SwitchParameter RunAsync
        {
            get { return _runAsync; }
            set { _runAsync = value; }
        }

        /// <summary>
        /// One or more EvteTo vCloud Server objects on which to run the present cmdlet.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public new CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }
        /// <summary>
        /// Virtual Datacenter on which to import this vApp into.
        /// </summary>
        [Parameter(Mandatory = true,
            ValueFromPipeline = true,
            ParameterSetName = DefaultParamSet)]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true, ParameterSetName = DefaultParamSet)]
        [Alias("Vdc")]
        [ObnArgumentTransformation(typeof(OrgVdc))]
        [ValidateNotNullOrEmpty]
        public OrgVdc OrgVdc
        {
            get { return _orgVdc; }
            set { _orgVdc = value; }
        }

        /// <summary>
        /// Target vApp for the importIntoExistingVApp set; like OrgVdc it accepts pipeline input,
        /// which PowerShell binds by the type of the piped object.
        /// </summary>
        [Parameter(Mandatory = true,
            ValueFromPipeline = true,
            ParameterSetName = ImportIntoExistingVAppParamSet)]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameter(Mandatory = true, ParameterSetName = ImportIntoExistingVAppParamSet)]
        [ObnArgumentTransformation(typeof(CIVApp))]
        [ValidateNotNullOrEmpty]
        public CIVApp VApp
        {
            get { return _vApp; }
            set { _vApp = value; }
        }
        #endregion

        /// <summary>
        /// Reports the -RunAsync switch, which hides the base class member, through the base
        /// class's async hook.
        /// </summary>
        protected override bool ShouldRunAsync
        {
            get
            {
                return _runAsync;
            }
        }

        /// <summary>
        /// Builds the target list from the parameter bound in the active set and returns the
        /// parameter name that supplied it; both stay null when nothing was bound.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(
            out IList<SdkInterop.VIObjectCoreInterop> moList,
            out string parameterName,
            out bool isServerParameterObnOnly)
        {
            var viObjectCoreInteropList = new List<SdkInterop.VIObjectCoreInterop>();
            moList = null;
            parameterName = null;
            switch (ParameterSetName)
            {
                case DefaultParamSet:
                    if (!CommonUtil.IsEmpty(OrgVdc))
                    {
                        parameterName = "OrgVdc";
                        viObjectCoreInteropList.Add(MoHelper.ConvertToVersion<SdkInterop.VIObjectCoreInterop>(OrgVdc));
                    }
                    break;

                case ImportIntoExistingVAppParamSet:
                    if (!CommonUtil.IsEmpty(VApp))
                    {
                        parameterName = "VApp";
                        viObjectCoreInteropList.Add(MoHelper.ConvertToVersion<SdkInterop.VIObjectCoreInterop>(VApp));
                    }
                    break;
            }
            // An empty result is returned as null rather than as an empty array.
            if (viObjectCoreInteropList.Count != 0)
            {
                moList = viObjectCoreInteropList.ToArray();
            }
            // False means the Server parameter is not restricted to object-by-name use.
            isServerParameterObnOnly = false;
        }

        protected override List<TaskInterop> DoWork(
            CIClient client,
            List<SdkInterop.VIObjectCoreInterop> moList)
        {
            // Only one target object is bound to the parameter set, so we take the first element of the
            // moList as our subject instance.
            OrgVdcInterop organizationVdc = null;
            CIVAppInterop vApp = null;

            // The two casts leave one variable null: an OrgVdc target fills organizationVdc and a
            // vApp target fills vApp.
            if (!CommonUtil.IsEmpty(moList))
            {
                organizationVdc = moList[0] as OrgVdcInterop;
                vApp = moList[0] as CIVAppInterop;
            }

            var taskList = new List<TaskInterop>();
            // Each branch adds at most one task, and only when ShouldProcess agrees and the
            // service call succeeds.
            switch (ParameterSetName)
            {
                case DefaultParamSet:
                    ImportVmAsVApp(client, taskList, organizationVdc);
                    break;
                case ImportIntoExistingVAppParamSet:
                    ImportVmIntoVApp(client, taskList, vApp);
                    break;
            }

            return taskList;
        }

        /// <summary>
        /// Uses the VM name and the target vApp's name in the confirmation prompt; a call that
        /// throws adds no task.
        /// </summary>
        private void ImportVmIntoVApp(
            CIClient client,
            List<TaskInterop> taskList,
            CIVAppInterop vApp)
        {
            var actionMessage = string.Format(Resources.Strings.Core_ImportCloudVApp_VMIntoVapp_DoWork_ActionMessage,
                                              _vm.Name, vApp.Name);
            var target = string.Format(Resources.Strings.Core_ImportCloudVApp_DoWork_Target, _vm.Name);
            if (ShouldProcess(target, actionMessage))
            {
                try
                {
                    // The VM is converted to its interop form before being passed, and -NoCopy and
                    // -RunAsync are forwarded as given.
                    taskList.Add(
                        client.VAppService.ImportVmIntoVApp(MoHelper.ConvertToVersion<ViInterop.Inventory.VirtualMachineInterop>(_vm),
                                                  vApp, _computerName, _noCopy, _runAsync));
                }
                catch (CIException vimException)
                {
                    // Cloud exceptions are written through the instance helper; any other
                    // exception goes through the static helper tagged with the connection id.
                    _messageHelper.WriteNonTerminatingError(vimException);
                }
                catch (Exception exception)
                {
                    MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
                }
            }
        }

        private void ImportVmAsVApp(
            CIClient client,
            List<TaskInterop> taskList,
            OrgVdcInterop organizationVdc)
        {
            // For example, with no -Name and a VM called "web01", the new vApp is also named
            // "web01"; a given Name cannot be empty because of its validation attribute.
            var vAppName = _name ?? _vm.Name;

            var actionMessage = string.Format(Resources.Strings.Core_ImportCloudVApp_VM_DoWork_ActionMessage,
                                              _vm.Name, vAppName);
            var target = string.Format(Resources.Strings.Core_ImportCloudVApp_DoWork_Target, _vm.Name);
            // With -WhatIf the prompt text is produced but nothing is imported, and the task list
            // stays empty.
            if (ShouldProcess(target, actionMessage))
            {
                try
                {
                    // The target VDC comes from DoWork and may be null if no target was bound.
                    taskList.Add(
                        client.VAppService.ImportVmAsVApp(MoHelper.ConvertToVersion<ViInterop.Inventory.VirtualMachineInterop>(_vm),
                                                          _computerName, _description, vAppName, _noCopy,
                                                          organizationVdc, _runAsync)
                        );
                }
                catch (CIException vimException)
                {
                    // CIException is caught before the general Exception so that it reaches its
                    // own handler.
                    _messageHelper.WriteNonTerminatingError(vimException);
                }
                catch (Exception exception)
                {
                    MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
                }
            }
        }
    }
}
