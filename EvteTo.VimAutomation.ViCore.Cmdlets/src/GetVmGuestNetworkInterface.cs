/*
 * Implements the Get-VMGuestNetworkInterface cmdlet, which reads the guest network interfaces of
 * virtual machines. The work is done by per-connection workers, not by the cmdlet's own DoWork.
 * CreateWorker gives each GetVmGuestNetworkInterfaceWorker the connection's machine list, the
 * guest login info and the Name filter. The worker first makes sure guest credentials are
 * available. On servers below API 5.0 with no guest user, it writes a CredentialPromptRequest to
 * its output sink and blocks until that request's PromptCompleted handle is signaled.
 * PromptForCredential is the cmdlet's UserPrompt member for filling a user name and password, and
 * EndProcessingErrorHandled hands the Name values to the output helper's not-found check.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using PSCredential = System.Management.Automation.PSCredential;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Read-only cmdlet: SupportsShouldProcess is off, so -WhatIf and -Confirm are not offered.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMGuestNetworkInterface", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
   public class GetVmGuestNetworkInterface : GetVmGuestInfoBaseCmdlet, ParallelConnectionExecutor, UserPrompt
   {
      #region Cmdlet parameters
      /// <summary>
      /// Stays null when -Name is not given; the same array goes to every worker and to the
      /// not-found check at end of processing.
      /// </summary>
      private string[] _name;

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// While actually doing the work this method is called by the base class with the list of VIObject to work on.
      /// Expected to be overridden by child classes.
      /// </summary>
      /// <param name="moList">List of vicore client objects to work on</param>
      /// <param name="client">VIAutomationVersion via which to work</param>
      /// <returns>List of tasks if the cmdlet works async manner.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Real work runs through CreateWorker, so any path that still calls this override fails
         // at once with this message.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVmGuestNetworkInterfaceWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Runs before the base end step, so not-found errors for Name values are raised while the
         // cmdlet can still write them.
         _outputHelper.ReportErrorIfNotFound(Name, null);
         base.EndProcessingErrorHandled();
      }

      #region Parallel Execution method

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The Sdk-level list is downcast to the ViCore interop type the worker expects, and the
         // worker may write prompted credentials back into the login info it receives.
         return new GetVmGuestNetworkInterfaceWorker(
            outputSink, connectionId, CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList),
            _vixLoginInfo, Name);
      }

      #endregion

      #endregion

      #region supplementary routines

      /// <summary>
      /// Method used to output objects to the cmdlet sink.
      /// </summary>        
      /// <param name="obj">A value to be output.</param>
      public void WriteOutput(object obj)
      {
         // Public wrapper so code outside the cmdlet class can reach WriteObject, which PowerShell
         // accepts only from the cmdlet's pipeline thread.
         WriteObject(obj);
      }

      public void PromptForCredential(string connectionId,
                                       string credentialType,
                                       ref string userName,
                                       ref System.Security.SecureString password)
      {
         // No PSCredential is supplied, so the user name and password come back through the ref
         // arguments; the host UI is passed only in interactive mode, otherwise null.
         SharedParameterHelper.TryValidateCredential((PSCredential) null,
                                                     ref userName,
                                                     ref password,
                                                     credentialType,
                                                            true,
                                                           SharedParameterHelper.InInteractiveMode(this.Host.UI) ? Host.UI : null);
      }



      #endregion
   }

   /// <summary>
   /// One instance serves one connection, so a prompt or failure on one server does not stop the
   /// others.
   /// </summary>
   public class GetVmGuestNetworkInterfaceWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      /// <summary>
      /// GuestUser and GuestPassword on this object are overwritten after a credential prompt.
      /// </summary>
      private readonly VixLoginInfoInterop _vixLoginInfo;
      private readonly string[] _name;

      public GetVmGuestNetworkInterfaceWorker(ThreadSafeList outputSink, string connectionId,
         List<VIObjectCoreInterop> moList,
         VixLoginInfoInterop vixLoginInfo, string[] name)
         : base(outputSink, connectionId, moList)
      {
         _vixLoginInfo = vixLoginInfo;
         _name = name;
      }

      #region CmdletWorker members

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // If no guest user is obtained, no machine is queried and nothing is written.
         if(TryValidateGuestCredentials() && moList != null)
         {
            // The foreach casts each element to VirtualMachineInterop, and that cast sits outside
            // the try below.
            foreach(VirtualMachineInterop vmIop in moList)
            {
               try
               {
                  WriteOutput(Client.VmGuestService.GetVmGuestNetworkInterface(vmIop, _vixLoginInfo, _name),true);
               }
               catch(VimException vimException)
               {
                  // A VimException for one machine is reported, and the loop goes on to the next
                  // machine; other exception types leave the loop.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }
         // Null here means no tasks to wait for.
         return null;
      }
      #endregion
      protected bool TryValidateGuestCredentials()
      {
         bool retVal;
         // Example: a server at API 4.1 without a guest user leads to the prompt below; a server
         // at 5.0 or later skips it and returns true.
         bool informedGuestApiSupportability = Client.ConnectivityService.IsApiVersionSupported(5,0);
         if(!informedGuestApiSupportability)
         {
            EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper.TryVerify32bitArchitecture();
         }
         if(!informedGuestApiSupportability && (_vixLoginInfo.GuestUser == null))
         {
            CredentialPromptRequest credentialRequest = new CredentialPromptRequest(Client.ConnectionId, "guest");
            credentialRequest.User = _vixLoginInfo.GuestUser;
            credentialRequest.Password = _vixLoginInfo.GuestPassword;

            WriteOutput(credentialRequest);
            // WaitAny on a single handle with no timeout blocks this worker until the prompt
            // completes.
            System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { credentialRequest.PromptCompleted });
            _vixLoginInfo.GuestUser = credentialRequest.User;
            _vixLoginInfo.GuestPassword = credentialRequest.Password;
            // Success only when a non-empty user name came back; a cancelled or blank prompt makes
            // DoWork skip every machine.
            retVal = !string.IsNullOrEmpty(credentialRequest.User);
         }
         else
         {
            retVal = true;
         }
         return retVal;
      }
   }
}
