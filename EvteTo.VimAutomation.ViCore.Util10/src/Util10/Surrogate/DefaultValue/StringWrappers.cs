using System;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   /// <summary>
   /// A name given for an object parameter, standing for the object until the cmdlet looks it up.
   /// The StringWrapperX classes of this namespace stand for the interface X (the snap-in registers
   /// them).
   /// </summary>
   public class StringWrapperImpl : StringWrapper, VersionedObjectInterop
   {
      private readonly string _str;

      public StringWrapperImpl(string str)
      {
         _str = str;
      }

      public string String
      {
         get { return _str; }
      }

      /// <summary>
      /// The wrapper itself where it is a T; a name is no object of any other kind yet (default).
      /// </summary>
      public T ConvertToVersion<T>()
      {
         return this is T ? (T)(object)this : default(T);
      }

      public bool IsConvertableTo(Type toType)
      {
         return toType.IsInstanceOfType(this);
      }

      public override string ToString()
      {
         return _str;
      }
   }
}

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   /// <summary>
   /// The name of a physical network adapter given for a PhysicalNic parameter; only the name is
   /// known.
   /// </summary>
   public class StringWrapperPhysicalNic : StringWrapperImpl, PhysicalNic
   {
      public StringWrapperPhysicalNic(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string DeviceName { get { return String; } }
      public string Uid { get { return null; } }
      public string Id { get { return null; } }
      public string VMHostId { get { return null; } }
      public VMHost VMHost { get { return null; } }
      public string Mac { get { return null; } }
      public bool DhcpEnabled { get { return false; } }
      public string IP { get { return null; } }
      public string SubnetMask { get { return null; } }
      public long BitRatePerSec { get { return 0; } }
      public bool FullDuplex { get { return false; } }
      public bool? WakeOnLanSupported { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a SCSI LUN path given for a ScsiLunPath parameter; only the name is known.
   /// </summary>
   public class StringWrapperScsiLunPath : StringWrapperImpl, ScsiLunPath
   {
      public StringWrapperScsiLunPath(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string LunPath { get { return String; } }
      public string Uid { get { return null; } }
      public string ScsiLunId { get { return null; } }
      public ScsiLun ScsiLun { get { return null; } }
      public string SanId { get { return null; } }
      public ScsiLunPathState State { get { return ScsiLunPathState.Unknown; } }
      public bool Preferred { get { return false; } }
      public string ScsiCanonicalName { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   /// <summary>
   /// The name of a host profile given for a VMHostProfile parameter; only the name is known.
   /// </summary>
   public class StringWrapperVMHostProfile : StringWrapperImpl, VMHostProfile
   {
      public StringWrapperVMHostProfile(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
      public string ServerId { get { return null; } }
      public VIServer Server { get { return null; } }
      public string Description { get { return null; } }
      public string ReferenceHostId { get { return null; } }
      public VMHost ReferenceHost { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.ViCore.Types.V1;

   /// <summary>
   /// The name of a server given for a VIServer parameter; only the name is known.
   /// </summary>
   public class StringWrapperVIServer : StringWrapperImpl, VIServer
   {
      public StringWrapperVIServer(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
      public string User { get { return null; } }
      public bool IsConnected { get { return false; } }
      public Uri ServiceUri { get { return null; } }
      public string SessionSecret { get { return null; } }
      public int Port { get { return 0; } }
      public string SessionId { get { return null; } }
      public string Version { get { return null; } }
      public string Build { get { return null; } }
      public string ProductLine { get { return null; } }
      public string InstanceUuid { get { return null; } }
      public int RefCount { get { return 0; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   /// <summary>
   /// The name of a container given for a VIContainer parameter; only the name is known.
   /// </summary>
   public class StringWrapperVIContainer : StringWrapperImpl, VIContainer
   {
      public StringWrapperVIContainer(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
   }

   /// <summary>
   /// The name of a datacenter given for a Datacenter parameter; only the name is known.
   /// </summary>
   public class StringWrapperDatacenter : StringWrapperVIContainer, Datacenter
   {
      public StringWrapperDatacenter(string name)
         : base(name)
      {
      }

      public string ParentFolderId { get { return null; } }
      public Folder ParentFolder { get { return null; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a folder given for a Folder parameter; only the name is known.
   /// </summary>
   public class StringWrapperFolder : StringWrapperVIContainer, Folder
   {
      public StringWrapperFolder(string name)
         : base(name)
      {
      }

      public string ParentId { get { return null; } }
      public InventoryItem Parent { get { return null; } }
      public bool IsChildTypeVm { get { return false; } }
      public bool IsChildTypeComputeResource { get { return false; } }
      public bool IsChildTypeDatacenter { get { return false; } }
      public bool IsChildTypeDatastore { get { return false; } }
      public FolderType Type { get { return 0; } }
      public IDictionary<string, string> CustomFields { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}
