/*
 * Adds interop interfaces over the alarm types. Actions and action triggers each expose a
 * read-only unsigned 64-bit AlarmVersion. Email and script actions inherit theirs through
 * AlarmActionInterop.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Alarm
{
   public interface AlarmActionInterop : AlarmAction, VIObjectCoreInterop
   {
      ulong AlarmVersion { get; }
   }

   public interface AlarmActionTriggerInterop : AlarmActionTrigger, VIObjectCoreInterop
   {
      ulong AlarmVersion { get; }
   }

   public interface AlarmDefinitionInterop : AlarmDefinition, VIObjectInterop
   {
   }

   public interface EmailActionInterop : EmailAction, AlarmActionInterop
   {
   }

   public interface ScriptActionInterop : ScriptAction, AlarmActionInterop
   {
   }
}
