// Replacement of the Spring.NET REST client's Spring.Http.Converters types, written from its callers in this project (no published source of that library read).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Spring.Http.Converters
{
   /// <summary>Converts between objects and HTTP message bodies.</summary>
   public interface IHttpMessageConverter
   {
      bool CanRead(Type type, MediaType mediaType);
      bool CanWrite(Type type, MediaType mediaType);
      T Read<T>(IHttpInputMessage message) where T : class;
      void Write(object content, MediaType contentType, IHttpOutputMessage message);
      IList<MediaType> SupportedMediaTypes { get; }
   }
}

namespace Spring.Http.Converters.Xml
{
   /// <summary>
   /// Base of XML converters: picks types through Supports and media types through SupportedMediaTypes,
   /// and leaves the XML reading and writing to ReadXml and WriteXml.
   /// </summary>
   public abstract class AbstractXmlHttpMessageConverter : IHttpMessageConverter
   {
      private readonly List<MediaType> _supportedMediaTypes;

      protected AbstractXmlHttpMessageConverter()
         : this(MediaType.APPLICATION_XML, MediaType.TEXT_XML, new MediaType("application", "*+xml"))
      {
      }

      protected AbstractXmlHttpMessageConverter(params MediaType[] supportedMediaTypes)
      {
         _supportedMediaTypes = new List<MediaType>(supportedMediaTypes);
      }

      public IList<MediaType> SupportedMediaTypes { get { return _supportedMediaTypes; } }

      protected abstract bool Supports(Type type);

      protected abstract T ReadXml<T>(XmlReader xmlReader) where T : class;

      protected abstract void WriteXml(XmlWriter xmlWriter, object content);

      /// <summary>Content type written when the caller gives none or a wildcard: the first supported one.</summary>
      protected virtual MediaType GetDefaultContentType(Type type)
      {
         return _supportedMediaTypes.Count > 0 ? _supportedMediaTypes[0] : null;
      }

      public bool CanRead(Type type, MediaType mediaType)
      {
         return Supports(type) && (mediaType == null || _supportedMediaTypes.Any(m => m.Includes(mediaType)));
      }

      public bool CanWrite(Type type, MediaType mediaType)
      {
         return Supports(type) && (mediaType == null || MediaType.ALL.Equals(mediaType)
                                   || _supportedMediaTypes.Any(m => m.IsCompatibleWith(mediaType)));
      }

      public T Read<T>(IHttpInputMessage message) where T : class
      {
         MediaType contentType = message.Headers.ContentType;
         var settings = new XmlReaderSettings();
         using (XmlReader reader = contentType != null && contentType.CharSet != null
                   ? XmlReader.Create(new System.IO.StreamReader(message.Body, Encoding.GetEncoding(contentType.CharSet)), settings)
                   : XmlReader.Create(message.Body, settings))
         {
            return ReadXml<T>(reader);
         }
      }

      public void Write(object content, MediaType contentType, IHttpOutputMessage message)
      {
         HttpHeaders headers = message.Headers;
         if (headers.ContentType == null)
         {
            if (contentType == null || contentType.IsWildcardType || contentType.IsWildcardSubtype)
            {
               contentType = GetDefaultContentType(content.GetType());
            }
            if (contentType != null)
            {
               headers.ContentType = contentType;
            }
         }
         Encoding encoding = headers.ContentType != null && headers.ContentType.CharSet != null
            ? Encoding.GetEncoding(headers.ContentType.CharSet)
            : new UTF8Encoding(false);
         message.Body = stream =>
         {
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding, CloseOutput = false }))
            {
               WriteXml(writer, content);
            }
         };
      }
   }
}
