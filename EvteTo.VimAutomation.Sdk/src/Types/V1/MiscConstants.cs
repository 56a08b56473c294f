namespace EvteTo.VimAutomation.Sdk.Types.V1
{
   public static class MiscConstants
   {
      /// <summary>
      /// Keys of the RDNs of distinguished names.
      /// </summary>
      public static class NamingAttributes
      {
         /// <summary>
         /// Names a server object by its id ("Type-Value").
         /// </summary>
         public const string OID = "OID";
      }
   }
}
