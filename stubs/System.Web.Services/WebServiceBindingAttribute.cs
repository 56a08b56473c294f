// Replacement of the .NET Framework System.Web.Services.WebServiceBindingAttribute, written from its callers (the generated proxies).
using System;

namespace System.Web.Services {
   /// <summary>Names the WSDL binding that a proxy class implements.</summary>
   [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
   public sealed class WebServiceBindingAttribute : Attribute {
      public string Name { get; set; }
      public string Namespace { get; set; }
   }
}
