using System;

using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Client20
{
   /// <summary>
   /// Localization-neutral representation of a string, accompanied by a human readable label and description.
   /// </summary>
   public interface  DescriptionImpl
      : Types.Description
   {
      /// <summary>
      /// Display label
      /// </summary>
      String Label { get; }

      /// <summary>
      /// Localized message string suitable for displaying in UI elements.
      /// </summary>
      String Summary { get; }
   }
}
