using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents a description of log.
   /// </summary>
   public interface LogDescriptor : ExtensionData, VIObjectCore
   {
      /// <summary>
      /// The source entity ID.
      /// </summary>
      string SourceEntityId { get; }

      /// <summary>
      /// The creator of the log if any. If the log is not created from a plugin, this will be undefined.
      /// </summary>
      string Creator { get; }

      /// <summary>
      /// The filename format of the log.
      /// </summary>
      string Filename { get; }

      /// <summary>
      /// The format of a single log entry.
      /// </summary>
      string Format { get; }

      /// <summary>
      /// An identifier for this log for the duration of this client's session.
      /// </summary>
      string Key { get; }

      /// <summary>
      /// The MIME type of the log.
      /// </summary>
      string MimeType { get; }
      
      /// <summary>
      /// The info.
      /// </summary>
      Description Info { get; }
   }
}
