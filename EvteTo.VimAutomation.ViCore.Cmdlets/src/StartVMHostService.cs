/*
 * Starts each given host service with one service call per service and writes what comes back to
 * the pipeline. GetMoListFromCmdletParameter turns the HostService argument into the object list,
 * and DoWork then walks a list of host service objects. The constructor must run first because it
 * fills _opName, which every confirmation message in DoWork uses. A VimException on one service is
 * reported without stopping the rest, and the results are written directly instead of being
 * returned as tasks.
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
   /// Starts each given host service, asking for confirmation first when ShouldProcess requires it.
   /// </summary>
   [Cmdlet("Start", "VMHostService", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class StartVMHostService : BaseCmdlet
   {
      /// <summary>
      /// Holds the bound services as given, and is null until the HostService parameter is bound.
      /// </summary>
      private HostService[] _hostService;

      #region Parameters

      /// <summary>
      /// Services can arrive through the pipeline, and ValidateNotNullOrEmpty rejects a null or
      /// empty array before the setter runs.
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

      /// <summary>
      /// Returning null names no affected object types to the base cmdlet.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

       public StartVMHostService()
      {
         // The operation name is read once and reused in every confirmation message.
         _opName = ResourceHelper.ResourceService.GetString("Core_StartVMHostService_Ctor_OperationName");
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "HostService";
         moList = VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<VIObjectCoreInterop>(_hostService);
         // The HostService objects supply the managed objects directly, and the Server parameter
         // is not treated as an object-name scope.
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The foreach casts each element, so any entry that is not a HostServiceInterop throws
         // InvalidCastException.
         foreach (HostServiceInterop service in moList)
         {
            var actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_StartVMHostService_DoWork_ActionMessage"),
                                              _opName,
                                              service.Label);

            var caption = ResourceHelper.ResourceService.GetString("Core_StartVMHostService_DoWork_ActionCaption");
            // ShouldProcess returns false under WhatIf or when the user declines, and that service
            // is then skipped with no output and no error.
            if (ShouldProcess(actionMessage, actionMessage, caption))
            {
               try
               {
                  // Passing true enumerates a returned collection into separate pipeline objects.
                  WriteObject(client.SystemManagementService.StartVMHostService(service), true);
               }
               catch(VimException ex)
               {
                  // Only VimException is caught here, and any other exception ends the whole loop.
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }

         // An empty list is returned because the results were already written out.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
