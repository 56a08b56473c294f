using System;
using System.Diagnostics.CodeAnalysis;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Represents an element inside a complex type.
   /// </summary>
   public class ElementInfoImpl : ElementInfo
   {
      /// <summary>
      /// All fields are set once in the constructor, so an instance never changes after it is
      /// built.
      /// </summary>
      private readonly string _type;
      private readonly string _name;
      private readonly bool _optional;

      /// <summary>
      /// Creates an ElementInfoImpl instance.
      /// </summary>
      /// <param name="type">Type of the element</param>
      /// <param name="name">Name (ID) of the element</param>
      /// <param name="optional">Whether the element is optional or not.</param>
      public ElementInfoImpl(string type, string name, bool optional)
      {
         // Values are stored as given; null type or name is not rejected.
         _type = type;
         _name = name;
         _optional = optional;
      }

      /// <summary>
      /// Type of the element
      /// </summary>
      public string Type
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _type; }
      }

      /// <summary>
      /// Name (ID) of the element
      /// </summary>
      public string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      /// <summary>
      /// Whether the element is optional or not.
      /// </summary>
      public bool Optional
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _optional; }
      }
   }
}
