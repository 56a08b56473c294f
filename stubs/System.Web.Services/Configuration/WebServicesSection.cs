// Replacement of the .NET Framework web services configuration (the soapExtensionTypes list), written from its callers in this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Web.Services.Configuration {
   public enum PriorityGroup {
      High,
      Low
   }

   /// <summary>One configured SOAP extension: it runs on every call of every proxy.</summary>
   public sealed class SoapExtensionTypeElement {
      public SoapExtensionTypeElement(Type type, int priority, PriorityGroup group) {
         Type = type;
         Priority = priority;
         Group = group;
      }

      public Type Type { get; }
      public int Priority { get; }
      public PriorityGroup Group { get; }
   }

   public sealed class SoapExtensionTypeElementCollection : IEnumerable<SoapExtensionTypeElement> {
      private readonly List<SoapExtensionTypeElement> _items = new List<SoapExtensionTypeElement>();

      public int Count {
         get { lock (_items) { return _items.Count; } }
      }

      /// <summary>Adds an extension once; a type already in the list is kept as it is.</summary>
      public void Add(SoapExtensionTypeElement element) {
         lock (_items) {
            if (!_items.Exists(e => e.Type == element.Type)) {
               _items.Add(element);
            }
         }
      }

      public void Remove(SoapExtensionTypeElement element) {
         lock (_items) {
            _items.RemoveAll(e => e.Type == element.Type);
         }
      }

      /// <summary>A copy in run order: group High first, then by priority (1 runs first).</summary>
      internal List<SoapExtensionTypeElement> Snapshot() {
         lock (_items) {
            List<SoapExtensionTypeElement> copy = new List<SoapExtensionTypeElement>(_items);
            copy.Sort((a, b) => a.Group != b.Group ? a.Group.CompareTo(b.Group) : a.Priority.CompareTo(b.Priority));
            return copy;
         }
      }

      public IEnumerator<SoapExtensionTypeElement> GetEnumerator() {
         return Snapshot().GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator() {
         return GetEnumerator();
      }
   }

   /// <summary>
   /// The webServices section of the application's configuration. .NET 10 reads no such file, so the process
   /// fills it in code (an extension adds itself to SoapExtensionTypes).
   /// </summary>
   public sealed class WebServicesSection {
      private static readonly WebServicesSection s_current = new WebServicesSection();

      public static WebServicesSection Current {
         get { return s_current; }
      }

      public SoapExtensionTypeElementCollection SoapExtensionTypes { get; } = new SoapExtensionTypeElementCollection();
   }
}
