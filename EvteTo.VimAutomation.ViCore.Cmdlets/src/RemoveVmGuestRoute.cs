using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Removes a route from the system route table of a guest operating system.</para>
    /// <para type="description">The Remove-VMGuestRoute cmdlet removes an entry from the system route table of a guest operating system.</para>
    /// <para type="description">Use Get-VMGuestRoute cmdlet on the virtual machine to retrieve the routes in the system route table.</para>
    /// <para type="description">On Windows virtual machines EvteTo Tools and on Linux virtual machines Open VM Tools must be installed and running on the guest operating system.</para>
    /// <para type="description">The guest credentials must be authenticated by the guest operating system.</para>
    /// </summary>
    /// <example>
    /// <code>PS C:\> Get-VM myVM | Get-VMGuestRoute | Remove-VMGuestRoute</code>
    /// <para>In this example the command retrieves the system route table of myVM and removes all routes.</para>
    /// </example>

    [Cmdlet(VerbsCommon.Remove, "VMGuestRoute", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    public class RemoveVmGuestRoute : VmGuestNetworkBaseCmdlet
    {
        #region Parameters

        private VMGuestRoute[] _vmGuestRoute;

        /// <summary>
        /// <para type="description">Specifies the guest route entry that must be removed.</para>
        /// </summary>
        [Parameter(ValueFromPipeline = true, Mandatory = true, Position = 0)]
        [ValidateNotNullOrEmpty]
        public VMGuestRoute[] VMGuestRoute
        {
            get
            {
                return _vmGuestRoute;
            }
            set
            {
                _vmGuestRoute = value;
            }
        }

        #endregion

        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_vmGuestRoute);
            parameterName = "VMGuestRoute";
            // True means the Server parameter is used only to resolve names, and each route keeps
            // the connection of the VM it came from.
            isServerParameterObnOnly = true;
        }


        protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            // The guest login parameters are checked against this client before the first route is
            // touched. _vixLoginInfo, which the removal uses, depends on this step.
            TryValidateParameterListForClient(client);

            string actionMessage = Strings.Core_RemoveVmGuestRoute_DoWork_ActionMessage;
            string actionCaption = Strings.Core_RemoveVmGuestRoute_DoWork_ActionCaption;
            string message;
            foreach (VMGuestRouteInterop item in moList)
            {
                try
                {
                    // The confirmation message shows the VM id rather than route details, so
                    // several routes on one VM all show the same message.
                    message = string.Format(actionMessage, ((VMGuestRoute)item).VMId);
                    if (ShouldProcess(message, message, actionCaption))
                    {
                        // The route is removed inside the guest operating system using the guest
                        // credentials. The tools named in the help must be running in the guest,
                        // or this call throws and the route is reported as an error.
                        client.VmGuestService.RemoveVmGuestRoute(item, _vixLoginInfo);
                    }
                }
                catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                {
                    _messageHelper.WriteNonTerminatingError(ex);
                }
            }

            return new System.Collections.Generic.List<TaskInterop>();
        }
    }
}
