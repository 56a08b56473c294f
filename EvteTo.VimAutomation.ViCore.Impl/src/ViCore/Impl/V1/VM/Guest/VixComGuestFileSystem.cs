/*
 * Carries out the guest file operations that GuestFileSystem declares through the VIX COM
 * interface. Each operation starts a job on the IVM handle and blocks in VixHelper.WaitForJob
 * until it ends, with a formatted title that names the path and the VM. Copying a file first
 * checks the destination's parent folder and, depending on force, either creates it or throws
 * before the transfer job runs.
 */
using System.IO;
using VixCOM;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
   internal class VixComGuestFileSystem : GuestFileSystem
   {
      #region Private fields

      private readonly IVM _vixVm;
      private readonly VixHelper _vixHelper;
      private readonly VimClient _client;
      private readonly VirtualMachineInterop _vm;

      #endregion

      public VixComGuestFileSystem(VixHelper vixHelper, OSType? osType, IVM vixVM, VirtualMachineInterop vm, VimClient client)
         : base(osType)
      {
         _vixHelper = vixHelper;
         _client = client;
         _vm = vm;
         _vixVm = vixVM;
      }

      #region Protected methods

      protected override bool DirectoryExistsInGuest(string absolutePath)
      {
         // The job result is cast straight to bool, so WaitForJob must return a boxed boolean for
         // this job; the path and 3011 are passed to it along with the job.
         return (bool)_vixHelper.WaitForJob(_vixVm.DirectoryExistsInGuest(absolutePath, null), absolutePath, 3011);
      }

      protected override void MakeDirectoryInGuest(string absolutePath, bool force)
      {
         var actionTitle = string.Format(
            Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCreateFolder, 
            absolutePath,
            _vm.Name);
         _vixHelper.WaitForJob(_vixVm.CreateDirectoryInGuest(absolutePath, null, null), actionTitle);
      }

      /// <summary>
      /// The destination folder is everything up to and including the last slash or backslash:
      /// "C:\Temp\a.txt" gives "C:\Temp\". A path with no separator gives an empty folder, since -1
      /// + 1 is 0.
      /// </summary>
      protected override void CopyFileFromHostToGuest(string absoluteSourcePath, string absoluteDestinationPath, bool force)
      {
         // Prepare the destination folder path 
         // Take the path from the whole Destination path => /var/tmp/Tools.zip => /var/tmp/
         string destinationFolderPath =
            absoluteDestinationPath.Substring(0, absoluteDestinationPath.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }) + 1);

         // Check if destination folder exists
         string actionTitle = string.Format(Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCheckFolderExists, destinationFolderPath, _vm.Name);
         bool destinationExists = (bool)_vixHelper.WaitForJob(_vixVm.DirectoryExistsInGuest(destinationFolderPath, null), actionTitle, 3011);

         // If it doesn't, create it
         if (!destinationExists)
         {
            // Without force, a missing folder is an error reported with the connection id, the
            // folder path and the VM name; with force, the folder is created before copying.
            if (force)
            {
               actionTitle = string.Format(Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCreateFolder, destinationFolderPath, _vm.Name);
               _vixHelper.WaitForJob(_vixVm.CreateDirectoryInGuest(destinationFolderPath, null, null), actionTitle);
            }
            else
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_DestinationDoesNotExist",
                  VimException.ErrorCategory.InvalidOperation,
                  destinationFolderPath,
                  null,
                  typeof(VimException.VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  destinationFolderPath,
                  _vm.Name);
            }
         }

         // Copy the actual file
         actionTitle = string.Format(Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleCopyFile, _vm.Name);
         // The copy starts only after the folder check has passed, and WaitForJob blocks until the
         // file has been transferred.
         IJob copyJob = _vixVm.CopyFileFromHostToGuest(absoluteSourcePath, absoluteDestinationPath, 0, null, null);
         _vixHelper.WaitForJob(copyJob, actionTitle);
      }
      #endregion
   }
}
