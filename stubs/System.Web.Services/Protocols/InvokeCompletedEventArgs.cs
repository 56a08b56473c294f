// Replacement of the .NET Framework System.Web.Services.Protocols.InvokeCompletedEventArgs, written from its callers (the generated proxies).
using System;
using System.ComponentModel;

namespace System.Web.Services.Protocols {
   /// <summary>What SoapHttpClientProtocol.InvokeAsync hands to the completion callback.</summary>
   public class InvokeCompletedEventArgs : AsyncCompletedEventArgs {
      private readonly object[] _results;

      public InvokeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
         : base(exception, cancelled, userState) {
         _results = results;
      }

      /// <summary>Plain getter: the generated handlers pass it on together with Error.</summary>
      public object[] Results {
         get { return _results; }
      }
   }
}
