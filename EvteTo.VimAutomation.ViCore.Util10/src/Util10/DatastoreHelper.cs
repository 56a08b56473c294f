using System;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using SdkTaskInterop = EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop;
using Vim = EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Datastore checks of the ViCore services.
   /// </summary>
   public static class DatastoreHelper
   {
      /// <summary>
      /// Whether the datastore of the datastore path is one of the datastore cluster's.
      /// </summary>
      public static bool IsPathOnStoragePod(string datastorePath, Vim.StoragePod storagePod)
      {
         if (!DatastorePathHelper.IsDatastorePathValid(datastorePath) || storagePod.ChildEntity == null)
         {
            return false;
         }
         string datastoreName;
         string relativePath;
         DatastorePathHelper.ParseDatastorePath(datastorePath, out datastoreName, out relativePath);
         return storagePod.ChildEntity
            .Where(moRef => moRef != null && moRef.Type == "Datastore")
            .Select(moRef =>
            {
               Vim.Datastore datastore = new Vim.Datastore(storagePod.Client, moRef);
               datastore.UpdateViewData("name");
               return datastore.Name;
            })
            .Any(name => string.Equals(name, datastoreName, StringComparison.Ordinal));
      }

      /// <summary>
      /// Waits for a datastore file deletion: a file that is already gone counts as deleted; other
      /// errors are reported without stopping.
      /// </summary>
      public static void VimRawDatastoreDeleteProgressCallback(SdkTaskInterop task, object result, bool writeResultToScreen)
      {
         VimException error = result as VimException;
         if (error == null || error is Types.V1.ErrorHandling.FileNotFound)
         {
            return;
         }
         CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(error);
      }
   }
}
