/*
 * Creates search result objects bound to this client's connection id; the service keeps no state
 * beyond its client.
 */
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class RuntimeDataServiceImpl : BaseServiceImpl, RuntimeDataService
   {
      public RuntimeDataServiceImpl(CIClientImpl client) : base(client)
      {
      }

      public CISearchResult CreateCloudSearchResult()
      {
         return new CISearchResultImpl(this.Client.ConnectionId);
      }
   }
}
