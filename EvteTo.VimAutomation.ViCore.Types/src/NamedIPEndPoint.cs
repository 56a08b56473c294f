using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents a server's network endpoint using a host name or URL and a port number.
   /// </summary>
   public class NamedIPEndPoint
   {
      #region Public properties / Constructor

      /// <summary>
      /// Gets the host name or URL of the endpoint.
      /// </summary>
      public string Host
      {
         [DebuggerStepThrough]
         get { return _host; }
      }

      /// <summary>
      /// Gets the port number of the endpoint.
      /// </summary>
      public int? Port
      {
         [DebuggerStepThrough]
         get { return _port; }
      }

      /// <summary>
      /// Creates an instance of <see cref="NamedIPEndPoint"/> class.
      /// </summary>
      /// <param name="host">The host name or URL of the endpoint.</param>
      /// <param name="port">The port number of the endpoint.</param>
      public NamedIPEndPoint(string host, int? port)
      {
         // Both values are kept as given, with no validation; a null host or an out-of-range port
         // is accepted.
         _host = host;
         _port = port;
      }

      #endregion

      #region Overriden methods

      /// <summary>
      /// Returns the string representation of the <see cref="NamedIPEndPoint"/>.
      /// </summary>
      /// <returns>A string that represents the current object.</returns>
      public override string ToString()
      {
         // When the port is null only the host is returned, with no trailing colon. With host
         // "srv" and port 443 the result is "srv:443"; with a null port it is "srv".
         return _port != null ? string.Format("{0}:{1}", _host, _port) : _host;
      }

      #endregion

      #region Private member variables

      /// <summary>
      /// The host name or URL.
      /// </summary>
      private readonly string _host;

      /// <summary>
      /// The port number.
      /// </summary>
      private readonly int? _port;

      #endregion
   }
}
