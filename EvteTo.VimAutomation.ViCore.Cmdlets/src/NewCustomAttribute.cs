/*
 * New-CustomAttribute cmdlet. It creates custom attribute definitions by name, optionally limited
 * to certain target types. Its Name parameter fills the _name field inherited from
 * AnnotationCmdletBase, and DoWork checks that name for blanks before anything else. It then asks
 * for confirmation once for the whole call, and creates one attribute per target type, or one with
 * no target when TargetType is null. A VimException from any create call becomes a non-terminating
 * error, so later target types are still tried.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Types.V1;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(
      VerbsCommon.New,
      "CustomAttribute",
      ConfirmImpact = ConfirmImpact.Low,
      SupportsShouldProcess = true
      )]
   public class NewCustomAttribute : AnnotationCmdletBase 
   {

      #region parameter property

      private EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement.CustomAttributeTargetType[] _targetType;
      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;
      
      /// <summary>
      /// Reads and writes the base class's _name, which ValidateInputParameters then checks.
      /// </summary>
      [Parameter(Position = 0, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Optional; null selects the single untargeted create call in DoWork.
      /// </summary>
      [Parameter(Position = 1)]
      public EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement.CustomAttributeTargetType[] TargetType
      {
         get { return _targetType; }
         set { _targetType = value; }
      }

      [ObnArgumentTransformation(
      typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer),
      Critical = true)]
      [Parameter]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion


      /// <summary>
      /// Connections come only from the Server parameter.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      
      public NewCustomAttribute()
      {
         // The operation name is stored in _opName and later placed in the confirmation message.
         _opName = Resources.Strings.Core_NewAnnotation_Ctor_OperationName;
      }


      protected override List<TaskInterop> DoWork(
          VIAutomation client,
          List<VIObjectCoreInterop> moList)
      {
         // Runs before the prompt, so a blank name ends the cmdlet with a terminating error and no
         // prompt is shown.
         ValidateInputParameters();

         //Confirmation message for New-CustomAttribute
         string ConfirmationMsg = string.Format(Resources.Strings.Core_NewAnnotation_DoWork_ActionMessage, _opName);

         // One ShouldProcess call covers every target type; declining it skips them all.
         if (ShouldProcess(ConfirmationMsg, ConfirmationMsg, Resources.Strings.Core_NewAnnotation_DoWork_ActionCaption))
         {
            if (TargetType != null)
            {//iterate through targets

               // Each target type gets its own create call; for example, VirtualMachine and VMHost
               // lead to two calls, and if the first fails the second still runs. Duplicate
               // entries lead to duplicate calls.
               foreach (var currentTargetType in TargetType)
               {
                  try
                  {
                     // The single type is wrapped in a one-element array, and the result is
                     // written enumerated.
                     WriteObject(client.InventoryService.NewAnnotation(Name, new EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement.CustomAttributeTargetType[] { currentTargetType }), true); 
                  }
                  catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException VimException)
                  {// Any exception will result in non-terminating error)
                     _messageHelper.WriteNonTerminatingError(VimException);
                  }
               }
            }
            else
            {//if target set is empty
               try
               {
                  { WriteObject(client.InventoryService.NewAnnotation(Name, null), true); }
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException VimException)
               {// Any exception will result in non-terminating error)
                  _messageHelper.WriteNonTerminatingError(VimException);
               }
            }
         }
         // The results are already written, so an empty task list is returned.
         return new List<TaskInterop>();
      }
   }
}
