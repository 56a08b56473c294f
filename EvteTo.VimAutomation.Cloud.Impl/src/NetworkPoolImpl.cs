using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// A network pool of the provider. Built from an id and name only, it reads its details by id
   /// on first use.
   /// </summary>
   internal class NetworkPoolImpl : CIObjectImpl, NetworkPoolInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo =
         new ApiTypeInfo(typeof(NetworkPoolImpl), "urn:vcloud:networkpool");

      private int? _usedNetworksCount;
      private int? _totalNetworksCount;
      private Views.NetworkPool _extensionData;

      internal static ApiTypeInfo ApiTypeInfo { get { return _apiTypeInfo; } }

      public NetworkPoolImpl(string id, string name, string description, string href, string type,
         int? usedNetworksCount, int? totalNetworksCount, CIClient client, Views.NetworkPool extensionData)
         : base(id, name, description, "NetworkPool", href, type, client)
      {
         _usedNetworksCount = usedNetworksCount;
         _totalNetworksCount = totalNetworksCount;
         _extensionData = extensionData;
      }

      /// <summary>
      /// A network pool known by id and name only.
      /// </summary>
      public NetworkPoolImpl(string id, string name, CIClient client)
         : base(id, name, null, "NetworkPool", null, null, client)
      {
         IsInitialized = false;
      }

      public override string Href { get { Initialize(); return base.Href; } internal set { base.Href = value; } }

      public int? UsedNetworksCount { get { Initialize(); return _usedNetworksCount; } }

      public int? TotalNetworksCount { get { Initialize(); return _totalNetworksCount; } }

      public object ExtensionData { get { Initialize(); return _extensionData; } }

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }
         // Only system administrators may read network pools; a failed read is not retried.
         IsInitialized = true;
         foreach (NetworkPoolInterop pool in CIClient.NetworkPoolService.GetCloudNetworkPoolById(new[] { Id }))
         {
            NetworkPoolImpl result = pool as NetworkPoolImpl;
            if (result != null)
            {
               Initialize(result);
               _usedNetworksCount = result._usedNetworksCount;
               _totalNetworksCount = result._totalNetworksCount;
               _extensionData = result._extensionData;
            }
            break;
         }
      }
   }
}
