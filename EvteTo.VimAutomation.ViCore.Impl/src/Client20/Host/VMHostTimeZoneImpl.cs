/*
 * Time zone of one host, with a description, key, name and an offset from GMT in minutes.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface VMHostTimeZoneImpl : EvteTo.VimAutomation.Types.Host.VMHostTimeZone
   {
      [Description("Identifies the remote host managed by this implementation.")]
      string VMHostId { get; }

      [Description("Description for the timezone.")]
      string Description { get; }

      /// <summary>
      /// Signed minutes: for example, -300 is five hours behind GMT and 330 is five and a half
      /// hours ahead.
      /// </summary>
      [Description("Number of minutes the time zone is ahead of or behind Greenwich Mean Time (GMT).")]
      int GmtOffset { get; }

      [Description("Identifier for the timezone.")]
      string Key { get; }

      [Description("Identifier for the timezone.")]
      string Name { get; }
   }
}
