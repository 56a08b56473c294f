/*
 * Datastore file item that adds a file length to the common datastore item data. Everything else
 * goes to the base constructor: the client, names, paths, item type, modification time and
 * datastore id.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
    using System;

    using EvteTo.VimAutomation.ViCore.Impl.V1;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
    using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;

    public class DatastoreFileImpl : DatastoreItemImpl
                                   , DatastoreFileInterop
    {

        #region Constructors

        internal DatastoreFileImpl(VIAutomation client
                                   , string name
                                   , string folderPath
                                   , string fullName
                                   , DatastoreItemType itemType
                                   , long? length
                                   , DateTime? modifiedTime
                                   , string datastoreId
                                   )
            : base(client, name, folderPath, fullName, itemType, modifiedTime, datastoreId)
        {
            _length = length;
        }
        #endregion

        #region DatastoreFileInterop members
        /// <summary>
        /// Nullable: it is null whenever the creator passes no length, and nothing here sets it
        /// afterwards.
        /// </summary>
        private long? _length;
        public long? Length
        {
            get { return _length; }
        }
        #endregion
    }
}
