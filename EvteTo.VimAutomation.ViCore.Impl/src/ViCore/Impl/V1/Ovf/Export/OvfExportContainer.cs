/*
 * Exports a virtual appliance as loose files in one directory: the descriptor as <name>.ovf, each
 * file item under its own name, and a SHA1 manifest as <name>.mf. The expected order is
 * WriteDescriptor, then ExportFileItems, then CompleteExport. The manifest and the exported-file
 * list are shared state that each step adds to, and CompleteExport returns both. The descriptor is
 * written again at the end from the updated result, so its manifest hash matches the final text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Util10;
using FileInfo = System.IO.FileInfo;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Export
{
   /// <summary>
   /// Writes an exported Virtual Appliance to the disk as a set of files
   /// in a given directory.  The resulting OVF has all its files expanded.
   /// </summary>
   internal class OvfExportContainer : ExportContainer, IDisposable
   {
      #region Constructors

      /// <summary>
      /// Allocates a container that will write to the destination directory.
      /// The descriptor will have the parameter name.
      /// </summary>
      /// <param name="destination">Directory to write to</param>
      /// <param name="exportName">Name of the virtual appliance</param>
      /// <param name="force">Overwrite existing files.</param>
      public OvfExportContainer(DirectoryInfo destination, string exportName, bool force)
      {
         _destination = destination;
         _exportName = exportName;
         _force = force;
         _descriptorFile = new FileInfo(Path.Combine(_destination.FullName, _exportName + ".ovf"));
         _manifest = new OvfManifest(exportName);
         _exportedFiles = new List<FileInfo>();
      }

      #endregion

      /// <summary>
      /// Nothing is held open between calls, because every file stream is opened and disposed
      /// within a single method, so Dispose and Close have no work.
      /// </summary>
      public void Dispose()
      {
      }

      public void WriteDescriptor(string descriptor, HttpNfcLeaseInfo leaseInfo)
      {
         using (StreamWriter writer = _descriptorFile.CreateText())
         {
            writer.WriteLine(descriptor);
         }
      }

      public void ExportFileItems(HttpNfcLeaseInfo leaseInfo, ClientSideTask task, NfcLease lease, Dictionary<string, FileItemInfo> fileInfos, OvfCreateDescriptorResult ovfDescriptor)
      {
         // The descriptor is listed before any item, even when there are no device URLs; if this
         // method is never called, the returned list omits it.
         _exportedFiles.Add(_descriptorFile);      

         if (leaseInfo.DeviceUrl == null)
         {
            // Assume no disk
            return;
         }

         foreach (HttpNfcLeaseDeviceUrl deviceUrl in leaseInfo.DeviceUrl)
         {
            string fullUrl = OvfUtil.ExpandNfcUrl(deviceUrl.Url, lease.Client);

            // Indexing throws KeyNotFoundException when the lease has a device key that fileInfos
            // lacks.
            FileInfo fileInfo = ExportFileItem(fullUrl, fileInfos[deviceUrl.Key], lease, task);
            _exportedFiles.Add(fileInfo);
         }
      }

      private FileInfo ExportFileItem(string url, FileItemInfo fileItem, NfcLease lease, ClientSideTask task)
      {
         FileInfo fileInfo = new FileInfo(Path.Combine(_destination.FullName, fileItem.Name));
         // Without force, an existing target file aborts the export with an invalid-argument
         // error; with force, FileMode.Create below truncates and overwrites it.
         if (!_force && fileInfo.Exists)
         {
            throw ExceptionHelper.NewInvalidArgument("Client20_VappServiceImpl_ExportVApp_OvfDescriptorFileExists",
               fileInfo.FullName);
         }

         long size;
         WebRequest webRequest = WebRequest.Create(url);
         using (WebResponse response = webRequest.GetResponse())
         using (Stream webStream = response.GetResponseStream())
         using (SimpleValidatingStream stream = new SimpleValidatingStream(webStream, fileItem.Name))
         {
            using (FileStream fileStream = fileInfo.Open(FileMode.Create, FileAccess.Write))
            {
               size = OvfUtil.CopyStream(stream, fileStream, lease, task);
            }
            // Closing before AddToManifest sets ActualSize and takes the hash after every byte has
            // passed. The later Dispose from the using block finds the stream already closed and
            // returns early.
            stream.Close();
            stream.AddToManifest(_manifest);
         }

         fileItem.Size = size;
         // Refresh drops the FileInfo's cached state, so callers see the file as written,
         // including its length.
         fileInfo.Refresh();
         return fileInfo;
      }

      public void Close()
      {
      }

      public void CompleteExport(OvfCreateDescriptorResult updatedDescriptor, out List<FileInfo> exportedFiles, out OvfManifest manifest)
      {
         // Write the corrected descriptor to the file.
         byte[] content = Encoding.UTF8.GetBytes(updatedDescriptor.OvfDescriptor);
         // FileMode.Create truncates the descriptor written earlier, and the bytes pass through a
         // validating stream so the manifest records the hash of this final text.
         using (FileStream fileStream = _descriptorFile.Open(FileMode.Create))
         using (SimpleValidatingStream validatedStream =
            new SimpleValidatingStream(fileStream, _descriptorFile.Name))
         {
            validatedStream.Write(content, 0, content.Length);
            validatedStream.Close();
            validatedStream.AddToManifest(_manifest);
         }

         // The manifest is written last, after the descriptor hash has been added, and it becomes
         // the last entry in the exported file list.
         WriteManifest();
         manifest = _manifest;
         exportedFiles = _exportedFiles;
      }

      #region Private members

      private void WriteManifest()
      {
         FileInfo manifestFileInfo = new FileInfo(Path.Combine(_destination.FullName, _exportName + ".mf"));

         using (StreamWriter writer = manifestFileInfo.CreateText())
         {
            writer.Write(_manifest.ToFileFormat());
         }

         manifestFileInfo.Refresh();
         _exportedFiles.Add(manifestFileInfo);
      }

      private readonly DirectoryInfo _destination;
      private readonly string _exportName;
      private readonly bool _force;
      private readonly FileInfo _descriptorFile;
      private readonly OvfManifest _manifest;
      private List<FileInfo> _exportedFiles;

      #endregion
   }
}
