using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Interop.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// The Set-DrsRule cmdlet updates an EvteTo DRS existing rule. This cmdlet changes name, activity status or adds
    /// (if it is existing, it will be updated with new values) Virtual machines to participate in a rule.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If you need to change the Type of an existing EvteTo DRS rule, it will be easier to delete and recreate the rule.
    /// </para>
    /// </remarks>
    /// <example>
    ///  <code>PS C:\> Get-DrsRule -Cluster "Cluster-01" -Name "Rule-01" | Set-DrsRule -Enabled:$false</code>
    ///  <para>This command disables the rule "Rule-01" on the cluster "Cluster-01".</para>
    /// </example>
    /// <example>
    ///  <code>PS C:\> Get-DrsRule -Cluster "Cluster-01" -Name "Rule-01" | Set-DrsRule -VM "VM-01", "VM-03"</code>
    ///  <para>Assumption - The rule does not exist or it already has virtual machines attached.
    ///  This command associates the virtual machines "VM-01" and "VM-03" with the DrsRule
    ///  object "Rule-01" on the cluster "Cluster-01".</para>
    /// </example>
    /// <example>
    ///  <code>PS C:\> Get-DrsRule -Cluster "Cluster-01" -Name "Rule-01" | Set-DrsRule -VM "VM-05", "VM-07"</code>
    ///  <para>Assumption - The rule already has virtual machines attached.
    ///  This command modifies the list of participating VMs. After the execution of the command
    ///  rule "Rule-01" will have only VMs "VM-05" and "VM-07".</para>
    /// </example>
    /// <example>
    ///  <code>PS C:\> Get-DrsRule -Cluster Cluster-01 -Name Rule-01 | Set-DrsRule -VM (Get-Cluster Cluster-01 | Get-Folder | Get-VM)</code>
    ///  <para>Assumption - The rule already has virtual machines attached.
    ///  This command modifies the list of participating VMs.
    ///  All virtual machines from the "Cluster-01" cluster will be attached to the rule.</para>
    /// </example>
    [Cmdlet(VerbsCommon.Set, "DrsRule", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
    public class SetDrsRule : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Properties
        /// <summary>
        /// Specifies the DRS rules to be updated.
        /// </summary>
        [Parameter(Position = 1, ValueFromPipeline = true, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public DrsRule[] Rule
        {
            get { return _rule; }
            set { _rule = value; }
        }
        DrsRule[] _rule;

        /// <summary>
        /// Specifies the new name for the object to which this cmdlet applies.
        /// </summary>
        [Parameter]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        string _name;

        /// <summary>
        /// Specifies the new value for the "Enabled" property of the affected rule.
        /// </summary>
        [Parameter(Position = 0)]
        [ValidateNotNullOrEmpty]
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                _enabledSpecified = true;
            }
        }
        bool _enabled;
        /// <summary>
        /// The flag lets DoWork pass null when -Enabled was omitted. Without it, a rename alone
        /// would also disable the rule, because the field defaults to false.
        /// </summary>
        bool _enabledSpecified = false;

        /// <summary>
        /// Specifies the new list of virtual machines participating in the rule.
        /// If this operation is needed, the rule should already have some virtual
        /// machines attached.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(new Type[] { typeof(VirtualMachine) })]
        [ValidateNotNullOrEmpty]
        public VirtualMachine[] VM
        {
            get { return _vm; }
            set { _vm = value; }
        }
        VirtualMachine[] _vm;

        /// <summary>
        /// Specifies whether this cmdlets runs as an asynchronous task.
        /// </summary>
        [Parameter]
        public SwitchParameter RunAsync
        {
            get { return _runAsync; }
            set { _runAsync = value; }
        }
        bool _runAsync = false;

        /// <summary>
        /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the
        /// default servers. For more information about default servers, see the description of Connect-VIServer.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
        public VIServer[] Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
            }
        }
        VIServer[] _server;

        #endregion

        #region Constructors
        public SetDrsRule()
        {
            // Enabled is left out of the parameter backup. Its value is read only through _enabled
            // and _enabledSpecified.
            _parameterBackupHelper.SetPropertySkipList("Enabled");
        }
        #endregion

        #region Cmdlet Implementation
        protected override bool ShouldRunAsync
        {
            get { return _runAsync; }
        }

        protected override Type[] AffectedObjectTypes
        {
            get { return null; }
        }

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            // When -VM is omitted, no check runs and the rule's member list is passed as null.
            if (_vm != null)
            {
                // Check for duplicate values in the input
                List<string> encounteredVMIds = new List<string>();
                // Machines are compared by Id, not by name. For example, VM-01 given twice, or two
                // objects with the same Id, stops the command before any rule changes. The first
                // repeat raises the error.
                foreach (VirtualMachine vm in _vm)
                {
                    if (encounteredVMIds.Contains(vm.Id))
                    {
                        throw ExceptionHelper.MakeDistributedTerminatingError(
                            ExceptionHelper.CreateClientSideException("Core_NewDrsRule_TryValidateParameterList_VMConflict",
                            ErrorCategory.InvalidArgument, null, null, typeof(VimException), ResourceHelper.ResourceService));
                    }
                    encounteredVMIds.Add(vm.Id);
                }
            }
            // Returning true here is the only outcome. Invalid input leaves this method by the
            // thrown terminating error instead.
            return true;
        }

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            parameterName = "Rule";
            // The converted rules are passed without copying, unlike the other Set cmdlets.
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_rule);
            // Rules are not resolved by name through Server. Server is used only through
            // ConnectionListFromParameter.
            isServerParameterObnOnly = false;
        }

        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                // The connections come directly from the Server parameter. When Server is null,
                // the helper decides which connections to use.
                return EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet.GetConnectionListFromParameter(this.Server);
            }
        }
        #endregion
        #region Visitor Support

        /// <summary>
        /// Allows a visitor to do work with concrete types without using conditional static cast.
        /// Specifically interested in Work Processing.
        /// </summary>
        protected override List<TaskInterop> DoWork(VimAutomation.ViCore.Interop.V1.VIAutomation client, List<VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            var result = new List<TaskInterop>();

            var activity = Resources.Strings.Core_SetDrsRule_DoWork_ActionCaption;

            foreach (DrsRuleInterop item in moList)
            {
                try
                {
                    // The message is built inside the try, so a failure here is reported like a
                    // failed update and the loop continues.
                    var activityMessage = string.Format(Resources.Strings.Core_SetDrsRule_DoWork_ActionMessage,
                                                            Resources.Strings.Core_SetDrsRule_OperationName, item.Name);
                    if (ShouldProcess(activityMessage, activityMessage, activity))
                    {
                        // Name, Enabled and VM are all optional. A null member list is passed as
                        // null, and a given list replaces the rule's current members rather than
                        // adding to them.
                        TaskInterop taskId = client.ComputeResourceService.SetDrsRule(
                                            item, _name, _enabledSpecified ? (bool?)_enabled : null, EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<VirtualMachineInterop>(_vm), ShouldRunAsync);
                        // A null task is skipped, so the result may hold fewer tasks than rules
                        // were confirmed.
                        if (taskId != null)
                        {
                            result.Add(taskId);
                        }
                    }
                }
                catch (VimException ex)
                {
                    _messageHelper.WriteNonTerminatingError(ex);
                }
                catch (Exception ex)
                {
                    // Any other exception is also made non-terminating and tagged with this
                    // client's connection, so the remaining rules are still processed.
                    MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);                    
                }
            }
            return result;
        }
        #endregion
    }
}
