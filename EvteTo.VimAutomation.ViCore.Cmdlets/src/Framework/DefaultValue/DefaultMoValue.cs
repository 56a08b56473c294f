/*
 * Supplies placeholder inventory objects, with one singleton and one single-element array per
 * type: a managed object, an inventory item, a container, a host, a template, a resource pool and
 * a vApp. Each class implements the interop and public interfaces of the type it stands in for.
 * Its instance can therefore be held in a variable of that interface type and later recognized by
 * reference or by class. The objects carry no data: every property getter and method shown throws
 * NotImplementedException, so code that meets one must detect it before reading members. The leaf
 * classes inherit identity members from DefaultMoValue and inventory members from
 * DefaultContainerValue.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.Surrogate;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue
{
    #region Default value implementations for minimal set of inventory types

    #region Base

    /// <summary>
    /// Root of the placeholder hierarchy. It derives from VersionedObjectImpl and implements the
    /// Surrogate DefaultValue interface alongside VIObject, VIObjectCore and NamedObject with their
    /// interop forms, so any derived instance also passes as each of these.
    /// </summary>
    internal class DefaultMoValue : VersionedObjectImpl, EvteTo.VimAutomation.Sdk.Util10.Surrogate.DefaultValue,
        EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop, EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectInterop, VIObject,
        EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCore,
        EvteTo.VimAutomation.Sdk.Interop.VersionedObjectInterop,
        EvteTo.VimAutomation.ViCore.Interop.V1.NamedObjectInterop, EvteTo.VimAutomation.Sdk.Interop.V1.NamedObjectInterop, NamedObject
    {
        /// <summary>
        /// Instance and the element of ArrayInstance are two distinct objects, so ArrayInstance[0]
        /// is not reference-equal to Instance. The same holds in every class below.
        /// </summary>
        public static readonly DefaultMoValue Instance = new DefaultMoValue();
        public static readonly DefaultMoValue[] ArrayInstance = new [] {new DefaultMoValue()};

        /// <summary>
        /// Protected so that subclasses can derive from it. The leaf classes use private
        /// constructors, so outside code gets their placeholders only through the static fields.
        /// </summary>
        protected DefaultMoValue(){}
        
        /// <summary>
        /// Id, Name, Uid and Client satisfy the identity interfaces but throw when read, as do all
        /// members of the derived classes.
        /// </summary>
        public string Id
        {
            get { throw new NotImplementedException(); }
        }

        public string Name
        {
            get { throw new NotImplementedException(); }
        }

        public string Uid
        {
            get { throw new NotImplementedException(); }
        }

        public EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation Client
        {
            get { throw new NotImplementedException(); }
        }
    }


    /// <summary>
    /// Stands in for InventoryItem. It derives directly from DefaultMoValue, so a container
    /// placeholder, which also implements InventoryItem, is not a DefaultInventoryItemValue, and a
    /// type check against this class will not match it.
    /// </summary>
    internal class DefaultInventoryItemValue : DefaultMoValue, InventoryItem
    {
        public static readonly DefaultInventoryItemValue Instance = new DefaultInventoryItemValue();
        public static readonly DefaultInventoryItemValue[] ArrayInstance = new[] { new DefaultInventoryItemValue() };

        protected DefaultInventoryItemValue() { }

        /// <summary>
        /// CustomFields, ExtensionData, LockUpdates and UnlockUpdates are the InventoryItem
        /// members. DefaultContainerValue repeats them because it does not inherit this class.
        /// </summary>
        public IDictionary<string, string> CustomFields
        {
            get { throw new NotImplementedException(); }
        }

        public object ExtensionData
        {
            get { throw new NotImplementedException(); }
        }

        public void LockUpdates()
        {
            throw new NotImplementedException();
        }

        public void UnlockUpdates()
        {
            throw new NotImplementedException();
        }
    }


    /// <summary>
    /// Shared base of the host, template, resource pool and vApp placeholders. It implements
    /// VIContainer and InventoryItem with their interop interfaces, so each leaf instance is also
    /// accepted as a container and as an inventory item.
    /// </summary>
    internal class DefaultContainerValue : DefaultMoValue, VIContainerInterop, InventoryItemInterop, VIContainer, InventoryItem
    {
        /// <summary>
        /// Each class declares its own static Instance and ArrayInstance, hiding the inherited
        /// ones. DefaultVmHostValue.Instance and DefaultContainerValue.Instance are therefore
        /// different objects of different classes.
        /// </summary>
        public static readonly DefaultContainerValue Instance = new DefaultContainerValue();
        public static readonly DefaultContainerValue[] ArrayInstance = new[] { new DefaultContainerValue() };

        protected DefaultContainerValue() { }

        public IDictionary<string, string> CustomFields
        {
            get { throw new NotImplementedException(); }
        }

        public object ExtensionData
        {
            get { throw new NotImplementedException(); }
        }

        public void LockUpdates()
        {
            throw new NotImplementedException();
        }

        public void UnlockUpdates()
        {
            throw new NotImplementedException();
        }
    }

    #endregion


    #region VMHost

    /// <summary>
    /// Host placeholder. Its own members cover the VMHost interface, including state, hardware, CPU
    /// and memory figures, and storage, networking and firewall data, all of which throw when read.
    /// </summary>
    internal class DefaultVmHostValue : DefaultContainerValue, VMHostInterop, VMHost
    {
        public static readonly DefaultVmHostValue Instance = new DefaultVmHostValue();
        public static readonly DefaultVmHostValue[] ArrayInstance = new[] { new DefaultVmHostValue() };

        /// <summary>
        /// Private, so the two objects in Instance and ArrayInstance are the only host placeholders
        /// this class creates.
        /// </summary>
        private DefaultVmHostValue() { }
        
        /// <summary>
        /// ParentId and Parent both throw, so code cannot walk up the inventory tree from these
        /// placeholders.
        /// </summary>
        public string ParentId
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostState State
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostPowerState PowerState
        {
            get { throw new NotImplementedException(); }
        }

        public string[] DatastoreIdList
        {
            get { throw new NotImplementedException(); }
        }

        public string VMSwapfileDatastoreId
        {
            get { throw new NotImplementedException(); }
        }

        public VMSwapfilePolicy? VMSwapfilePolicy
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostTimeZone TimeZone
        {
            get { throw new NotImplementedException(); }
        }

        public string Version
        {
            get { throw new NotImplementedException(); }
        }

        public string Build
        {
            get { throw new NotImplementedException(); }
        }

        public InventoryItem Parent
        {
            get { throw new NotImplementedException(); }
        }

        public Datastore VMSwapfileDatastore
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostStorageInfo StorageInfo
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostNetworkInfo NetworkInfo
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostDiagnosticPartition DiagnosticPartition
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostFirewallDefaultPolicy FirewallDefaultPolicy
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsStandalone
        {
            get { throw new NotImplementedException(); }
        }

        public VMHostState ConnectionState
        {
            get { throw new NotImplementedException(); }
        }

        public string Manufacturer
        {
            get { throw new NotImplementedException(); }
        }

        public string Model
        {
            get { throw new NotImplementedException(); }
        }

        public int NumCpu
        {
            get { throw new NotImplementedException(); }
        }

        public int CpuTotalMhz
        {
            get { throw new NotImplementedException(); }
        }

        public int CpuUsageMhz
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// MemoryTotalMB and MemoryTotalGB are separate getters here. Neither is computed from the
        /// other, and both throw.
        /// </summary>
        public decimal MemoryTotalMB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemoryTotalGB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemoryUsageMB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemoryUsageGB
        {
            get { throw new NotImplementedException(); }
        }

        public string ProcessorType
        {
            get { throw new NotImplementedException(); }
        }

        public bool HyperthreadingActive
        {
            get { throw new NotImplementedException(); }
        }

        public string ApiVersion
        {
            get { throw new NotImplementedException(); }
        }
    }

    #endregion


    #region Template

    /// <summary>
    /// Template placeholder that adds HostId, FolderId and DatastoreIdList to the container
    /// members.
    /// </summary>
    internal class DefaultTemplateValue : DefaultContainerValue, TemplateInterop, Template
    {
        public static readonly DefaultTemplateValue Instance = new DefaultTemplateValue();
        public static readonly DefaultTemplateValue[] ArrayInstance = new[] { new DefaultTemplateValue() };

        private DefaultTemplateValue() { }
        
        public string HostId
        {
            get { throw new NotImplementedException(); }
        }

        public string FolderId
        {
            get { throw new NotImplementedException(); }
        }

        public string[] DatastoreIdList
        {
            get { throw new NotImplementedException(); }
        }
    }

    #endregion


    #region ResourcePool

    /// <summary>
    /// Resource pool placeholder that exposes CPU and memory share, reservation and limit members,
    /// each of which throws when read.
    /// </summary>
    internal class DefaultResourcePoolValue : DefaultContainerValue, ResourcePoolInterop, ResourcePool
    {
        public static readonly DefaultResourcePoolValue Instance = new DefaultResourcePoolValue();
        public static readonly DefaultResourcePoolValue[] ArrayInstance = new[] { new DefaultResourcePoolValue() };

        private DefaultResourcePoolValue() { }
        
        public string ParentId
        {
            get { throw new NotImplementedException(); }
        }

        public InventoryItem Parent
        {
            get { throw new NotImplementedException(); }
        }

        public SharesLevel CpuSharesLevel
        {
            get { throw new NotImplementedException(); }
        }

        public int NumCpuShares
        {
            get { throw new NotImplementedException(); }
        }

        public long CpuReservationMHz
        {
            get { throw new NotImplementedException(); }
        }

        public bool CpuExpandableReservation
        {
            get { throw new NotImplementedException(); }
        }

        public long CpuLimitMHz
        {
            get { throw new NotImplementedException(); }
        }

        public SharesLevel MemSharesLevel
        {
            get { throw new NotImplementedException(); }
        }

        public int NumMemShares
        {
            get { throw new NotImplementedException(); }
        }

        public long MemReservationMB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemReservationGB
        {
            get { throw new NotImplementedException(); }
        }

        public bool MemExpandableReservation
        {
            get { throw new NotImplementedException(); }
        }

        public long MemLimitMB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemLimitGB
        {
            get { throw new NotImplementedException(); }
        }
    }

    #endregion


    #region VAppValue

    /// <summary>
    /// vApp placeholder. Besides the resource members it has Status and ObtainExportLease, which
    /// throws like the getters instead of returning a reference.
    /// </summary>
    internal class DefaultVAppValue : DefaultContainerValue, VAppInterop, VApp
    {
        public static readonly DefaultVAppValue Instance = new DefaultVAppValue();
        public static readonly DefaultVAppValue[] ArrayInstance = new[] { new DefaultVAppValue() };

        private DefaultVAppValue() { }
        
        public EvteTo.Vim.ManagedObjectReference ObtainExportLease()
        {
            throw new NotImplementedException();
        }

        public string ParentId
        {
            get { throw new NotImplementedException(); }
        }

        public InventoryItem Parent
        {
            get { throw new NotImplementedException(); }
        }

        public VAppStatus Status
        {
            get { throw new NotImplementedException(); }
        }

        public int NumCpuShares
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Spelled CpuReservationMhz and CpuLimitMhz here, while the resource pool placeholder uses
        /// MHz. Each spelling matches the interface its class implements.
        /// </summary>
        public long CpuReservationMhz
        {
            get { throw new NotImplementedException(); }
        }

        public bool CpuExpandableReservation
        {
            get { throw new NotImplementedException(); }
        }

        public long CpuLimitMhz
        {
            get { throw new NotImplementedException(); }
        }

        public SharesLevel CpuSharesLevel
        {
            get { throw new NotImplementedException(); }
        }

        public int NumMemShares
        {
            get { throw new NotImplementedException(); }
        }

        public long MemReservationMB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemReservationGB
        {
            get { throw new NotImplementedException(); }
        }

        public bool MemExpandableReservation
        {
            get { throw new NotImplementedException(); }
        }

        public long MemLimitMB
        {
            get { throw new NotImplementedException(); }
        }

        public decimal MemLimitGB
        {
            get { throw new NotImplementedException(); }
        }

        public SharesLevel MemSharesLevel
        {
            get { throw new NotImplementedException(); }
        }
    }

    #endregion

    #endregion
}
