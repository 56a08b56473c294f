using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using VMHostInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop;
using VIObject = EvteTo.VimAutomation.Sdk.Types.V1.VIObject;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VirtualMachine = EvteTo.Vim.VirtualMachine;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class SystemManagementServiceImpl : SystemManagementService
   {
      /// <summary>
      /// Updates the advanced option for the given object.
      /// </summary>
      /// <param name="entity">Entity.</param>
      /// <param name="optionToUpdate">Option to the update.</param>
      /// <param name="operation">Operation to perform on the cluster advanced option.</param>
      /// <param name="settingType">Cluster setting type.</param>
      private void UpdateAdvancedOption(VIObject entity, OptionValue optionToUpdate, ArrayUpdateOperation operation, AdvancedSettingType? settingType)
      {
         // DatastoreCluster is tested before ClusterInterop so that a datastore cluster goes to
         // the storage DRS path even if it also satisfies the cluster check. Entities of any other
         // type fall through and are left unchanged.
         if (entity is DatastoreCluster)
         {
            UpdateDatastoreClusterAdvancedOption(entity.Id, optionToUpdate, operation);
         }
         else if (entity is ClusterInterop)
         {
            // settingType must have a value for clusters because it picks between the HA and DRS
            // option lists. A null type throws InvalidOperationException here.
            UpdateClusterAdvancedOption(entity.Id, optionToUpdate, settingType.Value);
         }
         else if (entity is VirtualMachineInterop)
         {
            UpdateVMAdvancedOption(entity.Id, optionToUpdate);
         }
         else if (entity is VMHostInterop)
         {
            // Host options are written by key and value only. The array operation does not apply
            // to this path.
            SetVmHostAdvancedConfiguration(entity.Id, optionToUpdate.Key, optionToUpdate.Value);
         }
         else if (entity is VIServerInterop)
         {
            UpdateVIServerAdvancedOptionData(optionToUpdate);
         }
      }

      /// <summary>
      /// Updates the advanced configuration setting.
      /// </summary>
      /// <param name="setting">Advanced Setting Interop object.</param>
      /// <param name="value">Value to be updated.</param>
      /// <param name="operation">Operation to perform on the cluster advanced option.</param>
      private void UpdateAdvancedSetting(
         AdvancedSettingInterop setting,
         object value,
         ArrayUpdateOperation operation)
      {
         var optionData = GetAdvancedOptionData(setting);
         if (optionData != null)
         {
            if (((AdvancedSetting)setting).Entity is VMHostInterop)
            {
               var dataType = optionData.Value.GetType();

               try
               {
                  // The host path converts the new value to the runtime type of the value
                  // currently stored, so a host option that holds an integer must be given
                  // something convertible to that integer type. Any conversion failure, including
                  // a null current value, is reported as an invalid-argument error for that key.
                  optionData.Value = Convert.ChangeType(value, dataType);
               }
               catch
               {
                  throw ExceptionHelper.CreateClientSideException(
                     "Client20_SystemManagementServiceImpl_UpdateVMHostAdvancedSetting_InvalidCast",
                     ErrorCategory.InvalidArgument,
                     null,
                     null,
                     typeof(VimException),
                     ResourceHelper.ResourceService,
                     null,
                     optionData.Key,
                     value.GetType().Name,
                     dataType.Name);
               }
            }
            else
            {
               // For every entity other than a host, the value is stored as given. The per-entity
               // update methods later turn it into a string or leave it null.
               optionData.Value = value;
            }

            // The option object fetched from the server is modified and sent back, so the update
            // carries the server's key together with the new value.
            UpdateAdvancedOption(((AdvancedSetting)setting).Entity, optionData, operation, ((AdvancedSetting)setting).Type);
         }
         else
         {
            // The option must already exist on the entity. Adding a new name through this path is
            // reported as not found rather than created.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_UpdateClusterAdvancedSetting_NotFound",
               ErrorCategory.ObjectNotFound,
               setting,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               setting.Name, ((AdvancedSetting)setting).Entity.Name);
         }
      }

      /// <summary>
      /// Converts an array of Option values to their respective advanced setting interop instances.
      /// </summary>
      /// <param name="cluster">VIobject entity.</param>
      /// <param name="optionList">Array of Options.</param>
      /// <param name="type">Type that is passed to the AdvancedSetting constructor.</param>
      /// <returns>List of advanced setting interop instances.</returns>
      private List<AdvancedSettingInterop> ConvertOptionsToAdvancedSettings(
         VIObject cluster,
         OptionValue[] optionList,
         AdvancedSettingType type)
      {
         var advancedSettingsList = new List<AdvancedSettingInterop>();

         AdvancedSettingImpl setting;
         // Each option becomes one setting bound to the given entity and type. Description is left
         // null here.
         foreach (var option in optionList)
         {
            // The entity must be a VIObjectCore so that its Uid can be read. Any other
            // implementation throws InvalidCastException.
            setting = new AdvancedSettingImpl(option.Key, null, option.Value, cluster.Id, ((VIObjectCore)cluster).Uid, type, _client);

            advancedSettingsList.Add(setting);
         }

         return advancedSettingsList;
      }

      /// <summary>
      /// Refreshes the advanced setting interop instance with the latest data.
      /// </summary>
      /// <param name="setting">Advanced setting.</param>
      /// <returns>Updated advanced setting.</returns>
      private AdvancedSettingInterop RefreshAdvancedSetting(AdvancedSettingInterop setting)
      {
         AdvancedSettingInterop advancedSetting = null;
         OptionValue optionValue = null;

         // DatastoreClusterInterop is tested before ClusterInterop so that datastore clusters read
         // their SDRS options.
         if (setting.Entity is DatastoreClusterInterop)
         {
            optionValue = GetDatastoreClusterAdvancedOptionData((DatastoreClusterInterop)setting.Entity, setting.Name);
         }
         else if (setting.Entity is ClusterInterop)
         {
            optionValue = GetClusterAdvancedOptionData((ClusterInterop)setting.Entity, setting.Name, setting.Type.Value);
         }
         else if (setting.Entity is VMHostInterop)
         {
            optionValue = GetVMHostAdvancedOptionData((VMHostInterop)setting.Entity, setting.Name);
         }
         else if (setting.Entity is VirtualMachineInterop)
         {
            optionValue = GetVMAdvancedOptionData((VirtualMachineInterop)setting.Entity, setting.Name);
         }
         else if (setting.Entity is VIServerInterop)
         {
            optionValue = GetVIServerAdvancedOptionData(setting.Name);
         }

         // A null result means the option is gone or its source is unavailable, and the caller
         // receives null instead of a stale setting.
         if (optionValue != null)
         {
            // The key is taken from the server, while the description and type come from the old
            // setting. The server's key casing can therefore replace the casing the caller asked
            // for.
            advancedSetting = new AdvancedSettingImpl(
               optionValue.Key,
               setting.Description,
               optionValue.Value,
               setting.Entity.Id, ((VIObjectCore)setting.Entity).Uid, setting.Type, _client);
         }

         return advancedSetting;
      }

      /// <summary>
      /// This method returns all the advanced settings on virtual machine 
      /// </summary>
      /// <param name="entity">Virtual machine interop instance</param>
      /// <returns>List of Advanced settings</returns>
      private List<AdvancedSettingInterop> GetVMAdvancedSetting(VIObjectInterop entity)
      {
         List<AdvancedSettingInterop> advancedSettingsList = new List<AdvancedSettingInterop>();
         VirtualMachineConfigInfo vmConfigInfo = GetVMConfig((VirtualMachineInterop)entity);
         // A VM with no extraConfig gives an empty list, not an error.
         if (vmConfigInfo.ExtraConfig != null)
         {
            advancedSettingsList.AddRange(ConvertOptionsToAdvancedSettings(
               entity,
               vmConfigInfo.ExtraConfig,
               AdvancedSettingType.VM));
         }
         return advancedSettingsList;
      }

      /// <summary>
      /// Returns the advanced option with the given name from the virtual machine.
      /// </summary>
      /// <param name="entity">Virtual machine interop instance.</param>
      /// <param name="settingName">Advanced setting option.</param>
      /// <returns>Advanced setting</returns>
      private OptionValue GetVMAdvancedOptionData(VirtualMachineInterop entity, string settingName)
      {
         OptionValue optionValue = null;
         VirtualMachineConfigInfo vmConfigInfo = GetVMConfig(entity);
         optionValue = GetVMAdvancedOptionData(vmConfigInfo, settingName);
         return optionValue;
      }

      /// <summary>
      /// Returns the advanced option with the given name from the virtual machine configuration.
      /// </summary>
      /// <param name="vmConfig">VM Configuration.</param>
      /// <param name="optionName">Advanced setting option.</param>
      /// <returns>AdvancedSetting</returns>
      private OptionValue GetVMAdvancedOptionData(VirtualMachineConfigInfo vmConfig, string optionName)
      {
         OptionValue advancedOption = null;

         if (vmConfig.ExtraConfig != null)
         {
            // The loop runs over a copy of the server array, so it never changes the fetched
            // configuration.
            List<OptionValue> options = new List<OptionValue>(vmConfig.ExtraConfig);

            foreach (var option in options)
            {
               // Keys match without regard to case, and the first match wins. If two keys differ
               // only in case, the later one is never returned.
               if (option.Key.Equals(optionName, StringComparison.OrdinalIgnoreCase))
               {
                  advancedOption = option;
                  break;
               }
            }
         }
         return advancedOption;
      }

      /// <summary>
      /// Retrieves the configuration of the virtual machine.
      /// </summary>
      /// <param name="entity">Virtual machine interop instance.</param>
      /// <returns>Virtual machine configuration</returns>
      private VirtualMachineConfigInfo GetVMConfig(VirtualMachineInterop entity)
      {
         VirtualMachine vmInstance = new VirtualMachine(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(entity.Id));
         try
         {
            // Only config.extraConfig is fetched, so of the returned Config only ExtraConfig can
            // be relied on by callers.
            vmInstance.UpdateViewData("config.extraConfig");
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetVMAdvancedSetting_VIError", e);
         }

         VirtualMachineConfigInfo vmConfigInfo = null;
         // A VM without a readable configuration throws here, so callers never receive a null
         // config.
         if (vmInstance.Config != null)
         {
            vmConfigInfo = vmInstance.Config;
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetVMConfig_VMConfigurationNotFound",
               ErrorCategory.ObjectNotFound,
               entity,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               entity.Name);
         }
         return vmConfigInfo;
      }

      /// <summary>
      /// Updates the Virtual Machine advanced option.
      /// </summary>
      /// <param name="vmId">Virtual machine Id.</param>
      /// <param name="option">Advanced options.</param>
      private void UpdateVMAdvancedOption(string vmId, OptionValue option)
      {
         ManagedObjectReference vmRef = InteropHelper.ConvertToMoRef(vmId);

         // Advanced option values are sent as strings, so 5 is sent as "5". Null is kept as null
         // rather than turned into an empty string.
         option.Value =  option.Value == null ? null : option.Value.ToString();
         var vmConfigSpec = new VirtualMachineConfigSpec();
         // Only this single option is put in the reconfigure spec, so other extraConfig entries on
         // the VM are not touched.
         vmConfigSpec.ExtraConfig = new[] { option };

         VirtualMachine vm = new VirtualMachine(_client.ConnectivityService.ViNetClient, vmRef);
         try
         {
            vm.ReconfigVM(vmConfigSpec);
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_UpdateVMAdvancedOption_VIError", e);
         }

      }

      /// <summary>
      /// Gets the Advanced Setting from the VM Host.
      /// </summary>
      /// <param name="entity">VM Host entity</param>
      /// <param name="name">Configuration name or option name.</param>
      /// <returns>List of advanced setting interop objects.</returns>
      private List<AdvancedSettingInterop> GetVmHostAdvancedSetting(VIObjectInterop entity, string[] name)
      {
         var advancedSettings = new List<AdvancedSettingInterop>();

         var options = GetVmHostAdvancedConfiguration(entity.Id, name);

         foreach (DictionaryEntry option in options)
         {
            // Host option keys are turned into strings. Values keep whatever type the host
            // returned, which is the type later used for conversion on update.
            var setting = new AdvancedSettingImpl(option.Key.ToString(), null, option.Value, entity.Id,
               ((VIObject)entity).Uid, AdvancedSettingType.VMHost, _client);
            advancedSettings.Add(setting);
         }

         return advancedSettings;
      }

      /// <summary>
      /// Gets the Advanced Setting OptionData from the VM Host.
      /// </summary>
      /// <param name="entity">VM Host entity</param>
      /// <param name="settingName">Configuration name or option name.</param>
      /// <returns>OptionValue object.</returns>
      private OptionValue GetVMHostAdvancedOptionData(VMHostInterop entity, string settingName)
      {
         OptionValue vmHostAdvancedOptionValue = null;
         // The host lookup is given the single requested name. If several entries come back, the
         // last one enumerated is returned. If none come back, the result is null.
         var options = GetVmHostAdvancedConfiguration(entity.Id, new[] { settingName });
         if (options.Count > 0)
         {
            foreach (DictionaryEntry option in options)
            {
               vmHostAdvancedOptionValue = new OptionValue { Key = option.Key.ToString(), Value = option.Value };
            }
         }
         return vmHostAdvancedOptionValue;
      }

      /// <summary>
      /// Returns all the advanced setting interop objects of the datastore cluster.
      /// </summary>
      /// <param name="entity">Datastore interop instance.</param>
      /// <returns>List of datastorecluster advanced setting interop objects.</returns>
      private List<AdvancedSettingInterop> GetDatastoreClusterAdvancedSetting(DatastoreClusterInterop entity)
      {
         var advancedSettings = new List<AdvancedSettingInterop>();

         PodStorageDrsEntry sdrsConfig = GetDatastoreClusterSDRSConfig(entity);

         // A pod whose SDRS config holds no options gives an empty list. StorageDrsConfig and
         // PodConfig are assumed to be present once the entry exists.
         if (sdrsConfig.StorageDrsConfig.PodConfig.Option != null)
         {
            AdvancedSettingImpl setting;
            foreach (var option in sdrsConfig.StorageDrsConfig.PodConfig.Option)
            {
               setting = new AdvancedSettingImpl(option.Key, null, option.Value, ((VIObject)entity).Id, ((VIObject)entity).Uid, AdvancedSettingType.DatastoreClusterSDRS, _client);
               advancedSettings.Add(setting);
            }
         }

         return advancedSettings;
      }

      /// <summary>
      /// Returns the SDRS config instance given the datastorecluster interop instance.
      /// </summary>
      /// <param name="entity">Datastore interop instance</param>
      /// <returns>SDRS configuration.</returns>
      private PodStorageDrsEntry GetDatastoreClusterSDRSConfig(DatastoreClusterInterop entity)
      {
         StoragePod storagePod = new StoragePod(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(entity.Id));
         try
         {
            storagePod.UpdateViewData("podStorageDrsEntry");
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetDatastoreClusterAdvancedSetting_VIError", e);
         }

         PodStorageDrsEntry sdrsConfig = null;
         // A storage pod with no SDRS entry throws, so the option lookups below can dereference
         // the entry freely.
         if (storagePod.PodStorageDrsEntry != null)
         {
            sdrsConfig = storagePod.PodStorageDrsEntry;
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetDatastoreClusterSDRSConfig_SDRSConfigurationNotFound",
               ErrorCategory.ObjectNotFound,
               entity,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               entity.Name);
         }
         return sdrsConfig;
      }

      /// <summary>
      /// Returns the Option value given the DatastoreCluster interop instance and Advanced setting name.
      /// </summary>
      /// <param name="entity">Datastore interop instance</param>
      /// <param name="settingName">Setting name</param>
      /// <returns>Option value instance.</returns>
      private OptionValue GetDatastoreClusterAdvancedOptionData(DatastoreClusterInterop entity, string settingName)
      {
         OptionValue optionValue = null;
         PodStorageDrsEntry sdrsConfig = GetDatastoreClusterSDRSConfig(entity);
         optionValue = GetDatastoreClusterAdvancedOptionData(sdrsConfig, settingName);
         return optionValue;
      }

      /// <summary>
      /// Returns the Option value given the datastore cluster SDRS configuration and Advanced setting name.
      /// </summary>
      /// <param name="sdrsConfig">Datastore cluster SDRS configuration</param>
      /// <param name="optionName">Setting name</param>
      /// <returns>Option value instance.</returns>
      private OptionValue GetDatastoreClusterAdvancedOptionData(PodStorageDrsEntry sdrsConfig, string optionName)
      {
         OptionValue advancedOption = null;

         // A missing option array gives null, the same result as a name that is not found.
         if (sdrsConfig.StorageDrsConfig.PodConfig.Option != null)
         {
            List<OptionValue> options = new List<OptionValue>(sdrsConfig.StorageDrsConfig.PodConfig.Option);

            foreach (var option in options)
            {
               if (option.Key.Equals(optionName, StringComparison.OrdinalIgnoreCase))
               {
                  advancedOption = option;
                  break;
               }
            }
         }

         return advancedOption;
      }


      /// <summary>
      /// Updates the datastore cluster advanced option.
      /// </summary>
      /// <param name="datastoreClusterId">Id of datastore cluster.</param>
      /// <param name="option">Advanced options.</param>
      /// <param name="operation">Operation to perform on the cluster advanced option.</param>
      private void UpdateDatastoreClusterAdvancedOption(string datastoreClusterId, OptionValue option, ArrayUpdateOperation operation)
      {
         ManagedObjectReference datastoreClusterMoref = InteropHelper.ConvertToMoRef(datastoreClusterId);

         // Storage DRS option values are sent as strings, and null stays null.
         option.Value =  option.Value == null ? null : option.Value.ToString();
         StorageDrsConfigSpec sdrsConfigSpec = new StorageDrsConfigSpec();

         sdrsConfigSpec.PodConfigSpec = new StorageDrsPodConfigSpec();

         sdrsConfigSpec.PodConfigSpec.Option = new StorageDrsOptionSpec[1];
         sdrsConfigSpec.PodConfigSpec.Option[0] = new StorageDrsOptionSpec();

         sdrsConfigSpec.PodConfigSpec.Option[0].Operation = operation;

         // Add and edit send the whole option, while remove sends only its key. Any other
         // operation value sends a spec entry with neither set.
         if (operation == ArrayUpdateOperation.add || operation == ArrayUpdateOperation.edit)
         {
            sdrsConfigSpec.PodConfigSpec.Option[0].Option = option;
         }
         else if (operation == ArrayUpdateOperation.remove)
         {
            sdrsConfigSpec.PodConfigSpec.Option[0].RemoveKey = option.Key;
         }

         StorageResourceManager srmo = _client.StorageService.TryGetStorageResourceManager();

         try
         {
            // The true flag asks for an incremental change, so only this one option entry is
            // applied to the pod's existing SDRS settings.
            srmo.ConfigureStorageDrsForPod(datastoreClusterMoref, sdrsConfigSpec, true);
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_UpdateDatastoreClusterAdvancedOption_VIError", e);
         }
      }

      /// <summary>
      /// Returns the HA and DRS advanced setting interop objects of the cluster.
      /// </summary>
      /// <param name="entity">Cluster interop instance.</param>
      /// <returns>List of clusterinterop advanced setting interop objects.</returns>
      private List<AdvancedSettingInterop> GetClusterAdvancedSettings(ClusterInterop entity)
      {
         var advancedSettings = new List<AdvancedSettingInterop>();
         ClusterComputeResource cluster;
         cluster = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(entity.Id));
         try
         {
            cluster.UpdateViewData("configurationEx");
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetClusterAdvancedSetting_VIError", e);
         }
         var clusterConfig = cluster.ConfigurationEx as ClusterConfigInfoEx;

         if (clusterConfig != null)
         {
            // HA options are listed only when HA is explicitly enabled. If Enabled is missing or
            // false, they are left out even when options exist.
            if (clusterConfig.DasConfig != null && clusterConfig.DasConfig.Option != null && clusterConfig.DasConfig.Enabled != null && clusterConfig.DasConfig.Enabled.Value)
            {
               advancedSettings.AddRange(ConvertOptionsToAdvancedSettings(entity, clusterConfig.DasConfig.Option, AdvancedSettingType.ClusterHA));
            }

            // DRS options are handled the same way and tagged Drs, so a later refresh or update
            // reads and writes the DRS list and not the HA list.
            if (clusterConfig.DrsConfig != null && clusterConfig.DrsConfig.Option != null && clusterConfig.DrsConfig.Enabled != null && clusterConfig.DrsConfig.Enabled.Value)
            {
               advancedSettings.AddRange(ConvertOptionsToAdvancedSettings(entity, clusterConfig.DrsConfig.Option, AdvancedSettingType.ClusterDRS));
            }
         }

         return advancedSettings;
      }

      /// <summary>
      /// Returns the Cluster Das Config  given the ComputeResource interop object.
      /// </summary>
      /// <param name="entity">Cluster interop instance</param>
      /// <returns>DasConfig.</returns>
      private ClusterDasConfigInfo GetClusterDasConfig(ClusterInterop entity)
      {
         ClusterDasConfigInfo dasConfig = null;

         ClusterComputeResource cluster;
         cluster = new ClusterComputeResource(this._client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(entity.Id));
         try
         {
            cluster.UpdateViewData("configurationEx");
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetClusterDasConfig_VIError", e);
         }

         var clusterConfig = cluster.ConfigurationEx as ClusterConfigInfoEx;

         // HA that is disabled or not set is reported as not found. Refreshing or reading an HA
         // setting therefore fails once HA is turned off.
         if (clusterConfig != null && clusterConfig.DasConfig != null && clusterConfig.DasConfig.Enabled != null && clusterConfig.DasConfig.Enabled.Value)
         {
            dasConfig = clusterConfig.DasConfig;
         }

         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetClusterDasConfig_DasNotEnabled",
               ErrorCategory.ObjectNotFound,
               entity,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               entity.Name);
         }

         return dasConfig;
      }

      /// <summary>
      /// Returns the Cluster Drs Config  given the VIobject.
      /// </summary>
      /// <param name="entity">VIObject</param>
      /// <returns>DrsConfig.</returns>
      private ClusterDrsConfigInfo GetClusterDrsConfig(VIObject entity)
      {
         ClusterDrsConfigInfo drsConfig = null;

         ClusterComputeResource cluster;
         cluster = new ClusterComputeResource(this._client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(entity.Id));
         try
         {
            cluster.UpdateViewData("configurationEx");
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetClusterDrsConfig_VIError", e);
         }

         var clusterConfig = cluster.ConfigurationEx as ClusterConfigInfoEx;

         // Disabled or unset DRS is reported the same way as disabled HA.
         if (clusterConfig != null && clusterConfig.DrsConfig != null && clusterConfig.DrsConfig.Enabled != null && clusterConfig.DrsConfig.Enabled.Value)
         {
            drsConfig = clusterConfig.DrsConfig;
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetClusterDrsConfig_DrsNotEnabled",
               ErrorCategory.ObjectNotFound,
               entity,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               entity.Name);
         }

         return drsConfig;
      }


      /// <summary>
      /// Returns the Option value given the Cluster and Advanced setting name object.
      /// </summary>
      /// <param name="entity">Cluster interop instance.</param>
      /// <param name="settingName">Setting name.</param>
      /// <param name="settingType">Cluster setting type.</param>
      /// <returns>Option value instance.</returns>
      private OptionValue GetClusterAdvancedOptionData(ClusterInterop entity, string settingName, AdvancedSettingType settingType)
      {
         OptionValue optionValue = null;
         // Only the Cluster and Drs types are looked up. Any other type returns null, which a
         // refresh treats as no setting.
         if (settingType == AdvancedSettingType.ClusterHA)
         {
            ClusterDasConfigInfo dasConfig = GetClusterDasConfig(entity);
            optionValue = GetClusterHAAdvancedOptionData(dasConfig, settingName);
         }
         else if (settingType == AdvancedSettingType.ClusterDRS)
         {
            ClusterDrsConfigInfo drsConfig = GetClusterDrsConfig(entity);
            optionValue = GetClusterDRSAdvancedOptionData(drsConfig, settingName);
         }
         return optionValue;
      }

      /// <summary>
      /// Returns the Option value given the clusterdasconfig and Advanced setting name object.
      /// </summary>
      /// <param name="clusterDasConfig">Cluster HA configuration.</param>
      /// <param name="optionName">Setting name.</param>
      /// <returns>Option value instance.</returns>
      private OptionValue GetClusterHAAdvancedOptionData(ClusterDasConfigInfo clusterDasConfig, string optionName)
      {
         OptionValue advancedOption = null;
         // HA options are matched by name without regard to case, and the first match is returned.
         if (clusterDasConfig.Option != null)
         {
            List<OptionValue> options = new List<OptionValue>(clusterDasConfig.Option);
            foreach (var option in options)
            {
               if (option.Key.Equals(optionName, StringComparison.OrdinalIgnoreCase))
               {
                  advancedOption = option;
                  break;
               }
            }
         }
         return advancedOption;
      }

      /// <summary>
      /// Returns the Option value given the clusterdrsconfig object and Advanced setting name
      /// </summary>
      /// <param name="clusterDrsConfig">Cluster DRS configuration.</param>
      /// <param name="optionName">Setting name.</param>
      /// <returns>Option value instance.</returns>
      private OptionValue GetClusterDRSAdvancedOptionData(ClusterDrsConfigInfo clusterDrsConfig, string optionName)
      {
         OptionValue advancedOption = null;

         // DRS options are matched by name without regard to case, and the first match is
         // returned.
         if (clusterDrsConfig.Option != null)
         {
            List<OptionValue> options = new List<OptionValue>(clusterDrsConfig.Option);

            foreach (var option in options)
            {
               if (option.Key.Equals(optionName, StringComparison.OrdinalIgnoreCase))
               {
                  advancedOption = option;
                  break;
               }
            }
         }
         return advancedOption;
      }
      /// <summary>
      /// Updates the cluster advanced option.
      /// </summary>
      /// <param name="clusterId">Cluster Id.</param>
      /// <param name="option">Advanced options.</param>
      /// <param name="type">Type of the Configuration operation.</param>
      private void UpdateClusterAdvancedOption(string clusterId, OptionValue option, AdvancedSettingType type)
      {
         ManagedObjectReference clusterMo = InteropHelper.ConvertToMoRef(clusterId);

         // Cluster option values are sent as strings, and null stays null.
         option.Value =  option.Value == null ? null : option.Value.ToString();
         var clusterConfigSpec = new ClusterConfigSpecEx();

         // Only the HA or the DRS part of the spec is filled in. With any other type an empty spec
         // is sent.
         if (type == AdvancedSettingType.ClusterHA)
         {
            clusterConfigSpec.DasConfig = new ClusterDasConfigInfo();
            clusterConfigSpec.DasConfig.Option = new[] { option };
         }
         else if (type == AdvancedSettingType.ClusterDRS)
         {
            clusterConfigSpec.DrsConfig = new ClusterDrsConfigInfo();
            clusterConfigSpec.DrsConfig.Option = new[] { option };
         }

         var cluster = new ClusterComputeResource(_client.ConnectivityService.ViNetClient, clusterMo);
         try
         {
            // The true flag requests an incremental reconfigure, so the spec's other unset fields
            // do not reset existing cluster settings.
            cluster.ReconfigureComputeResource(clusterConfigSpec, true);
         }
         catch (System.Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_UpdateClusterAdvancedSetting_VIError", e);
         }
      }
   }
}
