using System.Diagnostics;
using System.Xml;
using EvteTo.VimAutomation.Logging.SoapInterceptor;
using System;
using System.Text;
using System.IO;
using System.Web.Services.Protocols;
using System.Web.Services.Configuration;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.Logging.SoapInterceptor {
   public class SoapInterceptor: SoapExtension {
      #region Types

      public class SoapMessageEventArgs: EventArgs {
         private readonly SoapMessage _soapMessage;
         private readonly String _messageString;

         public SoapMessageEventArgs(SoapMessage soapMessage, String messageString) {
            if (soapMessage == null) {
               throw new ArgumentNullException("soapMessage");
            }
            if (messageString == null) {
               throw new ArgumentNullException("messageString");
            }
            _soapMessage = soapMessage;
            _messageString = messageString;
         }

         public String MessageString {
            [DebuggerStepThrough]
            get { return _messageString; }
         }

         public SoapMessage SoapMessage {
            [DebuggerStepThrough]
            get { return _soapMessage; }
         }
      }

      public delegate void SoapMessageEventHandler(object sender, SoapMessageEventArgs soapMessageEventArgs);

      #endregion

      #region Constants and Fields

      private static readonly List<Type> TypesToIntercept = new List<Type>();
      private static readonly XmlDocument TempDocument = new XmlDocument();

      private static readonly String[] SensitiveSoapElements = { "password" };

      
      private bool _shouldIntercept;
      private Stream _oldStream;
      private Stream _newStream;

      private static SoapMessageEventHandler s_SoapMessageEventHandler;

      #endregion

      static SoapInterceptor() {
         // Stands for the soapExtensionTypes entry of the application's config file, which .NET 10 does not read.
         WebServicesSection.Current.SoapExtensionTypes.Add(new SoapExtensionTypeElement(typeof(SoapInterceptor), 1, PriorityGroup.High));
      }

      /// <summary>
      ///    When overridden by a derived class, this method allows a SOAP
      ///    extension to initialize state information on an XML Web service.
      /// </summary>
      /// <param name="methodInfo">
      ///   <see cref="System.Web.Services.Protocols.LogicalMethodInfo"/>
      ///   corresponding to the XML Web service call.
      /// </param>
      /// <param name="attribute">
      ///   The <see cref="System.Web.Services.Protocols.SoapExtensionAttribute"/>
      ///   of the SOAP extension that is about to execute.
      /// </param>
      /// <returns>
      ///   An object that the <see cref="System.Web.Services.Protocols.SoapExtension"/>
      ///   can use to store state information.
      /// </returns>
      public override Object GetInitializer(LogicalMethodInfo methodInfo,
         SoapExtensionAttribute attribute) {
         return false;
      }

      /// <summary>
      ///   When overridden by a derived class, this method allows a SOAP
      ///   extension to initialize state information on an XML Web service
      ///   proxy.
      /// </summary>
      /// <param name="webServiceProxyType">
      ///   The class object representing the proxy class.
      /// </param>
      /// <returns>
      ///   An object that the <see cref="System.Web.Services.Protocols.SoapExtension"/>
      ///   can use to store state information.
      /// </returns>
      public override object GetInitializer(Type webServiceProxyType) {
         return ShouldInterceptType(webServiceProxyType);
      }

      /// <summary>
      ///   When overridden by a derived class, the implementation allows
      ///   a SOAP extension receive its initialization data.
      /// </summary>
      /// <param name="initializer">
      ///   Provides a means to pass information to the Initialize
      ///   method of a Soap Extension. This is taken from the SoapExtensionAttribute, or
      ///   configuration file, of the SOAP extension being called.
      /// </param>
      public override void Initialize(Object initializer) {
         // Carries the bool returned by GetInitializer(Type), so each proxy type's choice is fixed
         // when its initializer is created.
         _shouldIntercept = (bool)initializer;
      }

      /// <summary>
      /// Hands the framework a MemoryStream so the message can be read in full before it moves on.
      /// _oldStream is the real network stream.
      /// </summary>
      public override Stream ChainStream(Stream stream) {
         _oldStream = stream;
         _newStream = new MemoryStream();

         return _newStream;
      }

      /// <summary>
      /// ChainStream must have run first, because both stages read from or write to _newStream and
      /// _oldStream.
      /// </summary>
      public override void ProcessMessage(SoapMessage message) {
         switch (message.Stage) {
            case SoapMessageStage.AfterSerialize:
               if (_shouldIntercept) {
                  // Serialization has just filled _newStream. Its content is logged first and then
                  // forwarded, so the copy must start from position 0.
                  WriteOutput(message, GetStreamContent(_newStream));
               }
               _newStream.Position = 0;
               // Forwarding always happens, even when logging is off, because otherwise nothing
               // would reach the wire.
               Copy(_newStream, _oldStream);
               break;
            case SoapMessageStage.BeforeDeserialize:
               // The incoming bytes are pulled into the buffer before logging. Rewinding
               // afterwards lets deserialization read from the start.
               Copy(_oldStream, _newStream);
               if (_shouldIntercept) {
                  WriteInput(message, GetStreamContent(_newStream));
               }
               _newStream.Position = 0;
               break;
            default:
               break;
         }
      }

      /// <summary>
      /// Matches the exact type only; a subclass of a registered proxy is not intercepted.
      /// </summary>
      private static bool ShouldInterceptType(Type type) {
         bool ret = TypesToIntercept.Contains(type);
         return ret;
      }

      /// <summary>
      /// Tells the soap interceptor to start logging calls from the specified type.
      /// </summary>
      /// <param name="webServiceProxyType">The web service proxy type.</param>
      public static void LogCallsFromType(Type webServiceProxyType) {
         // Only SOAP client proxies are accepted. A null argument throws before this check is
         // reached.
         if (!webServiceProxyType.IsSubclassOf(typeof (SoapHttpClientProtocol))) {
            throw new ArgumentException("This is not a web service proxy class.");
         }
         // Duplicates are ignored, so each type appears in the list at most once.
         if (!TypesToIntercept.Contains(webServiceProxyType)) {
            TypesToIntercept.Add(webServiceProxyType);
         }
      }

      /// <summary>
      /// Tells the soap interceptor to stop logging calls from the specified type.
      /// </summary>
      /// <param name="webServiceProxyType">The web service proxy type.</param>
      public static void StopLoggingCallsFromType(Type webServiceProxyType) {
         if (TypesToIntercept.Contains(webServiceProxyType)) {
            TypesToIntercept.Remove(webServiceProxyType);
         }
      }
      
      /// <summary>
      /// Helper method for filtering and reformatting xml-formatted string.
      /// </summary>
      /// <param name="s">The stream whose content is read from the beginning.</param>
      /// <returns>The filtered and reformatted content.</returns>
      private static String GetStreamContent(Stream s) {
         s.Position = 0;
         // The reader is not disposed, because disposing it would close the stream the SOAP
         // pipeline still uses.
         String textContent = new StreamReader(s).ReadToEnd();

         TryFilterAndReformatXml(ref textContent);

         return textContent;
      }

      /// <summary>
      /// When the text parses as XML, this masks every element named in SensitiveSoapElements and
      /// re-indents with tabs. Any exception leaves textContent unchanged.
      /// </summary>
      private static void TryFilterAndReformatXml(ref String textContent) {
         try {
            lock (TempDocument) {
            // Setting the resolver to null stops external DTDs or entities from being fetched
            // while the message text is parsed.
            TempDocument.XmlResolver = null;
            // TempDocument is one static instance shared by every interceptor, so its use is
            // serialized by a lock.
            TempDocument.InnerXml = textContent;

            foreach (String sensitiveElement in SensitiveSoapElements) {
               XmlNodeList nodeList = TempDocument.GetElementsByTagName(sensitiveElement);
               if (nodeList.Count > 0) {
                  foreach (XmlNode node in nodeList) {
                     // Element names are matched case-sensitively, so only elements named exactly
                     // "password" are masked.
                     node.InnerText = "*CENSORED*";
                  }
               }
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";

            StringBuilder stringBuilder = new StringBuilder(TempDocument.InnerXml.Length);
            using (XmlWriter writer = XmlWriter.Create(stringBuilder, settings)) {
               TempDocument.WriteTo(writer);
            }
            textContent = stringBuilder.ToString();
            }
         }
         catch (Exception) {
            // The text was not xml so we do not mess around with it
         }
      }

      /// <summary>
      /// Writes the content of the SOAP message onto the log.
      /// </summary>
      /// <param name="message">The SOAP message</param>
      /// <param name="textContent">The SOAP message content</param>
      public void WriteOutput(SoapMessage message, String textContent) {
         StringBuilder newMessage = new StringBuilder();
         // On the client every message is a SoapClientMessage, so outgoing and incoming entries
         // are both labelled "SoapRequest" here.
         String soapMessageStatus = (message is SoapServerMessage) ? "SoapResponse" : "SoapRequest";

         newMessage.AppendLine("-----" + soapMessageStatus + " at " + DateTime.Now);
         newMessage.AppendLine(textContent);

         // This line writes nothing unless LoggingHelper.StartLogging has been called. The event
         // fires either way.
         LoggingHelper.WriteLog(newMessage.ToString());
         OnSoapMessage(new SoapMessageEventArgs(message, newMessage.ToString()));
      }

      public void WriteInput(SoapMessage message, String textContent) {
         StringBuilder newMessage = new StringBuilder();
         String soapMessageStatus = (message is SoapServerMessage) ? "SoapResponse" : "SoapRequest";

         newMessage.AppendLine("-----" + soapMessageStatus + " at " + DateTime.Now);
         newMessage.AppendLine(textContent);

         LoggingHelper.WriteLog(newMessage.ToString());
         OnSoapMessage(new SoapMessageEventArgs(message, newMessage.ToString()));
      }

      /// <summary>
      /// Copies as text, appending a line break after the content. Neither stream is disposed, so
      /// both stay open for the pipeline.
      /// </summary>
      private static void Copy(Stream from, Stream to) {
         TextReader reader = new StreamReader(from);
         TextWriter writer = new StreamWriter(to);
         writer.WriteLine(reader.ReadToEnd());
         writer.Flush();
      }

      /// <summary>
      /// A static event, so subscribers receive messages from every intercepted proxy type.
      /// </summary>
      public static event SoapMessageEventHandler SoapMessage {
         add { s_SoapMessageEventHandler = (SoapMessageEventHandler)Delegate.Combine(s_SoapMessageEventHandler, value); }
         remove {
            s_SoapMessageEventHandler = (SoapMessageEventHandler)Delegate.Remove(s_SoapMessageEventHandler, value);
         }
      }

      private void OnSoapMessage(SoapMessageEventArgs soapMessageEventArgs) {
         // Copying the delegate first keeps a concurrent unsubscribe from nulling it between the
         // check and the call.
         SoapMessageEventHandler handler = s_SoapMessageEventHandler;
         if (handler != null) {
            handler(this, soapMessageEventArgs);
         }
      }
   }
}
