/*
 * Provides HTTP plumbing for the Spring REST client. ContentStream carries a content type, an
 * optional length and extra headers alongside its stream data, and
 * ContentStreamHttpMessageConverter writes such streams as request bodies, copying them when the
 * request is sent. CustomWebClientHttpRequestFactory builds HttpWebRequest objects, applying only
 * the redirect, credential, certificate, proxy, timeout and Expect100Continue settings that were
 * assigned. ConvertUtils maps between view objects and their schema objects, with null passing
 * through both ways.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using Spring.Http;
using Spring.Http.Client;
using Spring.Http.Converters;
using Spring.Http.Converters.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views.Util
{
   #region content-stream
   /// <summary>
   /// ContentStream extends a normal .NET stream, allowing it to be uploaded with "content" semantics, meaning a content type and length can be defined.
   /// </summary>
   public abstract class ContentStream : Stream
   {
      private readonly string _contentType;
      private readonly NameValueCollection _additionalHeaders;
      /// <summary>
      /// All three values are fixed at construction; a null length or a null header collection
      /// means the converter adds no Content-Length or extra headers.
      /// </summary>
      private readonly long? _contentLength;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="contentType">content type</param>
      /// <param name="contentLength">content length</param>
      /// <param name="additionalHeaders">additional headers</param>
      protected ContentStream(string contentType, long? contentLength, NameValueCollection additionalHeaders)
      {
         _contentType = contentType;
         _additionalHeaders = additionalHeaders;
         _contentLength = contentLength;

      }

      /// <summary>
      /// Gets the ContentType for the stream.
      /// </summary>
      /// <returns>string content type</returns>
      public virtual string ContentType
      {
         get { return _contentType; }
      }

      /// <summary>
      /// Gets the ContentLength for the stream.
      /// </summary>
      /// <returns>content length</returns>
      public virtual long? ContentLength
      {
         get { return _contentLength; }
      }

      /// <summary>
      /// Gets the AdditionalHeaders for the stream.
      /// </summary>
      /// <returns>additional headers</returns>
      public virtual NameValueCollection AdditionalHeaders
      {
         get { return _additionalHeaders; }
      }
   }
   #endregion

   #region content-stream-http-message-converter
   /// <summary>
   /// Implementation of IHttpMessageConverter that can write generic ContentStream resources.
   /// </summary>
   public class ContentStreamHttpMessageConverter : IHttpMessageConverter
   {
      public static void CopyStream(Stream source, Stream destination)
      {
         // Copies in 4096-byte chunks until Read returns 0, so a 10,000-byte source takes writes
         // of 4096, 4096 and 1808 bytes; reading starts at the source's current position and
         // neither stream is closed.
         var buffer = new byte[4096];
         int read;
         while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
         {
            destination.Write(buffer, 0, read);
         }
      }

      private readonly IList<MediaType> _supportedMediaTypes;

      public ContentStreamHttpMessageConverter()
      {
         _supportedMediaTypes = new List<MediaType>();
         _supportedMediaTypes.Add(MediaType.APPLICATION_OCTET_STREAM);
         _supportedMediaTypes.Add(MediaType.ALL);
      }

      public bool CanRead(Type type, MediaType mediaType)
      {
         // This converter only writes; reading is refused here and Read throws
         // NotSupportedException.
         return false;
      }

      public bool CanWrite(Type type, MediaType mediaType)
      {
         // Any ContentStream subclass qualifies, whatever media type is requested.
         return typeof (ContentStream).IsAssignableFrom(type);
      }

      public T Read<T>(IHttpInputMessage message) where T : class
      {
         throw new NotSupportedException();
      }

      public void Write(object content, MediaType contentType, IHttpOutputMessage message)
      {
         var contentResource = content as ContentStream;
         // Write is only valid for a ContentStream, matching what CanWrite accepts.
         if (contentResource == null)
         {
            throw new InvalidOperationException();
         }

         var headers = message.Headers;
         if (headers.ContentType == null)
         {
            if (contentType == null || contentType.IsWildcardType || contentType.IsWildcardSubtype)
            {
               contentType = GetContentType(contentResource.ContentType);
            }
            if (contentType != null)
            {
               headers.ContentType = contentType;
            }
         }

         // Content-Length is set only when the stream reports a length; otherwise the header is
         // left unset here.
         if (contentResource.ContentLength != null)
         {
            message.Headers.ContentLength = (long)contentResource.ContentLength;
         }
         if (contentResource.AdditionalHeaders != null)
         {
            message.Headers.Add(contentResource.AdditionalHeaders);
         }


         // The body is written later, when the request stream is available, so the ContentStream
         // must stay open and positioned until the request executes.
         message.Body = output =>
                           {
                              CopyStream(contentResource, output);
                              output.Flush();
                           };
      }

      private static MediaType GetContentType(string contentType)
      {
         if (!String.IsNullOrEmpty(contentType))
         {
            return MediaType.Parse(contentType);
         }
         else
         {
            return MediaType.APPLICATION_OCTET_STREAM;
         }
      }

      public IList<MediaType> SupportedMediaTypes
      {
         get
         {
            return _supportedMediaTypes;
         }
      }
   }
   #endregion

   #region custom-web-client-http-request-factory

   public class CustomWebClientHttpRequestFactory : IClientHttpRequestFactory
   {
      /// <summary>
      /// A setting left null keeps the HttpWebRequest default, because CreateRequest applies only
      /// the values that were assigned.
      /// </summary>
      private bool? _allowAutoRedirect;
      private bool? _useDefaultCredentials;
      private System.Net.ICredentials _credentials;
      private System.Security.Cryptography.X509Certificates.X509CertificateCollection _clientCertificates;

      private System.Net.IWebProxy _proxy;
      private int? _timeout;
      private bool? _expect100Continue;

      public bool? AllowAutoRedirect
      {
         get { return _allowAutoRedirect; }
         set { _allowAutoRedirect = value; }
      }

      public bool? UseDefaultCredentials
      {
         get { return _useDefaultCredentials; }
         set { _useDefaultCredentials = value; }
      }


      public System.Net.ICredentials Credentials
      {
         get { return _credentials; }
         set { _credentials = value; }
      }


      public System.Security.Cryptography.X509Certificates.X509CertificateCollection ClientCertificates
      {
         get
         {
            // Created on first access so callers can add certificates to the returned collection;
            // if the getter is never used, the field stays null and no certificates are copied.
            if (_clientCertificates == null)
            {
               _clientCertificates = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
            }
            return _clientCertificates;
         }

      }


      public System.Net.IWebProxy Proxy
      {
         get { return _proxy; }
         set { _proxy = value; }
      }


      public int? Timeout
      {
         get { return _timeout; }
         set { _timeout = value; }
      }


      public bool? Expect100Continue
      {
         get { return _expect100Continue; }
         set { _expect100Continue = value; }
      }

      public virtual IClientHttpRequest CreateRequest(Uri uri, HttpMethod method)
      {
         System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
         webRequest.Method = method.ToString();

         if (_allowAutoRedirect != null)
         {
            webRequest.AllowAutoRedirect = (bool)_allowAutoRedirect;
         }
         if (_useDefaultCredentials != null)
         {
            webRequest.UseDefaultCredentials = (bool)_useDefaultCredentials;
         }
         if (_credentials != null)
         {
            webRequest.Credentials = _credentials;
         }
         if (_clientCertificates != null)
         {
            foreach (System.Security.Cryptography.X509Certificates.X509Certificate cert in _clientCertificates)
            {
               // Each entry is cast to X509Certificate2 before being added, so the collection must
               // hold X509Certificate2 instances.
               var cert2 = (System.Security.Cryptography.X509Certificates.X509Certificate2)cert;
               webRequest.ClientCertificates.Add(cert2);
            }
         }
         if (_proxy != null)
         {
            webRequest.Proxy = _proxy;
         }
         if (_timeout != null)
         {
            webRequest.Timeout = (int)_timeout;
         }
         if (_expect100Continue != null)
         {
            // This value is set on the request's ServicePoint, which is shared by requests to the
            // same endpoint, so it carries over to them.
            webRequest.ServicePoint.Expect100Continue = (bool)_expect100Continue;
         }

         // Wraps the configured HttpWebRequest in Spring's request type, which the REST client
         // then executes.
         return new WebClientHttpRequest(webRequest);
      }
   }
   #endregion

   #region convert-utils
   public static class ConvertUtils
   {
      /// <summary>
      /// Null input returns null; otherwise the object supplies its own schema form.
      /// </summary>
      public static Object ConvertToRestObject(SchemaConvertable input)
      {
         if (input == null)
         {
            return null;
         }
         return input.GetSchemaObject();
      }

      public static SchemaConvertable ConvertToViewObject(Object input, CloudClient client)
      {
         if (input == null)
         {
            return null;
         }
         // The schema object is converted into a view object bound to the given client.
         return SchemaConvertable.ConvertFromSchemaObject<SchemaConvertable>(input, client);
      }
   }

   #endregion
}
