/*
 * Immutable description of a server statistics interval: its name, sampling period, storage time
 * and the raw PerfInterval. The constructor validates its inputs and keeps only the client's
 * connection id. Server and Client are resolved from that id on each access.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Stat
{
   public class StatIntervalImpl
      : VersionedObjectImpl
      , StatInterval
      , StatIntervalInterop
      , EvteTo.VimAutomation.Client20.StatIntervalImpl
   {
      private readonly string _connectionId;
      private readonly string _name;
      private readonly int _samplingPeriodSecs;
      private readonly int _storageTimeSecs;
      private readonly string _uid;
      private readonly PerfInterval _extensionData;


      internal StatIntervalImpl(VIAutomation client, string name, int samplingPeriodSecs, int storageTimeSecs, PerfInterval extensionData)
      {
         // Rejects a null client, an empty name, and a non-positive sampling period or storage
         // time. extensionData is not checked and may be null.
         if (client == null)
            throw new System.ArgumentNullException("client");
         if (string.IsNullOrEmpty(name))
            throw new System.ArgumentException("Name cannot be empty.", "name");
         if (samplingPeriodSecs <= 0)
            throw new System.ArgumentException("SamplingPeriodSecs must be positive.", "samplingPeriodSecs");
         if (storageTimeSecs <= 0)
            throw new System.ArgumentException("StorageTimeSecs must be positive.", "storageTimeSecs");

         _connectionId = client.ConnectionId;
         _name = name;
         _samplingPeriodSecs = samplingPeriodSecs;
         _storageTimeSecs = storageTimeSecs;
         // The uid is built from the connection id and the sampling period. Two intervals with the
         // same period on one connection therefore share a uid, and the name plays no part.
         _uid = DistinguishedName.AppendRdn(client.ConnectionId, "StatInterval", samplingPeriodSecs.ToString());
         _extensionData = extensionData;
      }

      #region StatInterval Members

      public string ServerId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _connectionId; }
      }

      public VIServer Server
      {
         // Looked up on each read from the connection id rather than stored, so the result
         // reflects the client manager's current state for that connection.
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId); }
      }

      public string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      public int SamplingPeriodSecs
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _samplingPeriodSecs; }
      }

      public int StorageTimeSecs
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _storageTimeSecs; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      #endregion

      #region ExtensionData Members

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      /// <summary>
      /// These do nothing, because every field is readonly and there are no updates to lock.
      /// </summary>
      void ExtensionData.LockUpdates()
      {

      }

      void ExtensionData.UnlockUpdates()
      {

      }

      #endregion

      public override string ToString()
      {
         return Name;
      }
   }
}
