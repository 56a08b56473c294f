/*
 * Get-Annotation reads custom attribute values from one inventory entity and writes them straight
 * to the pipeline. The entity comes from the Entity parameter or the pipeline and is returned as a
 * one-item list. DoWork first checks each given CustomAttribute against its own server. It then
 * queries values per attribute, or by Name in the Name parameter set. A failure for one attribute
 * is written as a non-terminating error and the loop goes on, and the returned task list is always
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "Annotation", DefaultParameterSetName = DEFAULT_PARAMETER_SET, ConfirmImpact = ConfirmImpact.None)]
   public class GetAnnotation : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// The Default set selects values through CustomAttribute objects and the Name set through
      /// attribute names; Entity and Server belong to both sets.
      /// </summary>
      private const string DEFAULT_PARAMETER_SET = "Default";
      private const string NAME_PARAMETER_SET = "Name";

      private CustomAttribute[] _customAttribute;
      private InventoryItem _entity;
      private string[] _name;
      private ViCore.Types.V1.VIServer[] _server;

      [ObnArgumentTransformation(typeof(CustomAttribute))]
      [ValidateNotNull]
      [Parameter(Position = 1, ParameterSetName = DEFAULT_PARAMETER_SET)]
      public CustomAttribute[] CustomAttribute
      {
         get
         {
            return _customAttribute;
         }
         set
         {
            _customAttribute = value;
         }
      }

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true, Critical = true)]
      [ValidateNotNull]
      [ObnArgumentTransformation(typeof(VirtualMachine), typeof(ResourcePool), typeof(Folder), typeof(VMHost), typeof(Cluster), typeof(Datacenter))]
      public InventoryItem Entity
      {
         get
         {
            return _entity;
         }
         set
         {
            _entity = value;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter(ParameterSetName = NAME_PARAMETER_SET)]
      public string[] Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      [ObnArgumentTransformation(typeof(ViCore.Types.V1.VIServer), Critical = true)]
      [ValidateNotNullOrEmpty]
      [Parameter]
      public ViCore.Types.V1.VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // Only the single Entity is converted, so the list returned here always holds exactly one
         // object.
         moList = new VIObjectCoreInterop[] {_entity.ConvertToVersion<VIObjectCoreInterop>()};
         parameterName = "Entity";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override List<TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Errors from this check are non-terminating, so reading goes on afterwards either way.
         ValidateAnnotationList();
         // Each item is cast to InventoryItemInterop, so a non-inventory object in moList would
         // throw here.
         foreach (InventoryItemInterop moInventoryItem in moList)
         {
            // With CustomAttribute given, one query is sent per attribute and entity. Otherwise
            // one query covers every name in Name, which is null in the Default set when no
            // attribute is given.
            if (CustomAttribute != null)
            {
               foreach (CustomAttributeInterop annotation in CustomAttribute.ConvertToVersion<CustomAttributeInterop>())
               {
                  try
                  {
                     // The looked-up object is not kept. If the lookup throws a VimException, the
                     // catch below reports it and moves on to the next attribute.
                     Entity.ConvertToVersion<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>().Client.MoService.GetMoById(moInventoryItem.Id);
                     // The clients are compared by reference, so the attribute and the entity must
                     // come from the same client object to avoid this error.
                     if (!ReferenceEquals(annotation.Client, moInventoryItem.Client))
                     {
                        _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_GetAnnotationValue_DoWork_DispatchMismatch",
                           ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null,
                                                                     new object[] { annotation.Name, moInventoryItem.Name }));
                     }

                     // Only this attribute's name is queried, and the flag is false; the Name
                     // branch below passes true.
                     var resultAnnotations = client.InventoryService.GetAnnotationValue(new[] { annotation.Name }, moInventoryItem, false);
                     foreach (var ann in resultAnnotations)
                     {
                        WriteObject(ann);
                     }

                  }
                  catch (VimException e)
                  {
                     _messageHelper.WriteNonTerminatingError(e);
                  }
               }
            }
            else
            {
               try
               {
                  var resultAnnotations = client.InventoryService.GetAnnotationValue(Name, moInventoryItem, true);
                  foreach (var ann in resultAnnotations)
                  {
                     WriteObject(ann);
                  }
               }
               catch (VimException e)
               {
                  _messageHelper.WriteNonTerminatingError(e);
               }
            }
         }
         // Results were already written above, so no tasks are handed back.
         return new List<TaskInterop>();
      }

      private void ValidateAnnotationList()
      {
         if (CustomAttribute != null)
         {
            var annotationList = new List<CustomAttributeInterop>();
            foreach (CustomAttributeInterop annotation in CustomAttribute.ConvertToVersion<CustomAttributeInterop>())
            {
               // The attribute is looked up by name on its own client; the last argument is true
               // when the attribute has no TargetType.
               CustomAttributeInterop[] annotations = annotation.Client.InventoryService.GetAnnotation(new[] {annotation.Name}, null, null,
                                                                                !annotation.TargetType.HasValue).CollectStreamToArray();
               // The lookup must match exactly one definition. A name defined twice on that
               // server, or not defined at all, gives an InvalidAnnotation error naming the
               // attribute.
               if (annotations.Length != 1)
               {
                  _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_GetAnnotationValue_ValidateAnnotationList_InvalidAnnotation",
                     ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService, null,
                                                              new object[] { annotation.Name }));
               }
               else
               {
                  annotationList.Add(annotation);
               }
            }
         }
      }
   }
}
