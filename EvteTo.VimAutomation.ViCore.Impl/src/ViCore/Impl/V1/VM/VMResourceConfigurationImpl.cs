/*
 * Holds one virtual machine's CPU, memory, disk, hyperthreading and affinity resource settings.
 * All values are copied in by the internal constructor and returned unchanged by getters. The only
 * state filled in later is the VM object, which is looked up through the stored client's inventory
 * service on first read and then cached. GB figures are derived on each read from the MB fields.
 * The two obsolete properties write an obsolete warning on every read. The interop Client is
 * looked up from the stored connection id rather than taken from the stored client.
 */
using System;

using EvteTo.VimAutomation.Client20;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM
{
   /// <summary>
   /// Data structure for storing the VMResourceConfigurationImpl.
   /// </summary>
   public class VMResourceConfigurationImpl
      : VersionedObjectImpl
      , VMResourceConfigurationInterop
   {
      #region private members

      /// <summary>
      /// Taken from client.ConnectionId in the constructor. It is the only input to the explicit
      /// Client lookup below.
      /// </summary>
      private readonly string _connectionId;
      private readonly string _vmId;
      private readonly int _numCpuShares;
      private readonly long _cpuReservationMhz;
      /// <summary>
      /// Null here passes straight through CpuLimitMhz.
      /// </summary>
      private readonly Nullable<long> _cpuLimitMhz;
      private readonly SharesLevel _cpuSharesLevel;
      private readonly int _numMemShares;
      private readonly long _memReservationMB;
      /// <summary>
      /// Null and negative values pass through MemLimitGB without conversion.
      /// </summary>
      private readonly Nullable<long> _memLimitMB;
      private readonly SharesLevel _memSharesLevel;
      private readonly VMDiskResourceConfiguration[] _diskResourceConfiguration;
      private readonly HTCoreSharing _htCoreSharing;
      private readonly CpuAffinity _cpuAffinity;
      private readonly int[] _cpuAffinityList;
      private readonly string _uid;

      /// <summary>
      /// Null until VM is first read. It is not readonly because InitializeVM assigns it after
      /// construction.
      /// </summary>
      private VirtualMachine _vm;
      /// <summary>
      /// Used only by InitializeVM to reach the inventory service.
      /// </summary>
      private VIAutomation _client;

      /// <summary>
      /// Resolves the client through the client manager by _connectionId on every access instead of
      /// returning the _client field.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client { get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(this._connectionId); } }

      #endregion

      #region public interface

      /// <summary>
      /// The VM Id
      /// </summary>
      /// <remarks>This property is obsolete, use VMId.</remarks>
      [Obsolete("Use VMId instead.")]
      public string VirtualMachineId
      {
         get
         {
            // Every read emits the warning and then returns the same value as VMId.
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMResourceConfiguration_VirtualMachineId_Obsolete, true);
            return _vmId;
         }
      }

      /// <summary>
      /// The virtual machine to which this resource configuration belongs.
      /// </summary>
      public VirtualMachine VM
      {
         get
         {
            // If the lookup yields something other than a VirtualMachine, the as-cast leaves _vm
            // null, so the next read tries the lookup again.
            if (_vm == null)
            {
               InitializeVM();
            }

            return _vm;
         }
      }

      private void InitializeVM()
      {
         // Asks for the single id in _vmId, passing null or false for every other argument, and
         // keeps element 0. An empty result throws on that index.
         _vm = _client.InventoryService.GetVM(
            new string[] { _vmId },
            null,
            null,
            null,
            false,
            null,
            null)[0] as VirtualMachine;
      }

      public string VMId
      {
         get
         {
            return _vmId;
         }
      }

      public int NumCpuShares
      {
         get
         {
            return _numCpuShares;
         }
      }

      public long CpuReservationMhz
      {
         get
         {
            return _cpuReservationMhz;
         }
      }

      public long? CpuLimitMhz
      {
         get
         {
            return _cpuLimitMhz;
         }
      }

      public SharesLevel CpuSharesLevel
      {
         get
         {
            return _cpuSharesLevel;
         }
      }

      public int NumMemShares
      {
         get
         {
            return _numMemShares;
         }
      }

      public long MemReservationMB
      {
         get
         {
            return _memReservationMB;
         }
      }

      public decimal MemReservationGB
      {
         get
         {
            // Recomputed on each read from MemReservationMB through UnitConverter, so it always
            // matches the MB value.
            return UnitConverter.ConvertMBToGB(MemReservationMB);
         }
      }
      
      public long? MemLimitMB
      {
         get
         {
            return _memLimitMB;
         }
      }

      public decimal? MemLimitGB
      {
         get
         {
            // A negative limit is returned as is, so -1 MB gives -1, not a converted fraction. A
            // null limit fails the lifted < test and goes to the converter.
            if (MemLimitMB < 0)
            {
               return MemLimitMB;
            }

            return UnitConverter.ConvertMBToGB(MemLimitMB);
         }
      }

      public SharesLevel MemSharesLevel
      {
         get
         {
            return _memSharesLevel;
         }
      }

      public VMDiskResourceConfiguration[] DiskResourceConfiguration
      {
         get
         {
            // Returns the stored array itself, so callers share one instance.
            return _diskResourceConfiguration;
         }
      }

      public HTCoreSharing HTCoreSharing
      {
          get
          {
              return _htCoreSharing;
          }
      }
      
      /// <summary>
      /// Cpu affinity
      /// </summary>
      /// <remarks>This property is obsolete, use CpuAffinityList instead.</remarks>
      [Obsolete("Use CpuAffinityList instead.")]
      public CpuAffinity CpuAffinity
      {
         get
         {
            // Every read emits the obsolete warning before returning the stored affinity.
            BaseCmdlet.MessageHelper.WriteObsoleteWarning(Strings.Client20_VMResourceConfiguration_CpuAffinity_Obsolete, true);
            return _cpuAffinity;
         }
      }

      public int[] CpuAffinityList
      {
         get
         {
            // Returns the array passed to the constructor, not a copy.
            return _cpuAffinityList;
         }
      }

      public string Uid
      {
         get
         {
            return _uid;
         }
      }

      #endregion

      #region constructor and friends

      /// <summary>
      /// Internal, so instances come only from this assembly. client must be non-null because its
      /// ConnectionId is read, and it is stored both directly and as that id. virtualMachineUid is
      /// used only to build Uid.
      /// </summary>
      internal VMResourceConfigurationImpl(
         string virtualMachineId,
         string virtualMachineUid,
         VIAutomation client,
         int numCpuShares,
         long cpuReservationMhz,
         long? cpuLimitMhz,
         Types.V1.SharesLevel cpuSharesLevel,
         int numMemShares,
         long memReservationMB,
         long? memLimitMB,
         Types.V1.SharesLevel memSharesLevel,
         VMDiskResourceConfiguration[] diskResourceConfiguration,
         HTCoreSharing htCoreSharing,
         CpuAffinity cpuAffinity,
         int[] cpuAffinityList)
      {
         _client = client;
         _connectionId = client.ConnectionId;
         _vmId = virtualMachineId;
         _numCpuShares = numCpuShares;
         _cpuReservationMhz = cpuReservationMhz;
         _cpuLimitMhz = cpuLimitMhz;
         _cpuSharesLevel = cpuSharesLevel;
         _numMemShares = numMemShares;
         _memReservationMB = memReservationMB;
         _memLimitMB = memLimitMB;
         _memSharesLevel = memSharesLevel;
         _diskResourceConfiguration = diskResourceConfiguration;
         _htCoreSharing = htCoreSharing;
         _cpuAffinity = cpuAffinity;
         _cpuAffinityList = cpuAffinityList;
         // The uid extends the VM's uid with a "VMResourceConfiguration" RDN that has an empty
         // value, so it differs from the VM's own uid.
         _uid = DistinguishedName.AppendRdn(virtualMachineUid, "VMResourceConfiguration", "");
      }

      #endregion

      #region Object Overrides

      public override string ToString()
      {
         // With 1000 CPU shares and 2000 memory shares this gives "CpuShares:X/1000
         // MemShares:Y/2000". X and Y are the two SharesLevel values as text.
         return string.Format(
            "CpuShares:{0}/{1} MemShares:{2}/{3}",
            CpuSharesLevel,
            NumCpuShares,
            MemSharesLevel,
            NumMemShares);
      }

      #endregion 
   }
}
