/*
 * Models an organization network whose details load on demand in two stages. An object built from
 * id and name alone clears both flags, so the first property read fetches the whole network by id.
 * An object built with addressing data is partially initialized and lacks only extension data,
 * description, DNS suffix and static IP pool. Getters for values the partial constructor supplies
 * skip loading once _isPartiallyInitialized is set. ExtensionData, DnsSuffix, StaticIPPool and
 * ToVirtualPortGroup always go through Initialize, which builds a complete instance and copies it
 * over this one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.Sdk.Util10;
using Org = EvteTo.VimAutomation.Cloud.Types.V1.Org;
using ExternalNetwork = EvteTo.VimAutomation.Cloud.Types.V1.ExternalNetwork;
using NetworkPool = EvteTo.VimAutomation.Cloud.Types.V1.NetworkPool;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   internal class OrgNetworkImpl : CIObjectImpl, OrgNetworkInterop
   {
      #region Constructors

      /// <summary>
      /// Shared placeholder made with the parameterless constructor, so it carries no id, name or
      /// client.
      /// </summary>
      public static OrgNetworkInterop NULL = new OrgNetworkImpl();

      private OrgNetworkImpl()
      {
      }

      /// <summary>
      /// Id-only form: neither flag is set, so Initialize takes the lookup-by-id path.
      /// </summary>
      public OrgNetworkImpl(string id, string name, CIClient client)
         : base(id, name, description: null, distinguishedNameKey: "OrgNetwork", href: null, type: null, client: client)
      {
         IsInitialized = false;
         _isPartiallyInitialized = false;
      }

      /// <summary>
      /// Addressing, organization, external network, pool and type are known here, so Initialize
      /// only needs to fetch the extension data.
      /// </summary>
      public OrgNetworkImpl(string id, string name, string href, string type, IPAddress gateway,
          IPAddress primaryDns, IPAddress secondaryDns, string netMask, OrgImpl organization,
          ExternalNetworkImpl externalNetwork, NetworkPoolImpl networkPool, OrgNetworkType networkType, CIClient client)
         : base(id, name, description: null, distinguishedNameKey: "OrgNetwork", href: href, type: type, client: client)
      {
         _networkPool = networkPool;
         _externalNetwork = externalNetwork;
         _organization = organization;
         _netmask = netMask;
         _secondaryDns = secondaryDns;
         _primaryDns = primaryDns;
         _gateway = gateway;
         _networkType = networkType;
         IsInitialized = false;
         _isPartiallyInitialized = true;
      }

      /// <summary>
      /// Complete form, used by Initialize to build the instance whose data is copied over; it does
      /// not set either flag itself.
      /// </summary>
      public OrgNetworkImpl(string id, string name, string description, string href, string type, IPAddress gateway,
         IPAddress primaryDns, IPAddress secondaryDns, string netMask, string dnsSuffix, OrgImpl organization,
         ExternalNetworkImpl externalNetwork, CIClient client, NetworkPoolImpl networkPool, OrgNetworkType networkType,
         IPRangeList staticIPPool, Views.OrgNetwork extensionData)
         : base(id, name, description, distinguishedNameKey: "OrgNetwork", href: href, type: type, client: client)
      {
         this._networkPool = networkPool;
         this._extensionData = extensionData;
         this._externalNetwork = externalNetwork;
         this._organization = organization;
         this._dnsSuffix = dnsSuffix;
         this._netmask = netMask;
         this._secondaryDns = secondaryDns;
         this._primaryDns = primaryDns;
         this._gateway = gateway;
         this._networkType = networkType;
         this._staticIPPool = staticIPPool;
      }

      #endregion

      #region Methods

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }

         OrgNetworkImpl value = null;

         // Partial path: the fields already held are reused, and description, DNS suffix and
         // static IP pool are read from the fetched extension data's IP scope.
         if (_isPartiallyInitialized)
         {
            _extensionData = CIClient.OrganizationNetworkService.GetExtensionData(Href, Type);
            if (_extensionData != null)
            {
               value = new OrgNetworkImpl(Id, Name, _extensionData.Description, Href, Type, _gateway, _primaryDns, _secondaryDns,
                  _netmask, _extensionData.Configuration.IpScope.DnsSuffix, _organization, _externalNetwork,
                  CIClient, _networkPool, _networkType,
                  OrganizationNetworkServiceImpl.GetStaticIPPool(_extensionData.Configuration.IpScope.IpRanges), _extensionData);
            }
         }
         else
         {
            // Id path: the service result is collected into an array and used only when exactly
            // one network comes back.
            OrgNetworkInterop[] orgNetworks = CommonUtil.CollectStreamToArray<OrgNetworkInterop>(
               CIClient.OrganizationNetworkService.GetCloudOrganizationNetwork(new[] { Id }));
            if (orgNetworks != null && orgNetworks.Length == 1)
            {
               // The as cast yields null for any other OrgNetworkInterop implementation, which
               // leaves this object unloaded.
               value = orgNetworks[0] as OrgNetworkImpl;
            }
         }

         // When nothing is found, neither flag changes, so the next property read calls the
         // service again.
         if (value != null)
         {
            Initialize(value);
            // Also set on the id path, so from then on the getters for partial data stop calling
            // Initialize.
            _isPartiallyInitialized = true;
            IsInitialized = true;
         }
      }

      protected void Initialize(OrgNetworkImpl value)
      {
         base.Initialize(value);
         CopyData(value);
      }

      /// <summary>
      /// Copies every field declared in this class; inherited state is copied by base.Initialize
      /// just before.
      /// </summary>
      private void CopyData(OrgNetworkImpl value)
      {
         _gateway = value._gateway;
         _primaryDns = value._primaryDns;
         _secondaryDns = value._secondaryDns;
         _netmask = value._netmask;
         _dnsSuffix = value._dnsSuffix;
         _organization = value._organization;
         _externalNetwork = value._externalNetwork;
         _networkPool = value._networkPool;
         _networkType = value._networkType;
         _extensionData = value._extensionData;
         _staticIPPool = value._staticIPPool;
      }

      #endregion

      #region Properties

      public object ExtensionData
      {
         get
         {
            Initialize();
            return _extensionData;
         }
      }

      /// <summary>
      /// This getter and the ones shaped like it load only when the object started from an id,
      /// because the partial constructor already supplied their values.
      /// </summary>
      public IPAddress Gateway
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _gateway;
         }
      }

      public IPAddress PrimaryDns
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _primaryDns;
         }
      }

      public IPAddress SecondaryDns
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _secondaryDns;
         }
      }

      public string Netmask
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _netmask;
         }
      }

      /// <summary>
      /// Always initializes, because the DNS suffix exists only in the extension data.
      /// </summary>
      public string DnsSuffix
      {
         get
         {
            Initialize();
            return _dnsSuffix;
         }
      }

      /// <summary>
      /// Always initializes, because the static IP pool is built from the extension data's IP
      /// ranges.
      /// </summary>
      public IPRangeList StaticIPPool
      {
         get
         {
            Initialize();
            return _staticIPPool;
         }
      }

      public Org Org
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _organization;
         }
      }

      public ExternalNetwork ExternalNetwork
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _externalNetwork;
         }
      }

      public NetworkPool NetworkPool
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _networkPool;
         }
      }

      public OrgNetworkType NetworkType
      {
         get
         {
            if (!_isPartiallyInitialized)
            {
               Initialize();
            }
            return _networkType;
         }
      }

      /// <summary>
      /// Resolves the vSphere port groups behind this network. The vCloud extension is turned into
      /// vSphere object references through the connectivity view client, and the VI interop service
      /// then looks those up. With no extension, the result is an empty list.
      /// </summary>
      public IEnumerable<VirtualPortGroupBase> ToVirtualPortGroup()
      {
         IEnumerable<VirtualPortGroupBase> result;
         Initialize();
         if (_extensionData.VCloudExtension != null)
         {
            IList<VimObjectRef> vimObjectRef = VCloudExtensionUtil.GetVimObjectRef(_extensionData.VCloudExtension,
               CIClient.ConnectivityService.ViewClient);
            result = CIClient.VIObjectInteropService.GetVirtualPortGroup(vimObjectRef);
         }
         else
         {
            result = new List<VirtualPortGroupBase>();
         }
         return result;
      }
      #endregion

      #region Fields

      private IPAddress _gateway;
      private IPAddress _primaryDns;
      private IPAddress _secondaryDns;
      private string _netmask;
      private string _dnsSuffix;
      private OrgImpl _organization;
      private ExternalNetworkImpl _externalNetwork;
      private Views.OrgNetwork _extensionData;
      private NetworkPoolImpl _networkPool;
      private OrgNetworkType _networkType;
      private IPRangeList _staticIPPool;

      /// <summary>
      /// True once the addressing, organization, pool and type fields hold values, either from the
      /// partial constructor or after a full load.
      /// </summary>
      private bool _isPartiallyInitialized;
      private static readonly ApiTypeInfo _apiTypeInfo;

      #endregion

      #region ApiTypeInfo
      internal static ApiTypeInfo ApiTypeInfo
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _apiTypeInfo; }
      }

      /// <summary>
      /// Builds the type information once per type, pairing this class with the urn:vcloud:network
      /// type string.
      /// </summary>
      static OrgNetworkImpl()
      {
         _apiTypeInfo = new ApiTypeInfo(typeof(OrgNetworkImpl), "urn:vcloud:network");
      }
      #endregion
   }
}
