/*
 * Defines what an export destination offers: writing the OVF descriptor text, exporting the
 * lease's file items under a client-side task, and finishing by returning the written files and an
 * OvfManifest; being IDisposable, it is disposed when no longer used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing;
using FileInfo = System.IO.FileInfo;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Export
{
   /// <summary>
   /// Destination of a vApp export (a folder of OVF files or one OVA archive).
   /// </summary>
   internal interface ExportContainer : IDisposable
   {
      void WriteDescriptor(string descriptor, HttpNfcLeaseInfo leaseInfo);

      void ExportFileItems(HttpNfcLeaseInfo leaseInfo, ClientSideTask task, NfcLease lease, Dictionary<string, FileItemInfo> fileInfos, OvfCreateDescriptorResult descriptorResult);

      /// <summary>
      /// Both results come back as out parameters; the manifest holds one SHA1 hash per file name
      /// and renders as .mf text.
      /// </summary>
      void CompleteExport(OvfCreateDescriptorResult descriptorResult, out List<FileInfo> exportedFiles, out OvfManifest manifest);
   }
}
