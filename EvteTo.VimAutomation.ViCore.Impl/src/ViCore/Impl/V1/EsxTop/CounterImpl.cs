/*
 * Describes one counter on a connection: its name and field descriptors. Its uid is the connection
 * id with a "Counter" RDN holding the name. Server is resolved from the client manager on every
 * read rather than stored. ToString shows the name.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxTop;
using EvteTo.VimAutomation.Sdk.Types.V1;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxTop
{
   #region Counter

   public class CounterImpl : CounterInterop
   {
      #region Private members

      private readonly string _connectionId;
      private readonly string _name;
      private readonly string _uid;
      /// <summary>
      /// Field descriptors, kept as the caller's array reference without copying.
      /// </summary>
      private readonly CounterInfoField[] _fields;
      #endregion Private members

      #region Constructors

      internal CounterImpl(string connectionId, string name, CounterInfoField[] fields)
	   {
         _connectionId = connectionId;
         _name = name;
         // Counters with the same name on the same connection get the same uid, because the name
         // is the only RDN added.
         _uid = DistinguishedName.AppendRdn(connectionId, "Counter", _name);
         _fields = fields;
      }

      #endregion Constructors

      #region Public properties

      /// <summary>
      /// Looked up each time through the connection id. The result reflects the client manager's
      /// current state and may differ between reads.
      /// </summary>
      public VIServer Server
      {
         get
         {
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId);
         }
      }

      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public string Uid
      {
         [DebuggerStepThrough]
         get { return _uid; }
      }

      public CounterInfoField[] Fields
      {
         [DebuggerStepThrough]
         get { return _fields; }
      }
      #endregion Public properties

      #region Overridden Object Methods

      /// <summary>
      /// Returns a string representation of this object.
      /// </summary>
      /// <returns>Name</returns>
      public override string ToString()
      {
         return _name;
      }

      #endregion
   }
   #endregion Counter
}
