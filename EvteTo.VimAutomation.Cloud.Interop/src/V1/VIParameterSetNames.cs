namespace EvteTo.VimAutomation.Cloud.Interop.V1
{
   /// <summary>
   /// Names of cloud cmdlet parameters, as error messages name them.
   /// </summary>
   public static class VIParameterSetNames
   {
      public const string Catalog = "Catalog";
      public const string OrgVdc = "OrgVdc";
      public const string Entity = "Entity";
      public const string User = "User";
   }
}
