/*
 * Plugs the ViCore component into the component manager. It advertises the ViCore service as its
 * provided service. Initialize installs its connection, task and object-interop providers into the
 * shared core service. The static Instance stays null until OnComponentsInitialized stores the
 * current object, so code that reads Instance must run after that call. Uninitialize does nothing
 * and leaves Instance and the providers in place.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl
{
   /// <summary>Component impl class of the Component Manager</summary>
   public class ViCoreComponentImpl : ComponentInterop
   {
      #region private members

      /// <summary>
      /// Filled once in the constructor and returned as is by ProvidedServices.
      /// </summary>
      private ComponentServiceInterop[] _providedServices;
      /// <summary>
      /// Static, so the last instance to get OnComponentsInitialized replaces any earlier one.
      /// </summary>
      static ViCoreComponentImpl _instance;

      #endregion

      /// <summary>Constructor</summary>
      public ViCoreComponentImpl()
      {
         // Reads ViCoreServiceFactory.ViCoreService at construction, so that factory must already
         // be usable when the component is created.
         _providedServices = new ComponentServiceInterop[]
         {
            ViCoreServiceFactory.ViCoreService,
         };
      }

      /// <summary>Gets the singleton instance of the class, set once all components are initialized.</summary>
      public static ViCoreComponentImpl Instance { get { return _instance; } }

      #region ComponentInterop impl
      /// <summary>See <see cref="ComponentInterop.ProvidedServices"/>.</summary>
      public ComponentServiceInterop[] ProvidedServices
      {
         get { return _providedServices; }
      }

      /// <summary>See <see cref="ComponentInterop.Initialize()"/>.</summary>
      public void Initialize()
      {
         // Set the classes which provide standard Core service functionality.
         CoreServiceFactory.CoreService.ConnectionService.SetConnectionProvider(new ConnectionCoreServiceProviderImpl());
         // The task provider is assigned to a property, while the connection provider goes through
         // a setter and the object-interop provider through an add method.
         CoreServiceFactory.CoreService.TaskService.ViCoreTaskServiceProvider = new ViCoreTaskCoreServiceProviderImpl();
         CoreServiceFactory.CoreService.AddObjectInteropProvider(new ViCoreObjectInteropCoreServiceProviderImpl());
      }

      /// <summary>See <see cref="ComponentInterop.OnComponentsInitialized"/>.</summary>
      public void OnComponentsInitialized(IDictionary<string, Sdk.Interop.V1.ComponentManagement.ComponentServiceInterop> requiredServiceList)
      {
         // requiredServiceList is ignored. The only effect is publishing this object as Instance.
         _instance = this;
      }

      /// <summary>See <see cref="ComponentInterop.Uninitialize()"/>.</summary>
      public void Uninitialize()
      {
      }
      #endregion
   }
}
