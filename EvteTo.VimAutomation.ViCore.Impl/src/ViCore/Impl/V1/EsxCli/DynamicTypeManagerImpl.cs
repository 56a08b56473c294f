/*
 * Wraps a dynamic type manager object on one connection so that its instance and type queries go
 * to that connection's DynamicTypeManagerService. Every query passes this object's own id as the
 * manager id, next to the caller's argument. CreateDynamicManagedObject makes sibling dynamic
 * objects on the same connection, each handed this manager's id.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region DynamicTypeManagerImpl

   public class DynamicTypeManagerImpl : DynamicManagedObjectImpl,
      DynamicTypeManagerInterop
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="DynamicTypeManagerImpl"/> class.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="connectionId">The connection id.</param>
      internal DynamicTypeManagerImpl(string id, string connectionId)
         : base(id, connectionId, id)
      {
      }
      #endregion Constructors

      #region Public methods

      public MoInstanceDescriptor[] QueryMoInstances(string id)
      {
         // The service is fetched again on every call, through the Client resolved by the base
         // class, and cast to the concrete implementation. If the factory returned a different
         // type, the cast would throw InvalidCastException.
         DynamicTypeManagerServiceImpl dynamicTypeManagerService = (DynamicTypeManagerServiceImpl)
            ViCoreServiceFactory.ViCoreService.GetClientService(Client, typeof(DynamicTypeManagerService));
         // _id names this manager to the service, while id names the instance being asked about.
         return dynamicTypeManagerService.QueryMoInstances(_id, id);
      }

      public IDictionary<string, object> QueryTypeInfo(string typeSubstring)
      {
         DynamicTypeManagerServiceImpl dynamicTypeManagerService = (DynamicTypeManagerServiceImpl)
            ViCoreServiceFactory.ViCoreService.GetClientService(Client, typeof(DynamicTypeManagerService));
         return dynamicTypeManagerService.QueryTypeInfo(_id, typeSubstring);
      }

      public DynamicManagedObject CreateDynamicManagedObject(string id)
      {
         // The new object shares this connection and records this manager's id as its third
         // constructor argument, where the constructor above passes the object's own id.
         return new DynamicManagedObjectImpl(id, _connectionId, _id);
      }
      #endregion Public methods
   }

   #endregion
}
