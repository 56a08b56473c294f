using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Splits a cmdlet's input objects by the connection in their Uid. Without input objects the work
   /// goes to each given (or default) connection; when no connection is needed
   /// (requiresConnection false) and there is none, it runs once without one.
   /// </summary>
   public class ConnectionDispatchHelper
   {
      private readonly BaseCmdlet.WriteNonTerminatingErrorDelegate _writeNonTerminatingError;
      private readonly bool _requiresConnection;

      public ConnectionDispatchHelper(BaseCmdlet.WriteNonTerminatingErrorDelegate writeNonTerminatingError, bool requiresConnection = true)
      {
         _writeNonTerminatingError = writeNonTerminatingError;
         _requiresConnection = requiresConnection;
      }

      /// <summary>
      /// Whether the cmdlet's Id values given as Uids are reduced to the object ids they end in (on by
      /// default; cmdlets whose ids are no plain object ids turn it off).
      /// </summary>
      public bool SimplifyIds { get; set; } = true;

      /// <summary>
      /// The ids with each Uid reduced to the id in its last RDN when SimplifyIds is on.
      /// </summary>
      public string[] SimplifyIdList(string[] ids)
      {
         if (!SimplifyIds || ids == null)
         {
            return ids;
         }
         return ids.Select(id => DistinguishedName.IsDistinguishedName(id) ? DistinguishedName.GetRdnValue(id) : id).ToArray();
      }

      /// <summary>
      /// Pairs of connection (null: none) and its objects (null when the cmdlet gave none).
      /// </summary>
      public virtual List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>> Dispatch(
         IList<VIObjectCoreInterop> moList, List<VIConnection> connectionList, System.Func<List<VIConnection>> getDefaultConnectionList)
      {
         List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>> result = new List<KeyValuePair<VIConnection, List<VIObjectCoreInterop>>>();
         if (moList != null && moList.Count > 0)
         {
            Dictionary<string, List<VIObjectCoreInterop>> byConnection = new Dictionary<string, List<VIObjectCoreInterop>>();
            List<string> order = new List<string>();
            foreach (VIObjectCoreInterop mo in moList)
            {
               if (mo == null)
               {
                  continue;
               }
               string connectionId = DistinguishedName.IsDistinguishedName(mo.Uid) ? DistinguishedName.GetConnectionDn(mo.Uid) : DistinguishedName.LocalRootDn;
               List<VIObjectCoreInterop> list;
               if (!byConnection.TryGetValue(connectionId, out list))
               {
                  list = new List<VIObjectCoreInterop>();
                  byConnection.Add(connectionId, list);
                  order.Add(connectionId);
               }
               list.Add(mo);
            }
            foreach (string connectionId in order)
            {
               VIConnection connection = connectionList != null
                  ? connectionList.FirstOrDefault(c => c != null && c.Id == connectionId)
                  : null;
               if (connection == null && connectionList != null && connectionId != DistinguishedName.LocalRootDn)
               {
                  foreach (VIObjectCoreInterop mo in byConnection[connectionId])
                  {
                     _writeNonTerminatingError(new VimException("Core_ConnectionDispatchHelper_ObjectNotOnServer",
                        ErrorCategory.InvalidArgument,
                        string.Format("The object '{0}' is not on any of the specified servers.", mo.Uid),
                        VimExceptionSeverity.NonTerminating, mo));
                  }
                  continue;
               }
               if (connection == null)
               {
                  connection = CoreServiceFactory.CoreService.ConnectionService.GetConnection(connectionId);
               }
               if (connection == null && connectionId != DistinguishedName.LocalRootDn)
               {
                  foreach (VIObjectCoreInterop mo in byConnection[connectionId])
                  {
                     _writeNonTerminatingError(new VimException("Core_ConnectionDispatchHelper_ServerNotConnected",
                        ErrorCategory.NotConnected,
                        string.Format("The server of the object '{0}' is not connected.", mo.Uid),
                        VimExceptionSeverity.NonTerminating, mo, null, null, connectionId));
                  }
                  continue;
               }
               result.Add(new KeyValuePair<VIConnection, List<VIObjectCoreInterop>>(connection, byConnection[connectionId]));
            }
            return result;
         }

         List<VIConnection> connections = connectionList ?? getDefaultConnectionList();
         List<VIObjectCoreInterop> objects = moList == null ? null : new List<VIObjectCoreInterop>();
         if (connections == null || connections.Count == 0)
         {
            if (_requiresConnection)
            {
               MessageHelper.ThrowNotConnectedError();
            }
            result.Add(new KeyValuePair<VIConnection, List<VIObjectCoreInterop>>(null, objects));
            return result;
         }
         foreach (VIConnection connection in connections)
         {
            result.Add(new KeyValuePair<VIConnection, List<VIObjectCoreInterop>>(connection, objects));
         }
         return result;
      }
   }
}
