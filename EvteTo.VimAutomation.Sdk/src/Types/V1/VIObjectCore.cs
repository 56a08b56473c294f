namespace EvteTo.VimAutomation.Sdk.Types.V1
{
   /// <summary>
   /// Root contract of every object the cmdlets output; Uid is never null or empty.
   /// </summary>
   public interface VIObjectCore
   {
      /// <summary>
      /// Distinguished name that identifies the object among all objects of all connections.
      /// </summary>
      string Uid { get; }
   }

   /// <summary>
   /// An object with a user-friendly (not unique) name.
   /// </summary>
   public interface NamedObject
   {
      string Name { get; }
   }

   /// <summary>
   /// A server object. Id is unique within one server; Uid across servers.
   /// </summary>
   public interface VIObject : VIObjectCore, NamedObject
   {
      string Id { get; }

      /// <summary>
      /// The same name as NamedObject.Name unless an object gives its own.
      /// </summary>
      new string Name { get { return ((NamedObject)this).Name; } }
   }

   /// <summary>
   /// A connection to a server (VIServer, CIServer ...). Id is the connection's distinguished name.
   /// </summary>
   public interface VIConnection : VIObject
   {
      string User { get; }

      bool IsConnected { get; }

      System.Uri ServiceUri { get; }

      string SessionSecret { get; }
   }

   /// <summary>
   /// Version of a loaded snap-in (module component).
   /// </summary>
   public interface SnapinVersion
   {
      string Name { get; }

      string Description { get; }

      int Major { get; }

      int Minor { get; }

      int Build { get; }

      int Revision { get; }

      string UserFriendlyVersion { get; }
   }

   /// <summary>
   /// State of a server-side or client-side task.
   /// </summary>
   public enum TaskState
   {
      Unknown,
      Queued,
      Pending,
      PreRunning,
      Running,
      Success,
      Error,
      Aborted,
      failed
   }

   /// <summary>
   /// A task as the cmdlets output it.
   /// </summary>
   public interface Task : VIObject
   {
      TaskState State { get; }

      bool IsCancelable { get; }

      float PercentComplete { get; }

      System.DateTime StartTime { get; }

      System.DateTime? FinishTime { get; }

      string ObjectId { get; }

      object Result { get; }

      string Description { get; }
   }
}
