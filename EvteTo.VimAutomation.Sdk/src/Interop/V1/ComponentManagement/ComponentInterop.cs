using System.Collections.Generic;

namespace EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement
{
   /// <summary>
   /// A component (one per assembly that provides services or cmdlets). The core service creates
   /// it, calls Initialize, and once all components are loaded, OnComponentsInitialized with every
   /// provided service by name.
   /// </summary>
   public interface ComponentInterop
   {
      ComponentServiceInterop[] ProvidedServices { get; }

      void Initialize();

      void OnComponentsInitialized(IDictionary<string, ComponentServiceInterop> requiredServiceList);

      void Uninitialize();
   }

   /// <summary>
   /// A service a component offers to the others, under its Name.
   /// </summary>
   public interface ComponentServiceInterop
   {
      string Name { get; }
   }
}
