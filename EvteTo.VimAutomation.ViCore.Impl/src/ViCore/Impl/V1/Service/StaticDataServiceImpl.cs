/*
 * Looks up display labels and option definitions from the server's task manager and option
 * manager, caching each set in a dictionary on first use. The two caches fill independently: a
 * task lookup fills only the task dictionary, while both option lookups share the option
 * dictionary. Each cache is built from one server read and kept for the life of the instance. If
 * the server call fails, the error is rethrown through the client's error service and the field
 * stays null, so the next call tries again.
 */
using System.Collections.Generic;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public class StaticDataServiceImpl 
   {
      private readonly VimClient _client;

      /// <summary>
      /// Stays null until the first successful fill and is never cleared, so later changes on the
      /// server are not seen by this instance.
      /// </summary>
      private Dictionary<string, ElementDescription> _taskDescriptionList;
      private Dictionary<string, OptionDef> _optionDefinitionList;

      public StaticDataServiceImpl(VimClient client)
      {
         _client = client;
      }

      public string GetTaskDescription(string taskDescriptionId)
      {
         if (_taskDescriptionList == null)
         {
            PopulateTaskDescriptionDictionary();
         }

         ElementDescription elementDescription;
         // On a miss, TryGetValue leaves elementDescription null, which leads to the empty-string
         // return below.
         _taskDescriptionList.TryGetValue(taskDescriptionId, out elementDescription);

         if (elementDescription == null)
         {
            // An unknown key returns an empty string rather than null, so callers cannot tell it
            // apart from a label that is itself empty.
            return "";
         }

         return elementDescription.Label;
      }

      public string GetVIServerOptionDescription(string optionKey)
      {
         if (_optionDefinitionList == null)
         {
            PopulateOptionDefinitionDictionary();
         }

         OptionDef optionDef;
         _optionDefinitionList.TryGetValue(optionKey, out optionDef);

         if (optionDef == null)
         {
            return "";
         }

         return optionDef.Label;
      }

      public OptionDef GetVIServerOptionDefinition(string optionKey)
      {
         if (_optionDefinitionList == null)
         {
            PopulateOptionDefinitionDictionary();
         }

         OptionDef optionDef;
         _optionDefinitionList.TryGetValue(optionKey, out optionDef);

         // Unlike the label lookup, an unknown key returns null here.
         return optionDef;
      }

      private void PopulateTaskDescriptionDictionary()
      {
         Dictionary<string, ElementDescription> taskDescriptionList = new Dictionary<string, ElementDescription>();
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         // retrieving task information
         TaskManager taskManager = new TaskManager(vimClient, vimClient.ServiceContent.TaskManager);
         try
         {
            // Only the description property is fetched, which is the only data this dictionary
            // needs.
            taskManager.UpdateViewData(new string[] {"description"});
         }
         catch (System.Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StaticDataServiceImpl_PopulateTaskDescriptionDictionary_VIError", ex);
         }

         if ((taskManager.Description != null) && (taskManager.Description.MethodInfo != null))
         {
            foreach (ElementDescription elementDescription in taskManager.Description.MethodInfo)
            {
               // Add throws on a repeated key, which stops the fill and leaves the cache null.
               taskDescriptionList.Add(elementDescription.Key, elementDescription);
            }
         }

         // The field is assigned only after the dictionary is fully built, so callers never see a
         // partly filled cache.
         _taskDescriptionList = taskDescriptionList;
      }

      private void PopulateOptionDefinitionDictionary()
      {
         Dictionary<string, OptionDef> optionDefinitionList = new Dictionary<string, OptionDef>();
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         // retrieving option information
         OptionManager optionManager = new OptionManager(vimClient, vimClient.ServiceContent.Setting);
         try
         {
            optionManager.UpdateViewData(new string[] { "supportedOption" });
         }
         catch (System.Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_StaticDataServiceImpl_PopulateOptionDefinitionDictionary_VIError", ex);
         }

         if (optionManager.SupportedOption != null)
         {
            foreach (OptionDef optionDef in optionManager.SupportedOption)
            {
               // A repeated option key throws here, just as in the task fill.
               optionDefinitionList.Add(optionDef.Key, optionDef);
            }
         }

         _optionDefinitionList = optionDefinitionList;
      }


   }
}
