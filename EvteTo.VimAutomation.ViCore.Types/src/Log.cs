using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents a Log object.
   /// </summary>
   public interface Log
   {

      /// <summary>
      /// Gets the key of the log.
      /// </summary>
      string Key { get; }

      /// <summary>
      /// Gets the Id of the entity that the log belongs to.
      /// </summary>
      string SourceEntityId { get; }
      
      /// <summary>
      /// Gets the entity that the log belongs to. If the entity is not available, this property is unavailable.
      /// This property requires the owner VIServer to be connected.
      /// </summary>
      EvteTo.VimAutomation.Sdk.Types.V1.VIObject SourceEntity { get; }
      
      /// <summary>
      /// Gets the start line number of the log.
      /// </summary>
      int StartLineNum { get; }

      /// <summary>
      /// Gets the last line number of the log.
      /// </summary>
      int LastLineNum { get; }

      /// <summary>
      /// Gets the raw log entries.
      /// </summary>
      string[] Entries { get; }

      /// <summary>
      /// Gets the VI Server that the log object belongs to.
      /// </summary>
      VIServer Server { get; }

      /// <summary>
      /// Gets a host system under which the log is defined. This property is set only when retrieving logs that are exposed by a host.
      /// </summary>
      VMHost Host { get; }
   
    }
}
