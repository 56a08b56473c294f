/*
 * Edits OS customization NIC mappings and runs scripts and copies files inside a VM guest. A NIC
 * mapping lives in one of two stores: a server-side customization spec, or a spec in the
 * client-side registry. Each edit loads the whole mapping array from that store, changes it,
 * writes the whole array back to the same store, and then updates the version state so stale
 * mapping objects fail their up-to-date checks. The guest operations need API 5.0. They get a
 * guest authentication, do their work and release it in a finally block. Running a script falls
 * back to a helper path when that API fails. Copying from the guest to local disk walks a
 * breadth-first queue of guest entries and writes only inside the destination folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   #region VmGuestServiceImpl

   public partial class VmGuestServiceImpl : VmGuestService
   {
      #region public methods

      /// <summary>
      /// Public entry point that passes every argument unchanged to the static
      /// ModifyOSCustomizationNicMapping, which does all the work.
      /// </summary>
      public OSCustomizationNicMapping SetOSCustomizationNicMapping(
         OSCustomizationNicMapping mapping, string networkAdapterMac, int? position, OSCustomizationIPMode? ipConfiguration,
         string vcApplicationArgument, string ipAddress, string subnetMask, string defaultGateway, string alternateGateway,
         string[] dnsServer, string[] wins)
      {
         return ModifyOSCustomizationNicMapping(mapping, networkAdapterMac, position, ipConfiguration, vcApplicationArgument,
            ipAddress, subnetMask, defaultGateway, alternateGateway, dnsServer, wins);
      }

      #endregion

      #region private methods

      /// <summary>
      /// Loads the NIC mapping array of the spec that owns the mapping and rewrites the entry at
      /// the mapping's one-based Position. It can also move that entry, then saves the whole array
      /// to the same store and builds a fresh mapping object to return. A null position leaves the
      /// entry where it is.
      /// </summary>
      internal static OSCustomizationNicMapping ModifyOSCustomizationNicMapping(
         OSCustomizationNicMapping mapping, string networkAdapterMac, int? position, OSCustomizationIPMode? ipConfiguration,
         string vcApplicationArgument, string ipAddress, string subnetMask, string defaultGateway, string alternateGateway,
         string[] dnsServer, string[] wins)
      {

         OSCustomizationNicMapping result;
         // Gets a value only in the indexed update below. It is then passed to CreateNicMapping to
         // build the returned object.
         Vim.CustomizationAdapterMapping customizationAdapterMapping = null;
         Vim.CustomizationAdapterMapping[] nicMappingList;
         // Set only for persistent specs. The save step below reuses this same spec item, so the
         // server gets the result of this read-modify-write.
         Vim.CustomizationSpecItem spec = null;

         //get the set of nic mappings from the server or the client
         if (((OSCustomizationNicMappingImpl)mapping).SpecType == OSCustomizationSpecType.Persistent)
         {
            // Persistent specs are read through the service of the mapping's own client
            // connection, not through this instance.
            spec = ((VmGuestServiceImpl)((VIObjectCoreInterop)mapping).Client.VmGuestService).GetCustomizationSpecItem(((OSCustomizationNicMappingImpl)mapping).SpecName);
            nicMappingList = spec.Spec.NicSettingMap;
         }
         else
         {
            // Non-persistent specs are looked up by name in the client-side registry, and the
            // mapping array is held on that registry object.
            var csSpec = (OSCustomizationSpecImpl)ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[((OSCustomizationNicMappingImpl)mapping).SpecName];
            nicMappingList = csSpec.NicMapping;
         }

         // Position is one-based, so a list of 3 entries accepts positions up to 3. Position 4, or
         // a missing list, is reported as ObjectNotFound. The connection id is attached only for
         // server-side specs.
         if (nicMappingList == null || nicMappingList.Length < mapping.Position)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmHostServiceImpl_SetOSCustomizationNicMapping_NoLongerExists",
               ErrorCategory.ObjectNotFound, null, null, typeof(ViError), ResourceHelper.ResourceService,
               ((OSCustomizationNicMappingImpl)mapping).SpecType == OSCustomizationSpecType.Persistent ?
                  ((VIObjectCoreInterop)mapping).Client.ConnectionId : null);
         }

         //update the mapping to be returned - if such an update is needed
         if (nicMappingList.Length > mapping.Position - 1)
         {
            // The one-based Position becomes a zero-based index, so Position 2 reads index 1.
            customizationAdapterMapping = nicMappingList[mapping.Position - 1];
            // Hands the existing API entry in with the new settings. The entry that comes back is
            // what the returned mapping object is built from.
            customizationAdapterMapping = CreateApiNicMapping(
               ipConfiguration, vcApplicationArgument, ipAddress, subnetMask, defaultGateway, alternateGateway, dnsServer, wins,
               networkAdapterMac, customizationAdapterMapping);
         }

         //update the nic mapping positions - if such an update is needed
         if (position != null)
         {
            // Checks that the caller's mapping object is not stale before anything is moved. A
            // move based on an outdated position would shift the wrong entry.
            ObjectVersionService.TryValidateIsUpToDate(((OSCustomizationNicMappingImpl)mapping), "Posiotion");

            // Position  can not be changed w/o the current level's knowledge.
            ObjectVersionService.IncrementVersion(((Versionable)mapping).Id);
            // position is passed by ref and comes back as the place where the entry actually
            // landed. That can differ from the requested place when the request lies past the end.
            ChangeNicMappingPosition(ref nicMappingList, mapping.Position, ref position);
         }

         //update the mapping - saving it to the server or the client
         if (((OSCustomizationNicMappingImpl)mapping).SpecType == OSCustomizationSpecType.Persistent)
         {
            // The whole array is written back, so a move shifts every later entry in one save.
            spec.Spec.NicSettingMap = nicMappingList;
            ((VmGuestServiceImpl)((VIObjectCoreInterop)mapping).Client.VmGuestService).ModifyServersideSpec(spec);
         }
         else
         {
            var csSpec = (OSCustomizationSpecImpl)ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[((OSCustomizationNicMappingImpl)mapping).SpecName];
            csSpec.NicMapping = nicMappingList;
         }

         // Mappings of client-side specs sit under the local root, so no client is looked up for
         // them and null is passed on.
         string connectionDn = DistinguishedName.GetConnectionDn(mapping.Uid);
         ViCore.Interop.V1.VIAutomation client = null;
         if (connectionDn != DistinguishedName.LocalRootDn)
            client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionDn);

         // Uses the adjusted position after a move, and otherwise the unchanged one.
         result = CreateNicMapping(mapping.SpecId, ((OSCustomizationNicMappingImpl)mapping).SpecName, ((OSCustomizationNicMappingImpl)mapping).SpecType,
            position ?? mapping.Position, customizationAdapterMapping, client);

          // A moved mapping gets a new version, so copies that still hold the old position fail
          // the up-to-date check. An edit in place only records the current version on the new
          // object.
          if (position != null)
          {
              result = (OSCustomizationNicMappingImpl)ObjectVersionService.IncrementVersion((Versionable)result);
          }
          else
          {
              result = (OSCustomizationNicMappingImpl)ObjectVersionService.SetCurrentVersion((Versionable)result);
          }

          return result;
      }

      /// <summary>
      /// Instance wrapper that delegates to the static DeleteOSCustomizationNicMapping.
      /// </summary>
      public void RemoveOSCustomizationNicMapping(OSCustomizationNicMapping mapping)
      {
          DeleteOSCustomizationNicMapping(mapping);
      }

        /// <summary>
        /// Removes the entry at the mapping's one-based position from its spec and saves the
        /// shorter array to the same store. The staleness check runs first, so an outdated position
        /// cannot delete a different entry.
        /// </summary>
        public static void DeleteOSCustomizationNicMapping(OSCustomizationNicMapping mapping)
      {
         ObjectVersionService.TryValidateIsUpToDate(((OSCustomizationNicMappingImpl)mapping), "Position");

            Vim.CustomizationSpecItem spec = null;
            Vim.CustomizationAdapterMapping[] nicMappingList;

         //get the set of nic mappings from the server or the client
         if (((OSCustomizationNicMappingImpl)mapping).SpecType == OSCustomizationSpecType.Persistent)
         {
            spec = ((VmGuestServiceImpl)((VIObjectCoreInterop)mapping).Client.VmGuestService).GetCustomizationSpecItem(((OSCustomizationNicMappingImpl)mapping).SpecName);
            nicMappingList = spec.Spec.NicSettingMap;
         }
         else
         {
            var csSpec = (OSCustomizationSpecImpl)ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[((OSCustomizationNicMappingImpl)mapping).SpecName];
            nicMappingList = csSpec.NicMapping;
         }

         //remove the nic mapping
         nicMappingList = RemoveNicMapping(nicMappingList, mapping.Position);

         //save the set of nic mappings to the server or the client
         if (((OSCustomizationNicMappingImpl)mapping).SpecType == OSCustomizationSpecType.Persistent)
         {
            spec.Spec.NicSettingMap = nicMappingList;
            ((VmGuestServiceImpl)((VIObjectCoreInterop)mapping).Client.VmGuestService).ModifyServersideSpec(spec);
         }
         else
         {
            var csSpec = (OSCustomizationSpecImpl)ClientSideOSCustomizationSpecRegistry.OSCustomizationSpecList[((OSCustomizationNicMappingImpl)mapping).SpecName];
            csSpec.NicMapping = nicMappingList;
         }
         // The later mappings moved up a position, so copies read before are out of date (the one given carries the new version back to the caller).
         if (mapping.Position <= nicMappingList.Length) ObjectVersionService.IncrementVersion((Versionable)mapping);
      }

      /// <summary>
      /// Moves an entry by taking it out and inserting it again. The removal comes first, so
      /// newPosition is counted in the shorter list. Example: A,B,C moving 1 to 3 removes A to give
      /// B,C; inserting at index 2 appends, giving B,C,A with newPosition 3.
      /// </summary>
      private static void ChangeNicMappingPosition(ref Vim.CustomizationAdapterMapping[] nicMappingList, int oldPosiotion, ref int? newPosition)
      {
         Vim.CustomizationAdapterMapping nicMapping = nicMappingList[oldPosiotion - 1];
         nicMappingList = RemoveNicMapping(nicMappingList, oldPosiotion);
         InsertNicMapping(ref nicMappingList, ref newPosition, nicMapping);
      }

      /// <summary>
      /// Works on a copy, so the caller's collection is left as it was and only the returned array
      /// holds the removal. Example: 3 entries and position 2 remove index 1 and return 2 entries.
      /// </summary>
      private static Vim.CustomizationAdapterMapping[] RemoveNicMapping(ICollection<Vim.CustomizationAdapterMapping>
        nicMappingList, int position)
      {
         var result = new List<Vim.CustomizationAdapterMapping>(nicMappingList);

         // A position above the count is rejected with a user-input error that carries the
         // position.
         if (result.Count >= position)
         {
            result.RemoveAt(position - 1);
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmGuestServiceImpl_RemoveNicMapping_OutOfRange", ErrorCategory.UserInput, null, null,
               typeof(VimException), ResourceHelper.ResourceService, null, position);
         }

         return result.ToArray();
      }

      /// <summary>
      /// A null array is treated as empty, and a null position appends the entry. With 2 entries,
      /// position 3 inserts at index 2, which is the end, while position 5 fails the bound test and
      /// also appends. position is rewritten to the entry's real one-based place.
      /// </summary>
      private static void InsertNicMapping(ref Vim.CustomizationAdapterMapping[] nicMappingList, ref int? position,
         Vim.CustomizationAdapterMapping nicMapping)
      {
         var temp = nicMappingList != null ? new List<Vim.CustomizationAdapterMapping>(nicMappingList) :
            new List<Vim.CustomizationAdapterMapping>();

         if (position != null && temp.Count >= position - 1)
         {
            temp.Insert(position.Value - 1, nicMapping);
         }
         else
         {
            temp.Add(nicMapping);
         }

         nicMappingList = temp.ToArray();
         // Turns the zero-based index back into a one-based position.
         position = temp.IndexOf(nicMapping) + 1;
      }

      /// <summary>
      /// Starts a client-side task that runs scriptText in the guest and returns the task object at
      /// once. The tools check and the script-type check run before the task starts, so their
      /// warning or error reaches the caller directly.
      /// </summary>
      public ViCore.Interop.V1.Task.TaskInterop RunScriptInGuest(
            VirtualMachineInterop vm,
            string scriptText,
            string hostUserName,
            SecureString hostPassword,
            string guestUserName,
            SecureString guestPassword,
            int toolsWaitSeconds,
            ScriptType? scriptType)
      {
         Vim.GuestInfo guestInfo = GetVMGuestInfo(vm);
         // Outdated tools only raise a warning, and the run still goes ahead.
         if (guestInfo.ToolsStatus == Vim.VirtualMachineToolsStatus.toolsOld)
            ExceptionHelper.WriteWarning("Client20_VmGuestServiceImpl_RunScriptInGuest_OldTools",
               string.Format(Resources.Strings.Client20_VmGuestServiceImpl_RunScriptInGuest_OldTools, vm.Name));

            // Resolved once from the requested type and the guest information. Both paths inside
            // the task use this value.
            ScriptType validatedScriptType = TryGetScriptType(scriptType, guestInfo, vm.Name);

         var task = Util10.Task.ClientSideTaskImpl.Run(Resources.Strings.Client20_VmGuestServiceImpl_RunScriptInGuest_TaskName, null,
                                                       delegate
                                                        {
                                                           // Picks the guest-operations path when the server
                                                           // supports API 5.0. If it does not, or if that path
                                                           // reports out-of-date guest components or no
                                                           // support, the helper path below runs.
                                                           var use50ApyVersion = _client.ConnectivityService.IsApiVersionSupported(5, 0);
                                                           object result = null;

                                                           if (use50ApyVersion)
                                                           {
                                                              try
                                                              {
                                                                 result = RunScriptInGuest(vm, scriptText, guestUserName,
                                                                                                 guestPassword,
                                                                                                 toolsWaitSeconds, validatedScriptType);
                                                              }
                                                              catch (GuestComponentsOutOfDate)
                                                              {
                                                                 // Only this fault and NotSupported switch to the
                                                                 // fallback. Any other exception leaves the delegate.
                                                                 use50ApyVersion = false;
                                                              }
                                                              catch (NotSupported)
                                                              {
                                                                 use50ApyVersion = false;
                                                              }
                                                           }

                                                           if (!use50ApyVersion)
                                                           {
                                                              // The helper path also takes the host user name and
                                                              // password, which the guest-operations path does not
                                                              // use. The guest user name is checked before the
                                                              // helper is built.
                                                              TryValidateGuestCredentials(guestUserName);

                                                              RunScriptInGuestHelper config =
                                                                 new RunScriptInGuestHelper(vm, hostUserName, hostPassword,
                                                                     guestUserName, guestPassword, toolsWaitSeconds, _client);

                                                              result = config.RunScriptInGuest(scriptText, validatedScriptType);
                                                           }

                                                           return result;
                                                        });

         return task;
      }

      /// <summary>
      /// Guest-operations path: fails unless the server supports API 5.0 and waits up to
      /// toolsWaitSeconds for the tools. It then gets a guest authentication and runs the script
      /// through RunScriptInGuestCore. The finally block releases the authentication even when the
      /// run throws.
      /// </summary>
      private VMScriptResultImpl RunScriptInGuest(
         VirtualMachineInterop vm, string scriptText, string guestUserName, SecureString guestPassword,
         int toolsWaitSeconds, ScriptType scriptType)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);

         Vim.ManagedObjectReference vmMoRef = InteropHelper.ConvertToMoRef(vm.Id);

         WaitToolsInGuest(vmMoRef, toolsWaitSeconds);
         Vim.GuestOperationsManager guestOperationsManager = TryGetGuestOperationsManager();
         Vim.GuestProcessManager guestProcessManager = TryGetGuestProcessManager(guestOperationsManager);
         Vim.GuestFileManager guestFileManager = TryGetGuestFileManager(guestOperationsManager);
         Vim.GuestAuthManager guestAuthManager = TryGetGuestAuthManager(guestOperationsManager);

         Vim.GuestAuthentication guestAuthentication = GetGuestAuthentication(guestUserName, guestPassword, guestAuthManager,
            vmMoRef);

         Vim.GuestProcessInfo processInfo;
         string result;
         try
         {
            result = RunScriptInGuestCore(vm, guestProcessManager, guestFileManager, guestAuthentication, scriptText, scriptType, out processInfo);
         }
         finally
         {
            ReleaseGuestAuthentication(guestAuthManager, vmMoRef, guestAuthentication);
         }

         // The result refers to the VM through a lazily created object keyed by the VM's uid.
         VirtualMachineInterop vmMo = MoServiceImpl.CreateSmartLazyMo<VirtualMachineInterop>(
            vm.Uid);
         // A missing exit code is reported as 0.
         return new VMScriptResultImpl(vmMo, processInfo.ExitCode ?? 0, result);
      }

      /// <summary>
      /// Runs a local script file in the guest. It uploads the file to a new temporary guest file,
      /// builds the command for the guest OS, runs it and returns its output. The inner finally
      /// deletes the temporary file before the outer one releases the authentication that the
      /// delete needs.
      /// </summary>
      private string RunScriptFileInGuest(
         VirtualMachineInterop vm, string scriptFile, string[] scriptParamList, string guestUserName, SecureString guestPassword,
         int toolsWaitSeconds, OSType osType)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);

         Vim.ManagedObjectReference vmMoRef = InteropHelper.ConvertToMoRef(vm.Id);

         WaitToolsInGuest(vmMoRef, toolsWaitSeconds);

         Vim.GuestOperationsManager guestOperationsManager = TryGetGuestOperationsManager();
         Vim.GuestProcessManager guestProcessManager = TryGetGuestProcessManager(guestOperationsManager);
         Vim.GuestFileManager guestFileManager = TryGetGuestFileManager(guestOperationsManager);
         Vim.GuestAuthManager guestAuthManager = TryGetGuestAuthManager(guestOperationsManager);

         Vim.GuestAuthentication guestAuthentication = GetGuestAuthentication(guestUserName, guestPassword, guestAuthManager,
            vmMoRef);

         // Keeps the local extension so the temporary guest file has the same extension as the
         // script.
         string fileExtension = Path.GetExtension(scriptFile);
         string result = null;
         // Stays null if the run throws, and then the exit-code check below is skipped.
         Vim.GuestProcessInfo processInfo = null;

         try
         {
            string tempFileInGuest = CreateTempFileInGuest(vmMoRef, guestFileManager, guestAuthentication, fileExtension);
            try
            {
               // Attributes picked for osType are applied to the uploaded file.
               Vim.GuestFileAttributes fileAttributes = GetGuestScriptAttributesForExecution(osType);

               UploadFileToGuest(vm, guestFileManager, guestAuthentication, scriptFile, tempFileInGuest,
                  fileAttributes, true);

               string command;
               ScriptType scriptType;
               // Produces both the command line that calls the uploaded file with scriptParamList
               // and the script type used to run it.
               RunScriptInGuestHelper.GetCommandForScriptFileExecution(tempFileInGuest, scriptParamList, osType,
                  out command, out scriptType);

               result = RunScriptInGuestCore(vm, guestProcessManager, guestFileManager, guestAuthentication, command, scriptType,
                  out processInfo);
            }
            finally
            {
               DeleteFileInGuest(vmMoRef, guestFileManager, guestAuthentication, tempFileInGuest);
            }

            //report an error when the script exits with a positive exit code
            if (processInfo != null && processInfo.ExitCode != null && processInfo.ExitCode.Value > 0)
            {
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(
                     ExceptionHelper.CreateClientSideException("Client20_RunScriptInGuestHelper_RunScriptFileInGuest_ScriptError",
                  ErrorCategory.OperationFailed, vm, null, typeof(VimException), ResourceHelper.ResourceService,
                     _client.ConnectionId, vm.Name, result));
            }
         }
         finally
         {
            ReleaseGuestAuthentication(guestAuthManager, vmMoRef, guestAuthentication);
         }

         return result;
      }

      /// <summary>
      /// Copies between local disk and the guest, with copyFromGuest choosing the direction. It
      /// needs API 5.0, gets one guest authentication for the whole copy and releases it in
      /// finally.
      /// </summary>
      private void CopyGuestFile(VirtualMachineInterop vm, string source, string destination,
         string guestUserName, SecureString guestPassword, bool force, bool copyFromGuest, OSType? osType, bool recursive)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);

         Vim.GuestOperationsManager guestOperationsManager = TryGetGuestOperationsManager();

         Vim.GuestFileManager guestFileManager = TryGetGuestFileManager(guestOperationsManager);

         Vim.ManagedObjectReference vmMoRef = InteropHelper.ConvertToMoRef(vm.Id);

         Vim.GuestAuthManager guestAuthManager = TryGetGuestAuthManager(guestOperationsManager);

         Vim.GuestAuthentication guestAuthentication = GetGuestAuthentication(guestUserName, guestPassword, guestAuthManager,
            vmMoRef);

         try
         {
            if (copyFromGuest)
            {
               CopyFromGuestToLocal(vm, source, guestFileManager, guestAuthentication, destination, recursive, force, osType);
            }
            else
            {
               // Copies from local disk to the guest go through a guest file system object built
               // from the same file manager and authentication.
               GuestFileSystem fileSystem = new VixServiceFileSystem(
                  _client, vm, guestFileManager, guestAuthentication, osType);
               fileSystem.CopyFromLocalToGuest(source, destination, recursive, force);
            }
         }
         finally
         {
            ReleaseGuestAuthentication(guestAuthManager, vmMoRef, guestAuthentication);
         }
      }

      /// <summary>
      /// Downloads from the guest. If destination is not an existing folder and does not end with a
      /// separator, it is taken as a target file name for a single download. Otherwise it is a
      /// folder, and entries are handled breadth-first from a queue of (guest entry, relative
      /// directory) pairs filled by ProcessRootFileItem and ProcessFolder.
      /// </summary>
      private void CopyFromGuestToLocal(VirtualMachineInterop vm, string source, Vim.GuestFileManager guestFileManager,
         Vim.GuestAuthentication guestAuthentication, string destination, bool recursive, bool force, OSType? osType)
      {
         Queue<Pair<Vim.GuestFileInfo, string>> filesToProcess =
            new Queue<Pair<Vim.GuestFileInfo, string>>();

         string tempSource;

         if (!Directory.Exists(destination) && !destination.EndsWith(Path.DirectorySeparatorChar.ToString()))
         {
            // In the single-file case nothing is queued, so the loop below does nothing.
            tempSource = null;
            string parentDirectame = Path.GetDirectoryName(destination);
            // The parent folder must already exist unless force is set, and then it is created.
            CreateDirectoryWithForce(parentDirectame, force);
            ProcessFile(parentDirectame, source, destination, force, guestFileManager, vm, guestAuthentication);
         }
         else
         {
            CreateDirectoryWithForce(destination, force);
            // Returns the guest directory that the queued relative paths are resolved against.
            tempSource = ProcessRootFileItem(source, guestFileManager, vm, guestAuthentication, filesToProcess, osType);
         }

         while (filesToProcess.Count > 0)
         {
            Pair<Vim.GuestFileInfo, string> pair = filesToProcess.Dequeue();

            Vim.GuestFileInfo fileInGuest = pair.Left;
            string sourceRelativeDirectoryPath = pair.Right;

            // Builds the entry's path relative to the base guest directory and then its absolute
            // guest path. osType is passed on to the combining helper.
            string sourceRelativeFullPath =
               GuestFileSystem.GuestPathCombine(
                  sourceRelativeDirectoryPath, fileInGuest.Path, osType);

            string sourceAbsoluteFullPath =
               GuestFileSystem.GuestPathCombine(
                  tempSource, sourceRelativeFullPath, osType);

            // The guest gives the type as text, which is parsed into the enum; Enum.Parse throws
            // for a name the enum lacks.
            var guestFileType = (Vim.GuestFileType)Enum.Parse(typeof(Vim.GuestFileType), fileInGuest.Type);

            string destinationDirectoryAbsolutePath =
               Path.Combine(destination, sourceRelativeDirectoryPath);

            string destinationAbsoluteFullPath =
               Path.Combine(destinationDirectoryAbsolutePath, fileInGuest.Path);

            // Skips an entry whose local path would land outside destination, for example a name
            // with ".." segments, instead of writing it.
            if (!IsWithinFolder(destination, destinationAbsoluteFullPath))
            {
               continue;
            }

            // Handles only directories and regular files; any other entry type falls through and
            // is not copied.
            switch (guestFileType)
            {
               case Vim.GuestFileType.directory:
                  // Creates the directory locally and, when recursive is set, queues its contents.
                  ProcessFolder(sourceAbsoluteFullPath, destinationAbsoluteFullPath, sourceRelativeFullPath, guestFileManager, vm,
                     guestAuthentication, filesToProcess, recursive);
                  break;
               case Vim.GuestFileType.file:
                  // Passes the destination directory so it is checked, or created, before the
                  // download.
                  ProcessFile(destinationDirectoryAbsolutePath, sourceAbsoluteFullPath, destinationAbsoluteFullPath, force, guestFileManager, vm,
                     guestAuthentication);
                  break;
            }
         };
      }

      /// <summary>
      /// Returns true when path resolves to folder itself or to something under it, comparing full
      /// paths without regard to case; an empty folder means the current directory. Example: folder
      /// C:\out accepts C:\out\a.txt, but C:\output\a.txt fails because a separator is added to the
      /// root before the prefix test.
      /// </summary>
      private static bool IsWithinFolder(string folder, string path)
      {
         string separator = Path.DirectorySeparatorChar.ToString();
         string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
         string full = Path.GetFullPath(path);
         // Trailing separators are trimmed first, so C:\out and C:\out\ count as the same folder.
         if (string.Equals(full.TrimEnd(Path.DirectorySeparatorChar), root.TrimEnd(Path.DirectorySeparatorChar),
            StringComparison.OrdinalIgnoreCase))
         {
            return true;
         }
         if (!root.EndsWith(separator))
         {
            root += separator;
         }
         return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
      }

      private void ProcessFile(string localPath, string absoluteSourcePath, string absoluteDestinationPath, bool force, Vim.GuestFileManager guestFileManager, VirtualMachineInterop vm, Vim.GuestAuthentication guestAuthentication)
      {
         // When force is false, a missing local directory raises a user-input error instead of
         // being created.
         CreateDirectoryWithForce(localPath, force);
         DownloadFileFromGuest(vm, guestFileManager, guestAuthentication, absoluteSourcePath, absoluteDestinationPath);
      }

      /// <summary>
      /// Does nothing when the directory already exists. Otherwise it creates the directory, with
      /// any missing parents, if force is set, or throws a user-input error that names the path.
      /// </summary>
      private void CreateDirectoryWithForce(string localPath, bool force)
      {
         if (!Directory.Exists(localPath))
         {
            if (force)
            {
               Directory.CreateDirectory(localPath);
            }
            else
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmGuestServiceImpl_CopyFileFromGuestToHost_DestinationDoesNotExist",
                  ErrorCategory.UserInput, localPath, null, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, localPath);
            }
         }
      }

      /// <summary>
      /// Unlike the root destination, subfolders are created whatever force says. Their children
      /// are queued with relativePath as their directory so they land in the matching local
      /// subfolder, and no name filter is applied.
      /// </summary>
      private void ProcessFolder(string absoluteSourcePath, string absoluteDestinationPath, string relativePath, Vim.GuestFileManager guestFileManager, VirtualMachineInterop vm, Vim.GuestAuthentication guestAuthentication, Queue<Pair<Vim.GuestFileInfo, string>> filesToProcess, bool recursive)
      {
         if (!Directory.Exists(absoluteDestinationPath))
         {
            Directory.CreateDirectory(absoluteDestinationPath);
         }

         if (recursive)
         {
            EnqueueFilesInGuestFolder(absoluteSourcePath, relativePath, null, vm, guestAuthentication, guestFileManager, filesToProcess);
         }
      }

      /// <summary>
      /// Works out what the source names, queues its entries with an empty relative directory, and
      /// returns the guest base directory that the queued names are relative to. A trailing
      /// separator means a folder, and an existing path is probed by listing it. A missing path
      /// must have a wildcard in its last segment.
      /// </summary>
      private string ProcessRootFileItem(string source, Vim.GuestFileManager guestFileManager,
         VirtualMachineInterop vm, Vim.GuestAuthentication guestAuthentication,
         Queue<Pair<Vim.GuestFileInfo, string>> filesToProcess, OSType? osType)
      {
         string tempSource;
         if (source.EndsWith("\\") || source.EndsWith("/"))
         {
            tempSource = source;
            EnqueueFilesInGuestFolder(source, "", null, vm, guestAuthentication, guestFileManager, filesToProcess);
         }
         else if (FileExistsInGuest(vm, guestFileManager, guestAuthentication, source))
         {
            // Lists at most two entries from index 0, which is enough to tell a single entry from
            // several.
            Vim.GuestListFileInfo fileInfo = guestFileManager.ListFilesInGuest(InteropHelper.ConvertToMoRef(vm.Id),
               guestAuthentication, source,
               0, 2, null);

            if (fileInfo != null && fileInfo.Files != null)
            {
               // With more than one entry, the source is treated as a folder and all of its
               // entries are queued.
               if (fileInfo.Files.Length > 1)
               {
                  tempSource = source;
                  EnqueueFilesInGuestFolder(tempSource, "", null, vm, guestAuthentication, guestFileManager, filesToProcess);
               }
               else if (fileInfo.Files.Length == 1)
               {
                  if (fileInfo.Files[0].Type == Vim.GuestFileType.file.ToString())
                  {
                     // For a single file, the base becomes the parent directory. The parent is
                     // listed with an anchored, escaped pattern, so a.txt becomes ^a\.txt$ and
                     // only that exact name is queued.
                     tempSource = GuestFileSystem.GetParentDirectory(source, osType);
                     string fileName = GuestFileSystem.GetFileName(source, osType);

                     Vim.GuestListFileInfo result = guestFileManager.ListFilesInGuest(InteropHelper.ConvertToMoRef(vm.Id),
                                                                                                  guestAuthentication, tempSource,
                                                                                                  null, null, "^" + Regex.Escape(fileName) + "$");
                     EnqueuePendingFiles("", result, filesToProcess);
                  }
                  else
                  {
                     // A single entry that is not a regular file cannot be copied and is reported
                     // with its type.
                     throw ExceptionHelper.CreateClientSideException(
                        "ViCore_VmGuestServiceImpl_ProcessRoot_CannotCopyFileType", ErrorCategory.UserInput, source,
                        null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId,
                        fileInfo.Files[0].Type);
                  }
               }
               else
               {
                  // An empty listing queues nothing, and the source itself becomes the base.
                  tempSource = source;
               }
            }
            else
            {
               tempSource = source;
            }
         }
         else
         {
            // A missing source is split into its parent folder and last segment, and that segment
            // becomes the pattern, for example *.txt.
            tempSource = GuestFileSystem.GetParentDirectory(source, osType);
            string pattern = GuestFileSystem.GetFileName(source, osType);

            // Without wildcard characters, the missing path is reported as not existing.
            if (!WildcardPattern.ContainsWildcardCharacters(pattern))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "ViCore_VmGuestServiceImpl_ProcessRoot_FileDoesNotExists", ErrorCategory.UserInput, source, null,
                  typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId, source);
            }

            // Matching ignores case, and it filters the entries listed from the parent folder.
            WildcardPattern wildcardPattern = new WildcardPattern(pattern, WildcardOptions.IgnoreCase);
            EnqueueFilesInGuestFolder(tempSource, "", wildcardPattern, vm, guestAuthentication, guestFileManager,
               filesToProcess);
         }
         return tempSource;
      }

      #endregion
   }
   #endregion
}
