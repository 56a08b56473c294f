using System.Linq;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization
{
   /// <summary>
   /// One NIC setting of a customization spec, at a 1-based position. Its version (Versionable) is
   /// that of the spec's list of mappings, so a change of positions outdates every copy.
   /// </summary>
   public class OSCustomizationNicMappingImpl : VersionedObjectImpl, OSCustomizationNicMappingInterop, VIObjectCoreInterop, Versionable
   {
      private readonly VIAutomation _client;
      private readonly CustomizationAdapterMapping _extensionData;
      private OSCustomizationSpec _spec;

      internal OSCustomizationNicMappingImpl(string specId, string specName, OSCustomizationSpecType specType, string networkAdapterMac,
                                             int position, OSCustomizationIPMode ipMode, string ipAddress, string subnetMask,
                                             string defaultGateway, string alternateGateway, string[] dns, string[] wins,
                                             string vcApplicationArgument, VIAutomation client, CustomizationAdapterMapping extensionData)
      {
         SpecId = specId;
         SpecName = specName;
         SpecType = specType;
         NetworkAdapterMac = networkAdapterMac;
         Position = position;
         IPMode = ipMode;
         IPAddress = ipAddress;
         SubnetMask = subnetMask;
         DefaultGateway = defaultGateway;
         AlternateGateway = alternateGateway;
         Dns = dns;
         Wins = wins;
         VCApplicationArgument = vcApplicationArgument;
         _client = client;
         _extensionData = extensionData;
      }

      public string SpecId { get; private set; }

      public string SpecName { get; private set; }

      public OSCustomizationSpecType SpecType { get; private set; }

      /// <summary>
      /// The spec the mapping belongs to, read (by name) on first use.
      /// </summary>
      public OSCustomizationSpec Spec
      {
         get
         {
            if (_spec == null)
            {
               _spec = VmGuestServiceImpl.GetOSCustomizationSpec(null, new[] { SpecName }, SpecType, _client).FirstOrDefault();
            }
            return _spec;
         }
      }

      public string NetworkAdapterMac { get; private set; }

      public int Position { get; private set; }

      public OSCustomizationIPMode IPMode { get; private set; }

      public string IPAddress { get; private set; }

      public string SubnetMask { get; private set; }

      public string DefaultGateway { get; private set; }

      public string AlternateGateway { get; private set; }

      public string[] Dns { get; private set; }

      public string[] Wins { get; private set; }

      public string VCApplicationArgument { get; private set; }

      /// <summary>
      /// Under the server's connection for a persistent spec, under the local root otherwise.
      /// </summary>
      public string Uid
      {
         get
         {
            return DistinguishedName.AppendRdn(_client != null ? _client.ConnectionId : DistinguishedName.LocalRootDn,
                                               DnKeyListViCore.OSCustomizationNicMapping, SpecName + "/" + Position);
         }
      }

      /// <summary>
      /// The version key: the spec's id, shared by all mappings of the spec.
      /// </summary>
      public string Id
      {
         get { return SpecId; }
      }

      public ulong Version { get; set; }

      public VIAutomation Client
      {
         get { return _client; }
      }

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

      public override string ToString()
      {
         return string.Format("{0}:{1}", SpecName, Position);
      }
   }
}
