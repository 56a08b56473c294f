/*
 * Runs a script inside the guest operating system of each selected virtual machine and returns one
 * task per run. The cmdlet's parameters are kept in fields.
 * TryValidateParameterList_OnBeginProcessing folds any host and guest PSCredential into the
 * separate user and password fields. DoWork then checks the guest credentials against the client
 * and, for each VM confirmed by ShouldProcess, passes a snapshot of those fields to
 * VmGuestService.RunScriptInGuest. A failure on one VM is written as a non-terminating error, so
 * the remaining VMs are still processed.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsLifecycle.Invoke, "VMScript", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class InvokeVmScript : BaseCmdlet
   {
      private VirtualMachine[] _vm = DefaultVmValue.ArrayInstance;
      private string _scriptText;
      private PSCredential _hostCredential;
      private string _hostUser;
      private SecureString _hostPassword;
      private PSCredential _guestCredential;
      private string _guestUser;
      private SecureString _guestPassword;
      /// <summary>
      /// Default wait for guest tools, in seconds. The ToolsWaitSecs range check allows 0 up to
      /// Int32.MaxValue, so negative values are rejected before they reach this field.
      /// </summary>
      private int _toolsWaitSecs = 20;
      private ScriptType _scriptType;
      /// <summary>
      /// Set only by the ScriptType setter. It separates an explicit value from the enum's default
      /// value, which the field also holds when the parameter is omitted.
      /// </summary>
      private bool _scriptTypeSpecified;
      private SwitchParameter _runAsync = false;
      private VIServer[] _server;

      public InvokeVmScript()
      {
         _opName = "Invoke-VMScript";
         // ScriptType is put on the backup helper's skip list. Its setter also sets
         // _scriptTypeSpecified, so it is not a plain field copy like the other parameters.
         _parameterBackupHelper.SetPropertySkipList("ScriptType");
      }

      [Parameter(Position = 0)]
      [ViParameter(Mandatory = true)]
      public string ScriptText
      {
         get
         {
            return _scriptText;
         }
         set
         {
            _scriptText = value;
         }
      }

      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [ProviderContext(AcceptableType = typeof(VirtualMachine))]
      public VirtualMachine[] VM
      {
         get
         {
            return _vm;
         }
         set
         {
            _vm = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [Alias("HC")]
      public PSCredential HostCredential
      {
         get
         {
            return _hostCredential;
         }
         set
         {
            _hostCredential = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [Alias("HU")]
      public string HostUser
      {
         get
         {
            return _hostUser;
         }
         set
         {
            _hostUser = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [Alias("HP")]
      [SecureStringArgumentTransformation]
      public SecureString HostPassword
      {
         get
         {
            return _hostPassword;
         }
         set
         {
            _hostPassword = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [Alias("GC")]
      public PSCredential GuestCredential
      {
         get
         {
            return _guestCredential;
         }
         set
         {
            _guestCredential = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [Alias("GU")]
      public string GuestUser
      {
         get
         {
            return _guestUser;
         }
         set
         {
            _guestUser = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [Alias("GP")]
      [SecureStringArgumentTransformation]
      public SecureString GuestPassword
      {
         get
         {
            return _guestPassword;
         }
         set
         {
            _guestPassword = value;
         }
      }

      [Parameter]
      [ViParameter(Mandatory = false)]
      [ValidateRange(0, Int32.MaxValue)]
      public int ToolsWaitSecs
      {
         get
         {
            return _toolsWaitSecs;
         }
         set
         {
            _toolsWaitSecs = value;
         }
      }

      [Parameter]
      [ViParameter]
      [ValidateNotNull]
      public ScriptType ScriptType
      {
         get
         {
            return _scriptType;
         }
         set
         {
            _scriptType = value;
            // Any assignment counts as specified, even one equal to the enum's default value.
            _scriptTypeSpecified = true;
         }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get
         {
            return _runAsync;
         }
         set
         {
            _runAsync = value;
         }
      }

      #region Server-related Parameters

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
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

      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         // Connections come only from the Server parameter. A null Server is passed on to
         // GetConnectionListFromParameter as it is.
         get { return GetConnectionListFromParameter(Server); }
      }

      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      #endregion

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Parameter name "VM" is handed back so the base class can report problems against the
         // user-facing parameter.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vm);

         parameterName = "VM";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         // An empty array means the cmdlet declares no affected object types.
         get { return new Type[0]; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();

         // Runs once per DoWork call, before the loop. Because the user and password are passed by
         // ref, this call may replace _guestUser and _guestPassword for every VM that follows.
         SharedParameterHelper.TryValidateGuestCredentials(client, null, ref _guestUser, ref _guestPassword, Host.UI);

         foreach (VirtualMachineInterop vm in moList)
         {
            try
            {
               // With -WhatIf, or when the user declines, no script is run for this VM and it adds
               // nothing to the result.
               if (ShouldProcess(vm.Name, _opName))
               {
                  VmGuestService vmGuestService = client.VmGuestService;
                 VirtualMachineInterop vmInterop = vm;
                 string scriptText = _scriptText;
                 string hostUser = _hostUser;
                 SecureString hostPassword = _hostPassword;
                 string guestUser = _guestUser;
                 SecureString guestPassword = _guestPassword;
                 int toolsWaitSecs = _toolsWaitSecs;
                 // Null goes to the service when the user did not set -ScriptType. For example,
                 // omitting it passes null, while -ScriptType with the default enum value passes
                 // that value.
                 ScriptType? scriptType = _scriptTypeSpecified ? (ScriptType?) _scriptType : null;
                 TaskInterop task = vmGuestService.RunScriptInGuest(vmInterop, scriptText, hostUser, hostPassword, guestUser, guestPassword, toolsWaitSecs, scriptType);

                  // Only non-null tasks are returned, so the result may hold fewer entries than
                  // moList.
                  if (task != null)
                     result.Add(task);
               }
            }
            catch (Sdk.Types.V1.ErrorHandling.VimException.VimException e)
            {
               _messageHelper.WriteNonTerminatingError(e);
            }
            catch (Exception e)
            {
               MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
            }
         }

         return result;
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Host credentials are checked only when a host credential or host user was given. With
         // invalidateUsername set, the helper may rewrite _hostUser and _hostPassword.
         if (_hostCredential != null || _hostUser != null)
         {
            SharedParameterHelper.TryValidateCredential(_hostCredential, ref _hostUser, ref _hostPassword, "host", invalidateUsername: true, ui: Host.UI); 
         }
         // Guest credentials are always merged, so a GuestCredential fills _guestUser and
         // _guestPassword before DoWork validates them.
         SharedParameterHelper.MergeCredential(_guestCredential, ref _guestUser, ref _guestPassword, "guest");
      }
   }
}
