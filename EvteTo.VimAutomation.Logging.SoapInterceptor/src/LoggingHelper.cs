/*
 * Buffers log text in a temporary file that is deleted when its stream closes, with one writer and
 * one reader sharing the same FileStream. WriteLog appends only between StartLogging and
 * StopLogging. ReadLog flushes the writer and returns up to 8192 characters, starting from the
 * byte offset where the last read stopped. One lock guards all static state, so writes and reads
 * never interleave their seeks.
 */
using System.Runtime.CompilerServices;
using System.IO;
using System;

namespace EvteTo.VimAutomation.Logging.SoapInterceptor {
   public class LoggingHelper: IDisposable {
      private const int STREAM_BUFFER_SIZE = 65536;

      static LoggingHelper() {
         // Create a new temporary writer and reader on a shared backing stream.
         String tempFileName = Path.GetTempFileName();

         // Note that we are using DeleteOnClose for the backing buffer stream, and not the StreamWriter or StreamReader.
         FileStream fileStream = new FileStream(
            tempFileName, 
            FileMode.Create, 
            FileAccess.ReadWrite, 
            FileShare.None, 
            STREAM_BUFFER_SIZE, 
            FileOptions.DeleteOnClose);
      
         s_logWriter = new StreamWriter(fileStream);
         s_logReader = new StreamReader(fileStream);
         s_readerPossition = 0;         
      } 


      public static void WriteLog(String entry) {
         lock(s_lock) {
            if(s_shouldLog) {
               // The reader moves the shared stream position, so each write must seek back to the
               // end first.
               s_logWriter.BaseStream.Seek(0, SeekOrigin.End);
               s_logWriter.Write(entry);
            }
         }
      }

      public static String ReadLog() {
         lock (s_lock) {
            s_logWriter.Flush();

            // Seek to last read position
            s_logReader.BaseStream.Seek(s_readerPossition, SeekOrigin.Begin);
            // Drops characters the reader buffered from an earlier position; without this, stale
            // text would follow the seek.
            s_logReader.DiscardBufferedData();

            Char[] readBuffer = new Char[READ_BUFFER_SIZE];
            Int32 readCount = s_logReader.Read(readBuffer, 0, READ_BUFFER_SIZE);

            String stringResult = new String(readBuffer, 0, readCount);

            // Stream offsets are in bytes, so ten characters, one of them two bytes long, advance
            // the offset by 11.
            s_readerPossition += s_logWriter.Encoding.GetByteCount(readBuffer, 0, readCount);

            // Crude clear
            if (readCount < READ_BUFFER_SIZE) {
               s_logReader.BaseStream.SetLength(0);
               s_readerPossition = 0;
            }

            return stringResult;
         }
      }

      public static void StartLogging() {
         lock(s_lock) {
            s_shouldLog = true;
         }
      }

      public static void StopLogging() {
         lock (s_lock) {
            s_shouldLog = false;
         }
      }

      /// <summary>
      /// Closing the writer closes the shared FileStream, which deletes the temporary file.
      /// </summary>
      public void Dispose() {
         s_logWriter.Close();
      }

      private static readonly Int32 READ_BUFFER_SIZE = 8192;

      private static Boolean s_shouldLog = false;
      private static readonly StreamWriter s_logWriter;
      private static readonly StreamReader s_logReader;
      private static Int64 s_readerPossition;
      private static readonly Object s_lock = new Object();
   }
}
