/*
 * Core component service that creates one client manager per instance and exposes a null-values
 * collection held in a static field, so every instance returns the same object.
 */
using EvteTo.VimAutomation.Cloud.Interop.Service.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   public class CICoreServiceImpl : CICoreServiceInterop
   {
      readonly private ClientManager _clientManager;


      public ClientManager ClientManager
      {
         get { return _clientManager; }
      }

      public string Name
      {
         get { return "CICoreService"; }
      }

      public CICoreServiceImpl()
      {
         // ConnectivityServiceImpl reaches this manager through CIServiceFactory.CICoreService to
         // build client connection ids.
         _clientManager = new ClientManagerImpl();
      }

      /// <summary>The null values of this component service.</summary>
      public NullValues NullValues
      {
         get { return _nullValues; }
      }

      /// <summary>The collection of null values of this component service.</summary>
      static private NullValues _nullValues = new NullValuesImpl();   }
}
