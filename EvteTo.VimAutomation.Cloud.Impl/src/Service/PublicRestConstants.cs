namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// Constants of the public REST API.
   /// </summary>
   internal static class PublicRestConstants
   {
      /// <summary>Media types of the API's resources.</summary>
      internal static class MediaType
      {
         public const string ADMIN_USER = "application/vnd.evteto.admin.user+xml";
         public const string ADMIN_GROUP = "application/vnd.evteto.admin.group+xml";
      }
   }
}
