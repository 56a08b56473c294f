/*
 * Applies the Name value to each custom attribute given on the pipeline or by parameter, using the
 * inventory service's SetAnnotation call, and writes each result to the pipeline.
 * GetMoListFromCmdletParameter turns the bound attributes into interop objects. The base class
 * then passes them to DoWork, which may run several times. DoWork asks for confirmation once per
 * attribute. It turns each failure into a non-terminating error, so the remaining attributes are
 * still processed.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {

   using System.Collections.Generic;
   using System.Management.Automation;
   using Sdk.Interop.V1;
   using Sdk.Util10;
   using Sdk.Util10Ps;
   using Sdk.Types.V1.ErrorHandling.VimException;
   using Types.V1;
   using Types.V1.AnnotationManagement;
   using Types.V1.ErrorHandling;
   using ObnArgumentTransformationAttribute = Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
   using ViParameterAttribute = Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
   using Resources;
   using ViCore.Interop.V1.AnnotationManagement;
   using ViCore.Interop.V1.Task;
   using ViCore.Util10;
   using ViCore.Cmdlets.Commands.Framework;
   using ErrorCategory = Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

   [Cmdlet(VerbsCommon.Set, "CustomAttribute", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetCustomAttribute : AnnotationCmdletBase {

      #region Parameters

      private CustomAttribute[] _customAttribute;
      [ViParameter(Mandatory = true)]
      [Parameter(ValueFromPipeline = true, Position = 1)]
      [ObnArgumentTransformation(typeof(CustomAttribute))]
      public CustomAttribute[] CustomAttribute {
         get {
            return _customAttribute;
         }
         set {
            _customAttribute = value;
         }
      }

      [Parameter(Mandatory = true, Position = 0)]
      public string Name {
         get {
            return _name;
         }
         set {
            _name = value;
         }
      }

      #endregion

      #region Called once

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
         // ConvertToVersion maps each bound attribute to its CustomAttributeInterop form, and
         // ToArray gives the IList the out parameter needs.
         moList = MoHelper.ConvertToVersion<CustomAttributeInterop>(_customAttribute).ToArray();
         parameterName = "CustomAttribute";
         isServerParameterObnOnly = false;
      }

      private VIServer[] _server;
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server {
         get {
            return _server;
         }
         set {
            _server = value;
         }
      }

      #endregion

      #region Called multiple times

      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList) {
         // Runs at the start of every DoWork call, before any attribute is changed.
         ValidateInputParameters();

         string actionCaption = Strings.Core_SetAnnotation_DoWork_ActionCaption;

         foreach (CustomAttributeInterop customAttribute in moList) {
            // The same text naming the attribute and its target type serves as both the
            // description and the warning, so -WhatIf and -Confirm show one line per attribute.
            string actionMessage = string.Format(Strings.Core_SetAnnotation_DoWork_ActionMessage, customAttribute.Name, customAttribute.TargetType);

            if (ShouldProcess(actionMessage, actionMessage, actionCaption)) {
               try {
                  // Passing true enumerates a returned collection, so each element goes to the
                  // pipeline as a separate object.
                  WriteObject(client.InventoryService.SetAnnotation(customAttribute, _name), true);
               } catch (InvalidArgument invalidArgument) {
                  // An InvalidArgument from the service is reported as a "can't find annotation"
                  // error that names the attribute and wraps the original exception. The loop then
                  // moves on to the next attribute.
                  _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_SetAnnotation_DoWork_CantFindAnnotation", ErrorCategory.InvalidArgument, null, invalidArgument, typeof(ViError), ResourceHelper.ResourceService, null, customAttribute.Name));
               }
               catch (VimException vimException) {
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // Returns an empty list rather than null, since this loop starts no tasks.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
