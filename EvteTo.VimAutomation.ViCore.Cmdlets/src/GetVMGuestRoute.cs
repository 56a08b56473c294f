/*
 * Retrieves guest routing tables for virtual machines by handing each connection's VM list to a
 * worker, which asks the guest service for each VM and writes the result. Before that the worker
 * may need guest credentials: on connections that don't support API 5.0 and have no guest user
 * set, it checks for a 32-bit architecture, writes a credential request into the output and blocks
 * until that request completes. The cmdlet implements PromptForCredential, which validates a user
 * name and password and is given the host UI only in interactive mode.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using System.Threading;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;

using SdkInterop = EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Get-VMGuestRoute Cmdlet retrieves the routing table for a VM
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMGuestRoute", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
   public class GetVmGuestRoute : GetVmGuestInfoBaseCmdlet, ParallelConnectionExecutor, UserPrompt
   {
       /// <summary>
       /// Work runs through CreateWorker instead; this override only throws.
       /// </summary>
       protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
       {
           throw new NotImplementedException("The cmdlet logic is implemented in GetVmGuestRouteWorker class");
       }

       /// <summary>
       /// Passes the inherited _vixLoginInfo on, so the worker can read it and fill in guest
       /// credentials.
       /// </summary>
       public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<SdkInterop.VIObjectCoreInterop> moList)
       {
           return new GetVmGuestRouteWorker(
               outputSink,
               connectionId,
               moList.DowncastList<SdkInterop.VIObjectCoreInterop, VIObjectCoreInterop>(),
               _vixLoginInfo);
       }

       /// <summary>
       /// Use WriteObject instead of the default WritePsObject.
       /// The PSObject wrapping of dynamic types obscures some of their members.
       /// </summary>
       /// <param name="obj">Object to write out.</param>
       public void WriteOutput(object obj)
       {
           WriteObject(obj);
       }


       public void PromptForCredential(string connectionId, string credentialType, ref string userName, ref SecureString password)
       {
           // The host UI is passed only when the session is interactive, otherwise null.
           EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper.TryValidateCredential(
               null,
               ref userName,
               ref password,
               credentialType,
               true,
               EvteTo.VimAutomation.ViCore.Util10Ps.SharedParameterHelper.InInteractiveMode(Host.UI) ? Host.UI : null);
       }
   }

   public class GetVmGuestRouteWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
       readonly VixLoginInfoInterop _vixLoginInfo;

       public GetVmGuestRouteWorker 
           (ThreadSafeList outputSink, string connectionId, 
           List<VIObjectCoreInterop> moList, VixLoginInfoInterop vixLoginInfo)
           : base(outputSink, connectionId, moList)
       {
           _vixLoginInfo = vixLoginInfo;
       }

       /// <summary>
       /// If credentials can't be obtained the loop is skipped and nothing is written for this
       /// connection.
       /// </summary>
       protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
       {
           if (TryValidateGuestCredentials())
               foreach (VirtualMachineInterop vmList in moList)
               {
                   try
                   {
                       // true asks for the returned value to be enumerated on output.
                       WriteOutput(Client.VmGuestService.GetVmGuestRoute(vmList, _vixLoginInfo), true);
                   }
                   catch (VimException vimException)
                   {
                       // A VimException for one VM is handed to the error service and the loop
                       // goes on with the next VM, so one failure doesn't stop the rest.
                       SdkInterop.CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                       continue;
                   }
               }
           return null;
       }

       protected bool TryValidateGuestCredentials()
       {
           bool result;
           // Connections supporting API 5.0 skip both the 32-bit architecture check and the
           // credential prompt.
           bool inVdcMode = Client.ConnectivityService.IsApiVersionSupported(5, 0);
           if (!inVdcMode) EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper.TryVerify32bitArchitecture();
           // Prompts only when no guest user is set; a user that is already set is used as is,
           // with its password.
           if (!inVdcMode && _vixLoginInfo.GuestUser == null)
           {
               var credentialRequest = new CredentialPromptRequest(Client.ConnectionId, "guest");
               credentialRequest.User = _vixLoginInfo.GuestUser;
               credentialRequest.Password = _vixLoginInfo.GuestPassword;
               WriteOutput(credentialRequest);
               // Blocks this worker until the request's PromptCompleted handle is signaled, with
               // no timeout.
               WaitHandle.WaitAny(new WaitHandle[] { credentialRequest.PromptCompleted });
               _vixLoginInfo.GuestUser     = credentialRequest.User;
               _vixLoginInfo.GuestPassword = credentialRequest.Password;
               // A null or empty user after the prompt counts as failure, so DoWork writes
               // nothing.
               result = !string.IsNullOrEmpty(credentialRequest.User);
           }
           else
           {
               result = true;
           }
           return result;
       }
   }
}
