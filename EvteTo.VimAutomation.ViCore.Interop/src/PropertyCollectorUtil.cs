using System;
using System.Collections.Generic;
using EvteTo.Vim;

// In the Sdk.Util10 namespace its callers import; it lives here because it needs EvteTo.Vim,
// which the Sdk part does not reference.
namespace EvteTo.VimAutomation.Sdk.Util10
{
   /// <summary>
   /// Keeps property filters on a property collector for the lifetime of the object: they are
   /// created from the specs at construction and destroyed on Dispose.
   /// </summary>
   public class PropertyCollectorUtil : IDisposable
   {
      private readonly PropertyCollector _propertyCollector;
      private readonly List<ManagedObjectReference> _filters = new List<ManagedObjectReference>();

      public PropertyCollectorUtil(PropertyCollector propertyCollector, PropertyFilterSpec[] filterSpecs)
      {
         _propertyCollector = propertyCollector;
         foreach (PropertyFilterSpec spec in filterSpecs ?? new PropertyFilterSpec[0])
         {
            _filters.Add(propertyCollector.CreateFilter(spec, true));
         }
      }

      public void Dispose()
      {
         foreach (ManagedObjectReference filter in _filters)
         {
            new PropertyFilter(_propertyCollector.Client, filter).DestroyPropertyFilter();
         }
         _filters.Clear();
      }
   }
}
