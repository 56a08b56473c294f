using System;
using System.Net;
using EvteTo.VimAutomation.Cloud.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// An external network of the provider. Built by name only, it is looked up by that name on
   /// first use of its details.
   /// </summary>
   internal class ExternalNetworkImpl : CIObjectImpl, ExternalNetworkInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo =
         new ApiTypeInfo(typeof(ExternalNetworkImpl), "urn:vcloud:network");

      private int? _vLanId;
      private IPAddress _gateway;
      private IPAddress _primaryDns;
      private IPAddress _secondaryDns;
      private int? _usedIpCount;
      private int? _totalIpCount;
      private string _netmask;
      private string _dnsSuffix;
      private object _extensionData;

      internal static ApiTypeInfo ApiTypeInfo { get { return _apiTypeInfo; } }

      public ExternalNetworkImpl(string id, string name, int? vLanId, IPAddress gateway, IPAddress primaryDns,
         IPAddress secondaryDns, int? usedIpCount, int? totalIpCount, string netmask, string dnsSuffix, string href,
         string type, object extensionData, CIClient client)
         : base(id, name, null, "ExternalNetwork", href, type, client)
      {
         _vLanId = vLanId;
         _gateway = gateway;
         _primaryDns = primaryDns;
         _secondaryDns = secondaryDns;
         _usedIpCount = usedIpCount;
         _totalIpCount = totalIpCount;
         _netmask = netmask;
         _dnsSuffix = dnsSuffix;
         _extensionData = extensionData;
      }

      /// <summary>
      /// An external network known by name only.
      /// </summary>
      public ExternalNetworkImpl(string name, CIClientImpl client)
         : base(null, name, null, "ExternalNetwork", null, null, client)
      {
         IsInitialized = false;
      }

      public override string Href { get { Initialize(); return base.Href; } internal set { base.Href = value; } }

      public int? VLanId { get { Initialize(); return _vLanId; } }
      public IPAddress Gateway { get { Initialize(); return _gateway; } }
      public IPAddress PrimaryDns { get { Initialize(); return _primaryDns; } }
      public IPAddress SecondaryDns { get { Initialize(); return _secondaryDns; } }
      public int? UsedIpCount { get { Initialize(); return _usedIpCount; } }
      public int? TotalIpCount { get { Initialize(); return _totalIpCount; } }
      public string Netmask { get { Initialize(); return _netmask; } }
      public string DnsSuffix { get { Initialize(); return _dnsSuffix; } }

      /// <summary>The network's view; read from its href on first use.</summary>
      public object ExtensionData
      {
         get
         {
            Initialize();
            if (_extensionData == null && base.Href != null)
            {
               _extensionData = CIClient.ConnectivityService.ViewClient.GetView(base.Href);
            }
            return _extensionData;
         }
      }

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }
         // Set first: the lookup below reads no lazy member, and a failed lookup is not retried.
         IsInitialized = true;
         ExternalNetworkImpl result = CIClient.ExternalNetworkService.CreateExternalNetworkByExactName(Name);
         if (result != null && result.IsInitialized)
         {
            Initialize(result);
            _vLanId = result._vLanId;
            _gateway = result._gateway;
            _primaryDns = result._primaryDns;
            _secondaryDns = result._secondaryDns;
            _usedIpCount = result._usedIpCount;
            _totalIpCount = result._totalIpCount;
            _netmask = result._netmask;
            _dnsSuffix = result._dnsSuffix;
            _extensionData = result._extensionData;
         }
      }
   }
}
