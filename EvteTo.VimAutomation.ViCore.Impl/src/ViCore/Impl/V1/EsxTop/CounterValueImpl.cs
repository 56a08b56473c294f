/*
 * Links a counter name to a connection. Server is resolved through the client manager each time it
 * is read.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxTop
{
   #region CounterValue

   public class CounterValueImpl : CounterValueInterop
   {
      #region Private members
      private readonly string _connectionId;
      private readonly string _counter;
      #endregion Private members

      #region Constructors

      internal CounterValueImpl(string connectionId, string counter)
      {
         _connectionId = connectionId;
         // Holds the counter as a plain name string, not as a CounterImpl object.
         _counter = counter;
      }
      #endregion Constructors
                   
      #region Public properties
      /// <summary>
      /// Not cached: each read asks the client manager for the server that currently owns the
      /// connection id.
      /// </summary>
      public VIServer Server
      {
         get
         {
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId);
         }
      }

      public string Counter
      {
         [DebuggerStepThrough]
         get { return _counter; }
      }
      #endregion Public properties
   }
   #endregion CounterValue
}
