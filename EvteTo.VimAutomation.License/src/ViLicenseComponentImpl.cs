/*
 * Plugs the license module into the component framework and exposes the ViCore service to the rest
 * of the module. The static Instance stays null until the framework calls OnComponentsInitialized.
 * The component provides no services of its own.
 */
namespace EvteTo.VimAutomation.License
{
   using System.Collections.Generic;
   using System.Diagnostics;

   using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1;

   public class ViLicenseComponentImpl : ComponentInterop
   {
      private static ViLicenseComponentImpl _instance = null;

      private ViCoreServiceInterop _viCoreService = null;

      public static ViLicenseComponentImpl Instance
      {
         get
         {
            return _instance;
         }
      }

      public ViCoreServiceInterop ViCoreService
      {
         [DebuggerStepThrough]
         get { return _viCoreService; }
      }

      public ComponentServiceInterop[] ProvidedServices
      {
         // A new empty array is created on each call.
         get { return new ComponentServiceInterop[0]; }
      }

      public void Initialize() { }

      public void OnComponentsInitialized(IDictionary<string, ComponentServiceInterop> requiredServiceList)
      {
         // This requires a "ViCoreService" entry that can be cast to ViCoreServiceInterop.
         // Otherwise the cast or the lookup throws.
         _viCoreService = (ViCoreServiceInterop)requiredServiceList["ViCoreService"];
         // Instance is published only after the service is assigned, so anyone reading Instance
         // sees a usable ViCoreService.
         _instance = this;
      }

      public void Uninitialize() { }
   }
}
