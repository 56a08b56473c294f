/// <summary>
/// Holds compile-time constant strings for build and version numbers and product names.
/// PowerCLIFriendlyVersion is a composite format string that takes four arguments: two version
/// parts, a release and a build.
/// </summary>
internal class ProductInfo
{
   public const string BuildNumber = "793489";
   public const string ProductBuildNumber = "5000";
   public const string ProductVersionNumber = "5.1.0";
   public const string VersionNumber = "5.1.0.5000";

   public const string PowerCLIProductName = "vSphere PowerCLI";
   public const string PowerCLIFriendlyVersion = "EvteTo vSphere PowerCLI {0}.{1} Release {2} build {3}";
   public const string VClientProductName = "vSphere Client";
   public const string VSphereProductName = "vSphere";
}
