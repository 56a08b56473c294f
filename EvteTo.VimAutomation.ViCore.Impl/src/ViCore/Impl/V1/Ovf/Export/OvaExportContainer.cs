using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Tar;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Tar;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using FileInfo = System.IO.FileInfo;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Export
{
   /// <summary>
   /// Container that writes everything to a single OVA archive
   /// </summary>
   internal class OvaExportContainer : ExportContainer, IDisposable
   {
      #region Constructors

      /// <summary>
      /// Allocates a container that will write a vApp to the specified 
      /// location as an OVA file
      /// </summary>
      /// <param name="destination">File to write the OVA to</param>
      /// <param name="name">Name of the virtual appliance/system</param>
      public OvaExportContainer(FileInfo destination, string name)
      {
         // All output goes first to a ".tmp" sibling and is moved onto the destination only in
         // CompleteExport, so a failed export never leaves a half-written archive under the final
         // name.
         _destination = destination;
         _name = name;
         _tempDestination = new FileInfo(_destination.FullName + ".tmp");
         _writer = new TarWriter(_tempDestination.Open(FileMode.Create, FileAccess.ReadWrite, FileShare.None));

         _manifest = new OvfManifest(name);
         _exportedFiles = new List<FileInfo>();
      }

      #endregion

      /// <summary>
      /// Writes the OVF descriptor 
      /// </summary>
      /// <param name="descriptor">Descriptor that will be written</param>
      /// <param name="leaseInfo">Current disk information (used to calculate descriptor size)</param>
      public void WriteDescriptor(string descriptor, HttpNfcLeaseInfo leaseInfo)
      {
         // The descriptor is written before the disk sizes are known, so its tar entry is reserved
         // 100 spaces larger than the draft. For example, a 4000-byte draft gets a 4100-byte entry
         // that the final descriptor must later fit into.
         StringBuilder paddedDescriptorBuilder = new StringBuilder(descriptor);
         paddedDescriptorBuilder.Append(' ', 100);
         _dummyDescriptor = paddedDescriptorBuilder.ToString();
         byte[] content = Encoding.UTF8.GetBytes(_dummyDescriptor);

         // The first entry is kept so CompleteExport can overwrite it in place. Its size fixes the
         // maximum length of the final descriptor.
         _firstEntry = _writer.PutNextEntry(_name + ".ovf", content.Length);
         _writer.Write(content, 0, content.Length);
         _writer.CloseEntry();
      }

      /// <summary>
      /// Exports all file items to the destination container
      /// </summary>
      /// <param name="leaseInfo">Information about the currently active lease</param>
      /// <param name="task">The task to periodically update on our progress</param>
      /// <param name="lease">The lease to periodically keep alive</param>
      /// <param name="fileInfos">A dictionary of file item info</param>
      /// <param name="descriptorResult">Result of the descriptor creation job on the server</param>
      public void ExportFileItems(HttpNfcLeaseInfo leaseInfo, ClientSideTask task, NfcLease lease, Dictionary<string, FileItemInfo> fileInfos, OvfCreateDescriptorResult descriptorResult)
      {
         // The archive itself is the only exported file reported; individual disks live inside it.
         _exportedFiles.Add(_destination);

         if (leaseInfo.DeviceUrl == null)
         {
            // Assume no disk
            return;
         }

         // Files are exported in the order the descriptor lists them, not in lease order, so the
         // archive entries follow the descriptor.
         XmlDocument descriptorCopy = new XmlDocument();
         descriptorCopy.PreserveWhitespace = true;
         descriptorCopy.LoadXml(descriptorResult.OvfDescriptor);

         // Find all the Files in the result
         string ovfNsUrl = "http://schemas.dmtf.org/ovf/envelope/1";
         string urlFromDescriptor = descriptorCopy.DocumentElement.NamespaceURI;
         // Older descriptors use a vendor namespace, either declared outright or implied by an
         // empty namespace with ovf:version "0.9". Any other case falls back to the DMTF
         // namespace.
         if (urlFromDescriptor == "http://www.evteto.com/schema/ovf/1/envelope")
         {
            ovfNsUrl = "http://www.evteto.com/schema/ovf/1/envelope";
         }
         else if (urlFromDescriptor == "")
         {
            // VirtualCenter 2.5 does not have a proper namespace on the OVF descriptor
            XmlAttribute ovfVersion = descriptorCopy.DocumentElement.Attributes["ovf:version"];
            // Throws if the unnamespaced root lacks an ovf:version attribute.
            if (ovfVersion.InnerText == "0.9")
            {
               ovfNsUrl = "http://www.evteto.com/schema/ovf/1/envelope";
            }
         }
         XmlNamespaceManager ovfNsManager = new XmlNamespaceManager(descriptorCopy.NameTable);
         ovfNsManager.AddNamespace("ovf", ovfNsUrl);

         XmlNodeList files = descriptorCopy.SelectNodes("//ovf:File", ovfNsManager);
         if (files != null)
         {
            foreach (XmlNode file in files)
            {
               if (file.Attributes == null)
                  continue;

               XmlAttribute nameAttr = file.Attributes["ovf:href"];
               // Throws if a lease key is missing from fileInfos. If no device matches the href,
               // deviceUrl is null and the next line throws.
               HttpNfcLeaseDeviceUrl deviceUrl = Array.Find(leaseInfo.DeviceUrl, item => fileInfos[item.Key].Name == nameAttr.Value);

               string fullUrl = OvfUtil.ExpandNfcUrl(deviceUrl.Url, lease.Client);

               ExportFileItem(fullUrl, fileInfos[deviceUrl.Key], lease, task);
            }
         }
      }

      private void ExportFileItem(string url, FileItemInfo fileItem, NfcLease lease, ClientSideTask task)
      {
         long size;
         WebRequest request = WebRequest.Create(url);
         using (WebResponse response = request.GetResponse())
         using (Stream responseStream = response.GetResponseStream())
         using (SimpleValidatingStream stream = new SimpleValidatingStream(responseStream, fileItem.Name))
         {
            // The entry is opened without a size because the stream length is unknown until the
            // copy finishes; PatchLastEntrySize fills it in afterwards.
            _writer.PutNextEntry(fileItem.Name);

            size = OvfUtil.CopyStream(stream, _writer, lease, task);

            // The hash is only final after Close, so it must come before AddToManifest.
            stream.Close();
            stream.AddToManifest(_manifest);
         }

         _writer.CloseEntry();

         _writer.PatchLastEntrySize(size);
         fileItem.Size = size;
      }

      /// <summary>
      /// Does cleaning up of the resources used by this object.  Uses 
      /// proper Dispose pattern.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      ~OvaExportContainer()
      {
         Dispose(false);
      }

      /// <summary>
      /// Idempotent. Deletes the temporary archive, so after a successful CompleteExport it finds
      /// nothing to delete, because the file has already been moved.
      /// </summary>
      public void Close()
      {
         if (_isClosed)
         {
            return;
         }

         _writer.Close();

         // remove this temporary file
         if (_tempDestination.Exists)
         {
            _tempDestination.Delete();
         }

         _isClosed = true;
      }

      public void CompleteExport(OvfCreateDescriptorResult descriptorResult, out List<FileInfo> exportedFiles, out OvfManifest manifest)
      {
         string realDescriptor = descriptorResult.OvfDescriptor;
         long realDescriptorLength = Encoding.UTF8.GetByteCount(realDescriptor);

         // If the final descriptor has outgrown the reserved space, a fallback drops ovf:size
         // attributes from the final descriptor to shrink it. This loses size information, but only in
         // that case.
         if (_firstEntry.Size < realDescriptorLength)
         {
            realDescriptor = RemoveFileSizes(realDescriptor);
            realDescriptorLength = Encoding.UTF8.GetByteCount(realDescriptor);
         }

         if (_firstEntry.Size < realDescriptorLength)
         {
            throw new UnexpectedErrorException(Strings.ViCore_OvaExportContainer_CompleteExport);
         }

         // Padding to exactly the reserved size keeps every later tar offset valid when the entry
         // is patched in place.
         byte[] paddedDescriptor = PadDescriptor(realDescriptor, _firstEntry.Size);
         _writer.PatchEntry(_firstEntry, paddedDescriptor);

         // The manifest hash is taken over the padded bytes, trailing spaces included, because
         // those are the bytes stored in the archive.
         HashAlgorithm hasher = SHA1.Create();
         hasher.TransformFinalBlock(paddedDescriptor, 0, paddedDescriptor.Length);
         string hashString = HashUtilities.GetHexStringFromBytes(hasher.Hash);
         _manifest.AddHash(_name + ".ovf", hashString);

         // The manifest must come last, after every hash including the descriptor's has been
         // added.
         WriteManifest();

         _writer.Close();

         // File.Move cannot overwrite, so any existing destination is deleted first.
         if (_destination.Exists)
         {
            _destination.Delete();
         }
         File.Move(_tempDestination.FullName, _destination.FullName);
         manifest = _manifest;
         exportedFiles = _exportedFiles;
      }

      private void WriteManifest()
      {
         byte[] content = Encoding.UTF8.GetBytes(_manifest.ToFileFormat());
         _firstEntry = _writer.PutNextEntry(_name + ".mf", content.Length);
         _writer.Write(content, 0, content.Length);
         _writer.CloseEntry();
      }

      private static string RemoveFileSizes(string descriptor)
      {
         XmlDocument doc = new XmlDocument();
         doc.PreserveWhitespace = true;
         doc.LoadXml(descriptor);

         XmlNodeList allElements = doc.SelectNodes("//*");
         if (allElements != null)
         {
            foreach (XmlNode node in allElements)
            {
               // Matches on the qualified name "File", so only unprefixed File elements are
               // affected.
               if (node.Name == "File" && node.Attributes != null)
               {
                  XmlAttribute fileSizeAttribute = node.Attributes["ovf:size"];
                  if (fileSizeAttribute != null)
                  {
                     node.Attributes.Remove(fileSizeAttribute);
                  }
               }
            }
         }

         return doc.OuterXml;
      }

      private static byte[] PadDescriptor(string descriptor, long newSize)
      {
         byte[] rawDescriptor = Encoding.UTF8.GetBytes(descriptor);
         // newSize must be at least the encoded length, or Array.Copy throws. CompleteExport
         // checks this beforehand.
         byte[] paddedDescriptor = new byte[newSize];
         Array.Copy(rawDescriptor, paddedDescriptor, rawDescriptor.Length);

         for (int i = rawDescriptor.Length; i < paddedDescriptor.Length; i++)
         {
            paddedDescriptor[i] = 0x20; //space
         }

         return paddedDescriptor;
      }

      #region Private implementation

      /// <summary>
      /// Only managed cleanup happens when disposing; the finalizer path does nothing, because the
      /// writer may already be finalized.
      /// </summary>
      private void Dispose(bool disposing)
      {
         if (!_disposed)
         {
            if (disposing)
            {
               Close();
            }
            _disposed = true;
         }
      }

      #endregion

      private readonly FileInfo _destination;
      private readonly string _name;
      private readonly TarWriter _writer;
      private TarEntry _firstEntry;
      private string _dummyDescriptor;
      private readonly FileInfo _tempDestination;
      private bool _isClosed;
      private bool _disposed;
      private readonly OvfManifest _manifest;
      private readonly List<FileInfo> _exportedFiles;
   }
}
