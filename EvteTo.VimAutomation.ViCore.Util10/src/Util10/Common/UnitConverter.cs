/*
 * Static size and frequency conversions; each nullable overload passes null through and otherwise
 * calls its plain overload.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Util10.Common
{
   /// <summary>
   /// Converts sizes (byte, KB, MB, GB: powers of 1024) and frequencies (MHz, GHz: powers of 1000).
   /// </summary>
   public static class UnitConverter
   {
      /// <summary>
      /// Sizes use 1024 per step; the frequency methods write 1000 inline instead of using this
      /// constant.
      /// </summary>
      private const decimal Kilo = 1024m;

      public static decimal ConvertMBToGB(decimal mb)
      {
         return mb / Kilo;
      }

      public static decimal? ConvertMBToGB(decimal? mb)
      {
         return mb.HasValue ? ConvertMBToGB(mb.Value) : (decimal?)null;
      }

      public static long ConvertGBToMB(decimal gb)
      {
         // Rounds to a whole MB with Math.Round's default to-even rounding: 1.5 GB gives 1536, and
         // 0.00146484375 GB (1.5 MB) gives 2.
         return (long)Math.Round(gb * Kilo);
      }

      public static long? ConvertGBToMB(decimal? gb)
      {
         return gb.HasValue ? ConvertGBToMB(gb.Value) : (long?)null;
      }

      public static decimal ConvertKBToGB(decimal kb)
      {
         // Divides by 1048576, so 1048576 KB gives 1 GB.
         return kb / (Kilo * Kilo);
      }

      public static long ConvertGBToKB(decimal gb)
      {
         return (long)Math.Round(gb * Kilo * Kilo);
      }

      public static decimal ConvertByteToMB(decimal bytes)
      {
         return bytes / (Kilo * Kilo);
      }

      public static decimal ConvertByteToGB(decimal bytes)
      {
         return bytes / (Kilo * Kilo * Kilo);
      }

      public static double ConvertMhzToGhz(double mhz)
      {
         return mhz / 1000;
      }

      public static double? ConvertMhzToGhz(double? mhz)
      {
         return mhz.HasValue ? ConvertMhzToGhz(mhz.Value) : (double?)null;
      }

      public static int ConvertGigaherzToIntMegaherz(double ghz)
      {
         // Rounds to whole MHz: 2.4 GHz gives 2400.
         return (int)Math.Round(ghz * 1000);
      }

      public static int ConvertGigabyteToIntMegabyte(decimal gb)
      {
         // Takes the long result of ConvertGBToMB and casts it to int.
         return (int)ConvertGBToMB(gb);
      }
   }
}
