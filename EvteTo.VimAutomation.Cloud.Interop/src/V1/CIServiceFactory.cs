using EvteTo.VimAutomation.Cloud.Interop.Service.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Interop.V1
{
   /// <summary>
   /// Gives the cloud core service of the process. The cloud component sets it when it loads;
   /// until then it is the service named "CICoreService" that a loaded component provides to the
   /// core service.
   /// </summary>
   public static class CIServiceFactory
   {
      public const string CICoreServiceName = "CICoreService";

      private static CICoreServiceInterop s_ciCoreService;

      public static CICoreServiceInterop CICoreService
      {
         get
         {
            CICoreServiceInterop service = s_ciCoreService;
            if (service == null)
            {
               service = CoreServiceFactory.CoreService.GetService(CICoreServiceName) as CICoreServiceInterop;
               s_ciCoreService = service;
            }
            return service;
         }
         set { s_ciCoreService = value; }
      }
   }
}
