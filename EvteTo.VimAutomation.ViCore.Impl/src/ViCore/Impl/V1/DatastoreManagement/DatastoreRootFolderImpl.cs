using System.Diagnostics.CodeAnalysis;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement
{
   /// <summary>
   /// Provides access to the root of the datastore path.
   /// </summary>
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "VimClient has a large number of dependencies")]
   public class DatastoreRootFolderImpl : DatastoreFolderImpl
   {
      /// <summary>
      /// Initializes a new instance of the DatastoreRootFolderImpl class.
      /// </summary>
      /// <param name="datastore" />
      public DatastoreRootFolderImpl(DatastoreInterop datastore)
         : base(datastore.Client, "\\", 
         DatastorePathHelper.MakeDatastorePath(datastore.Name, "\\"),
         DatastorePathHelper.MakeDatastorePath(datastore.Name, "\\"),
         DatastoreItemType.Folder, null, datastore.Id)
      {
      }
   }
}
