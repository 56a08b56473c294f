using System.Collections;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Provider;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   /// <summary>
   /// A transformation to use with DatastoreItem parameters: a string is a path of a datastore drive
   /// (vmstore:) and becomes the item at that path; a datastore becomes its root folder. Other values
   /// pass unchanged.
   /// </summary>
   public class DatastoreItemTransformationAttributte : ArgumentTransformationAttribute
   {
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         if (inputData == null) return null;

         ICollection inputCollection = inputData as ICollection;
         if (inputCollection == null)
         {
            return TransformSingleItem(engineIntrinsics, inputData);
         }
         ArrayList result = new ArrayList();
         foreach (object inputItem in inputCollection)
         {
            result.Add(TransformSingleItem(engineIntrinsics, inputItem));
         }
         return result.ToArray(typeof(object));
      }

      private static object TransformSingleItem(EngineIntrinsics engineIntrinsics, object inputObject)
      {
         PSObject psObject = inputObject as PSObject;
         if (psObject != null)
         {
            inputObject = psObject.BaseObject;
         }
         string path = inputObject as string;
         if (path == null)
         {
            return ToDatastoreItem(inputObject);
         }
         ProviderInfo provider;
         foreach (string resolvedPath in engineIntrinsics.SessionState.Path.GetResolvedProviderPathFromPSPath(path, out provider))
         {
            // The provider's own paths have "\" between segments, also where PowerShell gives them with "/".
            string providerPath = resolvedPath.Replace('/', '\\');
            VimProviderDriveInfo drive = DriveRegistry.DatastoreDrives.GetDriveByPath(providerPath);
            if (drive != null)
            {
               VIObjectCoreInterop item = drive.GetItem(providerPath);
               if (item != null)
               {
                  return ToDatastoreItem(item);
               }
            }
         }
         // Left as given, so the parameter binding reports the path it could not use.
         return inputObject;
      }

      private static object ToDatastoreItem(object item)
      {
         DatastoreInterop datastore = item as DatastoreInterop;
         return datastore != null
            ? datastore.Client.DatastoreService.GetDatastoreRootFolder(new[] { datastore })[0]
            : item;
      }
   }
}
