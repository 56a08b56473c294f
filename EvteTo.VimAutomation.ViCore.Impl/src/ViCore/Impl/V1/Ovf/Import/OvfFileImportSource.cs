/*
 * Reads an OVF package from local files for import. The constructor reads the descriptor at once.
 * UploadRelativeFileItems sends each file item, whole or chunked and possibly wrapped for
 * compression, to its lease device URL and then checks its size. FinishReading loads the manifest
 * and, only with a manifest, the certificate. Each validating stream is registered after it has
 * been read through and disposed. WebChunkingStream serves the same chunk scheme over HTTP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using FileInfo = System.IO.FileInfo;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Import
{
   /// <summary>
   /// The chunks (path.000000000, path.000000001 ...) of a file item given by URL; a chunk the
   /// server does not have (404) ends the stream.
   /// </summary>
   internal class WebChunkingStream : ChunkedStream
   {
      public WebChunkingStream(OvfFileItem item)
         : base(item.Path)
      {
      }

      protected override Stream GetNextStream()
      {
         string url = GetPathForChunk(BasePath, Index);
         var client = new WebClient();
         try
         {
            return client.OpenRead(url);
         }
         catch (WebException ex)
         {
            var response = ex.Response as HttpWebResponse;
            // Only a 404 ends the chunk sequence by returning null. Any other failure, including
            // one with no response at all, is rethrown.
            if (response != null && response.StatusCode == HttpStatusCode.NotFound)
            {
               return null;
            }
            throw;
         }
      }
   }

   /// <summary>
   /// An OVF package as a descriptor (.ovf) file whose relative file items, manifest (.mf) and
   /// certificate (.cert) lie next to it.
   /// </summary>
   internal class OvfFileImportSource : ImportSource
   {
      readonly FileInfo _ovfFile;
      readonly string _descriptorContent;

      public OvfFileImportSource(FileInfo ovfFile, bool forceImport)
         : base(forceImport)
      {
         _ovfFile = ovfFile;

         SimpleValidatingStream validatingStream;
         // The stream is disposed before registration, so it is registered only after the whole
         // descriptor has passed through it.
         using (validatingStream = new SimpleValidatingStream(ovfFile.OpenRead(), ovfFile.Name))
         {
            _descriptorContent = OvfUtil.ReadString(validatingStream);
         }
         RegisterValidatingStream(validatingStream);
      }

      public override string GetOvfDescription()
      {
         return _descriptorContent;
      }

      public override void Close()
      {
         // every file is closed after it is read
      }

      protected override void UploadRelativeFileItems(List<OvfFileItem> relativePathItems, VMHostInterop host, ClientSideTaskInterop task, NfcLease lease, HttpNfcLeaseInfo leaseInfo)
      {
         string directory = _ovfFile.DirectoryName;
         foreach (var fileItem in relativePathItems)
         {
            var deviceId = fileItem.DeviceId;
            // Array.Find returns null when no device URL has the item's DeviceId, and reading .Url
            // then throws NullReferenceException.
            var uploadUrl = Array.Find(leaseInfo.DeviceUrl, deviceUrl => deviceUrl.ImportKey == deviceId).Url;
            uploadUrl = CommonUtil.NormalizeDeviceUrl(uploadUrl, host.Name);

            ValidatingStream stream;
            long? length;
            // A chunked item has no known total length, so length is null. A whole file must exist
            // and supplies its byte length.
            if (fileItem.ChunkSize != null)
            {
               length = null;
               stream = new FileSystemChunkingStream(directory, fileItem);
            }
            else
            {
               var file = new FileInfo(Path.Combine(directory, fileItem.Path));
               if (!file.Exists)
               {
                  throw new FileItemNotFoundException(fileItem.Path);
               }
               length = file.Length;
               stream = new SimpleValidatingStream(file.OpenRead(), fileItem.Path);
            }
            // GetCompressionStream takes length by ref, so it can change it, and the stream it
            // returns replaces the one opened above.
            stream = GetCompressionStream(stream, fileItem.CompressionMethod, ref length);

            using (stream)
            {
               UploadFileItem(uploadUrl, stream, length, lease, task, fileItem.Create, fileItem.CimType);
            }

            // Registered after the upload and before the size check, so a size mismatch still
            // leaves the stream registered.
            RegisterValidatingStream(stream);

            // A missing or negative Size skips the check. Size 1024 with 1000 bytes read throws
            // FileSizeMismatchException.
            if (fileItem.Size != null && fileItem.Size >= 0 && stream.ActualSize != fileItem.Size)
            {
               throw new FileSizeMismatchException(fileItem.Path, stream.ActualSize, (long)fileItem.Size);
            }
         }
      }

      protected override void FinishReading(out OvfManifest manifest, out OvfCertificate certificate)
      {
         // For pkg/vm.ovf the base name is pkg/vm, so vm.mf and vm.cert are looked for beside it.
         string baseName = Path.Combine(_ovfFile.DirectoryName, Path.GetFileNameWithoutExtension(_ovfFile.Name));
         manifest = null;
         certificate = null;

         var manifestFile = new FileInfo(baseName + ".mf");
         if (manifestFile.Exists)
         {
            string content;
            SimpleValidatingStream validatingStream;
            using (validatingStream = new SimpleValidatingStream(manifestFile.OpenRead(), manifestFile.Name))
            {
               content = OvfUtil.ReadString(validatingStream);
            }
            // The manifest keeps the checksum computed while its own file was read.
            manifest = new OvfManifest(content, manifestFile.Name, validatingStream.ActualChechsum);

            // A .cert file is read only when the manifest exists; a certificate alone is ignored.
            var certificateFile = new FileInfo(baseName + ".cert");
            if (certificateFile.Exists)
            {
               certificate = new OvfCertificate(File.ReadAllText(certificateFile.FullName));
            }
         }
      }
   }
}
