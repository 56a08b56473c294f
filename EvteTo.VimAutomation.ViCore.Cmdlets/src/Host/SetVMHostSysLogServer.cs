/*
 * Sets the syslog server on one or more hosts. The property setters record whether SysLogServer
 * and SysLogServerPort were bound, and TryValidateParameterListEx_OnProcessRecord uses those flags
 * to check that the port comes from exactly one place. DoWork then visits each host in the mo
 * list, asks ShouldProcess, and writes the result of the system management service call for that
 * host. GetSysLogServer supplies the endpoint for that call, adding the separate port to an
 * endpoint that has none. A Vim error on one host is reported without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using SdkExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.Set, "VMHostSysLogServer", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVMHostSysLogServer : BaseCmdlet
   {
      /// <summary>
      /// Bound endpoint. It may carry its own port, or leave Port null, in which case
      /// SysLogServerPort has to supply it.
      /// </summary>
      private NamedIPEndPoint _sysLogServer;
      private int _sysLogServerPort;
      /// <summary>
      /// These flags tell an explicit binding apart from the field defaults (null and 0), and
      /// validation depends on them.
      /// </summary>
      private bool _sysLogServerPortSpecified;
      private bool _sysLogServerSpecified;

      private VIServer[] _server;
      /// <summary>
      /// Starts from a framework default value rather than being left unassigned.
      /// </summary>
      private VMHost[] _vmHost = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;

      public SetVMHostSysLogServer()
      {
         // SysLogServerPort is put on the parameter backup helper's skip list by name, so this
         // string matches the property name declared below.
         _parameterBackupHelper.SetPropertySkipList("SysLogServerPort");
      }
      #region Parameters
      #region VirtualParameters
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [NamedIPEndPointTransformation]
      public NamedIPEndPoint SysLogServer
      {
         [DebuggerStepThrough]
         get
         {
            return _sysLogServer;
         }
         set
         {
            _sysLogServer = value;
            // The flag is set even when the bound value is null, so an explicit null still passes
            // the first validation check.
            _sysLogServerSpecified = true;
         }
      }
      #endregion

      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ProviderContext]
      [ObnArgumentTransformation(typeof(VMHost))]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [Alias("Host")]
      [VmHostContextParameter]
      public VMHost[] VMHost
      {
         [DebuggerStepThrough]
         get { return _vmHost; }
         [DebuggerStepThrough]
         set { _vmHost = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = false)]
      [ValidateRange(1, 65535)]
      public int SysLogServerPort
      {
         [DebuggerStepThrough]
         get
         {
            return _sysLogServerPort;
         }
         set
         {
            _sysLogServerPort = value;
            // Range 1-65535 is enforced at binding, and the flag lets validation tell an explicit
            // port from the default 0.
            _sysLogServerPortSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         [DebuggerStepThrough]
         set { _server = value; }
      }
      #endregion

      #region Overrides of BaseCmdlet
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Necessary to preserve derived object names for provider context.
         moList = VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Fails when SysLogServer was never bound or was bound with an empty Host. A null
         // endpoint passes this check and is handled in the else branch.
         if ((!_sysLogServerSpecified) || (_sysLogServer != null && string.IsNullOrEmpty(_sysLogServer.Host)))
         {
            throw new ParameterBindingException(Strings.Core_SetVMHostSysLogServer_TryValidateParameterList_UnspecifiedSysLogServer);
         }

         if (_sysLogServer != null)
         {
            // The port must come from exactly one place. An endpoint with Port 514 plus
            // -SysLogServerPort 514 fails here, and an endpoint without a port and no
            // -SysLogServerPort fails in the next check.
            if (_sysLogServerPortSpecified && _sysLogServer.Port != null)
            {
               throw new ParameterBindingException(Strings.Core_SetVMHostSysLogServer_TryValidateParameterList_PortSpecifiedTwice);
            }
            if (_sysLogServer.Port == null && (!_sysLogServerPortSpecified))
            {
               string errorMessage = Strings.Core_SetVMHostSysLogServer_TryValidateParameterList_PortNotSpecified;
               throw new ParameterBindingException(errorMessage);
            }
         }
         else
         {
            // A null endpoint has no host to attach a port to, so -SysLogServerPort is rejected.
            if (_sysLogServerPortSpecified)
            {
               throw new ParameterBindingException(Strings.Core_SetVMHostSysLogServer_TryValidateParameterList_PortMustNotBeSpecified);
            }
         }

         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_SetVMHostSysLogServer_DoWork_ActionCaption;
         foreach (VMHostInterop host in moList)
         {
            // The message shows the endpoint as it was bound, not the merged one that
            // GetSysLogServer builds.
            string actionMessage = string.Format(Strings.Core_SetVMHostSysLogServer_DoWork_ActionMessage, host.Name, _sysLogServer);
            if(ShouldProcess(actionMessage,actionMessage,actionCaption))
            {
               try
               {
                  // Each host's result is written to the pipeline at once rather than returned as
                  // a task.
                  WriteObject(client.SystemManagementService.SetVmHostSysLogServer(host, GetSysLogServer()));
               }
               catch (Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
               {
                  // Only VimException is caught, and it is written as non-terminating, so a
                  // failure on one host does not end the loop over the rest.
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }

         // Empty, because output has already been written per host.
         return new List<TaskInterop>();
      }

      private NamedIPEndPoint GetSysLogServer()
      {
         // Traced: a host-only endpoint with SysLogServerPort 514 yields a new endpoint with that
         // host and port 514. An endpoint with its own port is returned unchanged, and null stays
         // null. Validation guarantees that the port field was set in the first case.
         return _sysLogServer != null ?
                _sysLogServer.Port == null
                   ? new NamedIPEndPoint(_sysLogServer.Host, _sysLogServerPort)
                   : _sysLogServer
                : null;
      }

      #endregion
   }
}
