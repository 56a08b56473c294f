/*
 * Removes advanced settings that are passed as a parameter or piped in.
 * GetMoListFromCmdletParameter converts the bound settings into the interop list the base cmdlet
 * works from, and DoWork asks for confirmation and then removes each entry through the client's
 * SystemManagementService. Because ConfirmImpact is High, PowerShell prompts by default under its
 * default confirm preference.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using System.Management.Automation;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using SdkInterop = EvteTo.VimAutomation.Sdk.Interop.V1;

   [Cmdlet(VerbsCommon.Remove, "AdvancedSetting", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class RemoveAdvancedSetting : BaseCmdlet
   {
      private AdvancedSetting[] _advancedSetting;

      /// <summary>
      /// <para type="description">
      /// Specifies the AdvancedSetting object(s) to remove.
      /// </para>
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public AdvancedSetting[] AdvancedSetting
      {
         [DebuggerStepThrough]
         get { return _advancedSetting; }
         [DebuggerStepThrough]
         set { _advancedSetting = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<SdkInterop.VIObjectCoreInterop> moList, out string parameterName, out bool isScalarCmdlet)
      {
         // The whole bound array is converted in one call, and the parameter name reported with it
         // is "AdvancedSetting".
         moList = MoHelper.ConvertToVersion<SdkInterop.VIObjectCoreInterop>(_advancedSetting);
         parameterName = "AdvancedSetting";
         isScalarCmdlet = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_RemoveAdvancedSetting_DoWork_ActionCaption;
         // The loop casts each list element to AdvancedSettingInterop, so an element of any other
         // type throws InvalidCastException.
         foreach (AdvancedSettingInterop advancedSettingInterop in moList)
         {
            // The message combines the setting's name with the Id of the entity it belongs to, and
            // the same text serves as both the target and the description for ShouldProcess.
            string actionMessage = String.Format(
               Strings.Core_RemoveAdvancedSetting_DoWork_ActionMessage,
               advancedSettingInterop.Name,
               advancedSettingInterop.Entity.Id);

            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  client.SystemManagementService.RemoveAdvancedSetting(advancedSettingInterop);
               }
               catch (VimException vimException)
               {
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // An empty task list is returned because no tasks are collected from the removals.
         return new List<TaskInterop>();
      }
   }
}
