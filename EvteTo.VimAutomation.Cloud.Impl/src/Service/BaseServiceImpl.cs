namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   /// <summary>
   /// Base of the services of one client: each service works on the connection of its client.
   /// </summary>
   internal abstract class BaseServiceImpl
   {
      /// <summary>Name of the provider's organization.</summary>
      protected const string SystemOrganizationName = CIApiConstants.SystemOrganizationName;

      private readonly CIClientImpl _client;

      protected BaseServiceImpl(CIClientImpl client)
      {
         _client = client;
      }

      protected CIClientImpl Client
      {
         get { return _client; }
      }

      /// <summary>Whether the user of the connection is a system administrator.</summary>
      protected bool IsSysAdmin
      {
         get { return _client.ConnectivityService.IsSysAdmin(); }
      }
   }
}
