using System;
using System.Reflection;

namespace EvteTo.VimAutomation.Sdk.Types.V1
{
   /// <summary>
   /// The product's name and version numbers, as the assembly's attributes give them.
   /// </summary>
   public static class Appinfo
   {
      private static readonly Assembly s_assembly = typeof(Appinfo).Assembly;

      public static string PowerCLIProductName
      {
         get
         {
            AssemblyProductAttribute product = s_assembly.GetCustomAttribute<AssemblyProductAttribute>();
            return product != null ? product.Product : s_assembly.GetName().Name;
         }
      }

      /// <summary>
      /// "major.minor.build" of the assembly version.
      /// </summary>
      public static string ProductVersionNumber
      {
         get { return s_assembly.GetName().Version.ToString(3); }
      }

      /// <summary>
      /// The revision of the assembly version.
      /// </summary>
      public static string ProductBuildNumber
      {
         get { return s_assembly.GetName().Version.Revision.ToString(); }
      }

      /// <summary>
      /// The last number of the file version (the product build number when there is none).
      /// </summary>
      public static string BuildNumber
      {
         get
         {
            AssemblyFileVersionAttribute fileVersion = s_assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            Version version;
            return fileVersion != null && Version.TryParse(fileVersion.Version, out version) && version.Revision >= 0
               ? version.Revision.ToString() : ProductBuildNumber;
         }
      }
   }
}
