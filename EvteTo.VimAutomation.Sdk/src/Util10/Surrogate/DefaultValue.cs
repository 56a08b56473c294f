namespace EvteTo.VimAutomation.Sdk.Util10.Surrogate
{
   /// <summary>
   /// Marks a placeholder that stands for a parameter's default (the value the cmdlet takes when the
   /// parameter is not given).
   /// </summary>
   public interface DefaultValue
   {
   }
}
