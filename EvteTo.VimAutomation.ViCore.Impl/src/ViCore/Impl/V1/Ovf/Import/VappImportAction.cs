/*
 * Imports OVF and OVA packages by streaming each disk file named in an import spec to the device
 * URL that an NFC lease gives for it, then checking the package's certificate and manifest.
 * ImportSource.CreateImportSource picks a source type by file extension. Import sorts file items
 * into local absolute paths, web URIs and package-relative paths, uploads them in that order, and
 * only then asks the subclass for the manifest and certificate. Every stream that is uploaded or
 * read is kept in one shared list, so its checksum can be compared with the manifest at the end.
 * OvaFileImportSource reads one tar archive strictly forward, so the descriptor, manifest, disks
 * and chunks are all consumed in archive order through a single shared TarReader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Tar;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using FileInfo = System.IO.FileInfo;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Import
{   
   /// <summary>
   /// Raised when a file item's data cannot be found at its local path, at its web address or in
   /// the archive; it is fatal and reported as an invalid argument, and the missing path is kept
   /// for callers.
   /// </summary>
   internal class FileItemNotFoundException :
      EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException
   {
      readonly string _path;

      public string Path { get { return this._path; } }

      public FileItemNotFoundException(string identifier)
         : base("ViCore_VappServiceImpl_ImportVApp_DiskFileNotFound",
                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                string.Format(EvteTo.VimAutomation.ViCore.Impl.Resources.Strings.ViCore_VappServiceImpl_ImportVApp_DiskFileNotFound, identifier),
                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Fatal,
                identifier,
                null,
                null,
                null)
      {
         // Path returns exactly the identifier that the message was formatted with.
         _path = identifier;
      }
   }

   /// <summary>
   /// Raised after an upload when the number of bytes a stream actually delivered differs from the
   /// size the import spec declared for the item.
   /// </summary>
   internal class FileSizeMismatchException :
      EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException
   {
      readonly string _item;
      readonly long _actualSize;
      readonly long _expectedSize;

      /// <summary>
      /// The resource message is formatted with item, actual size and expected size in that order,
      /// so the message's placeholders follow that order.
      /// </summary>
      public FileSizeMismatchException(string item, long actualSize, long expectedSize)
         : base("ViCore_VappServiceImpl_ImportVApp_FileSizeMismatch",
                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                string.Format(EvteTo.VimAutomation.ViCore.Impl.Resources.Strings.ViCore_VappServiceImpl_ImportVApp_FileSizeMismatch, item, actualSize, expectedSize),
                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Fatal,
                item,
                null,
                null,
                null)
      {
         _item = item;
         _actualSize = actualSize;
         _expectedSize = expectedSize;
      }

      public string Item
      {
         get { return _item; }
      }

      public long ActualSize
      {
         get { return _actualSize; }
      }

      public long ExpectedSize
      {
         get { return _expectedSize; }
      }
      
   }

   /// <summary>
   /// Chunk stream over a disk split into numbered files on the local file system; each chunk is
   /// opened as its own file.
   /// </summary>
   internal class FileSystemChunkingStream : ChunkedStream
   {
      public FileSystemChunkingStream(OvfFileItem item)
         : base(item.Path)
      {
      }

      /// <summary>
      /// Resolves the item's path against basePath; the single-argument form uses the item path as
      /// it stands, as the absolute-path upload does.
      /// </summary>
      public FileSystemChunkingStream(string basePath, OvfFileItem fileItem)
         : base(Path.Combine(basePath, fileItem.Path))
      {
      }

      /// <summary>
      /// Opens the chunk file for the current index; when that file does not exist it returns null,
      /// so no further chunk is supplied.
      /// </summary>
      protected override Stream GetNextStream()
      {
         string path = GetPathForChunk(BasePath, Index);  
         
         if(!File.Exists(path))
         {
            return null;
         }

         return File.OpenRead(path);
      }
   }

   /// <summary>
   /// Chunk stream whose chunks are consecutive entries of the OVA tar archive, read through the
   /// same TarReader the import source uses, so reading it moves the source's archive position.
   /// </summary>
   internal class OvaChunkingStream : ChunkedStream
   {
      readonly TarReader _tarReader;
      /// <summary>
      /// Holds the stream of the entry handed out last; it is null before the first chunk, which is
      /// how the first call knows to use the reader's current entry without advancing.
      /// </summary>
      Stream _lastStream;

      public OvaChunkingStream(OvfFileItem fileItem, TarReader tarReader)
         : base(fileItem.Path)
      {
          _tarReader = tarReader;
      }

      protected override Stream GetNextStream()
      {
         string path = GetPathForChunk(BasePath, Index);

         // The previous entry stream is closed and the reader advanced one entry, so chunk N+1
         // must directly follow chunk N in the archive.
         if (_lastStream != null)
         {
             _lastStream.Close();
             _tarReader.MoveNextEntry();
         }

         // A gap, an unrelated entry or the end of the archive stops the sequence, because the
         // entry name must equal the expected chunk path exactly.
         if(_tarReader.Current == null ||
            _tarReader.Current.Name != path)
         {
            return null;
         }

         _lastStream = _tarReader.Current.GetStream();

         return _lastStream;

      }
   }

   /// <summary>
   /// Base for one package being imported: it holds the force flag and the list of validated
   /// streams, uploads absolute and web items, and runs the final certificate and manifest checks,
   /// while subclasses read the descriptor, upload relative items and locate the manifest.
   /// </summary>
   internal abstract class ImportSource
   {
      readonly bool _forceImport;
      /// <summary>
      /// Holds every stream uploaded or read from the package, in order; CheckManifest tests each
      /// one against the manifest after all uploads, and subclasses add to it through
      /// RegisterValidatingStream.
      /// </summary>
      readonly List<ValidatingStream> _uploadedStreams = new List<ValidatingStream>();

      protected ImportSource(bool forceImport)
      {
         this._forceImport = forceImport;
      }

      /// <summary>
      /// Chooses the source type from the file extension only; the file's contents are not
      /// inspected here.
      /// </summary>
      public static ImportSource CreateImportSource(FileInfo importSource, bool forceImport)
      {
         // Case and surrounding spaces are ignored, e.g. "App.OVA" gives ".ova" and an OVA source;
         // a file with no extension gives "" and falls to the unsupported-format error, which
         // carries the extension.
         string ext = importSource.Extension.ToLower().Trim();

         switch (ext)
         {
            case ".ovf":
               return new OvfFileImportSource(importSource, forceImport);

            case ".ova":
               return new OvaFileImportSource(importSource, forceImport);

            default:
               throw ExceptionHelper.CreateClientSideException("ViCore_VappServiceImpl_ImportVApp_UnsupporedFormat",
                                                                ErrorCategory.InvalidArgument,
                                                                null,
                                                                null,
                                                                typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                ResourceHelper.ResourceService,
                                                                null,
                                                                ext);
         }
      }

      /// <summary>
      /// Returns the OVF descriptor text; the OVA source returns what its constructor read from the
      /// first archive entry.
      /// </summary>
      public abstract string GetOvfDescription();
      
      /// <summary>
      /// Uploads every file item of the import spec and then verifies the package; the lease and
      /// task are passed through to each upload, and a failure is thrown with the items already
      /// sent left in place.
      /// </summary>
      public void Import(OvfCreateImportSpecResult importSpecResult, VMHostInterop host, ClientSideTaskInterop task, NfcLease lease, HttpNfcLeaseInfo leaseInfo)
      {
         var absFileItems = new List<OvfFileItem>();
         var webFileItems = new List<OvfFileItem>();
         var relativePathItems = new List<OvfFileItem>();

         Uri uri;

         foreach (OvfFileItem item in importSpecResult.FileItem)
         {
            // The rooted check comes first because a Windows path such as C:\disk.vmdk would also
            // parse as an absolute file URI; only what is neither rooted nor an absolute URI
            // counts as relative to the package.
            if (Path.IsPathRooted(item.Path))
            {
               absFileItems.Add(item);
            }
            else if (Uri.TryCreate(item.Path, UriKind.Absolute, out uri))
            {
               webFileItems.Add(item);
            }
            else
            {
               relativePathItems.Add(item);
            }
         }

         //upload absolute files
         UploadAbsolutePathFileItems(absFileItems, host, task, lease, leaseInfo);
         UploadWebFileItems(webFileItems, host, task, lease, leaseInfo);
         // Relative items go last because the subclass resolves them; for an OVA it does so by
         // reading the archive forward.
         UploadRelativeFileItems(relativePathItems, host, task, lease, leaseInfo);

         OvfCertificate certificate;
         OvfManifest manifest;
         // The manifest and certificate are fetched only after all uploads, since in an OVA they
         // may sit behind the disk entries; a hash mismatch is therefore found after the data has
         // already been sent.
         FinishReading(out manifest, out certificate);

         // The certificate is checked before the per-file hashes, so a bad signature or an
         // untrusted certificate is reported ahead of any hash mismatch.
         if (certificate != null)
         {
            this.CheckCertificate(certificate, manifest);
         }

         if (manifest != null)
         {
            CheckManifest(manifest);
         }
      }

      /// <summary>
      /// Throws on the first registered stream that reports itself corrupt against the manifest,
      /// naming that stream's identifier.
      /// </summary>
      void CheckManifest(OvfManifest manifest)
      {
         foreach (var validatingStream in this._uploadedStreams)
         {
            // IsCorrupt returns a nullable result; null is taken as not corrupt, so a stream the
            // manifest cannot judge passes.
            if(validatingStream.IsCorrupt(manifest).GetValueOrDefault(false))
            {
               throw ExceptionHelper.CreateClientSideException("ViCore_VappServiceImpl_ImportVApp_DiskHashManifestMistmatch",
                                                                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                                                                null,
                                                                null,
                                                                typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                                ResourceHelper.ResourceService,
                                                                null,
                                                                validatingStream.Identifier);
            }
         }
      }

      /// <summary>
      /// First checks that the certificate signs this manifest's name and checksum, then checks
      /// whether the certificate is trusted.
      /// </summary>
      void CheckCertificate(OvfCertificate certificate, OvfManifest manifest)
      {
         // A signature failure always throws; the force flag does not bypass it.
         if (!certificate.CheckManifest(manifest.Name, manifest.Checksum))
         {
            throw ExceptionHelper.CreateClientSideException("ViCore_Ovf_OvfImportSource_ManifestSignatureError",
                                                             EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                                                             null,
                                                             null,
                                                             typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                             ResourceHelper.ResourceService,
                                                             null);
         }

         CertificateStatus status = certificate.CheckIfTrusted();

         // Only the trust check is waived when forceImport is true; otherwise any status other
         // than CertificateTrusted throws, with that status in the message.
         if (!_forceImport && status != CertificateStatus.CertificateTrusted)
         {
            throw ExceptionHelper.CreateClientSideException("ViCore_Ovf_OvfImportSource_CertError",
                                                            ErrorCategory.InvalidOperation,
                                                            null,
                                                            null,
                                                            typeof(ViError),
                                                            ResourceHelper.ResourceService,
                                                            null,
                                                            status);
         }
      }

      /// <summary>
      /// Lets subclasses add streams they read themselves, such as an OVA descriptor, so that the
      /// final manifest check covers them too.
      /// </summary>
      protected void RegisterValidatingStream(ValidatingStream validatingStream)
      {
         this._uploadedStreams.Add(validatingStream);
      }

      public abstract void Close();

      /// <summary>
      /// Uploads items whose paths are relative to the package; the OVA source throws
      /// FileItemNotFoundException for any item it cannot find.
      /// </summary>
      protected abstract void UploadRelativeFileItems(List<OvfFileItem> relativePathItems, VMHostInterop host, ClientSideTaskInterop task, NfcLease lease, HttpNfcLeaseInfo leaseInfo);

      /// <summary>
      /// Returns the manifest and certificate after the uploads; either may be null when the
      /// package has none.
      /// </summary>
      protected abstract void FinishReading(out OvfManifest manifest, out OvfCertificate certificate);

      /// <summary>
      /// Uploads, one at a time, each item whose path is rooted on the local file system.
      /// </summary>
      void UploadAbsolutePathFileItems(List<OvfFileItem> fileItems, VMHostInterop host, ClientSideTaskInterop task, NfcLease lease, HttpNfcLeaseInfo leaseInfo)
      {
         foreach (var fileItem in fileItems)
         {
            var deviceId = fileItem.DeviceId;
            // Each item's DeviceId is matched against the lease's ImportKey values to choose the
            // URL its data is sent to, and that URL is then normalized against the host's name.
            var uploadUrl = Array.Find(leaseInfo.DeviceUrl, deviceUrl => deviceUrl.ImportKey == deviceId).Url;
            uploadUrl = CommonUtil.NormalizeDeviceUrl(uploadUrl, host.Name);

            ValidatingStream stream;
            long? length;

            var chunkSize = fileItem.ChunkSize;
            // Chunked items are read from numbered files and have no known total length, so the
            // request is sent chunked; otherwise the file's size becomes the Content-Length.
            if(chunkSize != null)
            {
               length = null;
               stream = new FileSystemChunkingStream(fileItem);
            }
            else
            {
               //get length
               var resourceStream = GetResourceByAbsPath(fileItem.Path, out length);

               if (resourceStream == null)
               {
                  throw new FileItemNotFoundException(fileItem.Path);
               }

               stream = new SimpleValidatingStream(resourceStream, fileItem.Path);
            }
            // A gzip method replaces the stream and clears length, so the request switches to
            // chunked transfer.
            stream = GetCompressionStream(stream, fileItem.CompressionMethod, ref length);

            using(stream)
            {
               UploadFileItem(uploadUrl, stream, length, lease, task, fileItem.Create, fileItem.CimType);
            }

            // The stream is recorded after it has been disposed; afterwards only its ActualSize
            // here and its IsCorrupt result in CheckManifest are used.
            this._uploadedStreams.Add(stream);

            var expectedSize = fileItem.Size;
            // The size is checked only when the spec declares a non-negative size; e.g. a declared
            // 1048576 with 1000000 bytes delivered throws FileSizeMismatchException(path, 1000000,
            // 1048576), after the upload has already happened.
            if (expectedSize != null && expectedSize >= 0 && expectedSize != null)
            {
               if (stream.ActualSize != fileItem.Size)
               {
                  throw new FileSizeMismatchException(fileItem.Path, stream.ActualSize, (long)fileItem.Size);
               }
            }
         }
      }

      /// <summary>
      /// Follows the same flow as the absolute-path upload, but fetches the data over HTTP from the
      /// item's absolute URI.
      /// </summary>
      void UploadWebFileItems(List<OvfFileItem> webPathItems, VMHostInterop host, ClientSideTaskInterop task, NfcLease lease, HttpNfcLeaseInfo leaseInfo)
      {
         foreach (var fileItem in webPathItems)
         {
            //select upload url
            var deviceId = fileItem.DeviceId;
            var uploadUrl = Array.Find(leaseInfo.DeviceUrl, deviceUrl => deviceUrl.ImportKey == deviceId).Url;
            uploadUrl = CommonUtil.NormalizeDeviceUrl(uploadUrl, host.Name);

            ValidatingStream stream;
            long? length;

            var chunkSize = fileItem.ChunkSize;
            // Chunked web items are read by WebChunkingStream and have no known total length.
            if (chunkSize != null)
            {
               length = null;
               stream = new WebChunkingStream(fileItem);
            }
            else
            {
               //get length
               var resourceStream = GetResourceByUri(fileItem.Path, out length);

               // Only a 404 from the server arrives here as null; GetResourceByUri throws other
               // fetch errors itself.
               if (resourceStream == null)
               {
                  throw new FileItemNotFoundException(fileItem.Path);
               }

               stream = new SimpleValidatingStream(resourceStream, fileItem.Path);
            }
            stream = GetCompressionStream(stream, fileItem.CompressionMethod, ref length);

            using (stream)
            {
               UploadFileItem(uploadUrl, stream, length, lease, task, fileItem.Create, fileItem.CimType);
            }

            this._uploadedStreams.Add(stream);

            var expectedSize = fileItem.Size;
            if (expectedSize != null && expectedSize >= 0 && expectedSize != null)
            {
               if (stream.ActualSize != fileItem.Size)
               {
                  throw new FileSizeMismatchException(fileItem.Path, stream.ActualSize, (long)fileItem.Size);
               }
            }
         }
      }

      /// <summary>
      /// Opens a local file for reading and reports its length; a missing file gives null for both
      /// stream and length instead of an exception.
      /// </summary>
      static Stream GetResourceByAbsPath(string path, out long? length)
      {
         var fileInfo = new FileInfo(path);

         if (!fileInfo.Exists)
         {
            length = null;
            return null;
         }

         length = fileInfo.Length;
         var stream = fileInfo.OpenRead();
         return stream;
      }

      /// <summary>
      /// Opens an HTTP response stream for the URI and takes its length from the Content-Length
      /// header.
      /// </summary>
      static Stream GetResourceByUri(string uri, out long? length)
      {
         var client = new WebClient();
         try
         {
            var stream = client.OpenRead(uri);

            long outLength;
            // A missing or non-numeric Content-Length leaves length null, so the upload falls back
            // to chunked transfer.
            if (!long.TryParse(client.ResponseHeaders["Content-Length"], out outLength))
            {
               length = null;
            }
            else
            {
               length = outLength;
            }

            return stream;
         }
         //if it's 404, return null
         catch (WebException ex)
         {
            // A 404 response becomes a null result so the caller raises FileItemNotFoundException;
            // errors without a response or with other status codes are rethrown unchanged.
            var response = ex.Response as HttpWebResponse;
            if (response != null)
            {
               if (response.StatusCode == HttpStatusCode.NotFound)
               {
                  length = null;
                  return null;
               }
            }

            throw;
         }
      }

      /// <summary>
      /// Streams one file item to its device URL, then checks both the HTTP status and the SHA-1
      /// that the server reports for what it received.
      /// </summary>
      static protected void UploadFileItem(string uploadUrl, Stream fileItemStream, long? length, NfcLease lease,
                                           ClientSideTaskInterop task, bool create, int cimType)
      {
         // New disks are sent with PUT, which also gets an Overwrite header in
         // CreateUploadWebRequest; other items use POST.
         var methodType = create ? "PUT" : "POST";
         var request = CreateUploadWebRequest(uploadUrl, length, "application/x-vnd.evteto-streamVmdk", methodType);

         string hash;
         // The data passes through Sha1Stream on its way into the request, so the hash covers
         // exactly the bytes sent, as read from any compression wrapper.
         using (var sha1Stream = new Sha1Stream(fileItemStream))
         {
            using (var upStream = request.GetRequestStream())
            {
               OvfUtil.CopyStream(sha1Stream, upStream, lease, task);
               upStream.Flush();
            }

            sha1Stream.Close(); //this calculates the hash
            hash = sha1Stream.Hash;
         }

         HttpWebResponse response;
         try
         {
            response = (HttpWebResponse)request.GetResponse();
         }
         catch (WebException ex)
         {
            // Protocol errors such as 4xx or 5xx statuses still carry the server's response, so it
            // is kept for the status check below; timeouts and connection failures are rethrown.
            if (ex.Status != WebExceptionStatus.ProtocolError)
            {
               throw;
            }

            response = ex.Response as HttpWebResponse;
         }

         using (response)
         {
            // Only 201 Created counts as success; any other status, including 200, throws with the
            // code and description.
            if (response.StatusCode != HttpStatusCode.Created)
            {
               throw ExceptionHelper.CreateClientSideException("ViCore_VappServiceImpl_ImportVApp_DiskUploadError",
                                                               ErrorCategory.InvalidOperation,
                                                               null,
                                                               null,
                                                               typeof(ViError),
                                                               ResourceHelper.ResourceService,
                                                               null,
                                                               response.StatusCode + ": " + response.StatusDescription);
            }

            // The server's x-content-sha1 header must equal the locally computed hash as a string;
            // a missing header or any difference in the text throws.
            if (response.Headers["x-content-sha1"] != hash)
            {
               throw ExceptionHelper.CreateClientSideException("ViCore_VappServiceImpl_ImportVApp_DiskUploadErrorHash",
                                                               ErrorCategory.InvalidOperation,
                                                               null,
                                                               null,
                                                               typeof(ViError),
                                                               ResourceHelper.ResourceService,
                                                               null);
            }
         }
      }

      
      
      /// <summary>
      /// Wraps the stream for the declared compression: null, empty or "identity" keep it as it is,
      /// "gzip" wraps it in GzipValidatingStream, and anything else throws NotSupportedException.
      /// </summary>
      static protected ValidatingStream GetCompressionStream(ValidatingStream fileItemStream, string compressionMethod, ref long? length)
      {
         ValidatingStream stream = fileItemStream;

         if (!string.IsNullOrEmpty(compressionMethod))
         {
            if (compressionMethod.ToLower().Trim() == "identity")
            {
               stream = fileItemStream;
            }
            else if (compressionMethod.ToLower() == "gzip")
            {
               // A known length no longer applies once gzip wraps the stream, so it is cleared and
               // the request is sent chunked.
               length = null;
               stream = new GzipValidatingStream(fileItemStream);
            }
            else
            {
               throw new NotSupportedException("Unsupported compression method: " + compressionMethod);
            }
         }

         return stream;
      }

      /// <summary>
      /// Builds a streaming upload request that has a fixed length when the length is known and is
      /// chunked otherwise.
      /// </summary>
      static protected HttpWebRequest CreateUploadWebRequest(string uploadUrl, long? length, string contentType, string methodType)
      {
         var request = (HttpWebRequest)WebRequest.Create(uploadUrl);
         // An empty WebProxy makes the request go directly to the host instead of through the
         // default system proxy.
         request.Proxy = new WebProxy();
         // Expect100Continue sends the headers first, so the server can reject the request before
         // the disk body is streamed.
         request.ServicePoint.Expect100Continue = true;
         request.Method = methodType;

         // PUT requests carry Overwrite: t.
         if (methodType == "PUT")
         {
            request.Headers.Add("Overwrite", "t");
         }

         // A known length is sent as Content-Length, while null switches to chunked transfer
         // encoding; this is why callers clear the length for chunked or gzip data.
         if (length != null)
         {
            request.ContentLength = (long)length;
         }
         else
         {
            request.SendChunked = true;
         }
         // Buffering is off so the body streams straight to the server instead of being held in
         // memory, and the timeout is set to the maximum so that large disks are not cut off.
         request.AllowWriteStreamBuffering = false;
         request.Timeout = Int32.MaxValue;
         request.ContentType = contentType;

         return request;
      }
   }

   /// <summary>
   /// Import source for an OVA tar archive, read strictly forward: the descriptor must be the first
   /// entry, and its manifest and certificate are looked for right after it or, failing that, after
   /// the disks.
   /// </summary>
   internal class OvaFileImportSource : ImportSource
   {
      readonly TarReader _tarReader;

      readonly string _descriptorName;
      readonly string _descriptorContent;

      /// <summary>
      /// Set by TryReadManifestPart, either in the constructor or later from FinishReading.
      /// </summary>
      OvfManifest _manifest;
      OvfCertificate _certificate;

      /// <summary>
      /// Opens the archive, reads and checks the descriptor, and tries to read a manifest directly
      /// after it; the import parameter is the force-import flag.
      /// </summary>
      public OvaFileImportSource(FileInfo ovaFile, bool import)
         : base(import)
      {
         _tarReader = new TarReader(ovaFile);
         try
         {
            _tarReader.MoveNextEntry();

            var firstEntry = _tarReader.Current;
            // The first entry must be a file ending in .ovf in any case, e.g. "appliance.ovf"; a
            // directory, another extension or an empty archive is rejected.
            if (firstEntry == null || firstEntry.IsDirectory ||
                !Path.GetExtension(firstEntry.Name).Equals(".ovf", StringComparison.OrdinalIgnoreCase))
            {
               throw ExceptionHelper.CreateClientSideException("ViCore_VappServiceImpl_ImportVApp_DescriptorMissingFirstEntryOfOVA",
                                                                ErrorCategory.InvalidArgument,
                                                                null,
                                                                null,
                                                                typeof(ViError),
                                                                ResourceHelper.ResourceService,
                                                                null);
            }

            // The descriptor's name without its extension fixes the manifest and certificate
            // names, e.g. "appliance" gives "appliance.mf" and "appliance.cert".
            _descriptorName = Path.GetFileNameWithoutExtension(firstEntry.Name);

            SimpleValidatingStream validatingStream;
            using (var entryStream = firstEntry.GetStream())
            {
               // Reading through a validating stream records the descriptor's checksum so that it
               // can be compared with a manifest.
               using (validatingStream = new SimpleValidatingStream(entryStream, firstEntry.Name))
               {
                  _descriptorContent = OvfUtil.ReadString(validatingStream);
               }
            }

            // Only the entry right after the descriptor is examined for a manifest here.
            TryReadManifestPart();

            if (_manifest != null)
            {
               // Only a definite true fails here; an unknown result passes.
               if (validatingStream.IsCorrupt(_manifest) == true)
               {
                  throw ExceptionHelper.CreateClientSideException("ViCore_VappServiceImpl_ImportVApp_DescriptorHashManifestMistmatch",
                                                                   ErrorCategory.InvalidArgument,
                                                                   null,
                                                                   null,
                                                                   typeof(ViError),
                                                                   ResourceHelper.ResourceService,
                                                                   null);
               }
            }

            // Registering the descriptor makes the final manifest check in Import cover it again.
            this.RegisterValidatingStream(validatingStream);
         }
         catch (Exception)
         {
            // The archive is closed on any failure, because no object is returned for the caller
            // to close.
            _tarReader.Close();
            throw;
         }
      }
      

      public override string GetOvfDescription()
      {
         return _descriptorContent;
      }

      /// <summary>
      /// Returns the manifest already found after the descriptor; otherwise scans the remaining
      /// entries for "&lt;name&gt;.mf" and reads it together with any certificate that follows.
      /// </summary>
      protected override void FinishReading(out OvfManifest manifest, out OvfCertificate certificate)
      {
         if (_certificate != null || _manifest != null)
         {
            manifest = _manifest;
            certificate = _certificate;
            return;
         }

         var currentEntry = _tarReader.Current;
         // Entries before the manifest are passed to ProcessEntry; reaching the end of the archive
         // means the package has neither a manifest nor a certificate.
         while (currentEntry != null &&
                !currentEntry.Name.Equals(string.Format("{0}{1}", _descriptorName, ".mf"), StringComparison.OrdinalIgnoreCase))
         {
            _tarReader.ProcessEntry(currentEntry);

            if (!_tarReader.MoveNextEntry())
            {
               manifest = null;
               certificate = null;
               return;
            }

            currentEntry = _tarReader.Current;
         }

         // The current entry is now the manifest, so TryReadManifestPart reads it without
         // advancing first.
         TryReadManifestPart();

         manifest = _manifest;
         certificate = _certificate;
      }

      /// <summary>
      /// Reads the manifest at the current entry, or at the next one if the current entry is not
      /// it, and then a certificate in the entry right after; at most two entries are examined.
      /// </summary>
      protected void TryReadManifestPart()
      {
         
         var currentEntry = _tarReader.Current;
         // Advances only when the current entry is missing or is not the manifest; if that advance
         // reaches the end of the archive, nothing is read.
         if((currentEntry == null ||
             !currentEntry.Name.Equals(string.Format("{0}{1}", this._descriptorName, ".mf"), StringComparison.OrdinalIgnoreCase)) &&
            !_tarReader.MoveNextEntry())
         {
            return;
         }

         currentEntry = _tarReader.Current;        
         
         // After advancing, the entry may still not be the manifest; in that case nothing is set
         // and the reader stays on that entry.
         if (currentEntry.Name.Equals(string.Format("{0}{1}", this._descriptorName, ".mf"), StringComparison.OrdinalIgnoreCase))
         {
            string manifestContent;

            SimpleValidatingStream validatingStream;
            using (var stream = currentEntry.GetStream())
            {
               using (validatingStream = new SimpleValidatingStream(stream, currentEntry.Name))
               {
                  manifestContent = OvfUtil.ReadString(validatingStream);
               }
            }

            // The checksum of the manifest file itself is kept with it, since CheckCertificate
            // verifies the signature over the manifest's name and checksum.
            var checsum = validatingStream.ActualChechsum;

            _manifest = new OvfManifest(manifestContent, currentEntry.Name, checsum);

            //we may have cert
            _tarReader.MoveNextEntry();
            // The certificate is read only when it directly follows the manifest and is named
            // "<name>.cert".
            var certEntry = _tarReader.Current;
            if (certEntry != null && 
                certEntry.Name.Equals(string.Format("{0}{1}", this._descriptorName, ".cert"), StringComparison.OrdinalIgnoreCase))
            {
               using (var stream = certEntry.GetStream())
               {
                  this._certificate = new OvfCertificate(OvfUtil.ReadString(stream));
               }
            }
         }
      }

      /// <summary>
      /// Closes the archive; the source keeps the tar reader open until this is called.
      /// </summary>
      public override void Close()
      {
         _tarReader.Close(); 
      }

      /// <summary>
      /// Walks the archive forward and uploads each entry that matches a relative item, until every
      /// item is found or the archive ends.
      /// </summary>
      protected override void UploadRelativeFileItems(List<OvfFileItem> relativePathItems, VMHostInterop host, ClientSideTaskInterop task, NfcLease lease, HttpNfcLeaseInfo leaseInfo)
      {
         var remainingItems = new List<OvfFileItem>(relativePathItems);
         while (remainingItems.Count > 0)
         {
            if(!_tarReader.MoveNextEntry())
            {
               break;
            }

            var currentEntry = _tarReader.Current;

            // Names are compared without regard to case, against the whole item list.
            var fileItem = Array.Find(relativePathItems.ToArray(), item => currentEntry.Name.Equals(item.Path, StringComparison.OrdinalIgnoreCase));
            if (fileItem == null)
            {
               // An unmatched entry ending in ".000000000" (zero padded to nine digits) may be the
               // first chunk of a chunked item, e.g. "disk1.vmdk.000000000" for item "disk1.vmdk".
               if(currentEntry.Name.EndsWith("." + 0.ToString("D9")))
               {
                  fileItem = Array.Find(relativePathItems.ToArray(), item => item.ChunkSize != null && 
                                        currentEntry.Name.Equals(item.Path + "." + 0.ToString("D9"), StringComparison.OrdinalIgnoreCase));
               }
            }
            
            // Entries that match no item are passed to ProcessEntry and are otherwise skipped.
            if (fileItem == null)
            {
               _tarReader.ProcessEntry(currentEntry);
            }
            else
            {
               this.ProcessFileItem(currentEntry, fileItem, leaseInfo, host, lease, task);
               remainingItems.Remove(fileItem);
            }

         }

         // Items not reached before the archive ended cause a FileItemNotFoundException naming the
         // first of them.
         if (remainingItems.Count > 0)
         {
            throw new FileItemNotFoundException(remainingItems[0].Path);
         }      
      }

      /// <summary>
      /// Uploads one item whose data starts at the current archive entry, then registers its stream
      /// and checks its declared size.
      /// </summary>
      void ProcessFileItem(CustomTarEntry currentEntry, OvfFileItem fileItem, HttpNfcLeaseInfo leaseInfo, VMHostInterop host, NfcLease lease, ClientSideTaskInterop task)
      {
         //select upload url
         var deviceId = fileItem.DeviceId;
         var uploadUrl = Array.Find(leaseInfo.DeviceUrl, deviceUrl => deviceUrl.ImportKey == deviceId).Url;
         uploadUrl = CommonUtil.NormalizeDeviceUrl(uploadUrl, host.Name);

         ValidatingStream stream;
         long? length;

         var chunkSize = fileItem.ChunkSize;
         // A chunked item reads its chunks as the following archive entries through the shared
         // reader, so the archive position moves past them; its total length is unknown.
         if (chunkSize != null)
         {
            length = null;
            stream = new OvaChunkingStream(fileItem, this._tarReader);
         }
         else
         {
            // The tar size of the single entry becomes the Content-Length.
            length = currentEntry.Size;
            stream = new SimpleValidatingStream(currentEntry.GetStream(), fileItem.Path);
         }
         stream = GetCompressionStream(stream, fileItem.CompressionMethod, ref length);

         using (stream)
         {
            UploadFileItem(uploadUrl, stream, length, lease, task, fileItem.Create, fileItem.CimType);
         }

         // Registered like the other uploads so that CheckManifest compares it with the manifest
         // once the archive is finished.
         this.RegisterValidatingStream(stream);

         var expectedSize = fileItem.Size;
         // As in the other upload paths, the size check runs only for a declared non-negative size
         // and only after the data has been sent.
         if (expectedSize != null && expectedSize >= 0 && fileItem.Size != null)
         {
            if (stream.ActualSize != fileItem.Size)
            {
               throw new FileSizeMismatchException(fileItem.Path, stream.ActualSize, (long)fileItem.Size);
            }
         }
      }      
   }
}
