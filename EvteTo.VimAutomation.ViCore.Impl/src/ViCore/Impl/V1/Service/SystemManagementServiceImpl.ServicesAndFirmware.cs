namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.Security;
   using ViCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1;
   using System.Net.Security;
   using System.Text;
   using System.Text.RegularExpressions;
   using System.IO;
   using Vim = EvteTo.Vim;
   using VimApi = EvteTo.Vim;
   using System.Net;
   using ServiceInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

   /// <summary>
   /// Contains all System Management related API methods.
   /// </summary>
   public partial class SystemManagementServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.SystemManagementService
   {
      #region Private helper methods

      /// <summary>
      /// Gets a corresponding HostSnmpSystem object for the given host.
      /// </summary>
      /// <param name="hostId"> The instance Id</param>
      /// <param name="throwException"> switch to specify if exception
      ///    should be thrown in case host information can not be found  </param>
      /// <returns> The corresponding HostSnmpSystem object </returns>
      /// <exception cref="OperationNotSupportedException">
      /// When the host passed as input is not valid or does not support SNMP API.
      /// </exception>
      private VimApi.HostSnmpSystem GetVMHostSnmpSystem(string hostId, bool throwException)
      {
         VimApi.HostSnmpSystem result = null;
         VimApi.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         VimApi.HostSystem hostSystem = new VimApi.HostSystem(vimClient,
            InteropHelper.ConvertToMoRef(hostId));
         try
         {
            hostSystem.UpdateViewData("configManager.snmpSystem");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVMHostSnmpSystem_ViError", e);
         }

         if (hostSystem.ConfigManager.SnmpSystem == null)
         {
            // VMHost does not support SNMP API.
            if (throwException)
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_GetVmHostSnmpSystemRef_OperationNotSupported",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId);
            }
         }

         result = new VimApi.HostSnmpSystem(vimClient, hostSystem.ConfigManager.SnmpSystem);
         return result;
      }

      /// <summary>
      /// Gets a VmHostSnmp object based on the given HostSnmpSystem configuration settings.
      /// </summary>
      /// <param name="hostSnmpSystem">The host snmp system object which is used to retrieve data</param>
      /// <param name="hostId">The host instance Id</param>
      /// <returns>The constructed VmHostSnmp object</returns>
      private VmHostSnmpInterop GetVmHostSnmp(
         VimApi.HostSnmpSystem hostSnmpSystem,
         string hostId)
      {
         VmHostSnmpInterop result = null;

         VimApi.HostSnmpConfigSpec snmpConfigSpec;
         try
         {
            snmpConfigSpec =
               (VimApi.HostSnmpConfigSpec) _client.MoService.GetMoSingleProperty(hostSnmpSystem.MoRef, "configuration");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVmHostSnmp_ViError", e);
         }

         //  If the snmpSettings var is null, no SNMP configuration has been set so we shouldn't proceed
         //  with the other object initialization - Constructor cannot handle it
         if (snmpConfigSpec != null)
         {
            VimApi.HostSnmpConfigSpec configSpecRef = snmpConfigSpec;
            TrapTargetInterop[] trapTargets = null;

            // Create the TrapTargets array, if the info is set on the server.
            if (configSpecRef.TrapTargets != null)
            {
               trapTargets = new TrapTargetInterop[configSpecRef.TrapTargets.Length];
               for (int i = 0; i < configSpecRef.TrapTargets.Length; i++)
               {
                  trapTargets[i] = new TrapTargetImpl(configSpecRef.TrapTargets[i].Community,
                     configSpecRef.TrapTargets[i].HostName,
                     configSpecRef.TrapTargets[i].Port);
               }
            }


            // Create the "extension" data member.
            VimApi.HostSnmpSystem viSnmpSystem = null;
            List<string> hintPaths =
               CustomizationMetadataHelper.GetHintPathForType(typeof (VmHostSnmpImpl));
            if (hintPaths != null)
            {
               try
               {
                  hostSnmpSystem.UpdateViewData(hintPaths.ToArray());
               }
               catch (Exception e)
               {
                  VimException exception = _client.ErrorService.ConvertRawServerException(
                     "Client20_SystemManagementServiceImpl_GetVmHostSnmp_ExtensionData_ViError", e);

                  CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
               }
            }

            // Create an impl of the VmHostSnmp object
            result = new VmHostSnmpImpl(
               configSpecRef.Enabled ?? false,
               configSpecRef.Port ?? 0,
               configSpecRef.ReadOnlyCommunities,
               _client,
               hostId,
               trapTargets,
               hostSnmpSystem.MoRef,
               viSnmpSystem);

         }
         return result;
      }

      /// <summary>
      /// Creates.
      /// Removes and updates the HostSnmpDestination array to proper reflect the parameters given by the user
      /// </summary>
      /// <param name="hostSnmpSystem"> The host snmp system object
      ///    which is used to retrieve data </param>
      /// <param name="targetCommunity"> The trap target community name </param>
      /// <param name="remove"> switch parameter: A value of false,
      ///    indicates that the specified values should be added, true
      ///    indicates that entry should be removed from the list </param>
      /// <param name="targetHost"> trap target IP address </param>
      /// <param name="targetPort"> trap target port </param>
      /// <param name="trapTargetToRemove"> VmHostSnmpTrapTarget instance </param>
      /// <exception cref="Exception"> Overall exceptions.
      ///    ViErrors wrapped by VimException </exception>
      private VimApi.HostSnmpDestination[] InitTrapTargetList(VimApi.HostSnmpSystem hostSnmpSystem,
         string targetCommunity,
         bool remove,
         string targetHost,
         int? targetPort,
         TrapTargetInterop trapTargetToRemove)
      {
         // Workaround for LocalOps to prevent an IndexOutOfBoundsException.
         try
         {
            hostSnmpSystem.UpdateViewData("configuration.trapTargets");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_InitTrapTargetList_ViError", e);
         }

         // Get the snmp configuration object based on the hostSnmpSystem MoRef.
         VimApi.HostSnmpConfigSpec snmpConfigSpec =
            hostSnmpSystem.Configuration;
         try
         {
            snmpConfigSpec = snmpConfigSpec ?? (VimApi.HostSnmpConfigSpec) _client.MoService.GetMoSingleProperty(
                                                                              hostSnmpSystem.MoRef,
                                                                              "configuration");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_InitTrapTargetList_ViError", e);
         }

         VimApi.HostSnmpDestination[] trapTargetsArray =
            snmpConfigSpec != null
               ? (VimApi.HostSnmpDestination[]) snmpConfigSpec.TrapTargets
               : null;

         List<VimApi.HostSnmpDestination> trapTargetsList =
            new List<VimApi.HostSnmpDestination>();

         if (trapTargetsArray != null)
         {
            trapTargetsList.AddRange(trapTargetsArray);
         }

         if (remove)
         {
            if (trapTargetToRemove != null)
            {
               RemoveTrapTarget(
                  ref trapTargetsList, trapTargetToRemove.Community, trapTargetToRemove.HostName,
                  trapTargetToRemove.Port, true);
            }
            else
            {
               RemoveTrapTarget(
                  ref trapTargetsList, targetCommunity, targetHost, targetPort, false);
            }
         }
         else
         {
            if (targetCommunity != null)
            {
               VimApi.HostSnmpDestination trapTarget = new VimApi.HostSnmpDestination();
               trapTarget.Community = targetCommunity;
               trapTarget.HostName = targetHost;

               if (targetPort.HasValue)
               {
                  trapTarget.Port = targetPort.Value;
               }

               trapTargetsList.Add(trapTarget);
            }
         }
         return trapTargetsList.ToArray();
      }

      /// <summary>
      /// Removes an element from the trap target list
      /// </summary>
      /// <param name="trapTargetList"> The trap target list from which should be removed </param>
      /// <param name="targetCommunity"> SNMP trap destination information </param>
      /// <param name="targetHost"> SNMP trap destination information </param>
      /// <param name="targetPort"> SNMP trap destination information </param>
      /// <param name="removeFirstOccurenceOnly">
      ///    bool: determines if we should remove only the first occurence of the
      ///    parameters specified or all of them </param>
      /// <exception cref="VimException"> when item to remove wasn't found </exception>
      private void RemoveTrapTarget(ref List<VimApi.HostSnmpDestination> trapTargetList,
         string targetCommunity,
         string targetHost,
         int? targetPort,
         bool removeFirstOccurenceOnly)
      {
         bool itemFound = false;
         trapTargetList.RemoveAll(
            delegate(VimApi.HostSnmpDestination current)
            {
               bool communityMatch = targetCommunity == null || targetCommunity.Equals(current.Community);
               bool hostNameMatch = targetHost == null || targetHost.Equals(current.HostName);
               bool portMatch =
                  (targetPort.HasValue
                     ? targetPort.Value.Equals(current.Port)
                     : current.Port == 0);

               bool canRemove = communityMatch && hostNameMatch && portMatch;
               if (canRemove)
               {
                  // If we should remove first match, but we have already found it then return false.
                  if (removeFirstOccurenceOnly && itemFound)
                  {
                     return false;
                  }

                  itemFound = true;
                  return true;
               }
               return false;
            });

         if (!itemFound)
         {
            string removeCriteria = GetTrapTargetRemoveCriteria(
               targetCommunity, targetHost, targetPort);

            throw ExceptionHelper.CreateClientSideException(
               "Core_SystemManagementServiceImpl_InitTrapTargetList_ItemToRemoveNotFound",
               ErrorCategory.ObjectNotFound,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               removeCriteria);
         }

         // If last Target is removed we still should keep an empty Target in the list, otherwise the
         // SNMP Service will be disabled. The empty Target will cause the SNMP Service to be enabled - on restart.
         if (trapTargetList.Count == 0)
         {
            VimApi.HostSnmpDestination emptyTarget = new VimApi.HostSnmpDestination();
            emptyTarget.Community = string.Empty;
            emptyTarget.HostName = string.Empty;
            // Port should not be set when is it considered optionally.

            trapTargetList.Add(emptyTarget);
         }
      }

      /// <summary>
      /// Composes a string with the trap target removal criteria.
      ///    This string will be included in the exception message.
      /// </summary>
      private static string GetTrapTargetRemoveCriteria(string targetCommunity,
         string targetHost,
         int? targetPort)
      {
         StringBuilder sb = new StringBuilder();
         if (targetCommunity != null)
         {
            sb.AppendFormat("Community: {0}", targetCommunity);
         }
         if (targetHost != null)
         {
            sb.AppendFormat("{0}HostName: {1}", (sb.Length > 0 ? ", " : string.Empty), targetHost);
         }
         if (targetPort != null)
         {
            sb.AppendFormat("{0}Port: {1}", (sb.Length > 0 ? ", " : string.Empty), targetPort);
         }
         return sb.ToString();
      }

      #endregion

      #region SystemManagementService

      /// <summary>
      ///  Retrieves the services available for a host.
      /// </summary>
      /// <param name="host">A single VMHostSystem object.</param>
      /// <param name="refresh">Flag indicating whether the host service information
      /// has to be refreshed from the vmkernel before returning it.</param>
      /// <returns>A vector of VMHostService objects</returns>
      public ViCoreInterop.Host.HostServiceInterop[] GetVMHostService(VMHostInterop host, bool refresh)
      {
         List<ViCoreInterop.Host.HostServiceInterop> hostServices = new List<ViCoreInterop.Host.HostServiceInterop>();

         // Initiate the connection to the VI API.
         VimApi.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         VimApi.HostSystem hostSystem = new VimApi.HostSystem(vimClient, InteropHelper.ConvertToMoRef(host.Id));

         try
         {
            // Obtain the hostServiceSystem.
            hostSystem.UpdateViewData("config.service", "configManager.serviceSystem");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVMHostService_ViError", e);
         }

         if (refresh)
         {
            RefreshServices(hostSystem.ConfigManager.ServiceSystem);
            // The service info is read again, so the refreshed values are returned.
            hostSystem.UpdateViewData("config.service");
         }

         if (hostSystem.Config.Service != null
             && hostSystem.Config.Service.Service != null)
         {
            foreach (VimApi.HostService hsv in hostSystem.Config.Service.Service)
            {
               hostServices.Add(
                  new HostServiceImpl(hsv.Key, hsv.Label, hsv.Policy, hsv.Required, hsv.Ruleset, hsv.Running,
                     hsv.Uninstallable, _client, host.Id, hsv));
            }
         }

         return (hostServices.ToArray());
      }

      /// <summary>
      ///  Refreshes information about services running on this host.
      /// </summary>
      /// <param name="hostServiceSystemMoRef">service system managed object reference.</param>
      private void RefreshServices(VimApi.ManagedObjectReference hostServiceSystemMoRef)
      {
         // Obtain a reference to the vm host service system.
         if (hostServiceSystemMoRef != null)
         {
            VimApi.HostServiceSystem hostServiceSystem = new VimApi.HostServiceSystem(_client.ConnectivityService.ViNetClient,
               hostServiceSystemMoRef);

            try
            {
               // Refresh the host service info on the server.
               hostServiceSystem.RefreshServices();
            }
            catch (Exception e)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_SystemManagementServiceImpl_GetVMHostService_ViError", e);
            }
         }
      }

      /// <summary>
      ///  Sets the service policy for a host service.
      /// </summary>
      /// <param name="hostService">host service object on which to set policy.</param>
      /// <param name="policy">policy to set.</param>
      /// <returns> The updated host service object.</returns>
      public ViCoreInterop.Host.HostServiceInterop SetVMHostService(ViCoreInterop.Host.HostServiceInterop hostService,
         HostServicePolicy policy)
      {
         // Obtain a reference to the vm host service system.
         VimApi.HostServiceSystem hostServiceSystem = GetHostServiceSystemByHost(InteropHelper.ConvertToMoRef(hostService.VMHostId));

         try
         {
            // Modify the of the host service.
            hostServiceSystem.UpdateServicePolicy(hostService.Key, policy.ToString().ToLower());
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostService_ViError", e);
         }

         // Obtain the host service system again since the old one might be garbage if the Run
         // Mode for the service has been updated to 'Start and stop with port usage'.
         return GetHostServiceByKey(InteropHelper.ConvertToMoRef(hostService.VMHostId), hostService.Key);
      }

      private ViCoreInterop.Host.HostServiceInterop GetHostServiceByKey(VimApi.ManagedObjectReference vmHostMoref,
         string key)
      {
         // Obtain a reference to the vm host service system.
         VimApi.HostServiceSystem hostServiceSystem = GetHostServiceSystemByHost(vmHostMoref);


         try
         {
            hostServiceSystem.UpdateViewData("serviceInfo.service");
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetHostServiceByKey_ViError", e);
         }

         if (hostServiceSystem.ServiceInfo != null
             && hostServiceSystem.ServiceInfo.Service != null)
         {
            VimApi.HostService hsv = Array.Find(
               hostServiceSystem.ServiceInfo.Service,
               delegate(VimApi.HostService obj)
               {
                  return obj.Key == key;
               });

            return new HostServiceImpl(hsv.Key, hsv.Label, hsv.Policy, hsv.Required, hsv.Ruleset, hsv.Running,
               hsv.Uninstallable, _client, InteropHelper.ConvertToStringId(vmHostMoref), hsv);
         }
         return null;
      }

      /// <summary>
      ///  Starts a service running on a host.
      /// </summary>
      /// <param name="hostService">host service object on which to start service.
      ///</param>
      /// <returns> The updated host service object.</returns>
      public ViCoreInterop.Host.HostServiceInterop StartVMHostService(ViCoreInterop.Host.HostServiceInterop hostService)
      {
         // Obtain a reference to the vm host service system.
         VimApi.HostServiceSystem hostServiceSystem = GetHostServiceSystemByHost(InteropHelper.ConvertToMoRef(hostService.VMHostId));

         try
         {
            hostServiceSystem.StartService(hostService.Key);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostService_ViError", e);
         }

         // Obtain the host service system again since the old one might be garbage if the Run
         // Mode for the service has been updated to 'Start and stop with port usage'.
         return GetHostServiceByKey(InteropHelper.ConvertToMoRef(hostService.VMHostId), hostService.Key);
      }


      /// <summary>
      ///  Stops a service running on a host.
      /// </summary>
      /// <param name="hostService">host service object whose service is to be stopped.
      ///</param>
      /// <returns> The updated host service object.</returns>
      public ViCoreInterop.Host.HostServiceInterop StopVMHostService(ViCoreInterop.Host.HostServiceInterop hostService)
      {
         // Obtain a reference to the vm host service system.
         VimApi.HostServiceSystem hostServiceSystem = GetHostServiceSystemByHost(InteropHelper.ConvertToMoRef(hostService.VMHostId));

         try
         {
            // Stops a service.
            hostServiceSystem.StopService(hostService.Key);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostService_ViError", e);
         }

         // Obtain the host service system again since the old one might be garbage if the Run
         // Mode for the service has been updated to 'Start and stop with port usage'.
         return GetHostServiceByKey(InteropHelper.ConvertToMoRef(hostService.VMHostId), hostService.Key);
      }


      /// <summary>
      ///  Restarts a service running on a host.
      /// </summary>
      /// <param name="hostService">host service object whose service is to be restarted.
      ///</param>
      /// <returns> The updated host service object.</returns>
      public ViCoreInterop.Host.HostServiceInterop RestartVMHostService(ViCoreInterop.Host.HostServiceInterop hostService)
      {
         // Obtain a reference to the vm host service system.
         VimApi.HostServiceSystem hostServiceSystem = GetHostServiceSystemByHost(InteropHelper.ConvertToMoRef(hostService.VMHostId));

         try
         {
            // Restarts a service.
            hostServiceSystem.RestartService(hostService.Key);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVMHostService_ViError", e);
         }

         // Obtain the host service system again since the old one might be garbage if the Run
         // Mode for the service has been updated to 'Start and stop with port usage'.
         return GetHostServiceByKey(InteropHelper.ConvertToMoRef(hostService.VMHostId), hostService.Key);
      }

      /// <summary>
      ///  Gets the host service system of the host service
      /// </summary>
      /// <param name="hostMoRef">VimApi.ManagedObjectReference of the host</param>
      /// <returns>VimApi.HostServiceSystem object</returns>
      private VimApi.HostServiceSystem GetHostServiceSystemByHost(VimApi.ManagedObjectReference hostMoRef)
      {
         VimApi.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         VimApi.HostSystem hostSys = new VimApi.HostSystem(vimClient, hostMoRef);

         try
         {
            hostSys.UpdateViewData(new string[] { "configManager.serviceSystem" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetHostServiceSystemByHost_ViError", ex);
         }

         return new VimApi.HostServiceSystem(vimClient, hostSys.ConfigManager.ServiceSystem);
      }

      /// <summary>
      ///  Gets the firmware for a given vmhost.
      /// </summary>
      /// <param name="host">The VMHost for which to get firmware.</param>
      /// <returns>The firmware for the given host.</returns>
      public ViCoreInterop.Host.HostFirmwareInterop GetVmHostFirmware(VMHostInterop host)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

         return GetVmHostFirmware(host, GetHostFirmwareSystemRef(host));
      }

      /// <summary>
      ///  Backs up the firmware of the specified host, and writes the backup to a file.
      /// </summary>
      /// <param name="host">The VMHost for which to backup firmware.</param>
      /// <param name="destinationPath">The local path where the firmware backup contents are written.</param>
      /// <returns>Information about the firmware backup</returns>
      public ViCoreInterop.Host.HostFirmwareBundleInterop BackupVmHostFirmware(VMHostInterop host, string destinationPath)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

         HostFirmwareBundleInterop backup;
         VimApi.HostFirmwareSystem firmwareSystem = new VimApi.HostFirmwareSystem(_client.ConnectivityService.ViNetClient, GetHostFirmwareSystemRef(host));

         string firmwareConfigDownloadUrl;
         try
         {
            firmwareConfigDownloadUrl = firmwareSystem.BackupFirmwareConfiguration();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_BackupVmHostFirmware_ViError", e);
         }

         // Download the firmware configuration, save it locally, and create a structure
         // to return to the UI layer.
         try
         {
            using (System.Net.WebClient webClient = new System.Net.WebClient())
            {
               // Attempt to replace the host name the backup URL contains with ip address.
               string ipAddress = _client.ConnectivityService.GetApiInfo().ApiType == ApiType.ViServer ? host.Name : _client.ConnectivityService.ServerAddress;
               string formattedBackupUrl = firmwareConfigDownloadUrl.Replace("*", ipAddress);

               // format the destination path, so that a .tgz backup file with name i.g. <ip>-private.tgz will be saved in case of directory path.
               string formattedDestinationPath = RuntimeDataServiceImpl.FormatDestinationPath(formattedBackupUrl, destinationPath);

               // replace the host name with the ip address to ensure uniqueness in case more than one configuration have been backed up at the same time.
               string fileName = Path.GetFileName(formattedDestinationPath);
               fileName = new Regex("(-)(.*?)(.tgz$)", RegexOptions.IgnoreCase).Replace(fileName, string.Format("-{0}.tgz", ipAddress));

               // Assemble the full destination path.
               formattedDestinationPath = Path.GetDirectoryName(formattedDestinationPath) + Path.DirectorySeparatorChar + fileName;

               webClient.DownloadFile(formattedBackupUrl, formattedDestinationPath);

               // Construct the HostFirmwareBundle to return back.
               backup = new HostFirmwareBundleImpl(new FileInfo(formattedDestinationPath), host, formattedBackupUrl);
            }
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_BackupVmHostFirmware_DownloadError", e);
         }


         return backup;
      }

      /// <summary>
      ///  Resets the firmware of the specified host.
      /// </summary>
      /// <param name="host">The affected VMHost.</param>
      /// <returns>The firmware for the updated host.</returns>
      public ViCoreInterop.Host.HostFirmwareInterop ResetVmHostFirmware(VMHostInterop host)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

         VimApi.ManagedObjectReference hostFirmwareSystemRef = GetHostFirmwareSystemRef(host);
         VimApi.HostFirmwareSystem firmwareSystem = new VimApi.HostFirmwareSystem(_client.ConnectivityService.ViNetClient, hostFirmwareSystemRef);
         try
         {
            firmwareSystem.ResetFirmwareToFactoryDefaults();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_ResetVmHostFirmware_ViError", e);
         }

         return GetVmHostFirmware(host, hostFirmwareSystemRef);
      }

      /// <summary>
      ///  Restores the firmware of the specified host.
      /// </summary>
      /// <param name="host">The host for which to restore firmware.</param>
      /// <param name="force">A value indicating whether or not to forceably restore firmware.</param>
      /// <param name="sourcePath">The local path to the firmware backup contents.</param>
      /// <param name="hostUser">The ESX(i) username, if authentication is required to upload firmware.</param>
      /// <param name="hostPassword">The ESX(i) password, if authentication is required to upload firmware.</param>
      /// <returns>The firmware for the updated host.</returns>
      public ViCoreInterop.Host.HostFirmwareInterop RestoreVmHostFirmware(
         VMHostInterop host, bool force, string sourcePath, string hostUser, SecureString hostPassword)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

         var hostFirmwareSystemRef = GetHostFirmwareSystemRef(host);
         var firmwareSystem = new VimApi.HostFirmwareSystem(_client.ConnectivityService.ViNetClient, hostFirmwareSystemRef);

         if (!string.IsNullOrEmpty(sourcePath))
         {
            UploadHostFirmware(host, hostFirmwareSystemRef, sourcePath, hostUser, hostPassword);
         }

         try
         {
            firmwareSystem.RestoreFirmwareConfiguration(force);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_RestoreVmHostFirmware_ViError", e);
         }

         return GetVmHostFirmware(host, hostFirmwareSystemRef);
      }

      private HostFirmwareInterop GetVmHostFirmware(VMHostInterop host, VimApi.ManagedObjectReference hostFirmwareSystemRef)
      {
         VimApi.HostFirmwareSystem firmwareSystem = new VimApi.HostFirmwareSystem(_client.ConnectivityService.ViNetClient, hostFirmwareSystemRef);

         ViCoreInterop.Host.HostFirmwareInterop hostFirmware;
         try
         {
            string uploadUri = firmwareSystem.QueryFirmwareConfigUploadURL().Replace("*",
               _client.ConnectivityService.GetApiInfo().ApiType == ApiType.ViServer ? host.Name : _client.ConnectivityService.ServerAddress);

            // Create the extension data object.
            List<string> hintPaths = CustomizationMetadataHelper.GetHintPathForType(typeof(HostFirmwareImpl));
            if (hintPaths != null)
            {
               try
               {
                  firmwareSystem = new VimApi.HostFirmwareSystem(_client.ConnectivityService.ViNetClient,
                     hostFirmwareSystemRef);

                  firmwareSystem.UpdateViewData(hintPaths.ToArray());
               }
               catch (Exception e)
               {
                  VimException exception = _client.ErrorService.ConvertRawServerException(
                     "Client20_SystemManagementServiceImpl_GetVmHostFirmware_ExtensionData_ViError", e);

                  CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
               }
            }

            hostFirmware = new HostFirmwareImpl(uploadUri, host, hostFirmwareSystemRef, hintPaths != null ? firmwareSystem : null);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetVmHostFirmware_ViError", e);
         }

         return hostFirmware;
      }

      private VimApi.ManagedObjectReference GetHostFirmwareSystemRef(VMHostInterop host)
      {
         VimApi.HostSystem hostSystem = new VimApi.HostSystem(_client.ConnectivityService.ViNetClient,
            InteropHelper.ConvertToMoRef(host.Id));

         try
         {
            hostSystem.UpdateViewData(new[] { "configManager.firmwareSystem" });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_GetHostFirmwareSystemRef_VIError", e);
         }

         if (hostSystem.ConfigManager == null || hostSystem.ConfigManager.FirmwareSystem == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_GetHostFirmwareSystemRef_OperationNotSupported", ErrorCategory.InvalidArgument, null, null,
               typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         return hostSystem.ConfigManager.FirmwareSystem;
      }

      private void UploadHostFirmware(VMHostInterop host, VimApi.ManagedObjectReference hostFirmwareSystemRef, string sourcePath, string hostUser, SecureString hostPassword)
      {
         var hostFirmware = GetVmHostFirmware(host, hostFirmwareSystemRef);

         string password = hostPassword != null
               ? CommonUtil.ConvertSecureStringToString(hostPassword)
               : null;

         string uploadUrl = new Regex("^http:", RegexOptions.IgnoreCase).Replace(hostFirmware.UploadUrl, "https:");

         WebClientEx webClient = new WebClientEx();
         // Allow transfer from servers with self- and un-signed certificates, for this client's requests alone.
         webClient.ServerCertificateValidationCallback =
            ServerCertificateValidationManager.AllowAllCertificateValidationCallback;
         webClient.Credentials = new System.Net.NetworkCredential(hostUser, password);

         // Issue a test request to see if the upload stream reachable at first request.
         int retryCount = 3;
         bool tested = false;
         while (!tested && retryCount > 0)
         {
            try
            {
               webClient.UploadString(uploadUrl, "PUT", "xyz");
               tested = true;
            }
            catch (System.Net.WebException)
            {
               retryCount--;
            }
         }

         // Upload the firmware configuration.
         try
         {
            webClient.UploadFile(uploadUrl, "PUT", sourcePath);
         }
         catch (System.Net.WebException e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_SystemManagementServiceImpl_UploadHostFirmware_UploadFailed", e);
         }
      }


      /// <summary>
      /// Retrieves VmHostModule objects based on filter criteria. 
      /// </summary>
      /// <param name="host">Host for which property filtering should be done.</param>
      /// <param name="nameList">Array of names.</param>
      /// <returns>Collection of VmHostModule objects.</returns>
      public IEnumerable<ViCoreInterop.Host.VmHostModuleInterop> GetVmHostModule(
         VMHostInterop host,
         string[] nameList)
      {
         Vim.HostKernelModuleSystem hostKernelModuleSystem =
            GetHostKernelModuleSystem(host.Id);

         foreach (ViCoreInterop.Host.VmHostModuleInterop module in GetVMHostModuleList(hostKernelModuleSystem, nameList, host.Id))
         {
            yield return module;
         }
      }

      /// <summary>
      /// Gets list of configured module options based on the name filter.
      /// </summary>
      /// <param name="hostKernelModuleSystem">Host kernel module system object.</param>
      /// <param name="nameList">List of filter names.</param>
      /// <param name="hostId">Host for which property filtering should be done.</param>
      /// <returns>Collection of VmHostModule objects.</returns>
      private IEnumerable<ViCoreInterop.Host.VmHostModuleInterop> GetVMHostModuleList(Vim.HostKernelModuleSystem hostKernelModuleSystem, string[] nameList,
         string hostId)
      {
         if (nameList != null && nameList.Length > 0)
         {
            // Construct the names list to be used to filter for a specific option
            foreach (string name in nameList)
            {
               yield return GetVMHostModule(hostKernelModuleSystem, name, hostId);
            }
         }
         else
         {
            // Get All the configured module options

            string[] configuredModuleNames;

            try
            {
               configuredModuleNames = hostKernelModuleSystem.QueryConfiguredModules();
            }
            catch (Exception e)
            {
               VimException ex = _client.ErrorService.ConvertRawServerException(
                  "Client20_SystemManagementServiceImpl_GetVmHostModule_ViError", e);
               if (ex is Types.V1.ErrorHandling.ManagedObjectNotFound)
               {
                  throw ExceptionHelper.CreateServerWrapperException(
                     "Client20_SystemManagementServiceImpl_GetHostKernelModuleSystem_HostKernelModuleSystemNotFound",
                     ErrorCategory.OperationFailed, null, ex, typeof(Types.V1.ErrorHandling.ManagedObjectNotFound),
                     ResourceHelper.ResourceService, _client.ConnectionId);
               }
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_SystemManagementServiceImpl_GetVmHostModule_ViError", e);
            }

            if (configuredModuleNames != null)
            {
               foreach (string configuredModuleName in configuredModuleNames)
               {
                  yield return GetVMHostModule(hostKernelModuleSystem, configuredModuleName, hostId);
               }
            }
         }
      }


      /// <summary>
      /// Gets single configured module options.
      /// </summary>
      /// <param name="hostKernelModuleSystem">Host kernel module system object.</param>
      /// <param name="name">Name of the module option.</param>
      /// <param name="hostId">Host for which property filtering should be done.</param>
      /// <returns>VmHostModule object.</returns>
      private ViCoreInterop.Host.VmHostModuleInterop GetVMHostModule(Vim.HostKernelModuleSystem hostKernelModuleSystem, string name,
         string hostId)
      {
         ViCoreInterop.Host.VmHostModuleInterop result = null;

         try
         {
            string options = hostKernelModuleSystem.QueryConfiguredModuleOptionString(name);

            result = new VmHostModuleImpl(hostId, name, options, _client);
         }
         catch (Exception e)
         {
            VimException ex =
               _client.ErrorService.ConvertRawServerException(
                  "Client20_SystemManagementServiceImpl_GetVmHostModule_ViError", e);

            if (ex is Types.V1.ErrorHandling.ManagedObjectNotFound)
            {
               throw ExceptionHelper.CreateServerWrapperException(
                  "Client20_SystemManagementServiceImpl_GetHostKernelModuleSystem_HostKernelModuleSystemNotFound",
                  ErrorCategory.OperationFailed,
                  null,
                  ex, // Wrap the scripting API exception
                  typeof(Types.V1.ErrorHandling.ManagedObjectNotFound),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId);
            }

            CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
         }
         return result;
      }


      /// <summary>
      /// Updates a host kernel module option.
      /// </summary>
      /// <param name="hostModule">host module object to be updated.</param>
      /// <param name="options">The list of options to be updated for the host kernel module.</param>
      /// <returns>Updated host module object</returns>
      public VmHostModuleInterop SetVmHostModule(VmHostModuleInterop hostModule, string options)
      {
         Vim.HostKernelModuleSystem hostKernelModuleSystem =
            GetHostKernelModuleSystem(hostModule.VMHost.Id);

         try
         {
            hostKernelModuleSystem.UpdateModuleOptionString(hostModule.Name, options);
         }
         catch (Exception e)
         {
            VimException ex = _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_GetVmHostModule_ViError", e);

            if (ex is Types.V1.ErrorHandling.ManagedObjectNotFound)
            {
               throw ExceptionHelper.CreateServerWrapperException(
                  "Client20_SystemManagementServiceImpl_GetHostKernelModuleSystem_HostKernelModuleSystemNotFound",
                  ErrorCategory.OperationFailed,
                  null,
                  ex, // Wrap the scripting API exception
                  typeof(Types.V1.ErrorHandling.ManagedObjectNotFound),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId);
            }

            throw _client.ErrorService.ConvertRawServerException(
               "Client20_SystemManagementServiceImpl_SetVmHostModule_ViError", e);
         }

         return GetVMHostModule(hostKernelModuleSystem, hostModule.Name, hostModule.VMHost.Id);
      }

      #endregion
   }
}
