/*
 * Loads view objects for a set of managed objects. Every object id is first entered in the result
 * with a null value. Then a single property filter requests, for each managed object type, the
 * union of the hint paths registered for that type. The retrieved contents are turned into views
 * and stored under their ids. Objects whose type has no hint path get no object spec and keep
 * null. If no type has any path, no server call is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using VirtualMachine = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;


namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   public class ExtensionDataHelper
   {
      public static Dictionary<string, object> GetExtensionDataByObjectContent(VimClient client, params ObjectContent[] contentList)
      {
          Dictionary<string, object> returnValue = new Dictionary<string, object>();
         foreach (ObjectContent item in contentList)
         {
             // Duplicate objects in contentList collapse to one key because they convert to the
             // same id.
             returnValue[InteropHelper.ConvertToStringId(item.Obj)] = null;
         }
         EvteTo.Vim.VimClient vimClient = client.ConnectivityService.ViNetClient;
         
         PropertyFilterSpec spec = GetExtensionDataPropertyFilterSpec(returnValue.Keys, client);
         List<ViewBase> viewList;
         // PropSet is empty when none of the objects produced a hint path.
         if (spec.PropSet.Length > 0)
         {
             PropertyCollector pc = new PropertyCollector(vimClient, vimClient.ServiceContent.PropertyCollector);       
             viewList = new List<ViewBase>();
             try
             {
                 ObjectContent[] objContent = pc.RetrieveProperties(new[] { spec });
               viewList = vimClient.GetViews(objContent, null);
            }
            catch (Exception ex)
            {
                // Errors go to the core error service's ProcessError instead of being thrown here.
                // If that call returns, viewList stays empty and every value remains null.
                CoreServiceFactory.CoreService.ErrorService.ProcessError(client.ErrorService.ConvertRawServerException("Client20_ExtensionDataHelper_GetExtensionDataByObjectContent_ViError", ex));
            }
            foreach (ViewBase item in viewList)
            {
                // Views are keyed by the string form of their MoRef, which is the same conversion
                // used for the initial keys, so each one overwrites its null placeholder.
                returnValue[InteropHelper.ConvertToStringId(item.MoRef)] = item;
            }
         }

        return returnValue;
      }

      private static PropertyFilterSpec GetExtensionDataPropertyFilterSpec(IEnumerable<string> idList,
                                          VimClient client)
      {

         Dictionary<string, List<string>> mapMoReftoPath = new Dictionary<string, List<string>>();

         List<ObjectSpec> ObjectSpecsList = new List<ObjectSpec>();
         List<PropertySpec> psList = new List<PropertySpec>();

         foreach (string item in idList)
         {
            var moref = InteropHelper.ConvertToMoRef(item);
            Type mobjType = client.MoService.GetTypeByMoRef(moref, true);            
            List<string> hintPath = CustomizationMetadataHelper.GetHintPathForType(mobjType);
            // handle a special case of the VM. The VM actually inherits both it's own extended attributes as well as the extended attributes of the template
            if (typeof(VirtualMachine).IsAssignableFrom(mobjType))
            {
               // An empty list is created when the type itself has no hints, so that the template
               // hints can still be appended for virtual machines.
               if (hintPath == null)
                  hintPath = new List<string>();
               List<string> templateHints = CustomizationMetadataHelper.GetHintPathForType(typeof (Template));
               if (templateHints != null)
               {
                  hintPath.AddRange(templateHints);
               }
            }
            
            if (hintPath != null)
            {
               ObjectSpec objSpec = new ObjectSpec();
               objSpec.Obj = moref;
               ObjectSpecsList.Add(objSpec);
               // building a big path for the PropertyFilterSpec
               if (mapMoReftoPath.ContainsKey(moref.Type))
               {
                  foreach (string path in hintPath)
                  {
                     if (!mapMoReftoPath[moref.Type].Contains(path))
                     {
                        mapMoReftoPath[moref.Type].Add(path);
                     }
                  }
               }
               else
               {
                  // The first object of a type stores its hint list as that type's path list;
                  // later objects of the same type add only paths not already present. For
                  // example, two VMs contribute one merged path list.
                  mapMoReftoPath[moref.Type] = hintPath;
               }
            }

         }

         // Builds one PropertySpec per managed object type carrying that type's merged paths,
         // while ObjectSet holds one entry per object that had hints.
         foreach (string type in mapMoReftoPath.Keys)
         {
            PropertySpec propSpec = new PropertySpec();
            propSpec.Type = type;
            propSpec.PathSet = mapMoReftoPath[type].ToArray();
            psList.Add(propSpec);
         }

         return new PropertyFilterSpec()
                   {
                      ObjectSet = ObjectSpecsList.ToArray(),
                      PropSet = psList.ToArray()
                   };

      }

   }
}
