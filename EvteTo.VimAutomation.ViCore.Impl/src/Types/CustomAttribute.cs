using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Definition of a custom attribute; TargetType null means no object type restriction is
   /// recorded.
   /// </summary>
   public interface CustomAttribute : NamedObject, VIObjectCore
   {
      // Id of the VIServer to which this object belongs.
      string ServerId { get; }

      CustomAttributeTargetType? TargetType { get; }
   }
}
