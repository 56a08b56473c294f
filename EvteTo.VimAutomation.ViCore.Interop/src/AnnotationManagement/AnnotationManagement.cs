/*
 * Pairs the annotation types with interop interfaces. CustomAttributeInterop adds an integer Key
 * and gets its naming through NamedObjectInterop.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement
{
   public interface AnnotationInterop : Annotation, VIObjectCoreInterop
   {
   }

   public interface CustomAttributeInterop : CustomAttribute, NamedObjectInterop
   {
      int Key { get; }
   }
}
