/*
 * Removes each virtual port group passed in, asking for confirmation once per group.
 * GetMoListFromCmdletParameter turns the VirtualPortGroup parameter into core objects, and DoWork
 * downcasts them and calls the network service for each group in turn. A VimException for one
 * group is reported as a non-terminating error, so the remaining groups are still processed;
 * nothing is written to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   ///    <para>
   ///       The Remove-VirtualPortGroup cmdlet removes virtual port groups.
   ///    </para>
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "VirtualPortGroup", ConfirmImpact = ConfirmImpact.High,
      SupportsShouldProcess = true)]
   public class RemoveVirtualPortGroup : BaseCmdlet
   {
      #region Cmdlet parameters

      /// <summary>
      /// Mandatory and pipeline-bound; null or an empty array is rejected before any work starts.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VirtualPortGroup[] VirtualPortGroup { get; set; }

      #endregion

      #region Method overrides.

      /// <summary>
      /// Implements the GetMoListFromCmdletParameter method of the base class.
      /// </summary>
      /// <param name="moList">List of MO objects created from the VirtualPortGroup parameter.</param>
      /// <param name="parameterName">Name of the parameter which was transformed into MO.</param>
      /// <param name="isServerParameterObnOnly">Specifies whether only OBNs, relying on the -Server parameter, cannot be transformed into MO.</param>
      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Every bound group is converted, so the list has one entry per group given.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(VirtualPortGroup);
         parameterName = "VirtualPortGroup";
         isServerParameterObnOnly = false;
      }

     

      /// <summary>
      /// No affected object types are reported for this operation.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      public RemoveVirtualPortGroup()
      {
          // The operation name is looked up by resource key once, at construction, and reused in
          // every confirmation message.
          _opName = ResourceHelper.ResourceService.GetString("Core_RemoveVirtualPortGroup_Ctor_OperationName");
      }
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // NullToDefault turns a null list into a default value, so the loop below sees no null
         // list.
         List<VirtualPortGroupInterop> virtualPortGroupList = CommonUtil.DowncastList<VIObjectCoreInterop, VirtualPortGroupInterop>(CommonUtil.NullToDefault(moList));

         foreach (VirtualPortGroupInterop virtualPortGroup in virtualPortGroupList)
         {
            // The caption lookup repeats on each pass but yields the same text for every group.
            string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_RemoveCustomizationSpec_DoWork_ActionMessage"), _opName, virtualPortGroup.Name);
            string actionCaption = ResourceHelper.ResourceService.GetString("Core_RemoveVirtualPortGroup_DoWork_ActionCaption");

            // A declined confirmation or -WhatIf skips only this group.
            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  // Only VimException is caught here, so any other exception leaves DoWork and
                  // ends the loop.
                  client.VirtualNetworkService.RemoveVirtualPortGroup(virtualPortGroup);
               }
               catch (VimException ex)
               {
                  // Some other error occurred.
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }

         // Removal is not tracked through tasks, so an empty list is returned.
         return new List<TaskInterop>();
      }
      #endregion
   }
}
