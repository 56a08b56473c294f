/*
 * Represents the EsxCli entry point for one host on one connection. Its uid is the host uid with
 * an "EsxCli" RDN appended. EsxCliElementImpl reads that RDN back to address the service. The type
 * manager is supplied by the caller and exposed unchanged. A VMHost object is built once from the
 * host uid alone.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCliImpl

   public class EsxCliImpl : EsxCliInterop
   {
      #region Private members
      // FQDN of EsxCli instance
      private readonly string _uid;

      /// <summary>
      /// Host uid as passed in. It is kept separately because _uid wraps it with the EsxCli RDN.
      /// </summary>
      private readonly string _vmhostUid;

      private readonly string _connectionId;

      // TypeManager is using to build the content of EsxCli
      private readonly Types.V1.EsxCli.DynamicTypeManager _typeManager;

      /// <summary>
      /// Built once in the constructor from the uid only. It is not refreshed if the host changes
      /// later.
      /// </summary>
      private readonly Types.V1.Inventory.VMHost _vmHost;
      #endregion Private members

      #region Constructors

      internal EsxCliImpl(string id, string connectionId, string hostUid, Types.V1.EsxCli.DynamicTypeManager typeManager)
      {
         _connectionId = connectionId;
         // With id "x", the uid becomes the host uid extended by an EsxCli RDN whose value is "x".
         // That value is what elements later pass to the service.
         _uid = DistinguishedName.AppendRdn(hostUid, "EsxCli", id);
         _typeManager = typeManager;
         _vmhostUid = hostUid;
         _vmHost = new VMHostImpl(_vmhostUid);
      }
      #endregion Constructors

      #region Public properties

      public string Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      public VMHost VMHost
      {
         [DebuggerStepThrough]
         get { return _vmHost; }
      }

      #endregion Public properties

      #region Protected methods

      /// <summary>
      /// Resolved from the client manager on each access, with no caching, and cast to VimClient.
      /// </summary>
      protected VimClient VimClient
      {
         [DebuggerStepThrough]
         get { return (VimClient)ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }
      #endregion

      #region Implementation of EsxCli

      /// <summary>
      /// Returns the manager passed to the constructor, which is used to build the content of this
      /// EsxCli.
      /// </summary>
      public DynamicTypeManager TypeManager
      {
         [DebuggerStepThrough]
         get { return _typeManager; }
      }
      #endregion
   }
   #endregion EsxCliImpl
}
