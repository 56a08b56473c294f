/*
 * Holds build, version and product name constants as compile-time strings for use inside this
 * assembly.
 */
using System.Xml.Serialization;

internal class ProductInfo
{
   public const string BuildNumber = "793505";
   public const string ProductBuildNumber = "521";
   public const string ProductVersionNumber = "1.5.0";
   public const string VersionNumber = "1.5.0.521";
   
   public const string PowerCLIProductName = "vSphere PowerCLI";
   public const string VClientProductName = "vSphere Client";
   public const string VSphereProductName = "vSphere";
}
