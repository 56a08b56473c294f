namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents a wrapper around PropertyInfo class extended with information for the MAC adapter type
   /// </summary>
   public interface VIProperty
   {
      /// <summary>
      /// Gets the Name of the wrapped property.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// Gets the full runtime type name which returned the wrapped property.
      /// </summary>
      string RetrievingType { get; }

      /// <summary>
      /// Gets the full declaring type name of the wrapped property.
      /// </summary>
      string DeclaringType { get; }

      /// <summary>
      /// Gets the current value of the underlying property.
      /// </summary>
      string Value { get; }
   }
}
