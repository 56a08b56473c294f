namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Key and value pair attached to one inventory entity, found through AnnotatedEntityId.
   /// </summary>
   public interface Annotation : VIObjectCore
   {
      // The ID of the annotated entity.
      // Ids should be treated as opaque values and compares for equality only.
      string AnnotatedEntityId { get; }

      // Annotation key as provisioned. It represents the specific action that needs to be performed
      // programmatically or manually by the authorized operator.
      string Name { get; }

      // Annotation value as set for the specific object. String for editing and reviewing in GUI.
      string Value { get; }
   }
}
