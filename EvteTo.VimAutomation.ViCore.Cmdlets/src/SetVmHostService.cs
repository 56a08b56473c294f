using System;
using System.Management.Automation;
using System.Collections.Generic;

using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using System.Collections;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Modifies the policy and the state of the host services
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "VMHostService",
           ConfirmImpact = ConfirmImpact.Medium,
           SupportsShouldProcess = true)]
   public class SetVMHostService : BaseCmdlet
   {
      #region Public properties

      private HostService[] _hostService;

      /// <summary>
      /// <para type="description">Specifies the host service we want to modify</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true,
                 Mandatory = true,
                 Position = 0)]
      [ValidateNotNullOrEmpty]
      public HostService[] HostService
      {
         get { return _hostService; }
         set { _hostService = value; }
      }
      
      private HostServicePolicy _policy;

      /// <summary>
      /// <para type="description">Specifies the policy we want the service to get </para>
      /// </summary>
      [Parameter(Position = 1,
                 Mandatory = true)]
      public HostServicePolicy Policy
      {
         get { return _policy; }
         set { _policy = value; }
      }
      #endregion

      public SetVMHostService()
      {
         // The operation name is read once here and then used in every per-service confirmation
         // message.
         _opName = ResourceHelper.ResourceService.GetString(
            "Core_SetVMHostService_Ctor_OperationName");
      }

      /// <summary>
      /// Summary of action performed by this cmdlet
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Gets the MOs from the HostService parameter
      /// </summary>
      /// <param name="moList"></param>
      /// <param name="parameterName"></param>
      /// <param name="isServerParameterObnOnly"></param>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Converts the pipeline service objects to their interop form; parameterName matches the
         // HostService parameter.
         moList = MoHelper.ConvertToVersion<HostServiceInterop>(_hostService).ToArray();
         parameterName = "HostService";
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Modifies the MOs in the <paramref name="moList"/> list
      /// </summary>
      /// <param name="client">A VIAutomation client object used to run the cmdlet.</param>
      /// <param name="moList">The MOs on which the cmdlet works.</param>
      protected override List<TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {      
         // Each service is handled on its own: a failure on one is written as non-terminating and
         // the loop goes on to the next.
         foreach (HostServiceInterop hostService in moList)
         {
            try
            {
               string actionMessage = string.Format(
                  ResourceHelper.ResourceService.GetString("Core_SetVMHostService_DoWork_ActionMessage"),
                  _opName,
                  hostService.Label);
               string actionCaption = ResourceHelper.ResourceService.GetString(
                  "Core_SetVMHostService_DoWork_ActionCaption");
               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  // The second argument true makes PowerShell enumerate a returned collection and
                  // write each item to the pipeline.
                  WriteObject(client.SystemManagementService.SetVMHostService(hostService,
                     Policy),
                     true);
               }
            }
            catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
            {
               // VimException must be caught before the general Exception clause, or the general
               // clause would take it first. It already carries its own context, so no connection
               // id is added.
               MessageHelper.WriteNonTerminatingError(exception);
            }
            catch (Exception exception)
            {
               // Other exceptions lack server context, so the client's connection id is attached
               // to say which server failed.
               MessageHelper.WriteNonTerminatingError(exception,
                  client.ConnectionId);
            }
         }

         // Return an empty list since there are no tasks to wait for.
         return new List<TaskInterop>();
      }
   }
}
