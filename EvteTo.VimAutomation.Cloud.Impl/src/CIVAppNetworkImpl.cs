/*
 * Models a network inside a vApp, with its addressing, DNS settings, static IP pool, connection
 * type, NAT and firewall flags, and links to the parent org network and vApp. One constructor
 * takes every value up front. The lighter constructor keeps only id and name and leaves the object
 * unloaded. Each public getter calls Initialize, which fetches the network by Id from the vApp
 * network service for an unloaded object and copies its fields in. NULL is a shared empty instance
 * that never fetches.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using EvteTo.VimAutomation.Cloud.Impl.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using OrgNetwork = EvteTo.VimAutomation.Cloud.Types.V1.OrgNetwork;

namespace EvteTo.VimAutomation.Cloud.Impl.V1 {
   internal class CIVAppNetworkImpl : CIObjectImpl, CIVAppNetworkInterop {
      /// <summary>
      /// Built through the parameterless base constructor, whose flag starts true, so its getters
      /// return nulls and false without any lookup.
      /// </summary>
      public static readonly CIVAppNetworkInterop NULL = new CIVAppNetworkImpl();
      private IPAddress _gateway;
      private IPAddress _primaryDns;
      private IPAddress _secondaryDns;
      private IPAddress _netmask;
      private string _dnsSuffix;
      private OrgNetworkImpl _parentOrgNetwork;
      private CIVAppImpl _vapp;
      private CIVAppNetworkConnectionType _connectionType;
      private bool _natEnabled;
      private bool _firewallEnabled;
      private IPRangeList _staticIPPool;
      private VAppNetwork _extensionData;

      internal static ApiTypeInfo ApiTypeInfo {
         get { return _apiTypeInfo; }
      }

      private static readonly ApiTypeInfo _apiTypeInfo;

      static CIVAppNetworkImpl() {
         _apiTypeInfo = new ApiTypeInfo(typeof(CIVAppNetworkImpl), "urn:vcloud:network");
      }

      // Special constructor for NULL value.
      private CIVAppNetworkImpl() { }

      // Internal constructor for VAppNetworkCache.
      public CIVAppNetworkImpl(
         string id,
         string name,
         string description,
         string href,
         string type,
         IPAddress gateway,
         IPAddress primaryDns,
         IPAddress secondaryDns,
         IPAddress netmask,
         string dnsSuffix,
         IPRangeList staticIPPool,
         CIVAppNetworkConnectionType connectionType,
         bool firewalEnabled,
         bool natEnabled,
         OrgNetworkImpl parentOrgNetwork,
         CIVAppImpl vapp,
         VAppNetwork extensionData,
         CIClient client)
         : base(id, name, description, "CIVAppNetwork", href, type, client) {
         _netmask = netmask;
         _dnsSuffix = dnsSuffix;
         _secondaryDns = secondaryDns;
         _primaryDns = primaryDns;
         _gateway = gateway;
         _staticIPPool = staticIPPool;
         _natEnabled = natEnabled;
         _firewallEnabled = firewalEnabled;
         _connectionType = connectionType;
         _vapp = vapp;
         _parentOrgNetwork = parentOrgNetwork;
         _extensionData = extensionData;
         // Every value is taken as given and the object is marked loaded, so no getter ever
         // fetches for it.
         IsInitialized = true;
      }

      // Internal constructor used by XMLDeserializer.
      public CIVAppNetworkImpl(string id, string name, CIClient client)
         : base(id, name, null, "CIVAppNetwork", null, null, client) {
         // Href and type are null here, and they arrive with every network field in the first
         // getter's Initialize call.
         IsInitialized = false;
      }

      #region Implementation of CIVAppNetwork

      public IPAddress Gateway {
         get {
            Initialize();
            return _gateway;
         }
      }

      public IPAddress PrimaryDns {
         get {
            Initialize();
            return _primaryDns;
         }
      }

      public IPAddress SecondaryDns {
         get {
            Initialize();
            return _secondaryDns;
         }
      }

      public IPAddress Netmask {
         get {
            Initialize();
            return _netmask;
         }
      }

      public string DnsSuffix {
         get {
            Initialize();
            return _dnsSuffix;
         }
      }

      public CIVAppNetworkConnectionType ConnectionType {
         get {
            Initialize();
            return _connectionType;
         }
      }

      public bool NatEnabled {
         get {
            Initialize();
            return _natEnabled;
         }
      }

      public bool FirewallEnabled {
         get {
            Initialize();
            return _firewallEnabled;
         }
      }

      public OrgNetwork ParentOrgNetwork {
         get {
            Initialize();
            return _parentOrgNetwork;
         }
      }

      public CIVApp VApp {
         get {
            Initialize();
            return _vapp;
         }
      }

      public IPRangeList StaticIPPool {
         get {
            Initialize();
            return _staticIPPool;
         }
      }

      public object ExtensionData {
         get {
            Initialize();
            return _extensionData;
         }
      }

      #endregion

      protected override void Initialize() {
         if (IsInitialized) {
            return;
         }

         CIVAppNetworkImpl network = null;
         // Only this Id is requested, and the result stream is collected into an array so that its
         // length can be checked.
         var networks = CommonUtil.CollectStreamToArray(CIClient.VAppNetworkService.GetVAppNetwork(new[] { Id }));
         if (networks != null) {
            // Only a single match is accepted; zero results, several results, or a result of
            // another type leave network null.
            if (networks.Length == 1) {
               network = networks[0] as CIVAppNetworkImpl;
            }
         }

         // If no usable network came back, the flag stays false and the fields keep their
         // defaults, so the next getter repeats the lookup.
         if (network != null) {
            Initialize(network);
            IsInitialized = true;
         }
      }

      protected void Initialize(CIVAppNetworkImpl value) {
         // The shared fields are copied first and then the network-specific ones; the id keeps its
         // value from construction.
         base.Initialize(value);
         CopyData(value);
      }

      /// <summary>
      /// References are taken from the source as they are, so the IPAddress objects are shared with
      /// it and not cloned.
      /// </summary>
      private void CopyData(CIVAppNetworkImpl value) {
         _gateway = value._gateway;
         _primaryDns = value._primaryDns;
         _secondaryDns = value._secondaryDns;
         _netmask = value._netmask;
         _dnsSuffix = value._dnsSuffix;
         _parentOrgNetwork = value._parentOrgNetwork;
         _staticIPPool = value._staticIPPool;
         _connectionType = value._connectionType;
         _firewallEnabled = value._firewallEnabled;
         _natEnabled = value._natEnabled;
         _connectionType = value._connectionType;
         _vapp = value._vapp;
         _extensionData = value._extensionData;
      }
   }
}
