/*
 * Serves as the component that receives the ViCore service from the component framework and
 * publishes itself through a static Instance. Instance stays null, and ViCoreService unset, until
 * OnComponentsInitialized runs. The component offers no services of its own, and Initialize and
 * Uninitialize do nothing.
 */
#region Usings

using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets
{
   public class ViCoreCmdletsComponentImpl : ComponentInterop
   {
      private ViCoreServiceInterop _viCoreService;
      private static ViCoreCmdletsComponentImpl _instance;

      #region Public properties

      public static ViCoreCmdletsComponentImpl Instance
      {
         get
         {
            return _instance;
         }
      }

      public ViCoreServiceInterop ViCoreService
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _viCoreService; }
      }

      /// <summary>
      /// A new empty array is returned on each call.
      /// </summary>
      public ComponentServiceInterop[] ProvidedServices
      {
         get
         {
            // Should be empty for now
            return new ComponentServiceInterop[] {};
         }
      }

      #endregion

      #region Public methods

      public void Initialize()
      {
      }

      public void OnComponentsInitialized(IDictionary<string, ComponentServiceInterop> requiredServiceList)
      {
         // The indexer throws KeyNotFoundException if no "ViCoreService" entry was supplied, and
         // the cast throws if the entry has another type; either way _instance is not set.
         _viCoreService = (ViCoreServiceInterop) requiredServiceList["ViCoreService"];
         // Set after the service is stored, so code reading Instance finds ViCoreService already
         // assigned.
         _instance = this;
      }

      public void Uninitialize()
      {
      }

      #endregion
   }
}
