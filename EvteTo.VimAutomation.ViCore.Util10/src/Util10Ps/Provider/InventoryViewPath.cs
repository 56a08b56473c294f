using System;
using System.Linq;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.Provider
{
   /// <summary>
   /// Paths of the inventory provider: segments separated by "\", starting with "\"; "\" alone is
   /// the root.
   /// </summary>
   public static class InventoryViewPath
   {
      public const string Separator = "\\";

      /// <summary>
      /// The path with "/" turned into "\", one separator between segments, a leading separator and
      /// no trailing one.
      /// </summary>
      public static string Normalize(string path)
      {
         return Separator + string.Join(Separator, Tokenize(path));
      }

      /// <summary>
      /// The segments joined after the base path (none: null).
      /// </summary>
      public static string Create(string basePath, string[] segments)
      {
         string[] parts = Tokenize(basePath).Concat((segments ?? new string[0]).SelectMany(Tokenize)).ToArray();
         return Separator + string.Join(Separator, parts);
      }

      public static string[] Tokenize(string path)
      {
         if (path == null)
         {
            return new string[0];
         }
         return path.Replace('/', '\\').Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
      }

      /// <summary>
      /// Whether child is below parent (or, with includeSelf, the same path).
      /// </summary>
      public static bool IsParentChild(string parent, string child, bool includeSelf)
      {
         string[] parentTokens = Tokenize(parent);
         string[] childTokens = Tokenize(child);
         if (childTokens.Length < parentTokens.Length || (!includeSelf && childTokens.Length == parentTokens.Length))
         {
            return false;
         }
         for (int i = 0; i < parentTokens.Length; i++)
         {
            if (!string.Equals(parentTokens[i], childTokens[i], StringComparison.OrdinalIgnoreCase))
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// The part of path below basePath ("\" when they are the same).
      /// </summary>
      public static string GetRelativePath(string path, string basePath)
      {
         return Separator + string.Join(Separator, Tokenize(path).Skip(Tokenize(basePath).Length));
      }

      /// <summary>
      /// The path without its last segments given by relativePath.
      /// </summary>
      public static string GetBasePath(string path, string relativePath)
      {
         string[] tokens = Tokenize(path);
         int keep = Math.Max(0, tokens.Length - Tokenize(relativePath).Length);
         return Separator + string.Join(Separator, tokens.Take(keep));
      }
   }
}
