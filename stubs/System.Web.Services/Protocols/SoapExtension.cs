// Replacement of the .NET Framework SOAP extension classes (SoapExtension, SoapExtensionAttribute, SoapMessage, SoapMessageStage ...), written from their callers in this project.
using System;
using System.IO;
using System.Reflection;

namespace System.Web.Services.Protocols {
   public enum SoapMessageStage {
      BeforeSerialize = 1,
      AfterSerialize = 2,
      BeforeDeserialize = 4,
      AfterDeserialize = 8
   }

   /// <summary>
   /// A hook into the SOAP exchange. Per proxy type GetInitializer(Type) runs once; per call a new instance gets
   /// Initialize, ChainStream (once for the request, once for the response) and ProcessMessage at each stage.
   /// </summary>
   public abstract class SoapExtension {
      public abstract object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute);

      public abstract object GetInitializer(Type serviceType);

      public abstract void Initialize(object initializer);

      public virtual Stream ChainStream(Stream stream) {
         return stream;
      }

      public abstract void ProcessMessage(SoapMessage message);
   }

   /// <summary>Puts a SoapExtension on one proxy method.</summary>
   [AttributeUsage(AttributeTargets.Method)]
   public abstract class SoapExtensionAttribute : Attribute {
      public abstract Type ExtensionType { get; }

      public abstract int Priority { get; set; }
   }

   /// <summary>The method of a SOAP operation.</summary>
   public sealed class LogicalMethodInfo {
      public LogicalMethodInfo(MethodInfo methodInfo) {
         MethodInfo = methodInfo;
      }

      public MethodInfo MethodInfo { get; }

      public string Name {
         get { return MethodInfo.Name; }
      }

      public Type DeclaringType {
         get { return MethodInfo.DeclaringType; }
      }

      public override string ToString() {
         return MethodInfo.ToString();
      }
   }

   /// <summary>One SOAP message as the extensions see it.</summary>
   public abstract class SoapMessage {
      internal SoapMessage(LogicalMethodInfo methodInfo, string url, string action) {
         MethodInfo = methodInfo;
         Url = url;
         Action = action;
      }

      public SoapMessageStage Stage { get; internal set; }

      public LogicalMethodInfo MethodInfo { get; }

      public string Url { get; }

      public string Action { get; }

      public string ContentType { get; internal set; }

      /// <summary>The stream the message is written to or read from at this stage.</summary>
      public Stream Stream { get; internal set; }

      /// <summary>The fault of the call, set once the response has been read.</summary>
      public SoapException Exception { get; internal set; }
   }

   /// <summary>A message on the client side of the exchange.</summary>
   public sealed class SoapClientMessage : SoapMessage {
      internal SoapClientMessage(SoapHttpClientProtocol client, LogicalMethodInfo methodInfo, string url, string action)
         : base(methodInfo, url, action) {
         Client = client;
      }

      public SoapHttpClientProtocol Client { get; }
   }

   /// <summary>A message on the server side of the exchange (SoapServerProtocol).</summary>
   public sealed class SoapServerMessage : SoapMessage {
      internal SoapServerMessage(LogicalMethodInfo methodInfo, string url, string action, object server)
         : base(methodInfo, url, action) {
         Server = server;
      }

      public object Server { get; }
   }
}
