// Replacement of the .NET Framework server side of SOAP 1.1, written for this project's loopback stand-in servers: it reads the requests a proxy class sends and writes the responses it expects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace System.Web.Services.Protocols {
   /// <summary>
   /// Serves the operations of one proxy class: a request envelope is read with the proxy method's own
   /// serializers, handed to the handler as (method, parameters), and its results (return value first, then
   /// out/ref values) are written back. A SoapException from the handler becomes a fault with its Detail;
   /// any other exception a Server fault.
   /// </summary>
   public sealed class SoapServerProtocol {
      private readonly Type _proxyType;
      private readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

      public SoapServerProtocol(Type proxyType) {
         _proxyType = proxyType;
         foreach (MethodInfo method in proxyType.GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
            SoapDocumentMethodAttribute attribute = method.GetCustomAttribute<SoapDocumentMethodAttribute>(true);
            if (attribute != null) {
               _methods[attribute.RequestElementName ?? method.Name] = method;
            }
         }
      }

      /// <summary>Answers one request; returns the HTTP status to send (200, or 500 with a fault).</summary>
      public int ProcessRequest(Stream request, Stream response, Func<LogicalMethodInfo, object[], object[]> handler) {
         SoapOperation operation = null;
         object[] results;
         try {
            object[] parameters;
            using (XmlReader reader = SoapOperation.CreateReader(request)) {
               SoapOperation.MoveToBodyContent(reader);
               MethodInfo method;
               if (!_methods.TryGetValue(reader.LocalName, out method)) {
                  throw new SoapException("Unknown operation " + reader.LocalName + " of " + _proxyType.Name + ".", SoapException.ClientFaultCode);
               }
               operation = SoapOperation.Get(_proxyType, method);
               parameters = operation.ReadRequest(reader);
            }
            results = handler(operation.Method, parameters) ?? new object[0];
         }
         catch (Exception ex) {
            SoapException fault = ex as SoapException
               ?? new SoapException(ex.Message, SoapException.ServerFaultCode, null, null, ex);
            SoapOperation.WriteEnvelope(response, writer => WriteFault(writer, fault));
            return 500;
         }
         operation.WriteResponse(response, results);
         return 200;
      }

      private static void WriteFault(XmlWriter writer, SoapException fault) {
         const string ns = SoapHttpClientProtocol.Soap11Namespace;
         writer.WriteStartElement("Fault", ns);
         writer.WriteStartElement("faultcode");
         if (fault.Code.IsEmpty) {
            writer.WriteQualifiedName(SoapException.ServerFaultCode.Name, ns);
         } else if (string.IsNullOrEmpty(fault.Code.Namespace)) {
            writer.WriteString(fault.Code.Name);
         } else {
            if (writer.LookupPrefix(fault.Code.Namespace) == null) {
               writer.WriteAttributeString("xmlns", "code", null, fault.Code.Namespace);
            }
            writer.WriteQualifiedName(fault.Code.Name, fault.Code.Namespace);
         }
         writer.WriteEndElement();
         writer.WriteElementString("faultstring", fault.Message);
         if (!string.IsNullOrEmpty(fault.Actor)) {
            writer.WriteElementString("faultactor", fault.Actor);
         }
         if (fault.Detail != null) {
            if (fault.Detail.LocalName == "detail") {
               fault.Detail.WriteTo(writer);
            } else {
               writer.WriteStartElement("detail");
               fault.Detail.WriteTo(writer);
               writer.WriteEndElement();
            }
         }
         writer.WriteEndElement();
      }
   }
}
