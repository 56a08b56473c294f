/*
 * Gives the PowerShell-facing cmdlets the shared parameter checks. The credential and folder
 * checks forward unchanged to the Util10 SharedParameterHelper, passing the host UI through for
 * any prompting it does. The host-profile entity check and the path resolution are done here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Host;
using System.Security;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using Inventory = EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using Util10Helper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Util10Ps
{
   /// <summary>
   /// The parameter checks of the cmdlets that need the PowerShell session (credentials asked
   /// through the host, paths of the current location).
   /// </summary>
   public static class SharedParameterHelper
   {
      public static bool InInteractiveMode(PSHostUserInterface ui)
      {
         // This and the following wrappers add no logic; the ref arguments are passed straight
         // through, so values the helper fills in reach the caller.
         return Util10Helper.InInteractiveMode(ui);
      }

      public static void TryValidateCredential(PSCredential credential, ref string user, ref SecureString password,
         string credentialType, bool invalidateUsername, PSHostUserInterface ui)
      {
         Util10Helper.TryValidateCredential(credential, ref user, ref password, credentialType, invalidateUsername, ui);
      }

      public static void TryValidateGuestCredentials(VIAutomation client, PSCredential credential, ref string user,
         ref SecureString password, PSHostUserInterface ui)
      {
         Util10Helper.TryValidateGuestCredentials(client, credential, ref user, ref password, ui);
      }

      public static void MergeCredential(PSCredential credential, ref string user, ref SecureString password, string credentialType)
      {
         Util10Helper.MergeCredential(credential, ref user, ref password, credentialType);
      }

      public static void TryValidateFolderParentContainer(VIContainerInterop container)
      {
         Util10Helper.TryValidateFolderParentContainer(container);
      }

      /// <summary>
      /// Host profiles apply to hosts and clusters only.
      /// </summary>
      public static void TryValidateVMHostProfileEntity(IEnumerable<Inventory.InventoryItem> entity)
      {
         // A missing entity list passes without any check.
         if (entity == null)
         {
            return;
         }
         // Null items are skipped. The first item that is neither a VMHost nor a Cluster throws,
         // with the item attached to the exception.
         foreach (Inventory.InventoryItem item in entity.Where(e => e != null))
         {
            if (!(item is Inventory.VMHost) && !(item is Inventory.Cluster))
            {
               throw new VimException("Core_SharedParameterHelper_TryValidateVMHostProfileEntity_InvalidEntity",
                  ErrorCategory.InvalidArgument,
                  string.Format("'{0}' is neither a host nor a cluster; host profiles apply to hosts and clusters only.", item.Name),
                  VimExceptionSeverity.Error, item);
            }
         }
      }

      /// <summary>
      /// The file path resolved against the current PowerShell location.
      /// </summary>
      public static string GetAbsoluteFilePath(PathIntrinsics path, string filePath)
      {
         // A relative path is joined to the current PowerShell location and returned as a provider
         // path. The file does not need to exist, and wildcards are not expanded.
         return path.GetUnresolvedProviderPathFromPSPath(filePath);
      }
   }
}
