/*
 * Immutable holder for a property's name, its value and the two type names tied to it. All four
 * are set once in the internal constructor and exposed read-only through the public interfaces.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1;

   internal class VIPropertyImpl : VIPropertyInterop, VIProperty
   {
      private readonly string _name;

      private readonly string _retrievingType;

      private readonly string _declaringType;

      private readonly string _value;

      public string Name
      {
         get { return _name; }
      }

      public string RetrievingType
      {
         get { return _retrievingType; }
      }

      public string DeclaringType
      {
         get { return _declaringType; }
      }

      public string Value
      {
         get { return _value; }
      }

      internal VIPropertyImpl(string name, string retrievingType, string declaringType, string value)
      {
         _name = name;
         _retrievingType = retrievingType;
         _declaringType = declaringType;
         _value = value;
      }

      /// <summary>
      /// Shows the name and retrieving type only, so "Foo" with "VirtualMachine" gives
      /// "Foo:VirtualMachine"; the value and declaring type are left out.
      /// </summary>
      public override string ToString()
      {
         return string.Format("{0}:{1}", Name, RetrievingType);
      }
   }
}
