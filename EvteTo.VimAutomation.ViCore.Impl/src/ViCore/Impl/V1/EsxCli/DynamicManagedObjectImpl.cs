using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   /// <summary>
   /// Represents a dynamic managed object instance.
   /// </summary>
   public class DynamicManagedObjectImpl : DynamicManagedObjectInterop
   {
      /// <summary>
      /// Object ID
      /// </summary>
      protected readonly string _id;

      private readonly string _uid;

      /// <summary>
      /// Connection id of the vClient session on which the object was retrieved.
      /// </summary>
      protected readonly string _connectionId;

      /// <summary>
      /// Id of the Dynamic Type Manager (DTM).
      /// </summary>
      protected readonly string _dtmId;

      /// <summary>
      /// The Uid is the connection name with a DynamicManagedObject part for id appended, and is
      /// fixed at construction.
      /// </summary>
      internal DynamicManagedObjectImpl(string id, string connectionId, string dtmId)
      {
         _id = id;
         _uid = DistinguishedName.AppendRdn(connectionId, "DynamicManagedObject", id);
         _connectionId = connectionId;
         _dtmId = dtmId;
      }

      /// <summary>
      /// Object ID
      /// </summary>
      public string Id
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _id; }
      }

      /// <summary>
      /// Object UID
      /// </summary>
      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }
      
      /// <summary>
      /// VimClient which provides transport to the vSphere web service API.
      /// </summary>
      protected VimClient Client
      {
         // Looked up again on each read, so the client comes from whatever connection currently
         // has this connection id.
         [System.Diagnostics.DebuggerStepThrough]
         get { return (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }
      
      /// <summary>
      /// Invokes an operation on the object.
      /// </summary>
      /// <param name="name">Name of the operation.</param>
      /// <param name="parameters">Parameters of the operation (name/value pairs).</param>
      /// <returns>The return value of the operation. Null if no return value.</returns>
      public object InvokeOperation(string name, System.Collections.IDictionary parameters)
      {
          // Operations run through the dynamic type manager service for this connection, using the
          // stored manager id and object id.
          var dtmService = (DynamicTypeManagerServiceImpl)ViCoreServiceFactory.ViCoreService.GetClientService(Client, typeof(DynamicTypeManagerService));
          return dtmService.InvokeOperation(_dtmId, _id, name, parameters);
      }

      /// <summary>
      /// Returns the object id.
      /// </summary>
      /// <returns>Object id</returns>
      public override string ToString()
      {
         return _id;
      }

   }
}
