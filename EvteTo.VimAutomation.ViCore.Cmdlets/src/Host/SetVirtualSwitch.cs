/*
 * Reconfigures virtual switches: port count, uplink NICs and MTU. DoWork runs inside an
 * error-callback scope, asks for confirmation for each switch and calls the virtual network
 * service of that switch's own connection, writing any non-null result. Some errors become
 * non-terminating, so the remaining switches are still processed: connection and missing-object
 * errors reported through the callback, and host-not-connected and permission faults caught in the
 * loop. Any other error reported through the callback is thrown as terminating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorHandler = EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling.ErrorHandler;
using VimExceptionCore = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;


using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    [Cmdlet(VerbsCommon.Set, "VirtualSwitch", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    public class SetVirtualSwitch : BaseCmdlet
    {
        #region Cmdlet Parameters

        VirtualSwitch[] _virtualSwitch;

        /// <summary>
        /// NumPorts and Mtu each have a Specified flag because 0 is a valid input for both. An
        /// omitted value is sent to the service as null.
        /// </summary>
        int _numPorts;
        bool _numPortsSpecified;
        /// <summary>
        /// This is null when -Nic is omitted, and DoWork forwards it unchanged.
        /// </summary>
        string[] _nic;
        int _mtu;
        bool _mtuSpecified;
        /// <summary>
        /// Only ConnectionListFromParameter reads this.
        /// </summary>
        VIServer[] _server;

        /// <summary>
        /// Specifies the &lt;i&gt;virtual switch(s)&lt;/i&gt; that
        /// you want to configure.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true)]
        [ObnArgumentTransformation(typeof(VirtualSwitch))]
        [ViParameter(Mandatory = true)]
        [ValidateNotNull]
        public VirtualSwitch[] VirtualSwitch { get { return _virtualSwitch; } set { _virtualSwitch = value; } }

        /// <summary>
        /// Specifies the number of &lt;i&gt;ports&lt;/i&gt; in
        /// the virtual switch. Range of valid values is from 0
        /// to 1024.
        /// </summary>
        [Parameter(Position = 1)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, 1024)]
        public int NumPorts { get { return _numPorts; } set { _numPorts = value; _numPortsSpecified = true; } }

        /// <summary>
        /// Specifies the names of &lt;i&gt;physical network
        /// interface cards&lt;/i&gt; to associate with the virtual
        /// switch as uplinks.
        /// </summary>
        [Parameter(Position = 2)]
        [ValidateNotNull]
        public string[] Nic { get { return _nic; } set { _nic = value; } }

        /// <summary>
        /// Specifies the &lt;i&gt;MTU&lt;/i&gt; for the virtual switch.
        /// </summary>
        [Parameter(Position = 3)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, int.MaxValue)]
        public int Mtu { get { return _mtu; } set { _mtu = value; _mtuSpecified = true; } }

        /// <summary>
        /// Specifies the &lt;i&gt;servers&lt;/i&gt; on
        /// which to configure the virtual switch.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server { get { return _server; } set { _server = value; } }
        #endregion

        public SetVirtualSwitch()
        {
            _opName = Strings.Core_SetVirtualSwitch_OperationName;
            // The skipped names match the two value-type parameters whose setters set a Specified
            // flag.
            _parameterBackupHelper.SetPropertySkipList(new string[] {
                "NumPorts",
                "Mtu",
            });
        }

        #region VIObject collaborator implementation

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                // VMHost is the type declared here as affected, not VirtualSwitch.
                return new Type[] { typeof(ViCore.Types.V1.Inventory.VMHost) };
            }
        }

        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_virtualSwitch).ToArray();
            parameterName = "VirtualSwitch";
            isServerParameterObnOnly = false;
        }

        public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
        {
            get
            {
                // This passes the -Server value, which is null when the parameter is omitted, to
                // the base helper.
                return GetConnectionListFromParameter(_server);
            }
        }

        #endregion

        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // The scope is disposed when the using block exits, after the whole loop and the
            // return value have been produced.
            using (var errorHandlingScope = new ErrorCallbackScope(new CustomErrorCallback(ErrorCallback)))
            {
                // The foreach casts each element, unlike OfType, so every entry is taken as a
                // VirtualSwitchInterop.
                foreach (VirtualSwitchInterop vSwitch in moList)
                {
                    var actionMessage = string.Format(Strings.Core_SetVirtualSwitch_DoWork_ActionMessage, _opName, vSwitch.Name);
                    var actionCaption = Strings.Core_SetVirtualSwitch_DoWork_ActionCaption;
                    if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                    {
                        try
                        {
                            // The call uses the switch's own client rather than the client
                            // argument, so switches from different servers each reach their own
                            // server's service.
                            var result = vSwitch.Client.VirtualNetworkService.SetVirtualSwitch(vSwitch,
                                !_numPortsSpecified ? (int?)null : _numPorts,
                                _nic,
                                !_mtuSpecified ? (int?)null : _mtu);

                            // A null result writes nothing to the pipeline for this switch.
                            if (result != null)
                                WriteObject(result);
                        }
                        catch (HostNotConnected ex)
                        {
                            // The error is reported and the loop continues with the next switch
                            // instead of stopping.
                            _messageHelper.WriteNonTerminatingError(ex);
                        }
                        catch (NoPermission np)
                        {
                            _messageHelper.WriteNonTerminatingError(np);
                        }
                    }
                }
                return new List<TaskInterop>();
            }
        }

        /// <summary>
        /// Decides how each reported error is handled. ViServerConnectionException and
        /// ManagedObjectNotFound are written as non-terminating errors and the method returns true.
        /// Any other error is thrown as the terminating error that MakeDistributedTerminatingError
        /// builds.
        /// </summary>
        private bool ErrorCallback(VimExceptionCore error)
        {
            var errorIsTerminating = true;

            if (error is Sdk.Types.V1.ErrorHandling.VimException.ViServerConnectionException || error is ManagedObjectNotFound)
            {
                errorIsTerminating = false;
            }

            if (errorIsTerminating)
            {
                // Throwing here means the non-terminating write and the return below are never
                // reached for such errors.
                throw Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(error);
            }

            _messageHelper.WriteNonTerminatingError(error);
            return true;
        }
    }
}
