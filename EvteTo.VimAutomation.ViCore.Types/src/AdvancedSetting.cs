using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents an advanced setting of a vSphere object.
   /// </summary>
   public interface AdvancedSetting : VIObject
   {
      /// <summary>
      /// Gets the value of the Advanced Setting.
      /// </summary>
      object Value { get; }

      /// <summary>
      /// Gets the vSphere object to which the advanced setting belongs.
      /// </summary>
      VIObject Entity { get; }

      /// <summary>
      /// Gets the description of the Advanced Setting.
      /// </summary>
      string Description { get; }

      /// <summary>
      /// Gets the type of the vSphere object.
      /// </summary>
      AdvancedSettingType? Type { get; }
   }
}
