using System;
using ImagefactoryApi;

namespace EvteTo.ImageBuilder.Impl {

   /// <summary>
   /// The image builder server, reached through the ImagefactoryService proxy. Its URL is the one the
   /// IMAGEBUILDER_SERVICE_URL environment variable names, else the proxy's default.
   /// </summary>
   public class IfServer
   {
      public const string ServiceUrlVariable = "IMAGEBUILDER_SERVICE_URL";

      private static IfServer instance;

      private readonly string url;
      private readonly ImagefactoryService service;
      private DepotManager depotManager;

      private IfServer(string url)
      {
         this.url = url;
         service = new ImagefactoryService();
         if (!String.IsNullOrEmpty(url))
         {
            service.Url = url;
         }
      }

      /// <summary>
      /// The server the setting names now; a new one when the setting has changed.
      /// </summary>
      public static IfServer Instance
      {
         get
         {
            string url = Environment.GetEnvironmentVariable(ServiceUrlVariable);
            if (instance == null || instance.url != url)
            {
               instance = new IfServer(url);
            }
            return instance;
         }
      }

      public DepotManager DepotManager
      {
         get
         {
            if (depotManager == null)
            {
               ManagedObjectReference serviceInstance = new ManagedObjectReference();
               serviceInstance.type = "ServiceInstance";
               serviceInstance.Value = "ServiceInstance";
               depotManager = new DepotManager(service, service.GetDepotManager(serviceInstance));
            }
            return depotManager;
         }
      }
   }
}
