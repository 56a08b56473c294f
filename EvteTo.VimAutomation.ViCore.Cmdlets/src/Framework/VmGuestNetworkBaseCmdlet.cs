/*
 * Base for cmdlets that log in to a VM guest and, optionally, its host. All user, password and
 * wait-time parameters are stored in one VixLoginInfoInterop, which is created in the constructor
 * with ToolsWaitSecs set to 20. At begin-processing, host credentials are validated only when a
 * host credential or host user was given. Guest credentials are always merged from GuestCredential
 * and GuestUser/GuestPassword, and the results are written back into the login info. Derived
 * classes can call TryValidateParameterListForClient with a client to check the guest credentials
 * against that connection.
 */
using System;
using System.Management.Automation;
using System.Security;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public abstract class VmGuestNetworkBaseCmdlet : BaseCmdlet
   {
      /// <summary>
      /// Every login parameter setter writes straight into this object, so it must exist before
      /// PowerShell binds parameters. Without it, binding would throw NullReferenceException.
      /// </summary>
      protected VixLoginInfoInterop _vixLoginInfo;

      /// <summary>
      /// The credential objects are kept apart and folded into _vixLoginInfo only during
      /// begin-processing.
      /// </summary>
      protected PSCredential _guestCredential;
      protected PSCredential _hostCredential;

      [Parameter]
      public int ToolsWaitSecs { get { return _vixLoginInfo.ToolsWaitSecs; } set { _vixLoginInfo.ToolsWaitSecs = value; } }

      [SecureStringArgumentTransformation]
      [Parameter]
      public SecureString GuestPassword { get { return _vixLoginInfo.GuestPassword; } set { _vixLoginInfo.GuestPassword = value; } }

      [Parameter]
      public string GuestUser { get { return _vixLoginInfo.GuestUser; } set { _vixLoginInfo.GuestUser = value; } }

      [Parameter]
      public PSCredential GuestCredential { get { return _guestCredential; } set { _guestCredential = value; } }

      [SecureStringArgumentTransformation]
      [Parameter]
      public SecureString HostPassword { get { return _vixLoginInfo.HostPassword; } set { _vixLoginInfo.HostPassword = value; } }

      [Parameter]
      public string HostUser { get { return _vixLoginInfo.HostUser; } set { _vixLoginInfo.HostUser = value; } }

      [Parameter]
      public PSCredential HostCredential { get { return _hostCredential; } set { _hostCredential = value; } }

      public VmGuestNetworkBaseCmdlet()
         : base()
      {
         _vixLoginInfo = new VixLoginInfoInterop();
         // This is the default wait when ToolsWaitSecs is not bound. Binding the parameter
         // overwrites it.
         _vixLoginInfo.ToolsWaitSecs = 20;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         string hostUser = _vixLoginInfo.HostUser;
         SecureString hostPassword = _vixLoginInfo.HostPassword;
         // Host checks are skipped when neither HostCredential nor HostUser is given. A
         // HostPassword on its own does not trigger them.
         if (_hostCredential != null || hostUser != null)
         {
            // User and password go by ref and are written back afterwards, so the values the
            // helper settles on are the ones later logins use.
            SharedParameterHelper.TryValidateCredential(_hostCredential, ref hostUser, ref hostPassword, "host", true, Host.UI);
            _vixLoginInfo.HostUser = hostUser;
            _vixLoginInfo.HostPassword = hostPassword;
         }

         string guestUser = _vixLoginInfo.GuestUser;
         SecureString guestPassword = _vixLoginInfo.GuestPassword;
         // Unlike the host branch, this merge runs every time, even when every guest value is
         // null.
         SharedParameterHelper.MergeCredential(_guestCredential, ref guestUser, ref guestPassword, "guest");
         _vixLoginInfo.GuestUser = guestUser;
         _vixLoginInfo.GuestPassword = guestPassword;
      }

      protected void TryValidateParameterListForClient(VIAutomation client)
      {
         string guestUser = _vixLoginInfo.GuestUser;
         SecureString guestPassword = _vixLoginInfo.GuestPassword;
         // The check depends on the client, so it belongs after a connection is known, not in
         // begin-processing.
         SharedParameterHelper.TryValidateGuestCredentials(client, null, ref guestUser, ref guestPassword, Host.UI);
         _vixLoginInfo.GuestUser = guestUser;
         _vixLoginInfo.GuestPassword = guestPassword;
      }
   }
}
