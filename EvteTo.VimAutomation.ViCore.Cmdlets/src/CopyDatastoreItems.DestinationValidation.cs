using System;
using System.IO;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public partial class CopyDatastoreItem
   {
      /// <summary>
      /// Resolves Destination (a datastore item, a local file or folder, or a path) to a provider
      /// path in _destinationPath; _isLocalFileDestination tells whether it is on the FileSystem
      /// provider. The destination need not exist yet, since a copy may name a new item.
      /// </summary>
      private void TryValidateDestination()
      {
         Object destination = _destination is PSObject ? ((PSObject)_destination).BaseObject : _destination;

         // As for the source items, numbers and other primitives are path text.
         if (destination.GetType().IsPrimitive && destination.GetType() != typeof(Boolean))
            destination = destination.ToString();

         String destinationPath;
         if (destination is DatastoreItem)
         {
            destinationPath = ((DatastoreItem)destination).FullName;
         }
         else if (destination is FileSystemInfo)
         {
            destinationPath = ((FileSystemInfo)destination).FullName;
         }
         else if (destination is String)
         {
            destinationPath = (String)destination;
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException("Core_CopyDatastoreItem_TryValidateSourceItem_InvalidItemType",
                                                             ErrorCategory.InvalidArgument,
                                                             _destination,
                                                             null,
                                                             typeof(VimException),
                                                             ResourceHelper.ResourceService,
                                                             null,
                                                             destination.GetType().Name);
         }

         ProviderInfo destinationProviderInfo;
         PSDriveInfo destinationDrive;
         _destinationPath = SessionState.Path.GetUnresolvedProviderPathFromPSPath(destinationPath, out destinationProviderInfo, out destinationDrive);

         // Only the datastore and the local file system can be copied to.
         if ((destinationProviderInfo.Name != "VimDatastore") && (destinationProviderInfo.Name != "FileSystem"))
         {
            throw ExceptionHelper.CreateClientSideException("Core_CopyDatastoreItem_TryValidateSourceItem_InvalidItemProvider",
                                                             ErrorCategory.InvalidArgument,
                                                             _destination,
                                                             null,
                                                             typeof(VimException),
                                                             ResourceHelper.ResourceService,
                                                             null,
                                                             destinationProviderInfo.Name,
                                                             "VimDatastore", "FileSystem");
         }
         _isLocalFileDestination = (destinationProviderInfo.Name == "FileSystem");
      }
   }
}
