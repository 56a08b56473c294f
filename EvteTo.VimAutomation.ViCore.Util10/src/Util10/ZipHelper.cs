using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Reads zip archives (patch bundles).
   /// </summary>
   public static class ZipHelper
   {
      public static void UnzipAllContentsToFolder(string zipFilePath, string folder)
      {
         new FastZip().ExtractZip(zipFilePath, folder, null);
      }

      /// <summary>
      /// The content of the archive's file of the given name (in any folder of the archive).
      /// </summary>
      public static MemoryStream UnzipFileToMemoryStream(string zipFilePath, string fileName)
      {
         using (ZipFile zip = new ZipFile(zipFilePath))
         {
            foreach (ZipEntry entry in zip)
            {
               if (entry.IsFile && string.Equals(Path.GetFileName(entry.Name), fileName, StringComparison.OrdinalIgnoreCase))
               {
                  MemoryStream result = new MemoryStream();
                  using (Stream stream = zip.GetInputStream(entry))
                  {
                     stream.CopyTo(result);
                  }
                  result.Position = 0;
                  return result;
               }
            }
         }
         throw new FileNotFoundException(string.Format("The archive '{0}' holds no file '{1}'.", zipFilePath, fileName), fileName);
      }
   }
}
