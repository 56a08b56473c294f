/*
 * Represents a spec as a property bag built by one of two internal constructors: from a server
 * item, or from every value at once. Clone copies a spec through the full constructor. Uid prefers
 * a stored uid. Otherwise it appends a Type-Name RDN to the connection id, or to the local root
 * when there is no client. Server, ServerId and Client all derive from the VimClient and are null
 * without one.
 */
using System;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization
{
   /// <summary>
   /// An OS customization spec: a persistent one read from a server (its CustomizationSpecItem is
   /// the extension data) or a non-persistent one kept in the client-side registry. Uid is built
   /// from the connection, the type and the name, and Id is its short form (type-name), so they follow a rename.
   /// </summary>
   public class OSCustomizationSpecImpl : VersionedObjectImpl, OSCustomizationSpecInterop
   {
      /// <summary>
      /// May be null for a spec without a connection; every member that reads it checks for that
      /// first.
      /// </summary>
      private readonly VimClient _client;
      /// <summary>
      /// When set, this value wins over the computed uid, so such a spec keeps its Uid and Id after
      /// a rename.
      /// </summary>
      private readonly string _uid;
      private readonly CustomizationSpecItem _extensionData;

      /// <summary>
      /// A persistent spec read from the server; the caller fills the other properties.
      /// </summary>
      internal OSCustomizationSpecImpl(VimClient client, CustomizationSpecItem item)
      {
         _client = client;
         _extensionData = item;
         // EncryptionKey is copied only when both the item and its Spec exist; otherwise it stays
         // null.
         if (item != null && item.Spec != null)
         {
            EncryptionKey = item.Spec.EncryptionKey;
         }
      }

      /// <summary>
      /// Assigns every argument as given, with no checks. Clone relies on this to carry over all
      /// values, including the private ones.
      /// </summary>
      internal OSCustomizationSpecImpl(string adminPassword, int? autoLogonCount, bool? changeSid, bool? deleteAccounts,
                                       string description, string[] dnsServer, string[] dnsSuffix, string domain,
                                       string domainUsername, string domainPassword, string fullName, string[] guiRunOnce,
                                       DateTime? lastUpdate, string name, string namingPrefix, NamingScheme? namingScheme,
                                       string orgName, OSType? osType, string productKey, string timeZone, string workgroup,
                                       VimClient client, string uid, LicenseMode? licenseMode, int? licenseMaxConnections,
                                       OSCustomizationSpecType type, CustomizationSpecItem extensionData, sbyte[] encryptionKey)
      {
         AdminPassword = adminPassword;
         AutoLogonCount = autoLogonCount;
         ChangeSid = changeSid;
         DeleteAccounts = deleteAccounts;
         Description = description;
         DnsServer = dnsServer;
         DnsSuffix = dnsSuffix;
         Domain = domain;
         DomainUsername = domainUsername;
         DomainPassword = domainPassword;
         FullName = fullName;
         GuiRunOnce = guiRunOnce;
         LastUpdate = lastUpdate;
         Name = name;
         NamingPrefix = namingPrefix;
         NamingScheme = namingScheme;
         OrgName = orgName;
         OSType = osType;
         ProductKey = productKey;
         TimeZone = timeZone;
         Workgroup = workgroup;
         _client = client;
         _uid = uid;
         LicenseMode = licenseMode;
         LicenseMaxConnections = licenseMaxConnections;
         Type = type;
         _extensionData = extensionData;
         EncryptionKey = encryptionKey;
      }

      /// <summary>
      /// A copy with its own NIC mapping array.
      /// </summary>
      internal static OSCustomizationSpecImpl Clone(OSCustomizationSpecInterop spec)
      {
         // The cast throws InvalidCastException for an OSCustomizationSpecInterop of another
         // implementation.
         var source = (OSCustomizationSpecImpl)spec;
         // The arrays, the encryption key and the extension data are passed by reference, so the
         // clone shares them with the source.
         var clone = new OSCustomizationSpecImpl(source.AdminPassword, source.AutoLogonCount, source.ChangeSid, source.DeleteAccounts,
                                                 source.Description, source.DnsServer, source.DnsSuffix, source.Domain,
                                                 source.DomainUsername, source.DomainPassword, source.FullName, source.GuiRunOnce,
                                                 source.LastUpdate, source.Name, source.NamingPrefix, source.NamingScheme,
                                                 source.OrgName, source.OSType, source.ProductKey, source.TimeZone, source.Workgroup,
                                                 source._client, source._uid, source.LicenseMode, source.LicenseMaxConnections,
                                                 source.Type, source._extensionData, source.EncryptionKey);
         // Array.Clone is shallow: the new array holds the same CustomizationAdapterMapping
         // objects, so changing an element shows in both specs.
         clone.NicMapping = source.NicMapping == null ? null : (CustomizationAdapterMapping[])source.NicMapping.Clone();
         return clone;
      }

      /// <summary>
      /// The NIC settings of the spec, in position order.
      /// </summary>
      internal CustomizationAdapterMapping[] NicMapping { get; set; }

      public string Uid
      {
         get
         {
            // Type + "-" + Name formats the enum by its member name. A Name of Web thus ends in
            // "-Web", and a null Name leaves just the type and a dash.
            return _uid ?? DistinguishedName.AppendRdn(_client != null ? _client.ConnectionId : DistinguishedName.LocalRootDn,
                                                       DnKeyListViCore.OSCustomizationSpec, Type + "-" + Name);
         }
      }

      public string Id
      {
         // Recomputed on every read, so it follows changes to Type or Name unless _uid was given.
         get { return DistinguishedName.GetRdnValue(Uid); }
      }

      public string Name { get; internal set; }

      public string ServerId
      {
         get { return _client != null ? _client.ConnectionId : null; }
      }

      public VIServer Server
      {
         // Looks the server up by connection id on every read, so the result reflects the client
         // manager's current state.
         get { return _client != null ? ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_client.ConnectionId) : null; }
      }

      public VIAutomation Client
      {
         get { return _client; }
      }

      /// <summary>
      /// AdminPassword and DomainPassword have public setters, unlike most properties here.
      /// </summary>
      public string AdminPassword { get; set; }

      public int? AutoLogonCount { get; internal set; }

      public bool? ChangeSid { get; internal set; }

      public bool? DeleteAccounts { get; internal set; }

      public string Description { get; internal set; }

      public string[] DnsServer { get; internal set; }

      public string[] DnsSuffix { get; internal set; }

      public string Domain { get; internal set; }

      /// <summary>
      /// Reads and writes the same value as DomainPassword.
      /// </summary>
      [Obsolete("Use DomainPassword instead.")]
      public string DomainAdminPassword
      {
         get { return DomainPassword; }
         set { DomainPassword = value; }
      }

      /// <summary>
      /// Read-only alias of DomainUsername.
      /// </summary>
      [Obsolete("Use DomainUsername instead.")]
      public string DomainAdminUsername
      {
         get { return DomainUsername; }
      }

      public string DomainPassword { get; set; }

      public string DomainUsername { get; internal set; }

      public string FullName { get; internal set; }

      public string[] GuiRunOnce { get; internal set; }

      public DateTime? LastUpdate { get; internal set; }

      public string NamingPrefix { get; internal set; }

      public NamingScheme? NamingScheme { get; internal set; }

      public string OrgName { get; internal set; }

      public OSType? OSType { get; internal set; }

      public string ProductKey { get; internal set; }

      public string TimeZone { get; internal set; }

      public string Workgroup { get; internal set; }

      public LicenseMode? LicenseMode { get; internal set; }

      public int? LicenseMaxConnections { get; internal set; }

      public OSCustomizationSpecType Type { get; internal set; }

      /// <summary>
      /// Set only by the constructors.
      /// </summary>
      public sbyte[] EncryptionKey { get; private set; }

      /// <summary>
      /// The CustomizationSpecItem typed as object; null for a spec built without one.
      /// </summary>
      public object ExtensionData
      {
         get { return _extensionData; }
      }

      void Types.V1.ExtensionData.LockUpdates()
      {
         // nothing to lock: the extension data is never updated
      }

      void Types.V1.ExtensionData.UnlockUpdates()
      {
         // nothing to lock: the extension data is never updated
      }

      /// <summary>
      /// Returns Name, which may be null.
      /// </summary>
      public override string ToString()
      {
         return Name;
      }
   }
}
