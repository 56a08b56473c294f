/*
 * Represents an iSCSI host bus adapter: the shared adapter data (bus, device, driver, key, PCI
 * slot, LUN ids, client and raw API object) goes to the HbaImpl base, while this class keeps the
 * iSCSI-only values. Authentication is held twice, as the wrapped IScsiHbaAuthenticationProperties
 * for callers and as the raw vSphere object for code inside this assembly. Every value is set once
 * in the constructor and only read afterwards.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using vSphere = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   internal class IScsiHbaImpl
      : HbaImpl, IScsiHbaInterop
   {
      private readonly IScsiHbaAuthenticationCapability _authenticationCapability;
      private readonly IScsiHbaAuthenticationProperties _authenticationProperties;
      /// <summary>
      /// Both speeds are nullable; a null speed is stored and returned as null rather than turned
      /// into zero.
      /// </summary>
      private readonly int? _currentSpeedMb;
      private readonly string _iScsiAlias;
      private readonly string _iScsiName;
      private readonly bool _isSoftwareBased;
      private readonly int? _maxSpeedMb;
      /// <summary>
      /// Raw API form of the authentication settings, exposed only internally through
      /// ApiAuthenticationProperties.
      /// </summary>
      private readonly vSphere.HostInternetScsiHbaAuthenticationProperties _apiAuthenticationProperties;

      internal IScsiHbaImpl(int bus, string device, string driver, string key, string model, string pci, string status, HbaType type, string vmHostId, string hostStorageSystemId, IScsiHbaAuthenticationCapability authenticationCapability, IScsiHbaAuthenticationProperties authenticationProperties, int? currentSpeedMb, string iScsiAlias, string iScsiName, bool isSoftwareBased, int? maxSpeedMb, string[] scsiLunIds, VIAutomation client, vSphere.HostInternetScsiHbaAuthenticationProperties apiAuthenticationProperties, vSphere.HostInternetScsiHba extensionData)
         :base(bus, device, driver, key, model, pci, status, type, vmHostId, hostStorageSystemId, scsiLunIds, client, extensionData)
      {
         _authenticationCapability = authenticationCapability;
         _maxSpeedMb = maxSpeedMb;
         _isSoftwareBased = isSoftwareBased;
         _iScsiName = iScsiName;
         _iScsiAlias = iScsiAlias;
         _currentSpeedMb = currentSpeedMb;
         _authenticationProperties = authenticationProperties;
         _apiAuthenticationProperties = apiAuthenticationProperties;
      }

      public IScsiHbaAuthenticationCapability AuthenticationCapability
      {
         get { return _authenticationCapability; }
      }

      public IScsiHbaAuthenticationProperties AuthenticationProperties
      {
         get { return _authenticationProperties; }
      }

      public int? CurrentSpeedMb
      {
         get { return _currentSpeedMb; }
      }

      public string IScsiAlias
      {
         get { return _iScsiAlias; }
      }

      public string IScsiName
      {
         get { return _iScsiName; }
      }

      public bool IsSoftwareBased
      {
         get { return _isSoftwareBased; }
      }

      public int? MaxSpeedMb
      {
         get { return _maxSpeedMb; }
      }

      internal vSphere.HostInternetScsiHbaAuthenticationProperties ApiAuthenticationProperties
      {
         get { return _apiAuthenticationProperties; }
      }

      public override string ToString()
      {
         // Uses the Device value held by the base, so an adapter prints as its device name alone.
         return Device;
      }
   }
}
