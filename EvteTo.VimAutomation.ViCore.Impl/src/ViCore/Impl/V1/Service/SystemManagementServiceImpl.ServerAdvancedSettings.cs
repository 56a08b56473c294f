/*
 * Reads, validates and writes the VIServer advanced settings held by the server's option manager,
 * and tells whether a host's product line is embedded ESX. The list, single-option query and
 * update paths each get a fresh OptionManager from TryGetVIServerSettingsManager. That call fails
 * with a NotConnected client-side error when the service content has no setting reference. Before
 * an update is sent, TryValidateAdvancedOptionValue coerces the value in place to the type in the
 * option's static definition. Server failures are rethrown through the client's error service
 * under resource keys, except InvalidName on a query, which means the option is missing.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ViError = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using System.Management.Automation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EsxCliExecuterInterop = EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli.EsxCliExecuterInterop;
   using VmHostModuleInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Host.VmHostModuleInterop;
   using VMHostInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop;
   using InvalidName = EvteTo.Vim.InvalidName;

   public partial class SystemManagementServiceImpl : SystemManagementService
   {
      private static readonly string HostActiveDirectoryAuthenticationTypeName = typeof(HostActiveDirectoryAuthentication).Name;

      /// <summary>
      /// Returns a list of AdvancedSettingInterop objects that represent the VIServer AdvancedSettings.
      /// </summary>
      /// <param name="entity">
      /// It is used to set the AdvancedSetting ParentEntity ID.
      /// </param>
      /// <returns>
      /// A list of AdvancedSettingInterop objects that represent the VIServer AdvancedSettings.
      /// </returns>
      private List<AdvancedSettingInterop> GetVIServerAdvancedSetting(VIObjectInterop entity)
      {
         List<AdvancedSettingInterop> result = new List<AdvancedSettingInterop>();
         OptionManager viServerSettings = TryGetVIServerSettingsManager();
         try
         {
            // Loads only the "setting" property into the view before Setting is read below; any
            // failure while fetching is rethrown as a converted server exception.
            viServerSettings.UpdateViewData("setting");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVIServerAdvancedSetting_VIError", e);
         }

         // A null Setting gives an empty list rather than an error.
         if (viServerSettings.Setting != null)
         {
            foreach (OptionValue option in viServerSettings.Setting)
            {
               // The description comes from static data by option key, and the parent entity's Id
               // and Uid tie every setting to the given entity.
               AdvancedSettingImpl setting = new AdvancedSettingImpl(option.Key,
                  _client.StaticDataService.GetVIServerOptionDescription(option.Key),
                  option.Value, entity.Id, entity.Uid, AdvancedSettingType.VIServer, _client);
               result.Add(setting);
            }
         }

         return result;
      }


      /// <summary>
      /// Updates the VIServer object with the specified option.
      /// </summary>
      /// <param name="option">
      /// The option which will be updated, does not have to have a valid value.
      /// </param>
      private void UpdateVIServerAdvancedOptionData(OptionValue option)
      {
         // Runs first so a read-only or unparsable value fails on the client without a server
         // call; it also replaces option.Value with the typed value the server receives.
         TryValidateAdvancedOptionValue(option);

         OptionManager viServerSettings = TryGetVIServerSettingsManager();
         try
         {
            // The one option is sent as a single-element array.
            viServerSettings.UpdateOptions(new OptionValue[] { option });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_UpdateVIServerAdvancedSetting_VIError", e);
         }
      }

      /// <summary>
      /// Gets the VIServer advanced option with the specified name.
      /// </summary>
      /// <param name="optionName">
      /// The name of the option.
      /// </param>
      /// <returns>
      /// The option if it exists; null otherwise.
      /// </returns>
      private OptionValue GetVIServerAdvancedOptionData(string optionName)
      {
         OptionValue option = null;
         OptionManager viServerSettings = TryGetVIServerSettingsManager();

         OptionValue[] options;
         try
         {
            options = viServerSettings.QueryOptions(optionName);
         }
         catch (EvteTo.Vim.VimException e)
         {
            // An InvalidName fault means no option has this name, so the method returns null
            // instead of throwing; every other fault is converted and rethrown.
            if (e.MethodFault is InvalidName)
            {
               options = null;
            }
            else
            {
               throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVIServerAdvancedSetting_VIError", e);
            }
         }

         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVIServerAdvancedSetting_VIError", e);
         }

         if (options != null)
         {
            // Only the first returned option is used.
            option = options[0];
         }

         return option;
      }

      private OptionManager TryGetVIServerSettingsManager()
      {
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         // Without a setting reference there is no option manager to build on, so this raises a
         // NotConnected client-side error instead.
         if (vimClient.ServiceContent.Setting == null)
         {
            throw ExceptionHelper.CreateClientSideException(
                     "Client20_SystemManagementServiceImpl_TryGetVIServerSettingsManager_NotConnectedToVC",
                     ErrorCategory.NotConnected, null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);
         }
         return new OptionManager(vimClient, vimClient.ServiceContent.Setting);
      }

      private void TryValidateAdvancedOptionValue(OptionValue option)
      {
         // A null definition means static data does not know the key, so the else branch at the
         // end sends the value as a string, unchecked.
         OptionDef optionDef = _client.StaticDataService.GetVIServerOptionDefinition(option.Key);
         if (optionDef != null)
         {
            // Throw exception if option is ReadOnly
            if (optionDef.OptionType.ValueIsReadonly == true)
            {
               throw ExceptionHelper.CreateClientSideException(
                     "Client20_SystemManagementServiceImpl_UpdateVIServerAdvancedSetting_ReadOnly",
                     ErrorCategory.InvalidArgument, null, null, typeof(ViError),
                     ResourceHelper.ResourceService, _client.ConnectionId, option.Key);
            }

            // Parse the value
            bool isValid = false;
            // The value is turned into text first, so an input of 42 or "42" parses the same way.
            // For an IntOption, "42" becomes int 42 and "abc" leaves isValid false.
            string stringValue = option.Value.ToString();
            if (optionDef.OptionType is IntOption)
            {
               int intValue;
               if (Int32.TryParse(stringValue, out intValue))
               {
                  option.Value = intValue;
                  isValid = true;
               }
            }
            else if (optionDef.OptionType is FloatOption)
            {
               float floatValue;
               if (Single.TryParse(stringValue, out floatValue))
               {
                  option.Value = floatValue;
                  isValid = true;
               }
            }
            else if (optionDef.OptionType is LongOption)
            {
               long longValue;
               if (Int64.TryParse(stringValue, out longValue))
               {
                  option.Value = longValue;
                  isValid = true;
               }
            }
            else if (optionDef.OptionType is BoolOption)
            {
               bool boolValue;
               // Boolean.TryParse accepts "true" or "False" in any case, but not "1" or "yes".
               if (Boolean.TryParse(stringValue, out boolValue))
               {
                  option.Value = boolValue;
                  isValid = true;
               }
            }

            else if (optionDef.OptionType is ChoiceOption)
            {
               ElementDescription[] options = ((ChoiceOption)optionDef.OptionType).ChoiceInfo;
               foreach (ElementDescription elementDesc in options)
               {
                  // Matching ignores case, and the stored value becomes the choice's own key, so
                  // "INFO" is sent as the key spelled "info" if that is a choice.
                  if (elementDesc.Key.Equals(stringValue, StringComparison.OrdinalIgnoreCase))
                  {
                     option.Value = elementDesc.Key;
                     isValid = true;
                     break;
                  }
               }
            }
            else if (optionDef.OptionType is StringOption)
            {
               // String options, and any option type not matched above, are always valid and are
               // sent as text.
               option.Value = option.Value.ToString();
               isValid = true;
            }
            else
            {
               option.Value = option.Value.ToString();
               isValid = true;
            }

            // If the value is invalid, throw an exception
            if (!isValid)
            {
               // For a choice option the message lists the allowed keys; otherwise it names the
               // type with "Option" removed, so IntOption shows as "Int".
               throw ExceptionHelper.CreateClientSideException(
                     "Client20_SystemManagementServiceImpl_TryValidateAdvancedOptionValue_InvalidValue",
                     ErrorCategory.InvalidArgument, null, null, typeof(ViError),
                     ResourceHelper.ResourceService, _client.ConnectionId, option.Key,
                     optionDef.OptionType is ChoiceOption ? GetChoiceOptionValues((ChoiceOption)optionDef.OptionType) :
                     optionDef.OptionType.GetType().Name.Replace("Option", ""));

            }

         }
         else
         {
            option.Value = option.Value.ToString();
         }
      }

      private string GetChoiceOptionValues(ChoiceOption choiceOption)
      {
         List<string> values = new List<string>();
         foreach (ElementDescription elem in choiceOption.ChoiceInfo)
         {
            values.Add(elem.Key);
         }
         // Keys keep their ChoiceInfo order and are joined with a comma and space, for example "a,
         // b, c".
         return string.Join(", ", values.ToArray());
      }

      internal bool IsHostEmbeddedEsx(string hostId)
      {
         // The host id is turned into a managed object reference for a new host view; no data is
         // loaded until the next call.
         var hostView = new HostSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(hostId));
         try
         {
            // Only config.product.productLineId is fetched, which is enough for the check below.
            hostView.UpdateViewData("config.product.productLineId");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_IsEmbeddedEsx_ViError", e);
         }

         // The comparison is exact and case-sensitive against "embeddedEsx".
         return hostView.Config.Product.ProductLineId == "embeddedEsx";
      }

   }
}
