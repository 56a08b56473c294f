using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.Cloud.Commands.Util
{
   public abstract class CICmdletWorker : CmdletWorker
   {
      /// <summary>
      /// The client is resolved once, at construction, from the connection id. It may be null, and
      /// the connection check below allows for that.
      /// </summary>
      private readonly CIClient _client;
      
      protected CICmdletWorker(ThreadSafeList outputSink, string connectionId, IList<CIObjectCoreInterop> moList) 
         : base(outputSink, connectionId, CommonUtil.UpcastList<CIObjectCoreInterop, VIObjectCoreInterop>(moList))
      {
         _client = CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(ConnectionId);
      }

      /// <summary>
      /// The connection instance for this worker.
      /// </summary>
      protected virtual CIClient Client
      {
          [DebuggerStepThrough]
          get { return _client; }
      }

      /// <summary>
      /// Calls the real DoWork() method with a typed moList argument.
      /// </summary>
      protected override sealed List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Connectivity is asserted before every unit of work, so a dropped session fails here
         // rather than inside the derived worker.
         if (Client != null)
         {
            Client.ConnectivityService.AssertIsConnected();
         }
         return DoWork(CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList));
      }

      /// <summary>
      /// Derived classes will override this method to provide the actual command work.
      /// </summary>
      protected abstract List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList);
   }
}
