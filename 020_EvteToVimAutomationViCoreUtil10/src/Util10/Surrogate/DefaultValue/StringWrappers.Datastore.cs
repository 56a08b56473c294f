namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Cluster;
   using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   /// <summary>
   /// The name of a datastore given for a Datastore parameter; only the name is known.
   /// </summary>
   public class StringWrapperDatastore : StringWrapperImpl, Datastore
   {
      public StringWrapperDatastore(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
      public decimal CapacityGB { get { return 0; } }
      public decimal FreeSpaceGB { get { return 0; } }
      public string DatacenterId { get { return null; } }
      public Datacenter Datacenter { get { return null; } }
      public string ParentFolderId { get { return null; } }
      public Folder ParentFolder { get { return null; } }
      public string DatastoreBrowserPath { get { return null; } }
      public decimal FreeSpaceMB { get { return 0; } }
      public decimal CapacityMB { get { return 0; } }
      public bool Accessible { get { return false; } }
      public string Type { get { return null; } }
      public bool StorageIOControlEnabled { get { return false; } }
      public int? CongestionThresholdMillisecond { get { return null; } }
      public DatastoreState State { get { return DatastoreState.Unavailable; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a datastore cluster given for a DatastoreCluster parameter; only the name is known.
   /// </summary>
   public class StringWrapperDatastoreCluster : StringWrapperImpl, DatastoreCluster
   {
      public StringWrapperDatastoreCluster(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
      public decimal CapacityGB { get { return 0; } }
      public decimal FreeSpaceGB { get { return 0; } }
      public DrsAutomationLevel SdrsAutomationLevel { get { return 0; } }
      public bool IOLoadBalanceEnabled { get { return false; } }
      public int? IOLatencyThresholdMillisecond { get { return null; } }
      public int? SpaceUtilizationThresholdPercent { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}
