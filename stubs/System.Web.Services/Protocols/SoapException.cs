// Replacement of the .NET Framework System.Web.Services.Protocols.SoapException, written from its callers in this project.
using System;
using System.Xml;

namespace System.Web.Services.Protocols {
   /// <summary>A SOAP fault: faultstring, faultcode, faultactor and the &lt;detail&gt; element.</summary>
   public class SoapException : SystemException {
      public static readonly XmlQualifiedName ClientFaultCode = new XmlQualifiedName("Client", SoapHttpClientProtocol.Soap11Namespace);
      public static readonly XmlQualifiedName ServerFaultCode = new XmlQualifiedName("Server", SoapHttpClientProtocol.Soap11Namespace);

      public SoapException() {
      }

      public SoapException(string message, XmlQualifiedName code)
         : this(message, code, null, null, null) {
      }

      public SoapException(string message, XmlQualifiedName code, string actor, XmlNode detail)
         : this(message, code, actor, detail, null) {
      }

      public SoapException(string message, XmlQualifiedName code, string actor, XmlNode detail, Exception innerException)
         : base(message, innerException) {
         Code = code ?? XmlQualifiedName.Empty;
         Actor = actor ?? string.Empty;
         Detail = detail;
      }

      /// <summary>
      /// Only Code, Actor and Detail are kept in this stub, while the .NET Framework class also has
      /// SubCode, Role, Node and Lang for SOAP 1.2 faults.
      /// </summary>
      public XmlQualifiedName Code { get; }
      public string Actor { get; }
      public XmlNode Detail { get; }
   }
}
