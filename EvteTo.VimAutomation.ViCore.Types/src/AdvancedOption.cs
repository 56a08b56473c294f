namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Base of the advanced options a cmdlet takes (e.g. storage DRS rules for a VM move).
   /// </summary>
   public abstract class AdvancedOption
   {
   }
}
