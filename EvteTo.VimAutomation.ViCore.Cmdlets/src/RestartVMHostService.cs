using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Restarts a service on a host.</para>
   /// <para type="description">The Restart-VMHostService cmdlet restarts a service on a host.
   /// Use the Get-VMHostService cmdlet to retrieve the service you want to restart, and then
   /// pass it to Restart-VMHostService through the pipeline.</para>
   /// </summary>
   /// <example>
   ///   <code>PS C:\> Get-VMHostService -Host "Host07" | where {$_.Label -eq "ntpd"} | Restart-VMHostService</code>
   ///   <para>This example restarts the NTP service on a host named Host07.</para>
   /// </example>
   [Cmdlet(VerbsLifecycle.Restart, "VMHostService", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class RestartVMHostService : BaseCmdlet
   {
      private HostService[] _hostService;

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public HostService[] HostService
      {
         get { return _hostService; }
         set { _hostService = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      public RestartVMHostService()
      {
         _opName = Strings.Core_RestartVMHostService_Ctor_OperationName;
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         parameterName = "HostService";
         // The services are passed on in the interop form. DoWork later casts each one back to
         // HostService and HostServiceInterop.
         moList = Sdk.Util10.MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_hostService);
         // This is false because services come only from pipeline objects and never from names
         // resolved against servers.
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         foreach (var hostService in moList)
         {
            // This cast relies on moList holding only the HostService objects bound at
            // GetMoListFromCmdletParameter.
            string actionMessage = string.Format(Strings.Core_RestartVMHostService_DoWork_ActionMessage, _opName, ((HostService) hostService).Label);
            // Confirmation is asked for each service, which matches ConfirmImpact.High.
            if (ShouldProcess(actionMessage, actionMessage, Strings.Core_RestartVMHostService_DoWork_ActionCaption))
            {
               try
               {
                  // The result of each restart is written to the pipeline as soon as it returns,
                  // before the next service is handled.
                  WriteObject(client.SystemManagementService.RestartVMHostService((HostServiceInterop) hostService));
               }
               catch (VimException e)
               {
                  // Only VimException is reported without stopping. Other exceptions end the loop.
                  _messageHelper.WriteNonTerminatingError(e);
               }
            }
         }
         // The restarts have already completed in the loop, so no tasks are returned.
         return new List<TaskInterop>();
      }
   }
}
