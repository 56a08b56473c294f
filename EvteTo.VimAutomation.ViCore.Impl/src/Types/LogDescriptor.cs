using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Describes a log without its content; Key selects the log to fetch and MimeType says how to
   /// read the payload.
   /// </summary>
   public interface LogDescriptor
   {
      // The ID of the entity with which this log is associated
      string SourceEntityId { get; }

      // A string that indicates the library component that is generating the log
      string Creator { get; }

      // File name for the log.
      string Filename { get; }

      // Format of the log
      string Format { get; }

      // The longer and the shorter descriptions of the log type.
      ViCore.Types.V1.Description Info { get; }

      // Identifies log.
      string Key { get; }

      // MIME type for interpreting HTTP payload.
      string MimeType { get; }
   }
}
