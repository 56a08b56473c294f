/*
 * Stops each given host service with one service call per service and writes the results to the
 * pipeline. It follows the same path as starting a service: GetMoListFromCmdletParameter builds
 * the object list from HostService, and DoWork confirms each service, calls the stop operation and
 * writes the result. _opName is set in the constructor before any record is processed. A
 * VimException from one service becomes a non-terminating error so the other services are still
 * stopped.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;

using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// High confirm impact makes stopping a host service prompt for confirmation under the default
   /// preference, which starting does not.
   /// </summary>
   [Cmdlet("Stop", "VMHostService", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class StopVMHostService : BaseCmdlet
   {
      private HostService[] _hostService;

      #region Parameters

      /// <summary>
      /// The parameter is mandatory and binds from the pipeline, and a null or empty array fails
      /// validation.
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public HostService[] HostService
      {
         get { return _hostService; }
         set { _hostService = value; }
      }

      #endregion

      #region Overrides

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

       public StopVMHostService()
      {
         // This reads the operation name once and uses it in every confirmation message.
         _opName = ResourceHelper.ResourceService.GetString("Core_StopVMHostService_Ctor_OperationName");
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "HostService";
         moList = VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<VIObjectCoreInterop>(_hostService);
         // The HostService objects are the managed objects themselves, so Server is not used as a
         // name scope.
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Each entry must be a HostServiceInterop, or the cast in the foreach throws.
         foreach (HostServiceInterop service in moList)
         {
            var actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_StopVMHostService_DoWork_ActionMessage"),
                                              _opName,
                                              service.Label);

            var caption = ResourceHelper.ResourceService.GetString("Core_StopVMHostService_DoWork_ActionCaption");
            // With high confirm impact this asks for confirmation under the default preference,
            // and a declined service is skipped silently.
            if (ShouldProcess(actionMessage, actionMessage, caption))
            {
               try
               {
                  // Passing true enumerates a returned collection into separate pipeline objects.
                  WriteObject(client.SystemManagementService.StopVMHostService(service), true);
               }
               catch (VimException ex)
               {
                  // Any exception other than VimException is not caught and stops the loop.
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }

         // Nothing is returned as tasks because the output was written inside the loop.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
