using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using Strings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using VimMos = EvteTo.Vim;
using VimVms = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM
{
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

   /// <summary>
   /// A snapshot of a virtual machine, with its place in the tree (parent and children), power
   /// state and a size that is computed on first read.
   /// </summary>
   public class SnapshotImpl : VIObjectImpl, SnapshotInterop, Client20.SnapshotImpl
   {
      #region Fields

      private Snapshot[] _children;
      private readonly Snapshot _parent;
      private readonly string _parentSnapshotId;
      private readonly DateTime _created;
      private readonly string _description;
      private readonly PowerState _powerState;
      private readonly bool _quiesced;
      private VirtualMachine _vm;
      private readonly string _vmId;
      private static readonly ManagedClassInfo s_classInfo;
      private decimal _sizeMB;
      private readonly bool _isCurrent;
      private readonly bool _isReplaySupported;
      private bool _sizeInitialized;
      private readonly VimMos.VirtualMachineSnapshotTree _extensionData;

      #endregion

      #region Constructors

      internal SnapshotImpl(VimClient client,
                             string vmId,
                             Snapshot parent,
                             VimMos.ManagedObjectReference moRef, 
                             string name, 
                             string description,
                             DateTime created,
                             bool quiesced,
                             PowerState powerState,
                             bool isCurrent,
                             bool isReplaySupported,
                             VimMos.VirtualMachineSnapshotTree extensionData)

         :
            base(moRef,
            name,
            "Snapshot",
            client)
      {
         _description = description;
         _parent = parent;
         // Only the parent's Id is kept as a string, for the size queries; null marks a root
         // snapshot.
         _parentSnapshotId = parent != null ? parent.Id : null;
         _vmId = vmId;
         _powerState = powerState;
         _quiesced = quiesced;
         _created = created;
         _isCurrent = isCurrent;
         _isReplaySupported = isReplaySupported;
         _extensionData = extensionData;
      }

      static SnapshotImpl()
      {
         s_classInfo = new ManagedClassInfo("VirtualMachineSnapshot", typeof(SnapshotImpl), "Snapshot", new Dictionary<string, ApiVersion>());
         // Registers "config.name" as a property to fetch, because Create reads
         // props["config.name"] to find the owning VM.
         s_classInfo.Properties.Add("config.name", ApiVersion.NotDefined);
      }
      #endregion

      #region Internal properties

      internal static ManagedClassInfo ClassInfo
      {
         get { return s_classInfo; }
      }

      /// <summary>
      /// Gets the description.
      /// </summary>
      /// <value>The description.</value>
      public string Description
      {
         get { return _description; }
      }

      public DateTime Created
      {
         get { return _created; }
      }

      [Obsolete("'Quiesced' property of 'Snapshot' object is deprecated and will be removed in a future release.")]
      public bool Quiesced
      {
         get
         {
             MessageHelper.WriteObsoleteWarning(Strings.Client20_SnapshotImpl_Quiesced_Obsolete, true);
            return _quiesced;
         }
      }

      public PowerState PowerState
      {
         get { return _powerState; }
      }

      public VirtualMachine VM
      {
         get
         {
            if (_vm == null)
            {
               // The VM is looked up on first access and cached; later reads return the same
               // object.
               _vm = (VirtualMachine)VimClient.MoService.GetMoById(_vmId);
            }
            return _vm;
         }
      }

       public string VMId
       {
         get { return _vmId; }
       }

       [Obsolete("Use ParentSnapshot instead.", false)]
       public Snapshot Parent
       {
           get
           {
               MessageHelper.WriteObsoleteWarning(Strings.Client20_SnapshotImpl_Parent_Obsolete, true);
               return _parent;
           }
       }

       public string ParentSnapshotId
       {
           get { return _parentSnapshotId; }
       }

       public Snapshot ParentSnapshot
       {
           get { return _parent; }
       }

      /// <summary>
      /// Gets the children. It should not be null because it will be initialized when the instance is created.
      /// </summary>
      /// <value>The children.</value>
      public Snapshot[] Children
      {
         get { return _children; }
         // Children is settable because the tree is linked after construction; a snapshot cannot
         // list children that do not yet exist.
         set { _children = value; }
      }

      /// <summary>
      /// Snapshot size in MB
      /// </summary>
      public decimal SizeMB
      {
         get
         {
            // The size is computed once and cached, including a -1 result, so a failed lookup is
            // not retried on later reads.
            if (!_sizeInitialized)
            {
               _sizeMB = InitializeSnapshotSize();
               _sizeInitialized = true;
            }
            return _sizeMB;
         }
      }

      /// <summary>
      /// Snapshot size in GB
      /// </summary>
      public decimal? SizeGB
      {
         get
         {
            decimal? sizeGB = null;
            decimal convertSizeMBToGB = UnitConverter.ConvertMBToGB(SizeMB);
            // A negative size means the size could not be determined, so SizeGB is null in that
            // case. For example, SizeMB -1 gives a negative GB value and therefore null.
            if(convertSizeMBToGB >= 0)
            {
               sizeGB = convertSizeMBToGB;
            }
            return sizeGB;
         }
      }

      public bool IsCurrent
      {
         get { return _isCurrent; }
      }

      public bool IsReplaySupported
      {
         get { return _isReplaySupported; }
      }

      #endregion

      #region Internal methods
      internal static SnapshotImpl Create(VimMos.ManagedObjectReference moRef, VimClient client,
                                          Dictionary<string, object> props,
                                          object extensionData)
      {
         // Throws if the props dictionary lacks "config.name", which the static class info
         // requests.
         string vmName = (string)props["config.name"];
         // we search for VM by name - this way we avoid the need to fetch
         // each VM in order to search for this one. Also existence of this
         // info is already ensured by the client side code
         // it would be more efficient to create an array of all snapshots
         // and then we could again use the 'parentage' information to implement
         // similar logic to that in 
         // Server 20/SnapshotManagement impl and do a single GetSnapshot call
         // to get all snapshot data
         List<VirtualMachineInterop> vms = client.InventoryService.GetVM(null, null, new[] { vmName }, null, true, null, null);
         string snapshotId = DistinguishedName.AppendRdn(client.ConnectionId, "Snapshot", InteropHelper.ConvertToStringId(moRef));


         List<SnapshotInterop> snapshots;
         // The following code is to make it look like one call
         using (var callback = new ErrorCallbackScope(new StandardErrorCallback(null).SetTerminatingType(new[] { typeof(VimException) })))
         {
            // The error scope makes a VimException stop processing here, so vms[0] and
            // snapshots[0] are read only when the lookup returned data.
            snapshots =
               client.VmService.GetSnapshot(vms[0],
                                            new[] { snapshotId },
                                            null,
                                            null);
         }
         return (SnapshotImpl) snapshots[0];
      }

      private decimal InitializeSnapshotSize()
      {
         // -1 stands for an unknown size and stays -1 if the older path fails; SizeGB turns it
         // into null.
         decimal sizeMB = -1;
         // In ESX 4.0 API request to retrieve the LayoutEx property works
         // and returns LayoutEx object independently of permissions - file layout root.
         if (VimClient.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            // The parent id and the current flag are passed so the size can be attributed to this
            // snapshot within the chain.
            sizeMB = VimClient.VmService.GetSnapshotSize40(MoRef, _parentSnapshotId, _isCurrent, _vmId);
         }
         else
         {
            var filterSpecs = new[] { VimClient.QueryService.GetSnapshotLocationAndDatastoreTSpec(_vmId) };

             var records = VimClient.QueryService.RetrieveProperties(filterSpecs);
             var ds = VmServiceImpl.GetDatastoreBrowserList(records);
             // Expects a record of the VM type with a "layout.snapshot" property; if either is
             // absent, Array.Find returns null and the next access throws.
             var vmObj = Array.Find(records, obj => obj.Obj.Type == VirtualMachineImpl.ClassInfo.TypeName);
             var layout = (VimVms.VirtualMachineFileLayoutSnapshotLayout[])
                          Array.Find(vmObj.PropSet, obj => obj.Name == "layout.snapshot").Val;
             // Undocumented feature ...
             // Two types of exceptions could raise here:
             // 1. NoAccessToFileException when current user does not have permissions to access the specified datastore (basically zero permissions).
             // 2. FileNotFoundException if the snapshot file specified is not found on the specified datastore (so, 'Invalid datastore path' basically).
             // In both cases we fall back to the code below - we are warning the user that he does not have permissions
             // and retuning -1 which will later be converted to Null.Snapshot
             try
             {
                sizeMB = VimClient.VmService.GetSnapshotSize(InteropHelper.ConvertToStringId(MoRef), _parentSnapshotId,
                                                             _isCurrent, layout, ds);
             }
             catch (Exception)
             {
                // Any exception while computing the size only writes a warning, and the size is
                // left at -1.
                MessageHelper.WriteWarning(Strings.Client20_VmServiceImpl_GenerateSnapshotList_UnsufficientPermissionsToGetSnapshotSize);
             }
         }
         return sizeMB;
      }

      #endregion

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      #region ExtensionData management
      void ExtensionData.LockUpdates()
      {
      }
      void ExtensionData.UnlockUpdates()
      {
      }
      #endregion
   }
}
