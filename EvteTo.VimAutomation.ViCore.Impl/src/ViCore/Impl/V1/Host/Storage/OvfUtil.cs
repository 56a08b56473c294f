using System;
using System.IO;
using System.Text;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using SdkClientSideTaskImpl = EvteTo.VimAutomation.Sdk.Util10.Task.ClientSideTaskImpl;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   /// <summary>
   /// Stream helpers of the OVF import and export over an NFC lease.
   /// </summary>
   internal static class OvfUtil
   {
      private const int BUFFER_SIZE = 64 * 1024;

      /// <summary>
      /// Copies the source to the end into the destination, reporting the progress to the lease
      /// and the task. Returns the number of bytes copied.
      /// </summary>
      public static long CopyStream(Stream source, Stream destination, NfcLease lease, ClientSideTask task)
      {
         var buffer = new byte[BUFFER_SIZE];
         long total = 0;
         long unreported = 0;
         int read;
         while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
         {
            destination.Write(buffer, 0, read);
            total += read;
            unreported += read;
            if (unreported >= 1024 && lease != null)
            {
               lease.ReportDataProgress(unreported / 1024);
               unreported %= 1024;
               var taskImpl = task as SdkClientSideTaskImpl;
               if (taskImpl != null)
               {
                  taskImpl.SetPercentComplete(lease.PercentComplete);
               }
            }
         }
         return total;
      }

      /// <summary>
      /// Device URLs of a lease name the host as "*": puts in the host of the client's server
      /// (ServerUri is "port@host").
      /// </summary>
      public static string ExpandNfcUrl(string url, VimClient client)
      {
         if (url == null || client == null || client.ServerUri == null)
         {
            return url;
         }
         string host = client.ServerUri.Substring(client.ServerUri.IndexOf('@') + 1);
         return url.Replace("://*", "://" + host);
      }

      /// <summary>
      /// Reads the rest of the stream as UTF-8 text; the stream stays open.
      /// </summary>
      public static string ReadString(Stream stream)
      {
         var reader = new StreamReader(stream, Encoding.UTF8);
         return reader.ReadToEnd();
      }
   }
}
