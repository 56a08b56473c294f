// Replacement of the .NET Framework SOAP message (de)serialization of proxy methods, written from the generated proxies in this project.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace System.Web.Services.Protocols {
   /// <summary>
   /// One document/literal operation of a proxy class, read from its method: the SOAPAction, the request element
   /// (the in and ref parameters) and the response element (the return value, then the out and ref parameters),
   /// each with an XmlSerializer made from the method's XML attributes.
   /// </summary>
   internal sealed class SoapOperation {
      private static readonly ConcurrentDictionary<MethodInfo, SoapOperation> s_byMethod = new ConcurrentDictionary<MethodInfo, SoapOperation>();
      private static readonly ConcurrentDictionary<(Type, string), SoapOperation> s_byName = new ConcurrentDictionary<(Type, string), SoapOperation>();

      private readonly XmlSerializer _requestSerializer;
      private readonly XmlSerializer _responseSerializer;

      /// <summary>
      /// The attribute's Use is never read, so every message is literal XML, whereas the .NET
      /// Framework also writes SOAP-encoded messages when Use is SoapBindingUse.Encoded.
      /// </summary>
      private SoapOperation(Type protocolType, MethodInfo method, SoapDocumentMethodAttribute attribute) {
         Method = new LogicalMethodInfo(method);
         Action = attribute.Action ?? string.Empty;
         OneWay = attribute.OneWay;
         WebServiceBindingAttribute binding = protocolType.GetCustomAttribute<WebServiceBindingAttribute>();
         string defaultNamespace = binding?.Namespace ?? "http://tempuri.org/";
         RequestNamespace = attribute.RequestNamespace ?? defaultNamespace;
         ResponseNamespace = attribute.ResponseNamespace ?? defaultNamespace;
         RequestElementName = attribute.RequestElementName ?? method.Name;
         ResponseElementName = attribute.ResponseElementName ?? method.Name + "Response";
         bool wrapped = attribute.ParameterStyle != SoapParameterStyle.Bare;

         List<XmlReflectionMember> inMembers = new List<XmlReflectionMember>();
         List<XmlReflectionMember> outMembers = new List<XmlReflectionMember>();
         if (method.ReturnType != typeof(void)) {
            outMembers.Add(new XmlReflectionMember {
               MemberName = method.Name + "Result",
               MemberType = method.ReturnType,
               XmlAttributes = new XmlAttributes(method.ReturnTypeCustomAttributes)
            });
         }
         foreach (ParameterInfo parameter in method.GetParameters()) {
            Type type = parameter.ParameterType.IsByRef ? parameter.ParameterType.GetElementType() : parameter.ParameterType;
            XmlReflectionMember member = new XmlReflectionMember {
               MemberName = parameter.Name,
               MemberType = type,
               XmlAttributes = new XmlAttributes(parameter)
            };
            if (!parameter.IsOut) {
               inMembers.Add(member);
            }
            if (parameter.IsOut || parameter.ParameterType.IsByRef) {
               outMembers.Add(member);
            }
         }

         XmlReflectionImporter importer = new XmlReflectionImporter(RequestNamespace);
         importer.IncludeTypes(protocolType);
         XmlMembersMapping request = importer.ImportMembersMapping(RequestElementName, RequestNamespace, inMembers.ToArray(), wrapped);
         XmlMembersMapping response = importer.ImportMembersMapping(ResponseElementName, ResponseNamespace, outMembers.ToArray(), wrapped);
         // Mappings of the same member types would share a key; each gets its own.
         request.SetKey(protocolType.FullName + ":" + method.Name + ":request");
         response.SetKey(protocolType.FullName + ":" + method.Name + ":response");
         XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] { request, response });
         _requestSerializer = serializers[0];
         _responseSerializer = serializers[1];
      }

      public LogicalMethodInfo Method { get; }
      public string Action { get; }
      public bool OneWay { get; }
      public string RequestNamespace { get; }
      public string ResponseNamespace { get; }
      public string RequestElementName { get; }
      public string ResponseElementName { get; }

      /// <summary>The operation of the proxy method that carries SoapDocumentMethodAttribute and this name.</summary>
      public static SoapOperation Get(Type protocolType, string methodName) {
         return s_byName.GetOrAdd((protocolType, methodName), key => {
            foreach (MethodInfo method in key.Item1.GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
               // Only methods marked with SoapDocumentMethodAttribute are found here, while .NET
               // Framework proxies can also call methods marked with SoapRpcMethodAttribute.
               if (method.Name == key.Item2 && method.IsDefined(typeof(SoapDocumentMethodAttribute), true)) {
                  return Get(key.Item1, method);
               }
            }
            throw new ArgumentException("Method " + key.Item1.Name + "." + key.Item2 + " can not be reflected: it is no SOAP operation.", "methodName");
         });
      }

      public static SoapOperation Get(Type protocolType, MethodInfo method) {
         return s_byMethod.GetOrAdd(method, m => new SoapOperation(protocolType, m, m.GetCustomAttribute<SoapDocumentMethodAttribute>(true)));
      }

      public void WriteRequest(Stream stream, object[] parameters) {
         WriteEnvelope(stream, w => _requestSerializer.Serialize(w, parameters));
      }

      public object[] ReadRequest(XmlReader reader) {
         return (object[])_requestSerializer.Deserialize(reader);
      }

      public void WriteResponse(Stream stream, object[] results) {
         WriteEnvelope(stream, w => _responseSerializer.Serialize(w, results));
      }

      /// <summary>Reads a response envelope: the results, or null and the fault as a SoapException.</summary>
      public object[] ReadResponse(Stream stream, out SoapException fault) {
         fault = null;
         using (XmlReader reader = CreateReader(stream)) {
            MoveToBodyContent(reader);
            if (reader.IsStartElement("Fault", SoapHttpClientProtocol.Soap11Namespace)) {
               fault = ReadFault(reader);
               return null;
            }
            return (object[])_responseSerializer.Deserialize(reader);
         }
      }

      internal static XmlReader CreateReader(Stream stream) {
         XmlReaderSettings settings = new XmlReaderSettings {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null,
            CloseInput = false
         };
         return XmlReader.Create(stream, settings);
      }

      /// <summary>Moves past Envelope, an optional Header and the Body start, to the first element of the body.</summary>
      internal static void MoveToBodyContent(XmlReader reader) {
         const string ns = SoapHttpClientProtocol.Soap11Namespace;
         reader.MoveToContent();
         if (!reader.IsStartElement("Envelope", ns)) {
            throw new InvalidOperationException("The message is no SOAP 1.1 envelope: its root is <" + reader.Name + "> in namespace '" + reader.NamespaceURI + "'.");
         }
         reader.ReadStartElement("Envelope", ns);
         reader.MoveToContent();
         // The header is skipped unread, and WriteEnvelope writes none, while the .NET Framework
         // client writes and reads the proxy's members marked with SoapHeaderAttribute.
         if (reader.IsStartElement("Header", ns)) {
            reader.Skip();
            reader.MoveToContent();
         }
         reader.ReadStartElement("Body", ns);
         reader.MoveToContent();
      }

      internal static void WriteEnvelope(Stream stream, Action<XmlWriter> writeBody) {
         XmlWriterSettings settings = new XmlWriterSettings {
            Encoding = new UTF8Encoding(false),
            CloseOutput = false
         };
         using (XmlWriter writer = XmlWriter.Create(stream, settings)) {
            writer.WriteStartDocument();
            // The envelope is always SOAP 1.1 here, while the .NET Framework client sends SOAP 1.2
            // when the proxy's SoapVersion is set to it.
            writer.WriteStartElement("soap", "Envelope", SoapHttpClientProtocol.Soap11Namespace);
            writer.WriteAttributeString("xmlns", "xsi", null, XmlSchema.InstanceNamespace);
            writer.WriteAttributeString("xmlns", "xsd", null, XmlSchema.Namespace);
            writer.WriteStartElement("Body", SoapHttpClientProtocol.Soap11Namespace);
            writeBody(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
         }
         stream.Flush();
      }

      /// <summary>
      /// Reads a &lt;Fault&gt;. The namespace declarations in scope (on Envelope and Body) are copied onto the
      /// detail element, so prefixed values in it (xsi:type) still resolve once it stands alone.
      /// </summary>
      private static SoapException ReadFault(XmlReader reader) {
         IDictionary<string, string> scope = ((IXmlNamespaceResolver)reader).GetNamespacesInScope(XmlNamespaceScope.ExcludeXml);
         XmlDocument document = new XmlDocument { XmlResolver = null };
         XmlElement fault = (XmlElement)document.ReadNode(reader);
         string message = null;
         string actor = null;
         XmlQualifiedName code = XmlQualifiedName.Empty;
         XmlElement detail = null;
         foreach (XmlNode node in fault.ChildNodes) {
            XmlElement element = node as XmlElement;
            if (element == null) {
               continue;
            }
            switch (element.LocalName) {
               case "faultcode":
                  string value = element.InnerText.Trim();
                  int colon = value.IndexOf(':');
                  string prefix = colon < 0 ? string.Empty : value.Substring(0, colon);
                  string ns = element.GetNamespaceOfPrefix(prefix);
                  if (string.IsNullOrEmpty(ns)) {
                     scope.TryGetValue(prefix, out ns);
                  }
                  code = new XmlQualifiedName(value.Substring(colon + 1), ns ?? string.Empty);
                  break;
               case "faultstring":
                  message = element.InnerText;
                  break;
               case "faultactor":
                  actor = element.InnerText;
                  break;
               case "detail":
                  detail = element;
                  break;
            }
         }
         if (detail != null) {
            foreach (KeyValuePair<string, string> declaration in scope) {
               if (declaration.Key.Length > 0 && string.IsNullOrEmpty(detail.GetNamespaceOfPrefix(declaration.Key))) {
                  detail.SetAttribute("xmlns:" + declaration.Key, declaration.Value);
               }
            }
         }
         return new SoapException(message, code, actor, detail);
      }
   }
}
