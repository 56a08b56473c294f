/*
 * Manages OS customization specs of two kinds: non-persistent specs held in the client-side
 * registry keyed by name, and persistent specs stored on the server through a
 * CustomizationSpecManager. Rename and modify branch on the spec's Type, editing the registry
 * entry in place or calling the server and then reading the result back. Server items become
 * OSCustomizationSpecImpl objects through GetCustomizationSpec and the Init...From helpers, and
 * InitCustomizationSpecItem goes the other way. Exceptions raised by server calls are rethrown as
 * converted errors from the client's ErrorService.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using Sdk = EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using Interop = EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
   using CoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;

   using EvteTo.VimAutomation.ViCore.Util10;
   using VimClient = EvteTo.VimAutomation.ViCore.Impl.V1.VimClient;

   public partial class VmGuestServiceImpl : CoreInterop.Service.VmGuestService
   {
      #region Private fields
      #endregion

      #region Helper methods
      #region OSCustomizationSpec helper methods
      /// <summary>
      /// Renames a spec and returns the renamed object. A non-persistent spec is re-keyed in the
      /// registry. A persistent spec is renamed on the server and then fetched again, so the caller
      /// gets a fresh object rather than the one passed in.
      /// </summary>
      internal static Interop.OSCustomizationSpecInterop RenameOSCustomizationSpec(Interop.OSCustomizationSpecInterop spec, string name)
      {
         Interop.OSCustomizationSpecInterop renamedSpec;
         // Non-persistent specs exist only in the local registry, so no server call is made for
         // them.
         if (spec.Type == Sdk.OSCustomizationSpecType.NonPersistent)
         {
            // Rejects the rename when the new name is already a registry key, so an existing entry
            // is never overwritten.
            if (ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.ContainsKey(name) && 
               ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.ContainsKey(name))
            {
               // The argument name "Name" tells the caller which parameter caused the failure.
               throw ExceptionHelper.NewInvalidArgument("Client20_VmHostServiceImpl_RenameOSCustomizationSpec_DuplicateCustomizationSpec",
                                                        "Name");
            }

            // The entry is looked up by the current name, then removed and re-added under the new
            // name. The registry key and the object's Name property change together, so they stay
            // in step.
            renamedSpec = ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[spec.Name];
            ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.Remove(spec.Name);
            ((OSCustomizationSpecImpl)renamedSpec).Name = name;
            ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.Add(name, renamedSpec);
         }
         else
         {
            // Persistent specs live on the server, so the rename goes through the
            // CustomizationSpecManager of the underlying connection.
            Vim.VimClient vimClient = ((VimClient)spec.Client).ConnectivityService.ViNetClient;
            CustomizationSpecManager csm = new CustomizationSpecManager(vimClient, vimClient.ServiceContent.CustomizationSpecManager);
            try
            {
               csm.RenameCustomizationSpec(spec.Name, name);
            }
            catch (Exception e)
            {
               // Any server failure is turned into the client's error type with this message key
               // instead of escaping raw.
               throw ((VimClient)spec.Client).ErrorService.ConvertRawServerException(
                  "Client20_VmHostServiceImpl_RenameOSCustomizationSpec_ViError", e);
            }
            // Reads the spec back by its new name as a persistent spec and takes the first result,
            // so the returned object reflects the server's state after the rename.
            renamedSpec = CoreInterop.ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(null,
                                                                         new string[] { name }, 
                                                                         Sdk.OSCustomizationSpecType.Persistent,
                                                                         spec.Client)[0];
         }
         return renamedSpec;
      }

      /// <summary>
      /// Moves a spec between persistent and non-persistent storage under the same name. It creates
      /// a copy of the new type, then deletes the original by its old type.
      /// </summary>
      internal static Interop.OSCustomizationSpecInterop ChangeOSCustomizationSpecType(Interop.OSCustomizationSpecInterop spec, Sdk.OSCustomizationSpecType newType,
                                                                                       CoreInterop.VIAutomation client)
      {
         Interop.OSCustomizationSpecInterop newCustomizationSpec;
         // The old type is saved because the spec is mutated for the create call and the removal
         // must target the original storage.
         Sdk.OSCustomizationSpecType oldType = spec.Type;
         ((OSCustomizationSpecImpl)spec).Type = newType;
         // The finally block restores the original Type even if creation throws, so the caller's
         // spec is never left with the new type.
         try
         {
            newCustomizationSpec = CreateOSCustomizationSpec(spec, client);
         }
         finally
         {
            ((OSCustomizationSpecImpl)spec).Type = oldType;
         }

         // Removal runs only after the copy was created; if creation failed, the exception skips
         // this line and the original survives.
         RemoveCustomizationSpec(spec.Name, oldType, spec.Client);
         return newCustomizationSpec;
      }

      /// <summary>
      /// Recreates a spec from every field of an existing one, including its NIC mapping. The
      /// spec's current Type decides which kind is created.
      /// </summary>
      private static Interop.OSCustomizationSpecInterop CreateOSCustomizationSpec(Interop.OSCustomizationSpecInterop spec, CoreInterop.VIAutomation client)
      {
         // Null ChangeSid and DeleteAccounts become false, because these two are passed as plain
         // booleans.
         return NewCustomizationSpec(spec.AdminPassword,
                                     spec.AutoLogonCount,
                                     spec.ChangeSid ?? false,
                                     spec.DeleteAccounts ?? false,
                                     spec.Description,
                                     spec.DnsServer,
                                     spec.DnsSuffix,
                                     spec.Domain,
                                     spec.DomainUsername,
                                     spec.DomainPassword,
                                     spec.FullName,
                                     spec.GuiRunOnce,
                                     spec.Name,
                                     spec.NamingPrefix,
                                     spec.NamingScheme,
                                     spec.OrgName,
                                     spec.OSType,
                                     spec.ProductKey,
                                     spec.TimeZone,
                                     spec.Workgroup,
                                     spec.LicenseMode,
                                     spec.LicenseMaxConnections,
                                     spec.Type,
                                     ((OSCustomizationSpecImpl)spec).NicMapping,
                                     true,
                                     client);
      }

      /// <summary>
      /// Applies a partial update to a spec and returns the updated spec. A null argument means
      /// "keep the current value". For domain, domainUsername, domainPassword and workgroup, an
      /// empty string means "clear it".
      /// </summary>
      internal static Interop.OSCustomizationSpecInterop ModifyCustomizationSpec(Interop.OSCustomizationSpecInterop spec, 
                                                                                string adminPassword,
                                                                                int? autoLogonCount, 
                                                                                bool? changeSID, 
                                                                                bool? deleteAccounts,
                                                                                string description,
                                                                                string[] dnsServer,
                                                                                string[] dnsSuffix,
                                                                                string domain,
                                                                                string domainUsername, 
                                                                                string domainPassword,
                                                                                string fullName, 
                                                                                string[] guiRunOnce, 
                                                                                string name, 
                                                                                string namingPrefix, 
                                                                                Sdk.NamingScheme? namingScheme, 
                                                                                string orgName,  
                                                                                Sdk.OSType? osType, 
                                                                                string productKey, 
                                                                                int? timeZoneId,
                                                                                string workgroup,
                                                                                string uid, 
                                                                                Sdk.LicenseMode? licenseMode, 
                                                                                int? licenseMaxConnections,
                                                                                VimClient client)
      {
         // Non-persistent specs are rebuilt as a new OSCustomizationSpecImpl; persistent specs are
         // rewritten on the server.
         Interop.OSCustomizationSpecInterop updatedSpec;
         if (spec.Type == Sdk.OSCustomizationSpecType.NonPersistent)
         {
            string updatedAdminPassword = adminPassword ?? spec.AdminPassword;
            int? updatedAutoLogonCount = autoLogonCount ?? spec.AutoLogonCount;
            bool? updatedChangeSid = changeSID ?? spec.ChangeSid;
            bool? updatedDeleteAccounts = deleteAccounts ?? spec.DeleteAccounts;
            string updatedDescription = description ?? spec.Description;
            string[] updatedDnsServers = dnsServer ?? spec.DnsServer;
            string[] updatedDnsSuffixes = dnsSuffix ?? spec.DnsSuffix;
            // The conditional binds looser than ??, so this reads as domain == "" ? null : (domain
            // ?? spec.Domain). For example, "" gives null, null keeps spec.Domain, and "corp"
            // gives "corp". The three lines below follow the same pattern.
            string updatedDomain = domain == "" ? null : domain ?? spec.Domain;
            string updatedUsername = domainUsername == "" ? null : domainUsername ?? spec.DomainUsername;
            string updatedPassword = domainPassword == "" ? null : domainPassword ?? spec.DomainPassword;
            string updatedFullName = fullName ?? spec.FullName;
            string[] updatedGuiRunOnce = guiRunOnce ?? spec.GuiRunOnce;
            // Each modification stamps the rebuilt spec with the current local time.
            DateTime? updatedLastUpdate = DateTime.Now;
            // The name is taken as given with no fallback, so callers must pass the name the spec
            // should have.
            string updatedName = name;
            string updatedNamingPrefix = namingPrefix ?? spec.NamingPrefix;
            Sdk.NamingScheme? updatedNamingScheme = namingScheme ?? spec.NamingScheme;
            string updatedOrgName = orgName ?? spec.OrgName;
            Sdk.OSType? updatedOsType = osType ?? spec.OSType;
            string updatedProductKey = productKey ?? spec.ProductKey;
            // The time zone id is turned into its name; when that yields null, the existing name
            // is kept.
            string updatedTimeZone = GetTimeZoneName(timeZoneId) ?? spec.TimeZone;
            string updatedWorkgroup = workgroup == "" ? null : workgroup ?? spec.Workgroup;
            VimClient updatedClient = client;
            string updatedUid = uid ?? spec.Uid;
            Sdk.LicenseMode? updatedLicenseMode = licenseMode ?? spec.LicenseMode;
            // An explicit max-connection count always wins. Otherwise the old count is kept unless
            // the requested mode is PerSeat, which clears it. For example, licenseMode PerSeat
            // with a null count gives null; a null mode with a null count keeps
            // spec.LicenseMaxConnections.
            int? updatedLicenseMaxConn = licenseMaxConnections ?? 
                                          (licenseMode != Sdk.LicenseMode.PerSeat ? spec.LicenseMaxConnections : 
                                                                                    (int?)null);

            // The rebuilt spec is always NonPersistent and carries no server item or encryption
            // key.
            updatedSpec = new OSCustomizationSpecImpl(updatedAdminPassword, updatedAutoLogonCount, updatedChangeSid, updatedDeleteAccounts,
                                                      updatedDescription, updatedDnsServers, updatedDnsSuffixes, updatedDomain,
                                                      updatedUsername, updatedPassword, updatedFullName, updatedGuiRunOnce, updatedLastUpdate,
                                                      updatedName, updatedNamingPrefix, updatedNamingScheme, updatedOrgName, updatedOsType,
                                                      updatedProductKey, updatedTimeZone, updatedWorkgroup, updatedClient, updatedUid,
                                                      updatedLicenseMode, updatedLicenseMaxConn, Sdk.OSCustomizationSpecType.NonPersistent,
                                                      (CustomizationSpecItem)null, (sbyte[])null);

            ((OSCustomizationSpecImpl)updatedSpec).NicMapping = ((OSCustomizationSpecImpl)spec).NicMapping;
            // The registry entry is replaced only when the name is already a key. Otherwise the
            // updated spec is returned without being stored.
            if (ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList.ContainsKey(name))
            {
               ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[name] = updatedSpec;
            }
         }
         else
         {
            // Reads the current server item by name. It is passed to InitCustomizationSpecItem
            // along with the arguments.
            CustomizationSpecItem oldWebService = client.VmGuestService.GetCustomizationSpecItem(name);
            CustomizationSpecItem newWebService = InitCustomizationSpecItem(adminPassword, autoLogonCount, changeSID, deleteAccounts,
                                                         description, dnsServer, dnsSuffix, domain, domainUsername, domainPassword,
                                                         fullName, guiRunOnce, name, namingPrefix, namingScheme, orgName, 
                                                         osType, productKey, timeZoneId, workgroup, licenseMode, 
                                                         licenseMaxConnections, null, oldWebService, client, spec.EncryptionKey, true);
            // Overwrites the whole server spec with the newly built item, then reads it back below
            // so the result matches what the server holds.
            client.VmGuestService.ModifyServersideSpec(newWebService);
            updatedSpec = client.VmGuestService.GetCustomizationSpec(name);
         }
         return updatedSpec;
      }

      /// <summary>
      /// Replaces an existing server-side spec with the given item through this instance's
      /// connection.
      /// </summary>
      private void ModifyServersideSpec(CustomizationSpecItem specItem)
      {
         Vim.VimClient client = this._client.ConnectivityService.ViNetClient;
         CustomizationSpecManager csm = new CustomizationSpecManager(client, client.ServiceContent.CustomizationSpecManager);
         try
         {
            csm.OverwriteCustomizationSpec(specItem);
         }
         catch (Exception e)
         {
            // Server exceptions are rethrown as converted client errors carrying this message key.
            throw this._client.ErrorService.ConvertRawServerException(
               "Client20_VMGuestServiceImpl_ModifyServersideSpec_ViError", e);
         }
      }

      /// <summary>
      /// Fetches the raw server item for a spec name. Both connection setup and the lookup sit
      /// inside the try block, so failures in either are converted.
      /// </summary>
      internal CustomizationSpecItem GetCustomizationSpecItem(string name)
      {
         CustomizationSpecItem spec;
         try
         {
            Vim.VimClient client = this._client.ConnectivityService.ViNetClient;
            CustomizationSpecManager csm = new CustomizationSpecManager(client, client.ServiceContent.CustomizationSpecManager);
            spec = csm.GetCustomizationSpec(name);
         }
         catch (Exception e)
         {
            throw this._client.ErrorService.ConvertRawServerException(
               "Client20_VmHostServiceImpl_GetCUstomizationSpecItem_ViError", e);
         }
         return spec;
      }

      /// <summary>
      /// Fetches a persistent spec by name and converts it into the client-side object model.
      /// </summary>
      private Interop.OSCustomizationSpecInterop GetCustomizationSpec(string name)
      {
         CustomizationSpecItem item = GetCustomizationSpecItem(name);
         return GetCustomizationSpec(item);
      }

      /// <summary>
      /// Builds an OSCustomizationSpecImpl from a server item. It marks the object Persistent and
      /// copies name, description, OS type and update time from the item's Info.
      /// </summary>
      private Interop.OSCustomizationSpecInterop GetCustomizationSpec(CustomizationSpecItem item)
      {
         OSCustomizationSpecImpl osCustomizationSpec = new OSCustomizationSpecImpl(_client, item);
         osCustomizationSpec.Type = Sdk.OSCustomizationSpecType.Persistent;
         osCustomizationSpec.Name = item.Info.Name;
         osCustomizationSpec.Description = item.Info.Description;
         // The OS type is matched by enum name, not by numeric value.
         osCustomizationSpec.OSType = CommonUtil.ConvertEnumNameBased<Sdk.OSType>(item.Info.Type);
         ((OSCustomizationSpecImpl)osCustomizationSpec).LastUpdate =
            item.Info.LastUpdateTime == null ? null : (DateTime?)item.Info.LastUpdateTime.Value.ToLocalTime();

         // The identity subtype decides which fields are filled. Sysprep fills the
         // Windows-specific fields and LinuxPrep fills domain and host name. Any other identity,
         // or none, leaves those fields unset.
         if (item.Spec.Identity != null)
         {
            if (item.Spec.Identity is CustomizationSysprep)
            {
               InitOsCustomizationSpecFromSysPrep(ref osCustomizationSpec, (CustomizationSysprep)item.Spec.Identity);
            }
            else if (item.Spec.Identity is CustomizationLinuxPrep)
            {
               InitOsCustomizationSpecFromLinuxPrep(ref osCustomizationSpec, (CustomizationLinuxPrep)item.Spec.Identity);
            }
         }

         // ChangeSid and DeleteAccounts are read only for Windows specs, from the item's options.
         if (osCustomizationSpec.OSType == Sdk.OSType.Windows)
         {
            osCustomizationSpec.ChangeSid = ((CustomizationWinOptions)item.Spec.Options).ChangeSID;
            osCustomizationSpec.DeleteAccounts = ((CustomizationWinOptions)item.Spec.Options).DeleteAccounts;
         }
         // DNS servers, DNS suffixes and the NIC mapping are copied for every OS type.
         osCustomizationSpec.DnsServer = item.Spec.GlobalIPSettings.DnsServerList;
         osCustomizationSpec.DnsSuffix = item.Spec.GlobalIPSettings.DnsSuffixList;

         ((OSCustomizationSpecImpl)osCustomizationSpec).NicMapping = item.Spec.NicSettingMap;

         return osCustomizationSpec;
      }

      /// <summary>
      /// Maps a server name-generation object to a NamingScheme and NamingPrefix. Custom stores its
      /// argument, Fixed its name and Prefix its base as the prefix. Vm sets only the scheme. Any
      /// other subtype leaves both fields untouched.
      /// </summary>
      private static void InitOsCustomizationSpecFromCustomizationName(ref OSCustomizationSpecImpl result, CustomizationName customizationName)
      {
         if (customizationName is CustomizationCustomName)
         {
            result.NamingScheme = Sdk.NamingScheme.Custom;
            result.NamingPrefix = ((CustomizationCustomName)customizationName).Argument;
         }
         else if (customizationName is CustomizationFixedName)
         {
            result.NamingScheme = Sdk.NamingScheme.Fixed;
            result.NamingPrefix = ((CustomizationFixedName)customizationName).Name;
         }
         else if (customizationName is CustomizationPrefixName)
         {
            result.NamingScheme = Sdk.NamingScheme.Prefix;
            result.NamingPrefix = ((CustomizationPrefixName)customizationName).Base;
         }
         else if (customizationName is CustomizationVirtualMachineName)
         {
            result.NamingScheme = Sdk.NamingScheme.Vm;
         }
      }

      /// <summary>
      /// Copies the domain from a Linux identity. The host name is mapped only when present, so a
      /// null host name keeps the current naming fields.
      /// </summary>
      private static void InitOsCustomizationSpecFromLinuxPrep(ref OSCustomizationSpecImpl result, CustomizationLinuxPrep linuxPrep)
      {
         result.Domain = linuxPrep.Domain;

         if (linuxPrep.HostName != null)
         {
            InitOsCustomizationSpecFromCustomizationName(ref result, linuxPrep.HostName);
         }
      }

      /// <summary>
      /// Fills the Windows fields from a Sysprep identity. Optional parts such as the passwords,
      /// GuiRunOnce, computer name and license data are read only when present.
      /// </summary>
      internal void InitOsCustomizationSpecFromSysPrep(ref OSCustomizationSpecImpl result, CustomizationSysprep sysPrep)
      {
         result.DomainUsername = sysPrep.Identification.DomainAdmin;
         if (sysPrep.Identification.DomainAdminPassword != null)
         {
            result.DomainPassword = sysPrep.Identification.DomainAdminPassword.Value;
         }
         result.Domain = sysPrep.Identification.JoinDomain;
         result.Workgroup = sysPrep.Identification.JoinWorkgroup;
         if (sysPrep.GuiRunOnce != null)
         {
            result.GuiRunOnce = sysPrep.GuiRunOnce.CommandList;
         }
         result.FullName = sysPrep.UserData.FullName;
         result.OrgName = sysPrep.UserData.OrgName;
         result.ProductKey = sysPrep.UserData.ProductId;
         if (sysPrep.UserData.ComputerName != null)
         {
            InitOsCustomizationSpecFromCustomizationName(ref result, sysPrep.UserData.ComputerName);
         }
         // AutoLogonCount is copied only when auto logon is enabled; otherwise the current value
         // stays.
         if (sysPrep.GuiUnattended.AutoLogon)
         {
            result.AutoLogonCount = sysPrep.GuiUnattended.AutoLogonCount;
         }
         // The server stores a numeric time zone, which is converted to its name here;
         // InitCustomizationSpecItem converts the name back to an id.
         result.TimeZone = GetTimeZoneName(sysPrep.GuiUnattended.TimeZone);
         if (sysPrep.GuiUnattended.Password != null)
         {
            result.AdminPassword = sysPrep.GuiUnattended.Password.Value;
         }
         // When license print data is present, its mode is mapped by enum name and its user count
         // is copied only if not null. When it is absent, the mode defaults to PerSeat.
         if (sysPrep.LicenseFilePrintData != null)
         {
            result.LicenseMode = CommonUtil.ConvertEnumNameBased<Sdk.LicenseMode>(sysPrep.LicenseFilePrintData.AutoMode);
            if (sysPrep.LicenseFilePrintData.AutoUsers != null)
            {
               result.LicenseMaxConnections = sysPrep.LicenseFilePrintData.AutoUsers;
            }
         }
         else
         {
            result.LicenseMode = Sdk.LicenseMode.PerSeat;
         }
      }

      /// <summary>
      /// Converts a client-side spec into a server item, passing its time zone name through
      /// TryGetTimeZoneId. Null is passed where ModifyCustomizationSpec passes the server's current
      /// item, and false where it passes true.
      /// </summary>
      public CustomizationSpecItem InitCustomizationSpecItem(Interop.OSCustomizationSpecInterop osCustomizationSpec)
      {
         return InitCustomizationSpecItem(osCustomizationSpec.AdminPassword, osCustomizationSpec.AutoLogonCount, osCustomizationSpec.ChangeSid,
                                          osCustomizationSpec.DeleteAccounts, osCustomizationSpec.Description, osCustomizationSpec.DnsServer,
                                          osCustomizationSpec.DnsSuffix, osCustomizationSpec.Domain, osCustomizationSpec.DomainUsername,
                                          osCustomizationSpec.DomainPassword, osCustomizationSpec.FullName, osCustomizationSpec.GuiRunOnce,
                                          osCustomizationSpec.Name,
                                          osCustomizationSpec.NamingPrefix, osCustomizationSpec.NamingScheme, osCustomizationSpec.OrgName,
                                          osCustomizationSpec.OSType, osCustomizationSpec.ProductKey, TryGetTimeZoneId(osCustomizationSpec.TimeZone),
                                          osCustomizationSpec.Workgroup, osCustomizationSpec.LicenseMode, osCustomizationSpec.LicenseMaxConnections,
                                          ((OSCustomizationSpecImpl)osCustomizationSpec).NicMapping, null, (VimClient)osCustomizationSpec.Client, osCustomizationSpec.EncryptionKey,
                                          false);
      }
      #endregion

      #endregion
   }
}
