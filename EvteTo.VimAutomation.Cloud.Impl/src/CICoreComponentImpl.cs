using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Service;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;

namespace EvteTo.VimAutomation.Cloud.Impl
{
   /// <summary>
   /// Component of the cloud services: provides the "CICoreService" service and finds cloud
   /// objects by name for the core service.
   /// </summary>
   public class CICoreComponentImpl : ComponentInterop
   {
      private readonly ComponentServiceInterop[] _providedServices;

      public CICoreComponentImpl()
      {
         CICoreServiceImpl ciCoreService = new CICoreServiceImpl();
         CIServiceFactory.CICoreService = ciCoreService;
         _providedServices = new ComponentServiceInterop[] { ciCoreService };
      }

      public ComponentServiceInterop[] ProvidedServices
      {
         get { return _providedServices; }
      }

      public void Initialize()
      {
         CoreServiceFactory.CoreService.AddObjectInteropProvider(new CICoreObjectInteropCoreServiceProviderImpl());
         // Cloud tasks are found by Uid from the start, before any has been made through the provider.
         CoreServiceFactory.CoreService.TaskService.AddProvider(EvteTo.VimAutomation.Cloud.Impl.V1.Tasks.CiTaskServiceProviderImpl.Instance);
      }

      public void OnComponentsInitialized(IDictionary<string, ComponentServiceInterop> requiredServiceList)
      {
      }

      public void Uninitialize()
      {
      }
   }
}
