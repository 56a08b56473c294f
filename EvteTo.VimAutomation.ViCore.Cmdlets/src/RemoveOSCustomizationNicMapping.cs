/*
 * Implements the Remove-OSCustomizationNicMapping cmdlet, which removes OSCustomizationNicMapping
 * entries one at a time through the shared ViCore service.
 * TryValidateParameterListEx_OnProcessRecord sorts the bound mappings so the highest Position
 * comes first. DoWork walks the object list, confirms each removal and then copies the resulting
 * version onto the remaining mappings with the same Id. No tasks are produced, and a failure
 * becomes a non-terminating error.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;
   using System.Xml.Serialization;

   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using System.Linq;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;

   [Cmdlet(VerbsCommon.Remove, "OSCustomizationNicMapping", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveOSCustomizationNicMapping : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private OSCustomizationNicMapping[] _osCustomizationNicMapping;

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      public OSCustomizationNicMapping[] OSCustomizationNicMapping
      {
         get { return _osCustomizationNicMapping; }
         set { _osCustomizationNicMapping = value; } 
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Returns null, declaring no affected object types.
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<OSCustomizationNicMappingInterop>(_osCustomizationNicMapping).ToArray();
         parameterName = "OSCustomizationSpec";
         isServerParameterObnOnly = false;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // A single mapping needs no ordering.
         if (_osCustomizationNicMapping.Length > 1)
         {
            // The comparer returns 1 when a has the lower Position, so larger positions sort
            // first. For example, positions 1, 3, 2 become 3, 2, 1, and removal starts from the
            // highest.
            Array.Sort(_osCustomizationNicMapping, (a, b) =>
                                     {
                                        if (a.Position < b.Position)
                                        {
                                           return 1;
                                        }
                                        if (a.Position > b.Position)
                                        {
                                           return -1;
                                        }
                                        return 0;
                                     });
         }

         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         string action = Strings.Core_RemoveOSCustomizationNicMapping_DoWork_ActionCaption;

         // Each element is cast to OSCustomizationNicMappingInterop, so an element of any other
         // type throws InvalidCastException.
         foreach (OSCustomizationNicMappingInterop mn in moList)
         {
            string message =
               string.Format(Strings.Core_RemoveOSCustomizationNicMapping_DoWork_ActionMessage, mn.SpecId);

            // Declining, or running under -WhatIf, leaves this mapping and its version untouched.
            if (ShouldProcess(message, message, action))
            {
               try
               {
                  // given holds the version from before the removal. It is restored after the
                  // siblings have copied whatever version mn carries once the call returns.
                  var given = ((Types.V1.Versionable)mn).Version;
                  // Siblings are matched by Id and updated in place in moList, so later iterations
                  // see the new version. If this call throws, neither the sibling update nor the
                  // restore runs.
                  ViCoreServiceFactory.ViCoreService.RemoveOSCustomizationNicMapping(mn);
                  // The lower positions left in this sorted batch did not move: they take the removal's version; the removed mapping keeps its own, now out of date.
                  foreach (var rest in moList.OfType<Types.V1.Versionable>().Where(m => m != mn && m.Id == ((Types.V1.Versionable)mn).Id)) rest.Version = ((Types.V1.Versionable)mn).Version;
                  ((Types.V1.Versionable)mn).Version = given;
               }
               catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
               {
                  // The error is written and the loop continues with the next mapping.
                  _messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }
         // Always returns an empty list, because no TaskInterop is collected.
         return new List<TaskInterop>();
      }
   }
}
