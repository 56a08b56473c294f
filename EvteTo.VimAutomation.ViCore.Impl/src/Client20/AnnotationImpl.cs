using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// A CustomAttribute (or in this cmd context - Annotation) instance.
   /// </summary>
   public interface AnnotationImpl
      : Types.Annotation
   {
      /// <summary>
      /// The id of the attribute definition.
      /// </summary>
      string AnnotatedEntityId { get; }
      
      /// <summary>
      /// Name of the attribute. Retrieved from the attribute definition.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// The value of the attribute. For string-valued attributes
      /// this is the string itself, for ManagedEntity-valued attributes
      /// this the string representation of a MoRef to that entity.
      /// </summary>
      string Value { get; }
   }
}
