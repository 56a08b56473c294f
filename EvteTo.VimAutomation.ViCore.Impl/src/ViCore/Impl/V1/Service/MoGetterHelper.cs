using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Util10;
using ApiVersion = EvteTo.VimAutomation.ViCore.Interop.V1.ApiVersion;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Reads the data of one managed object for the MoService: its properties and custom fields.
   /// </summary>
   internal class MoGetterHelper
   {
      private readonly MoServiceImpl _moService;

      public MoGetterHelper(MoServiceImpl moService)
      {
         _moService = moService;
      }

      /// <summary>
      /// Property path to value; a path listed twice keeps its last value.
      /// </summary>
      public static Dictionary<string, object> ExtractProperties(DynamicProperty[] propSet)
      {
         var result = new Dictionary<string, object>();
         if (propSet != null)
         {
            foreach (var property in propSet)
            {
               result[property.Name] = property.Val;
            }
         }
         return result;
      }

      /// <summary>
      /// Reads the class's properties that the API version has (plus its hint paths) and the
      /// custom field values by field name. content is null when the server returns nothing.
      /// </summary>
      public void GetMoDataViNet(ManagedObjectReference moRef, ManagedClassInfo classInfo, out ObjectContent content,
         out Dictionary<string, string> customFields, ApiVersion apiVersion)
      {
         var pathSet = new List<string>(classInfo.GetPropertiesByApiVersion(apiVersion));
         var hintPaths = CustomizationMetadataHelper.GetHintPathForType(classInfo.Type);
         if (hintPaths != null)
         {
            pathSet.AddRange(hintPaths);
         }
         pathSet.Add("customValue");

         var contents = _moService.GetMoPropertyList(moRef, moRef.Type, pathSet.ToArray());
         content = contents != null && contents.Length > 0 ? contents[0] : null;

         customFields = new Dictionary<string, string>();
         var values = content == null ? null : ExtractProperties(content.PropSet);
         object customValue;
         if (values == null || !values.TryGetValue("customValue", out customValue) || customValue == null)
         {
            return;
         }
         foreach (var definition in _moService.GetCustomFieldDefinitions())
         {
            foreach (CustomFieldValue fieldValue in (CustomFieldValue[])customValue)
            {
               var stringValue = fieldValue as CustomFieldStringValue;
               if (stringValue != null && stringValue.Key == definition.Key)
               {
                  customFields[definition.Name] = stringValue.Value;
               }
            }
         }
      }
   }
}
