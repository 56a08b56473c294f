/*
 * Builds and reads guest OS customization specs for the server API, covering both Windows and
 * Linux. InitCustomizationSpecItem either fills a supplied CustomizationSpecItem or starts a new
 * one, then hands the identity part to the sysprep or Linux builder. Both builders share
 * InitCustomizationName, and the Windows path encrypts passwords through CreatePassword. The NIC
 * mapping methods convert between the API's CustomizationAdapterMapping and
 * OSCustomizationNicMapping objects, numbering positions from 1. Server-side (Persistent) specs
 * are read and written through GetCustomizationSpecItem and ModifyServersideSpec, and client-side
 * specs through ClientSideOSCustomizationSpecRegistry, keyed by spec name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvteTo.Vim;
using EvteTo.VimAutomation.Logging;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using OSCustomization = EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

   public partial class VmGuestServiceImpl : VmGuestService
   {
       /// <summary>
       /// Applies each non-null argument onto either the given item or a freshly built one, so null
       /// means "keep what is there" and leaves that field unchanged. Only OSType.Windows takes the
       /// sysprep path. Any other value, including a null osType, takes the Linux path and gets
       /// CustomizationLinuxOptions. For Windows with a client, the server's current encryption key
       /// is fetched and stamped on the spec before passwords are built.
       /// </summary>
       internal static EvteTo.Vim.CustomizationSpecItem InitCustomizationSpecItem(
         string adminPassword = null,
         int? autoLogonCount = null,
         bool? changeSID = null,
         bool? deleteAccounts = null,
         string description = null,
         string[] dnsServer = null,
         string[] dnsSuffix = null,
         string domain = null,
         string domainAdminUsername = null,
         string domainAdminPassword = null,
         string fullName = null,
         string[] guiRunOnce = null,
         string name = null,
         string namingPrefix = null,
         OSCustomization.NamingScheme? namingScheme = null,
         string orgName = null,
         OSCustomization.OSType? osType = null,
         string productKey = null,
         int? timeZone = null,
         string workgroup = null,
         OSCustomization.LicenseMode? licenseMode = null,
         int? licenseMaxConnections = null,
         CustomizationAdapterMapping[] nicMapping = null,
         CustomizationSpecItem item = null, VimClient client = null, sbyte[] encryptionKey = null, bool encryptPasswords = false)
         {
            // Holds either the caller's item, updated in place, or a new skeleton. The same object
            // is returned at the end.
            CustomizationSpecItem specItem;
            if (item != null)
            {
               specItem = item;
            }
            else
            {
               //Create a new object.
               specItem = new CustomizationSpecItem();
               // A new item needs Info, Spec and GlobalIPSettings to exist, because the name, DNS
               // and NIC assignments below write into them without null checks.
               specItem.Info = new CustomizationSpecInfo();
               specItem.Spec = new CustomizationSpec();
               specItem.Spec.GlobalIPSettings = new CustomizationGlobalIPSettings();
               // The default skeleton carries exactly one NIC mapping that uses DHCP. A nicMapping
               // argument replaces the whole array later on.
               CustomizationAdapterMapping nic = new CustomizationAdapterMapping();
               nic.Adapter = new CustomizationIPSettings();
               nic.Adapter.Ip = (CustomizationIpGenerator)(new CustomizationDhcpIpGenerator());
               specItem.Spec.NicSettingMap = new CustomizationAdapterMapping[] { nic };
            }

            if (name != null)
               specItem.Info.Name = name;
            if (description != null)
               specItem.Info.Description = description;
            if (osType != null)
               specItem.Info.Type = osType.ToString();

            CustomizationIdentitySettings identitySettings;

            // The encryption key is only looked up for Windows specs, since only sysprep carries
            // passwords here.
            if(osType != null && osType == OSCustomization.OSType.Windows)
            {
               // Stays null when no client is given, and CreatePassword then marks passwords as
               // plain text.
               byte[] sessionKey = null;
               bool invalidEncryptionKey = false;
               if (client != null)
               {
                  EvteTo.Vim.VimClient viNetClient = client.ConnectivityService.ViNetClient;

                  CustomizationSpecManager manager = new CustomizationSpecManager(viNetClient, viNetClient.ServiceContent.CustomizationSpecManager);

                  // Loads only the EncryptionKey property into the manager's view, so the next
                  // line reads the server's current value.
                  manager.UpdateViewData(new String[] { "EncryptionKey" });

                  sbyte[] publicKey = manager.EncryptionKey;

                  // The mismatch check runs only when the spec already carries a key. A spec
                  // without a key simply adopts the server's key.
                  if(specItem.Spec.EncryptionKey != null && !SByteArrayCompare(specItem.Spec.EncryptionKey, publicKey))
                  {
                     // Can't use the encryption key, because it belongs to another vCenter Server.
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(new VimException.ViError(
                        "Client20_VmGuestServiceImpl_InitCustomizationSpecItem_EncryptionKeyMismatch",
                        VimException.ErrorCategory.InvalidData,
                        Impl.Resources.Strings.Client20_VmGuestServiceImpl_InitCustomizationSpecItem_EncryptionKeyMismatch,
                        VimException.VimExceptionSeverity.Warning,
                        null,
                        null, null, client.ConnectionId));

                     // This flag is passed to the sysprep builder as clearPasswords. Passwords not
                     // supplied in this call are then reset to null values instead of keeping data
                     // tied to the old key.
                     invalidEncryptionKey = true;
                  }

                  // The spec always ends up carrying the server's key, whether or not it matched.
                  specItem.Spec.EncryptionKey = publicKey;
                  // Buffer.BlockCopy copies the sbyte values bit for bit into a byte array of
                  // equal length, which is the form CreatePassword takes.
                  sessionKey = new byte[specItem.Spec.EncryptionKey.Length];
                  Buffer.BlockCopy(specItem.Spec.EncryptionKey, 0, sessionKey, 0, specItem.Spec.EncryptionKey.Length);
               }

               // The builder receives the original item, not specItem. When item is null it
               // creates a new CustomizationSysprep with its sub-objects; otherwise it reuses
               // item.Spec.Identity.
               identitySettings = InitCustomizationSysprep(ref item, domainAdminUsername, domainAdminPassword, domain, workgroup, guiRunOnce, fullName, orgName, productKey, autoLogonCount, timeZone, adminPassword, namingScheme, namingPrefix, licenseMode, licenseMaxConnections, sessionKey, client, invalidEncryptionKey, encryptPasswords);
            }
            else
            {
               // Also reached when osType is null. With an existing item, the stored identity is
               // cast to CustomizationLinuxPrep.
               identitySettings = InitLinuxSysPrep(ref item, domain, namingScheme, namingPrefix);
            }

            // Assigned unconditionally, so the identity object returned by the builder always
            // becomes the spec's identity.
            specItem.Spec.Identity = identitySettings;
            if (osType != null && osType == OSCustomization.OSType.Windows )
            {
               CustomizationWinOptions options = new CustomizationWinOptions();
               // A value not given for ChangeSID or DeleteAccounts is taken from the existing
               // item's Windows options. A fresh CustomizationWinOptions replaces the old one.
               options.ChangeSID = changeSID != null ? (bool)changeSID : ((CustomizationWinOptions)item.Spec.Options).ChangeSID;
               options.DeleteAccounts = deleteAccounts != null ? (bool)deleteAccounts : ((CustomizationWinOptions)item.Spec.Options).DeleteAccounts;
               specItem.Spec.Options = options;
            }
            else
            {
               // Linux options is a no op. Do nothing
               specItem.Spec.Options = new CustomizationLinuxOptions();
            }

            // DNS lists and the NIC map replace the existing arrays whole when given. No merging
            // is done.
            if (dnsServer != null)
               specItem.Spec.GlobalIPSettings.DnsServerList = dnsServer;
            if (dnsSuffix != null)
               specItem.Spec.GlobalIPSettings.DnsSuffixList = dnsSuffix;
            if (nicMapping != null)
               specItem.Spec.NicSettingMap = nicMapping;
            return specItem;
         }


       /// <summary>
       /// Compares two arrays element by element and returns true only for equal length and equal
       /// content. For example, lengths 3 and 4 return false before the loop runs.
       /// </summary>
       internal static bool SByteArrayCompare(sbyte[] a1, sbyte[] a2)
       {
          if(a1.Length != a2.Length)
          {
              return false;
          }

          for(int i = 0; i < a1.Length; i++)
          {
              if(a1[i] != a2[i])
              {
                 return false;
              }
          }

          return true;
       }

       /// <summary>
       /// Turns a scheme and prefix into the API name object. Custom, Fixed and Prefix need
       /// namingPrefix, which becomes Argument, Name or Base respectively. Vm ignores the prefix. A
       /// null scheme, or one of the three with a null prefix, returns null, and callers then leave
       /// the existing name in place.
       /// </summary>
       internal static CustomizationName InitCustomizationName(OSCustomization.NamingScheme? namingScheme, string namingPrefix)
       {
          CustomizationName namePred = null;
          if (namingScheme != null)
          {
              if (namingPrefix != null)
              {
                  if (namingScheme == OSCustomization.NamingScheme.Custom)
                  {
                      
                      namePred = new CustomizationCustomName();
                      ((CustomizationCustomName) namePred).Argument = namingPrefix;
                  }
                  else if (namingScheme == OSCustomization.NamingScheme.Fixed)
                  {
                      namePred = new CustomizationFixedName();
                      ((CustomizationFixedName) namePred).Name = namingPrefix;
                  }
                  else if (namingScheme == OSCustomization.NamingScheme.Prefix)
                  {
                      namePred = new CustomizationPrefixName();
                      ((CustomizationPrefixName) namePred).Base = namingPrefix;
                  }
               
              }
              // Checked outside the prefix test, so Vm works even when namingPrefix is null.
              if (namingScheme == OSCustomization.NamingScheme.Vm)
              {
                  namePred = new CustomizationVirtualMachineName();
             }
           }
           return namePred;
       }

       /// <summary>
       /// Reuses the item's Linux identity when an item is given; otherwise it starts from an empty
       /// CustomizationLinuxPrep. Only a non-null domain and a resolvable naming scheme are
       /// written.
       /// </summary>
       private static CustomizationLinuxPrep InitLinuxSysPrep(ref CustomizationSpecItem item, 
                         string domain = null, 
                         OSCustomization.NamingScheme? namingScheme = null, string namingPrefix = null)
       {
           CustomizationLinuxPrep linuxPrep;
           if (item != null)
           {
               linuxPrep = (CustomizationLinuxPrep)item.Spec.Identity;
           }
           else
           {
               linuxPrep = new CustomizationLinuxPrep();
           }

           if (domain != null)
           {
               linuxPrep.Domain = domain;
           }
           CustomizationName name = InitCustomizationName(namingScheme, namingPrefix);
           if (name != null)
           {
               linuxPrep.HostName = name;
           }

           return linuxPrep;
     }

     /// <summary>
     /// Fills a Windows sysprep identity field by field, where null means "leave unchanged". An
     /// empty string for domain or workgroup clears that setting. When clearPasswords is true, each
     /// password not supplied is replaced by a CustomizationPassword whose Value is null.
     /// </summary>
     internal static CustomizationSysprep InitCustomizationSysprep( 
         ref CustomizationSpecItem item,
         string domainAdminUsername = null,
         string domainAdminPassword = null,
         string domain = null,
         string workgroup = null,
         string[] guiRunOnce = null,
         string fullName = null,
         string orgName = null,
         string productKey = null,
         int? autoLogonCount = null,
         int? timeZone = null,
         string adminPassword = null,
         OSCustomization.NamingScheme? namingScheme = null, string namingPrefix = null,
         OSCustomization.LicenseMode? licenseMode = null,
         int? licenseMaxConnections = null,
         byte[] publicKey = null, VimClient client = null, 
         bool clearPasswords = false,
         bool encryptPasswords = false)
     {

            CustomizationSysprep sysprep = null;

            CustomizationPassword domainPassword;
            CustomizationPassword guiPassword;

            // An existing item must already hold a CustomizationSysprep identity, because the cast
            // is direct.
            if (item != null)
            {
                sysprep = (CustomizationSysprep)item.Spec.Identity;
            }
            else
            {
               // a full CustomizationSpecItem is required for correct serialization properties of sub-objects (e.g. GuiUnattended)
               sysprep = new CustomizationSysprep();
               sysprep.Identification = new CustomizationIdentification();
               sysprep.GuiUnattended = new CustomizationGuiUnattended();
               sysprep.UserData = new CustomizationUserData();
            }

            if (domainAdminUsername != null)
            {
                sysprep.Identification.DomainAdmin = domainAdminUsername;
            }
            // Runs when a new password is given, or when passwords must be cleared because the
            // stored key did not match.
            if (domainAdminPassword != null || clearPasswords)
            {
                domainPassword = CreatePassword(domainAdminPassword, publicKey, clearPasswords, encryptPasswords);
                sysprep.Identification.DomainAdminPassword = domainPassword;
                }

                // This runs after the password step. So an empty domain clears the domain admin
                // password even if one was passed in the same call.
                if (domain != null)
                {
                    // An empty domain means "leave the domain": the join domain and both domain
                    // admin credentials are set to null together.
                    if (domain == "")
                    {
                        sysprep.Identification.JoinDomain = null;
                        sysprep.Identification.DomainAdmin = null;
                        sysprep.Identification.DomainAdminPassword = null;
                    }
                    else
                    {
                        sysprep.Identification.JoinDomain = domain;
                    }
                }

                if (workgroup != null)
                {
                    if (workgroup == "")
                    {
                        sysprep.Identification.JoinWorkgroup = null;
                    }
                    else
                    {
                        sysprep.Identification.JoinWorkgroup = workgroup;
                    }
                }

                // A new CustomizationGuiRunOnce replaces any existing command list rather than
                // appending to it.
                if (guiRunOnce != null)
                {
                    sysprep.GuiRunOnce = new CustomizationGuiRunOnce();
                    sysprep.GuiRunOnce.CommandList = guiRunOnce;
                }

                if (fullName != null)
                {
                    sysprep.UserData.FullName = fullName;
                }

                if (orgName != null)
                {
                    sysprep.UserData.OrgName = orgName;
                }

                if (productKey != null)
                {
                    sysprep.UserData.ProductId = productKey;
                }

                if (autoLogonCount != null)
                {
                    // A positive count turns auto logon on. For example, 3 gives AutoLogon true
                    // with count 3, while 0 gives AutoLogon false with count 0.
                    sysprep.GuiUnattended.AutoLogon = ((autoLogonCount > 0) ? true : false);
                    sysprep.GuiUnattended.AutoLogonCount = (int)autoLogonCount;
                }

                if (timeZone != null)
                {
                    sysprep.GuiUnattended.TimeZone = (int)timeZone;
                }

                // Same rule as the domain password: the GUI admin password is set when given, or
                // reset when clearPasswords is true.
                if (adminPassword != null || clearPasswords)
                {
                    guiPassword = CreatePassword(adminPassword, publicKey, clearPasswords, encryptPasswords);
                    sysprep.GuiUnattended.Password = guiPassword;
                }

                CustomizationName name = InitCustomizationName(namingScheme, namingPrefix);
                if (name != null)
                {
                    sysprep.UserData.ComputerName = name;
                }

                // A null licenseMode leaves the license data untouched. NotSpecified removes it,
                // and any other mode rebuilds it.
                if (licenseMode != null)
                {
                    if (licenseMode != OSCustomization.LicenseMode.NotSpecified ||
                        !licenseMode.HasValue)
                    {
                        sysprep.LicenseFilePrintData =
                            new EvteTo.Vim.CustomizationLicenseFilePrintData();
                        // The mode is mapped to CustomizationLicenseDataMode by enum name, so the
                        // two enums must share member names.
                        sysprep.LicenseFilePrintData.AutoMode =
                            EvteTo.VimAutomation.Sdk.Util10.CommonUtil.
                                ConvertEnumNameBased<CustomizationLicenseDataMode>(
                                    licenseMode);

                        // The cast requires licenseMaxConnections to have a value whenever the
                        // mode is PerServer.
                        if (licenseMode == OSCustomization.LicenseMode.PerServer)
                        {
                            sysprep.LicenseFilePrintData.AutoUsers =
                                (int) (licenseMaxConnections);
                        }
                    }
                    else
                    {
                        // Somebody is trying to reset the LicenseFilePringData
                        sysprep.LicenseFilePrintData = null;
                    }
                }

                return sysprep;
            }

       /// <summary>
       /// Returns null when there is no password and clearing is not requested. A null password
       /// with clearPasswords gives an object with a null Value. A given password with no key is
       /// stored as plain text. With a key, PlainText is false, and the value is encrypted after
       /// trimming only when encryptPasswords is true; otherwise it is stored as given.
       /// </summary>
       internal static CustomizationPassword CreatePassword(String password, Byte[] encryptionKey,
          bool clearPasswords, bool encryptPasswords)
       {
            CustomizationPassword cPassword = null;

            if(password != null || clearPasswords)
            {
                cPassword = new CustomizationPassword();
                // if password null and clearPassword is true, then the password properties of the
                // object are set to be them null
                if (password != null)
                {
                    // value must contain a value else the value will not be updated by sysPrep
                    cPassword.PlainText = true; // true if the password is not encrypted 

                    if(encryptionKey != null)
                    {
                        cPassword.PlainText = false;
                        if (encryptPasswords)
                        {
                            // Only the encrypted path trims whitespace. The unencrypted paths
                            // store the password exactly as passed.
                            password = CryptoSupport.Encrypter.Encrypt(encryptionKey, password.Trim());
                        }
                    }
                    cPassword.Value = password;
                }
                else
                {
                   cPassword.Value = null;
                }
            }

            return cPassword;
       }

        /// <summary>
        /// A null name returns null without calling the helper. Any exception from the lookup is
        /// rethrown as a VimException with the Configuration category, carrying the original
        /// message and inner exception.
        /// </summary>
        internal static Int32? TryGetTimeZoneId(String timeZone)
        {
          Int32? timeZoneId = null;
          if (timeZone != null)
          {
             try
             {
                timeZoneId = (Util.TimeZoneHelper.TryGetTimeZoneId(timeZone));
             }
             catch (Exception ex)
            {
                throw new VimException.VimException(
                              "Client20_VmGuestServiceImpl_TryGetTimeZoneId_TimeZoneError",
                              VimException.ErrorCategory.Configuration,
                              ex.Message,
                              VimException.VimExceptionSeverity.Error, null, ex, null, null);
             }
          }

          return timeZoneId;
        }

        /// <summary>
        /// The reverse of TryGetTimeZoneId, with the same pass-through for null and the same
        /// wrapping of failures.
        /// </summary>
        internal static String GetTimeZoneName(Int32? timeZoneId)
        {

            string timeZoneName = null;
            if (timeZoneId != null)
            {
                try
                {
                    timeZoneName =
                        (Util.TimeZoneHelper.GetTimeZoneName((Int32)(timeZoneId)));
                }
                catch (Exception ex)
                {
                    throw new VimException.VimException(
                                      "Client20_VmGuestServiceImpl_GetTimeZoneName_TimeZoneError",
                                      VimException.ErrorCategory.Configuration,
                                      ex.Message,
                                      VimException.VimExceptionSeverity.Error, null, ex, null, null);
                }
            }
            return timeZoneName;
        }

        /// <summary>
        /// Returns the Nic mappings for a specified customization spec.
        /// </summary>
        /// <param name="spec">Customization specification</param>
        /// <returns>List of Nic mappings</returns>
        public OSCustomizationNicMapping[] GetOSCustomizationNicMapping(OSCustomizationSpecInterop spec)
        {
           List<OSCustomizationNicMapping> retList = new List<OSCustomizationNicMapping>();
           // Spec types other than Persistent and NonPersistent fall through both cases and return
           // an empty array.
           switch (spec.Type)
            {
                // If server-side specification
               case (OSCustomization.OSCustomizationSpecType.Persistent):
                     // Each call fetches the spec item by name from the server.
                     CustomizationSpecItem customizationSpecitem = GetCustomizationSpecItem(spec.Name);

                  if (customizationSpecitem.Spec.NicSettingMap != null)
                  {
                     // Positions are 1-based and follow array order. For example, the second entry
                     // in NicSettingMap gets position 2.
                     int position = 1;
                     foreach (CustomizationAdapterMapping map in customizationSpecitem.Spec.NicSettingMap)
                     {
                        // Each result is stamped with the current object version before being
                        // returned.
                        retList.Add((OSCustomizationNicMapping)(ObjectVersionService.SetCurrentVersion(CreateNicMapping(spec.Id, spec.Name,
                        spec.Type,
                        position++, map, spec.Client))));
                     }
                  }
                  break;
               // If client-side specification
               case (OSCustomization.OSCustomizationSpecType.NonPersistent):
                  retList.AddRange(GetOSCustomizationNicMappingFromClienSideSpec(spec));
                  break;
            }
           return retList.ToArray();
        }

        internal static OSCustomizationNicMapping[] GetOSCustomizationNicMappingFromClienSideSpec(OSCustomizationSpecInterop spec)
        {
           List<OSCustomizationNicMapping> retList = new List<OSCustomizationNicMapping>();

           // The passed spec is replaced by the registry entry with the same name. Its Id, Type
           // and Client are used from that point on, and the entry must be an
           // OSCustomizationSpecImpl.
           spec = ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[spec.Name];
           int tempPosition = 1;
           OSCustomizationSpecImpl impl = (OSCustomizationSpecImpl)spec;
           if (impl.NicMapping != null)
           {
              foreach (CustomizationAdapterMapping map in impl.NicMapping)
              {
                  retList.Add((OSCustomizationNicMapping)(ObjectVersionService.SetCurrentVersion(CreateNicMapping(spec.Id, spec.Name,
                        spec.Type,
                        tempPosition++, map, spec.Client))));
              }
           }
           return retList.ToArray();
        }


        /// <summary>
        /// Flattens one API adapter mapping into an OSCustomizationNicMappingImpl. The source
        /// mapping is also passed along, so the result keeps a reference to it.
        /// </summary>
        private static OSCustomizationNicMappingImpl CreateNicMapping(string specId, string specName, OSCustomizationSpecType specType, int position, CustomizationAdapterMapping mapping,
           VIAutomation client)
        {
           // Without a gateway array, both gateways stay String.Empty. With an array, missing
           // slots become null: a one-entry array gives gateway0 set and gateway1 null.
           String gateway0 = String.Empty, gateway1 = String.Empty;
           if (mapping.Adapter.Gateway != null)
           {
              gateway0 = mapping.Adapter.Gateway.Length > 0 ? mapping.Adapter.Gateway[0] : null;
              gateway1 = mapping.Adapter.Gateway.Length > 1 ? mapping.Adapter.Gateway[1] : null;
           }

           //Getting VC Application Argument
           string vcaa = null;
           // The VC application argument exists only for the custom IP generator. All other modes
           // give null.
           if (mapping.Adapter.Ip is CustomizationCustomIpGenerator)
           {
              vcaa = ((CustomizationCustomIpGenerator)mapping.Adapter.Ip).Argument;
           }

           //Getting WINS
           List<string> wins = new List<string>();
           // Empty WINS strings are skipped. When neither is present, a null array is passed
           // rather than an empty one.
           if (!String.IsNullOrEmpty(mapping.Adapter.PrimaryWINS))
              wins.Add(mapping.Adapter.PrimaryWINS);
           if (!String.IsNullOrEmpty(mapping.Adapter.SecondaryWINS))
              wins.Add(mapping.Adapter.SecondaryWINS);

           return new Impl.V1.OSCustomization.OSCustomizationNicMappingImpl(specId, specName, specType,
              mapping.MacAddress,
              position,
           IPModeFromApiType(mapping.Adapter.Ip),
              mapping.Adapter.Ip is CustomizationFixedIp ? ((CustomizationFixedIp)mapping.Adapter.Ip).IpAddress : null,
              mapping.Adapter.SubnetMask,
              gateway0,
              gateway1,
              mapping.Adapter.DnsServerList,
              wins.ToArray().Length == 0 ? null : wins.ToArray(),
              vcaa,
              client, mapping);
        }

        private static OSCustomizationIPMode IPModeFromApiType(CustomizationIpGenerator ip)
        {
           // Any generator type not matched below, or a null generator, maps to PromptUser.
           OSCustomizationIPMode ipMode = OSCustomizationIPMode.PromptUser;
           if (ip is CustomizationCustomIpGenerator)
           {
              ipMode = OSCustomizationIPMode.UseVCApplication;
           }
           else if (ip is CustomizationDhcpIpGenerator)
           {
              ipMode = OSCustomizationIPMode.UseDhcp;
           }
           else if (ip is CustomizationFixedIp)
           {
              ipMode = OSCustomizationIPMode.UseStaticIP;
           }
           else if (ip is CustomizationUnknownIpGenerator)
           {
              ipMode = OSCustomizationIPMode.PromptUser;
           }
           return ipMode;
        }

        /// <summary>
        /// The reverse of IPModeFromApiType. The argument and the address are used only by the
        /// matching mode, and an enum value outside the four cases returns null.
        /// </summary>
        private static CustomizationIpGenerator IPModeToApiType(OSCustomizationIPMode ipMode, String vcApplicationArgument, String ipAddress)
        {
           CustomizationIpGenerator ip = null;
           switch (ipMode)
           {
              case OSCustomizationIPMode.UseVCApplication:
                 ip = new CustomizationCustomIpGenerator() { Argument = vcApplicationArgument };
                 break;

              case OSCustomizationIPMode.UseDhcp:
                 ip = new CustomizationDhcpIpGenerator();
                 break;

              case OSCustomizationIPMode.UseStaticIP:
                 ip = new CustomizationFixedIp() { IpAddress = ipAddress };
                 break;

              case OSCustomizationIPMode.PromptUser:
                 ip = new CustomizationUnknownIpGenerator();
                 break;
           }
           return ip;
        }

        /// <summary>
        /// Builds or updates an adapter mapping. Empty or null arguments generally leave the
        /// existing values in place. DHCP additionally clears the subnet mask and gateways when
        /// none are given, and empty arrays clear DNS and WINS.
        /// </summary>
        private static CustomizationAdapterMapping CreateApiNicMapping(OSCustomizationIPMode? ipConfiguration, String vcApplicationArgument,
           String ipAddress, String subnetMask, String defaultGateway, String alternateGateway, String[] dnsServer, String[] wins, String macAddress, CustomizationAdapterMapping mapping)
        {
            CustomizationAdapterMapping retMapping;
            if (mapping == null)
            {
                retMapping = new CustomizationAdapterMapping();
                retMapping.Adapter = new CustomizationIPSettings();
            }
            else
            {
                retMapping = mapping;
            }

            // A given mode always replaces the IP generator, discarding any previous address or
            // argument.
            if (ipConfiguration != null)
            {
                retMapping.Adapter.Ip = IPModeToApiType((OSCustomizationIPMode) ipConfiguration, vcApplicationArgument, ipAddress);
            }
            else if (!String.IsNullOrEmpty(ipAddress) && retMapping.Adapter.Ip is CustomizationFixedIp)
            {
                // With the mode kept, a static mapping takes the new address.
                ((CustomizationFixedIp)retMapping.Adapter.Ip).IpAddress = ipAddress;
            }

            if (!String.IsNullOrEmpty(subnetMask))
            {
                retMapping.Adapter.SubnetMask = subnetMask;
            }
            else if (ipConfiguration == OSCustomizationIPMode.UseDhcp)
            {
                retMapping.Adapter.SubnetMask = null;
            }

            // Gateways are stored in the order default, then alternate. If only the alternate is
            // given, it becomes the first entry of the array.
            List<String> gateway = new List<string>();
            if(!String.IsNullOrEmpty(defaultGateway))
            {
                gateway.Add(defaultGateway);
            }

            if (!String.IsNullOrEmpty(alternateGateway))
            {
                gateway.Add(alternateGateway);
            }

            if (gateway.Count > 0)
            {
                retMapping.Adapter.Gateway = gateway.ToArray();
            }
            else if (ipConfiguration == OSCustomizationIPMode.UseDhcp)
            {
                retMapping.Adapter.Gateway = null;
            }


            // A null DNS list keeps the current one, while an empty array clears it.
            if (dnsServer != null)
            {
                if (dnsServer.Length == 0)
                {
                    retMapping.Adapter.DnsServerList = null;
                }
                else
                {
                    retMapping.Adapter.DnsServerList = dnsServer;
                }
            }

            // An empty array clears both WINS servers. A single entry sets only the primary and
            // leaves the secondary as it was. Entries after the second are ignored.
            if (wins != null)
            {
                if (wins.Length == 0)
                {
                    retMapping.Adapter.PrimaryWINS = null;
                    retMapping.Adapter.SecondaryWINS = null;
                }
                else
                {

                    retMapping.Adapter.PrimaryWINS = wins[0];
                    if (wins.Length > 1)
                    {
                        retMapping.Adapter.SecondaryWINS = wins[1];
                    }
                }
            }

            // An empty or null MAC leaves the mapping's current MAC unchanged.
            if (!String.IsNullOrEmpty(macAddress))
            {
                retMapping.MacAddress = macAddress;
            }

            return retMapping;
        }

        /// <summary>
        /// Public entry point that forwards every argument unchanged to
        /// CreateOSCustomizationNicMapping.
        /// </summary>
        public static OSCustomizationNicMapping NewOSCustomizationNicMapping(OSCustomizationSpecInterop spec, string mac, Int32? position,
                   OSCustomizationIPMode ipConfiguration,
                   String vcApplicationArgument,
                   String ipAddress, String subnetMask, String defaultGateway, String alternateGateway, String[] dnsServer, String[] wins)
        {
           return CreateOSCustomizationNicMapping(spec, mac, position, ipConfiguration,
              vcApplicationArgument,
              ipAddress, subnetMask, defaultGateway, alternateGateway, dnsServer, wins);
        }

       /// <summary>
       /// Builds a brand-new adapter mapping and inserts it into the spec's NIC list at the
       /// requested position. It then saves the list back to the server or to the client registry,
       /// depending on the spec type. Because ipConfiguration is not nullable here, the new mapping
       /// always gets an IP generator.
       /// </summary>
       internal static OSCustomizationNicMapping CreateOSCustomizationNicMapping(OSCustomizationSpecInterop spec, string mac, Int32? position,
                  OSCustomizationIPMode ipConfiguration,
                  String vcApplicationArgument,
                  String ipAddress, String subnetMask, String defaultGateway, String alternateGateway, String[] dnsServer, String[] wins)
       {
          // Maps the new extended structures to a CustomizationAdapterMapping
          CustomizationAdapterMapping newMapping =
     CreateApiNicMapping(ipConfiguration, vcApplicationArgument,
                     ipAddress, subnetMask, defaultGateway, alternateGateway, dnsServer, wins, mac, null);
           // A server-side spec is fetched, changed and written back through ModifyServersideSpec
           // within this call.
           if (spec.Type == OSCustomization.OSCustomizationSpecType.Persistent)
           {
              CustomizationSpecItem customizationSpecItem =
              ((VmGuestServiceImpl)spec.Client.VmGuestService).GetCustomizationSpecItem(spec.Name);
              //Update struct with new mapping
              CustomizationAdapterMapping[] mappings = customizationSpecItem.Spec.NicSettingMap;
              //Add to list
              InsertNicMapping(ref mappings, ref position, newMapping);
              // Set Struct
              customizationSpecItem.Spec.NicSettingMap = mappings;
              ((VmGuestServiceImpl)spec.Client.VmGuestService).ModifyServersideSpec(customizationSpecItem);
           }
           else
           {
              // A client-side spec is updated in place in the registry entry that has the same
              // name.
              OSCustomizationSpecInterop clientSpec = ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[spec.Name];
              CustomizationAdapterMapping[] mappings = ((OSCustomizationSpecImpl)clientSpec).NicMapping;
              // Position is passed by reference, and its value after insertion is the one used for
              // the returned mapping.
              InsertNicMapping(ref mappings, ref position, newMapping);
              ((OSCustomizationSpecImpl)clientSpec).NicMapping = mappings;
           }
           // Unlike the read paths, which call SetCurrentVersion, a newly created mapping gets its
           // version incremented.
           return (OSCustomizationNicMapping)(ObjectVersionService.IncrementVersion((Versionable)CreateNicMapping(spec.Id, spec.Name,
                  spec.Type,
                  (int)position, newMapping, spec.Client)));
        }
    }
}
