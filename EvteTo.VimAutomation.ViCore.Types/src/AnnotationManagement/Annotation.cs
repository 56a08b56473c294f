using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement
{
   /// <summary>
   /// Represents a custom property string value associated with a managed entity.
   /// </summary>
   public interface Annotation : VIObjectCore
   {
      /// <summary>
      /// Gets the ID of the annotated entity.
      /// </summary>
      string AnnotatedEntityId { get; }

      /// <summary>
      /// Gets the annotated entity.
      /// </summary>
      InventoryItem AnnotatedEntity { get; }

      /// <summary>
      /// Gets the name of the annotation. E.g. if Name = Notes, Description = my new note.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// Gets the description of the annotation. E.g. if Name = Notes, Description = my new note.
      /// </summary>
      string Value { get; }
   }
}
