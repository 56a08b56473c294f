/*
 * Names resource keys for cmdlet messages. Each value is its constant's name with a "Core_"
 * prefix, so a renamed constant must keep its value matching the resource entry. The
 * SetVMStartPolicy keys are written as string literals at their use and do not come from here.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Keys of the cmdlets' strings in Resources/Strings.resx.
   /// </summary>
   internal static class Core
   {
      /// <summary>
      /// Constants follow alphabetical order of the cmdlet and method they serve.
      /// </summary>
      public const string RemoveStatsInterval_TryValidateParameterList_InvalidSetting = "Core_RemoveStatsInterval_TryValidateParameterList_InvalidSetting";
      public const string SetResourcePool_DoWork_ActionCaption = "Core_SetResourcePool_DoWork_ActionCaption";
      public const string SetResourcePool_DoWork_ActionMessage = "Core_SetResourcePool_DoWork_ActionMessage";
      public const string SetResourcePool_TryValidateParameterList_InvalidName = "Core_SetResourcePool_TryValidateParameterList_InvalidName";
      public const string SetResourcePool_UnknownError = "Core_SetResourcePool_UnknownError";
      public const string SetSnapshot_DoWork_ActionMessage_Description = "Core_SetSnapshot_DoWork_ActionMessage_Description";
      public const string SetSnapshot_DoWork_ActionMessage_Name = "Core_SetSnapshot_DoWork_ActionMessage_Name";
      public const string SetSnapshot_DoWork_NoParameterSpecified = "Core_SetSnapshot_DoWork_NoParameterSpecified";
      public const string SetStatsInterval_TryValidateParameterList_NotEnoughParams = "Core_SetStatsInterval_TryValidateParameterList_NotEnoughParams";
   }
}
