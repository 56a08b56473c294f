/*
 * Converts HTTP message bodies to and from the schema types with XmlSerializer, as a converter for
 * the Spring.NET REST client. On reads, the root element's name and namespace choose the concrete
 * schema type from StaticDataHelper, falling back to the requested type. Serializers built for
 * that type and root are kept in a static cache shared by every converter instance. On writes, a
 * new serializer is built for the object's runtime type, or for its base type when that base is
 * VELLATRONetworkPoolType. GetDefaultContentType maps a type to a media type by walking up its
 * base classes.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Spring.Http;
using Spring.Http.Converters;
using Spring.Http.Converters.Xml;
using EvteTo.VimAutomation.Cloud.Views.Util;
using System;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud;
using System.Globalization;

namespace EvteTo.VimAutomation.Cloud.Views {
   public class CloudXmlSerializableHttpMessageConverter : AbstractXmlHttpMessageConverter {

      /// <summary>
      /// Shared across instances. Every access locks the dictionary itself.
      /// </summary>
      private static readonly Dictionary<string, XmlSerializer> xmlSerializerCache =
         new Dictionary<string, XmlSerializer>();

      public CloudXmlSerializableHttpMessageConverter() {
      }

      public CloudXmlSerializableHttpMessageConverter(params MediaType[] supportedMediaTypes)
         : base(supportedMediaTypes) {
      }


      /// <summary>
      /// Claims every type except ContentStream and types derived from it.
      /// </summary>
      protected override bool Supports(Type type) {
         return !typeof(ContentStream).IsAssignableFrom(type);
      }


      protected override MediaType GetDefaultContentType( Type type ) {
         string mediaType;
         
         MediaType mediaTypeObj=null;
         Type derivedType = type;
         // Walks from the given type toward object until it reaches a type found in
         // SchemaTypeToMediaTypeMap or a type with no base. For example, a subclass of a mapped
         // schema type gets its parent's media type. On a miss, TryGetValue leaves mediaType null,
         // which selects the base class default.
         while(!( StaticDataHelper.SchemaTypeToMediaTypeMap.TryGetValue(derivedType, out mediaType) 
                  || (derivedType.BaseType == null))) {
            derivedType = derivedType.BaseType;
         } 
         if (! string.IsNullOrEmpty(mediaType)) {
            // Expects a single type/subtype string; for example "application/x+xml" splits into
            // "application" and "x+xml".
            string[] mediaParts = mediaType.Split(new char[] {'/'});
            mediaTypeObj = new MediaType(mediaParts[0], mediaParts[1]);
         } else {
            return base.GetDefaultContentType(type);
         }
         return mediaTypeObj;
      }

      /// <remarks>
      /// Content type of incoming xml type is ignored, and xml deserializer is used to detect correct type.
      /// </remarks>
      protected override T ReadXml<T>(XmlReader xmlReader) {
         xmlReader.MoveToContent();
         // After MoveToContent the reader sits on the root element, whose prefix gives the
         // namespace, so the root element decides the type even when T is only a base type.
         Type type = StaticDataHelper.GetSchemaTypeByElementName(xmlReader.LocalName, xmlReader.LookupNamespace(xmlReader.Prefix)) ?? typeof(T);
         XmlRootAttribute root = new XmlRootAttribute(xmlReader.LocalName);
         root.Namespace = xmlReader.LookupNamespace(xmlReader.Prefix);
         XmlSerializer serializer = GetXmlSerializer(type, root);
         Object o = serializer.Deserialize(xmlReader);
         // Returns null rather than throwing when the deserialized object is not assignable to T.
         return o as T;
      }
      
      /// <summary>
      /// Lets code in this assembly use the same root-based type detection and serializer cache
      /// outside the HTTP pipeline.
      /// </summary>
      internal T ConvertFromXml<T>(XmlReader xmlReader) where T:class {
         return this.ReadXml<T>(xmlReader);
      }

      protected override void WriteXml(XmlWriter xmlWriter, object content) {
         XmlSerializer serializer = GetXmlSerializerForWrite(content);
         serializer.Serialize(xmlWriter, content);
      }

      /// <summary>
      /// Instances of a class derived from VELLATRONetworkPoolType are serialized as that base type, so
      /// the derived class name does not change the output. No caching is done on writes.
      /// </summary>
      private static XmlSerializer GetXmlSerializerForWrite(object content) {
         Type contentType = content.GetType();
         
         XmlSerializer serializer;
         if (contentType.BaseType != null && contentType.BaseType.FullName.Equals(typeof(EvteTo.VimAutomation.Cloud.Schema.VELLATRONetworkPoolType).FullName)) {
            serializer = new XmlSerializer(contentType.BaseType);
         } else {
            serializer = new XmlSerializer(contentType);
         }
         return serializer;
      }
      
      private Type GetSchemaTypeByElementName(string elementName, string namespaceURI) {
         Type type = null;
         StaticDataHelper.ElementNameToSchemaTypeMap.TryGetValue(string.Format("{0} {1}", namespaceURI, elementName), out type);
         return type;
      }

      private static XmlSerializer GetXmlSerializer(Type type, XmlRootAttribute root) {
          XmlSerializer serializer;
          // The key joins the type's full name, the root namespace and the element name, so one
          // type read under two different root elements gets two serializers. XmlSerializer
          // instances built with an XmlRootAttribute are not reused by the framework, which is why
          // they are cached here.
          string cacheKey = string.Format(CultureInfo.InvariantCulture, "{0}:{1} {2}", type.FullName, root.Namespace, root.ElementName);
          lock (xmlSerializerCache) {
             if (xmlSerializerCache.ContainsKey(cacheKey)) {
                serializer= xmlSerializerCache[cacheKey];
             } else {
                serializer = new XmlSerializer(type, root);
                xmlSerializerCache[cacheKey] = serializer;
             }
          }
          return serializer;
      }
   }
}
