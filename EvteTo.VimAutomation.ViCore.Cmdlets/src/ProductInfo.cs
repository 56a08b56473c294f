internal class ProductInfo
{
   // Getting this value should be kept as simple as possible
   // as we want to have this file hard coded 
   public const string BuildNumber = "793489";
   public const string ProductBuildNumber = "5000";
   public const string ProductVersionNumber = "5.1.0";
   /// <summary>
   /// Derived at compile time, for example "5.1.0" + "." + "5000" gives "5.1.0.5000".
   /// </summary>
   public const string VersionNumber = ProductVersionNumber + "." + ProductBuildNumber;

   #region Product names

   public const string PowerCLIProductName = "vSphere PowerCLI";
   /// <summary>
   /// Format placeholders {0} to {3} must be filled by the caller in order: major, minor, release,
   /// build.
   /// </summary>
   public const string PowerCLIFriendlyVersion =
      ("EvteTo " + PowerCLIProductName + " " + "{0}.{1} Release {2} build {3}");
   public const string VClientProductName = "vSphere Client";
   public const string VSphereProductName = "vSphere";
   #endregion
}
