using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Contains attributes and metadata for custom fields/annotations.
   /// </summary>
   public interface CustomFieldDefinition
   {
      /// <summary>
      /// Id of the definition.
      /// </summary>
      int Key { get; }

      /// <summary>
      /// Name of the definition.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// The name of the type of object that the definition applies to.
      /// </summary>
      /// <remarks>
      /// Arrives as "ManagedEntity" when the definition applies to
      /// all types of vc objects.
      /// </remarks>
      string MoType { get; }
   }
}
