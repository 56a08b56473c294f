using System;
using System.Collections.Generic;
using System.Management.Automation;
using ObnHost = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    /// <summary>
    ///    <para>
    ///       <em>
    ///          Sets the host profile with the reference host.
    ///          Customization information that is already applied through the host profile is removed and replaced with the information from the reference host.
    ///       </em>
    ///    </para>
    ///    <para>
    ///       <em>
    ///          <code>Set-VMHostProfile</code> sets the host profile with the reference host.
    ///          Customization information that is already applied through the host profile is removed and replaced with the information from the reference host.
    ///          It is also possible to set the Name and Description of the host profile.
    ///       </em>
    ///    </para>
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "VMHostProfile",
        SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    public class SetVMHostProfile : BaseCmdlet
    {
        #region Public properties

        /// <summary>
        ///    <para type="description">
        ///       <em>Specifies the host profile that you want to set. Valid input types are <see cref="VMHostProfile"/> objects.</em>
        ///    </para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, Position = 2)]
        [ValidateNotNull]
        [ObnArgumentTransformation(typeof(VMHostProfile))]
        [ViParameter(Mandatory = true)]
        public VMHostProfile[] Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }
        private VMHostProfile[] _profile;

        /// <summary>
        ///    <para type="description">
        ///       <em>Specifies the Host Profile Name that you want to set. Valid input types are string values.</em>
        ///    </para>
        /// </summary>
        [Parameter(Position = 0)]
        [ValidateNotNull]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name;

        /// <summary>
        ///    <para type="description">
        ///       <em>Specifies the host profile Description that you want to set. Valid input types are string values.</em>
        ///    </para>
        /// </summary>
        [Parameter]
        [ValidateNotNull]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        private string _description;

        /// <summary>
        ///    <para type="description">
        ///       <em>Specifies the host that you want to use as a reference. Valid input types are <see cref="VMHost"/> objects.</em>
        ///    </para>
        /// </summary>
        [Parameter(Position = 1)]
        [ValidateNotNull]
        [ObnArgumentTransformation(typeof(ObnHost))]
        [ProviderContext]
        [VmHostContextParameter]
        public ObnHost ReferenceHost
        {
            get { return _referenceHost; }
            set { _referenceHost = value; }
        }
        /// <summary>
        /// The reference host starts as the default-host placeholder rather than null, so an
        /// omitted -ReferenceHost still passes a value to the service call.
        /// </summary>
        private ObnHost _referenceHost = DefaultVmHostValue.Instance;

        /// <summary>
        /// <para type="description">Specifies the server on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default server.</para>
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }
        private VIServer[] _server;
        #endregion

        public SetVMHostProfile()
        {
            _opName = Strings.Core_SetVMHostProfile_OperationName;
        }

        /// <summary>
        /// Summary of action performed by this cmdlet
        /// </summary>
        protected override Type[] AffectedObjectTypes
        {
            get { return new[] { typeof(ObnHost) }; }
        }

        /// <summary>
        /// Gets the MOs from the Profile parameter
        /// </summary>
        /// <param name="moList"></param>
        /// <param name="parameterName"></param>
        /// <param name="isServerParameterObnOnly"></param>
        protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Converts the pipeline profile objects to their interop form; the base cmdlet then
            // groups them by server and hands them to DoWork.
            moList = MoHelper.ConvertToVersion<VMHostProfileInterop>(_profile).ToArray();
            parameterName = "Profile";
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Modifies the MOs in the <paramref name="moList"/> list
        /// </summary>
        /// <param name="client">A VIAutomation client object used to run the cmdlet.</param>
        /// <param name="moList">The list of VMHostProfile MOs.</param>
        protected override List<TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            string caption;
            string action;

            // The callback scope covers the whole loop, so any error raised while setting a
            // profile goes through ErrorCallback, which decides whether it ends the run.
            using (ErrorCallbackScope scope = new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
            {
                foreach (VMHostProfileInterop profile in moList)
                {
                    action = string.Format(Strings.Core_SetVMHostProfile_DoWork_ActionMessage,
                                           _opName, profile.Name);
                    caption = Strings.Core_SetVMHostProfile_DoWork_ActionCaption;

                    // Each profile gets its own ShouldProcess prompt, so -WhatIf and -Confirm act
                    // on each one separately and a declined profile is skipped.
                    if (ShouldProcess(action, action, caption))
                    {
                        try
                        {
                            // Name and Description are passed as-is, so they can still be null
                            // when the user leaves them out.
                            WriteObject(
                                client.SystemManagementService.SetVMHostProfile(
                                    profile, _name, _description, MoHelper.ConvertToVersion<VMHostInterop>(_referenceHost)));
                        }
                        catch (VimException exception)
                        {
                            // A VimException thrown by the call is passed to the error service
                            // here and the loop moves on to the next profile.
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
                        }
                    }
                }
            }
            // This call produces no tasks to wait for, so the list is always empty.
            return new List<TaskInterop>();
        }

        /// <summary>
        /// Errors tied to the reference host end the whole command, because every remaining profile
        /// would fail against the same host. Any other error is written as non-terminating, and
        /// true is returned so processing goes on.
        /// </summary>
        private bool ErrorCallback(VimException error)
        {
            bool terminalError = false;
            if (ReferenceHost != null)
            {
                if (error is ViServerConnectionException)
                {
                    // A connection error counts as terminal only when it comes from the server
                    // connection that owns the reference host.
                    terminalError |= error
                                      .ConnectionId ==
                                      EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.GetConnectionDn(
                                          ReferenceHost.Uid);
                }

                ManagedObjectNotFound notFoundError = error as ManagedObjectNotFound;
                if (notFoundError != null)
                {
                    // A not-found error counts as terminal only when the missing object is the
                    // reference host itself.
                    terminalError |= notFoundError.Obj == ReferenceHost.Id;
                }
            }

            if (terminalError)
            {
                // This throws, so the return below is reached only for errors that do not end the
                // command.
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(error);
            }

            // An error not caused by the VmHost. The operation failed for a different reason. Log it and continue.
            _messageHelper.WriteNonTerminatingError(error);
            return true;
        }
    }
}
