/*
 * Datastore entry for a virtual machine disk file, extending the file item with disk-specific
 * details. The constructor forwards the generic fields, including length, to DatastoreFileImpl and
 * stores the disk fields exactly as given, without checks. Thin is internal, so it is readable
 * inside this assembly but is not among the public disk file members.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
    using EvteTo.VimAutomation.ViCore.Impl.V1;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

    public class DatastoreVMDiskFileImpl : DatastoreFileImpl
                                         , DatastoreVMDiskFileInterop
    {

        #region Constructors
        /// <summary>
        /// Parameters after datastoreId apply only to disks. Each is exposed unchanged, and the
        /// nullable ones stay null when not supplied.
        /// </summary>
        internal DatastoreVMDiskFileImpl(VIAutomation client
                                         , string name
                                         , string folderPath
                                         , string fullName
                                         , DatastoreItemType itemType
                                         , long? length
                                         , DateTime? modifiedTime
                                         , string datastoreId
                                         , long? capacityKb
                                         , string controllerType
                                         , DiskType diskType
                                         , string[] diskExtents
                                         , bool? thin
                                         )
            : base(client, name, folderPath, fullName, itemType, length, modifiedTime, datastoreId)
        {
            _capacityKb = capacityKb;
            _controllerType = controllerType;
            _diskType = diskType;
            _diskExtents = diskExtents;
            _thin = thin;
        }
        #endregion

        #region DatastoreVMDiskFileInterop members
        private long? _capacityKb;
        public long? CapacityKb
        {
            get { return _capacityKb; }
        }

        private string _controllerType;
        public string ControllerType
        {
            get { return _controllerType; }
        }

        private DiskType _diskType;
        public DiskType DiskType
        {
            get { return _diskType; }
        }

        /// <summary>
        /// The getter returns the same array instance the constructor received, so a change made
        /// through either reference shows through the other.
        /// </summary>
        private string[] _diskExtents;
        public string[] DiskExtents
        {
            get { return _diskExtents; }
        }

        private bool? _thin;
        internal bool? Thin
        {
            get { return _thin; }
        }
        #endregion
    }
}
