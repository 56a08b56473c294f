using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement
{
   /// <summary>
   /// Represents a attribute that can stores additional values on vSphere entities.
   /// </summary>
   public interface CustomAttribute : NamedObject, VIObjectCore
   {
      /// <summary>
      /// Gets the ID of the VIServer to which the current entity belongs, 
      /// </summary>
      string ServerId { get; }

      /// <summary>
      /// Gets the VIServer to which the current entity belongs.
      /// </summary>
      VIServer Server { get; }

      /// <summary>
      /// Gets the type of the object to which the custom attribute applies.
      /// </summary>
      CustomAttributeTargetType? TargetType { get; }
   }
}
