// Replacement of the .NET Framework SoapDocumentMethodAttribute and SoapParameterStyle, written from their callers (the generated proxies).
using System;
using System.Web.Services.Description;

namespace System.Web.Services.Protocols {
   public enum SoapParameterStyle {
      Default,
      Bare,
      Wrapped
   }

   /// <summary>Marks a proxy method as a document-style SOAP operation: its SOAPAction and the wrapper elements.</summary>
   [AttributeUsage(AttributeTargets.Method)]
   public sealed class SoapDocumentMethodAttribute : Attribute {
      public SoapDocumentMethodAttribute() {
      }

      public SoapDocumentMethodAttribute(string action) {
         Action = action;
      }

      public string Action { get; set; }
      public string RequestNamespace { get; set; }
      public string ResponseNamespace { get; set; }
      public string RequestElementName { get; set; }
      public string ResponseElementName { get; set; }
      public SoapBindingUse Use { get; set; }
      public SoapParameterStyle ParameterStyle { get; set; }
      public bool OneWay { get; set; }
   }
}
