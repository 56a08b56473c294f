// Replacement of the Spring.NET REST client's Spring.Http types, written from its callers in this project (no published source of that library read).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;

namespace Spring.Http
{
   /// <summary>HTTP method by name.</summary>
   public sealed class HttpMethod
   {
      /// <summary>
      /// Only these four methods are predefined here. The library's HttpMethod also offers others,
      /// such as HEAD and OPTIONS, which callers of this stub would have to build through the
      /// constructor.
      /// </summary>
      public static readonly HttpMethod GET = new HttpMethod("GET");
      public static readonly HttpMethod POST = new HttpMethod("POST");
      public static readonly HttpMethod PUT = new HttpMethod("PUT");
      public static readonly HttpMethod DELETE = new HttpMethod("DELETE");

      private readonly string _method;

      public HttpMethod(string method)
      {
         _method = method.ToUpperInvariant();
      }

      public override string ToString() { return _method; }
      public override bool Equals(object obj) { return obj is HttpMethod m && m._method == _method; }
      public override int GetHashCode() { return _method.GetHashCode(); }
   }

   /// <summary>A media type "type/subtype;param=value", where type or subtype may be a wildcard ("*" or "*+xml").</summary>
   public class MediaType
   {
      public static readonly MediaType ALL = new MediaType("*", "*");
      public static readonly MediaType APPLICATION_OCTET_STREAM = new MediaType("application", "octet-stream");
      public static readonly MediaType APPLICATION_XML = new MediaType("application", "xml");
      public static readonly MediaType TEXT_XML = new MediaType("text", "xml");

      private readonly string _type;
      private readonly string _subtype;
      private readonly IDictionary<string, string> _parameters;

      public MediaType(string type, string subtype) : this(type, subtype, new Dictionary<string, string>()) { }

      public MediaType(string type, string subtype, IDictionary<string, string> parameters)
      {
         _type = type.ToLowerInvariant();
         _subtype = subtype.ToLowerInvariant();
         _parameters = new Dictionary<string, string>(parameters, StringComparer.OrdinalIgnoreCase);
      }

      public bool IsWildcardType { get { return _type == "*"; } }
      public bool IsWildcardSubtype { get { return _subtype == "*" || _subtype.StartsWith("*+"); } }

      internal string CharSet
      {
         get { string v; return _parameters.TryGetValue("charset", out v) ? v.Trim('"') : null; }
      }

      /// <summary>Whether this media type (possibly a wildcard) covers the other one; parameters are not compared.</summary>
      internal bool Includes(MediaType other)
      {
         if (other == null) return false;
         if (IsWildcardType) return true;
         if (_type != other._type) return false;
         if (_subtype == other._subtype || _subtype == "*") return true;
         if (_subtype.StartsWith("*+"))
         {
            string suffix = _subtype.Substring(1);
            return other._subtype.EndsWith(suffix) || other._subtype == _subtype;
         }
         return false;
      }

      /// <summary>Whether either media type includes the other.</summary>
      internal bool IsCompatibleWith(MediaType other)
      {
         return other != null && (Includes(other) || other.Includes(this));
      }

      public static MediaType Parse(string mediaType)
      {
         string[] parts = mediaType.Split(';');
         string full = parts[0].Trim();
         if (full == "*") full = "*/*";
         int slash = full.IndexOf('/');
         if (slash <= 0 || slash == full.Length - 1)
         {
            throw new ArgumentException(String.Format("'{0}' is not a valid media type: it must have the form 'type/subtype'.", mediaType));
         }
         var parameters = new Dictionary<string, string>();
         for (int i = 1; i < parts.Length; i++)
         {
            int eq = parts[i].IndexOf('=');
            if (eq > 0)
            {
               parameters[parts[i].Substring(0, eq).Trim()] = parts[i].Substring(eq + 1).Trim();
            }
         }
         return new MediaType(full.Substring(0, slash), full.Substring(slash + 1), parameters);
      }

      public override string ToString()
      {
         return _type + "/" + _subtype + String.Concat(_parameters.Select(p => ";" + p.Key + "=" + p.Value));
      }

      public override bool Equals(object obj)
      {
         var other = obj as MediaType;
         return other != null && other.ToString() == ToString();
      }

      public override int GetHashCode() { return ToString().GetHashCode(); }
   }

   /// <summary>HTTP headers by name, with typed access to the ones the client uses.</summary>
   public class HttpHeaders : NameValueCollection
   {
      public HttpHeaders() : base(StringComparer.OrdinalIgnoreCase) { }

      public MediaType ContentType
      {
         get { string v = this["Content-Type"]; return String.IsNullOrEmpty(v) ? null : MediaType.Parse(v); }
         set { Set("Content-Type", value == null ? null : value.ToString()); }
      }

      /// <summary>-1 when absent.</summary>
      public long ContentLength
      {
         get { string v = this["Content-Length"]; return String.IsNullOrEmpty(v) ? -1 : Int64.Parse(v); }
         set { Set("Content-Length", value.ToString()); }
      }

      public MediaType[] Accept
      {
         get
         {
            string[] values = GetValues("Accept");
            return values == null
               ? new MediaType[0]
               : values.SelectMany(v => v.Split(',')).Where(v => v.Trim().Length > 0).Select(v => MediaType.Parse(v)).ToArray();
         }
         set { Set("Accept", value == null || value.Length == 0 ? null : String.Join(", ", value.Select(m => m.ToString()))); }
      }
   }

   /// <summary>A request or response: headers and an optional body.</summary>
   public class HttpEntity
   {
      private readonly HttpHeaders _headers;

      public HttpEntity() : this(null, new HttpHeaders()) { }
      public HttpEntity(object body) : this(body, new HttpHeaders()) { }

      public HttpEntity(object body, HttpHeaders headers)
      {
         Body = body;
         _headers = headers;
      }

      public HttpHeaders Headers { get { return _headers; } }
      /// <summary>
      /// Body is internal here, so code outside this assembly cannot read it. The library's
      /// HttpEntity exposes its body publicly.
      /// </summary>
      internal object Body { get; set; }
   }

   /// <summary>A response without body: status and headers.</summary>
   public class HttpResponseMessage
   {
      public HttpResponseMessage(HttpHeaders headers, HttpStatusCode statusCode, string statusDescription)
      {
         Headers = headers;
         StatusCode = statusCode;
         StatusDescription = statusDescription;
      }

      public HttpHeaders Headers { get; private set; }
      public HttpStatusCode StatusCode { get; private set; }
      public string StatusDescription { get; private set; }
   }

   /// <summary>A response with its body converted to T.</summary>
   public class HttpResponseMessage<T> : HttpResponseMessage where T : class
   {
      public HttpResponseMessage(T body, HttpHeaders headers, HttpStatusCode statusCode, string statusDescription)
         : base(headers, statusCode, statusDescription)
      {
         Body = body;
      }

      public T Body { get; private set; }
   }

   /// <summary>A message read from: headers and a body stream.</summary>
   public interface IHttpInputMessage
   {
      HttpHeaders Headers { get; }
      Stream Body { get; }
   }

   /// <summary>A message written to: headers and a body writer that runs when the message is sent.</summary>
   public interface IHttpOutputMessage
   {
      HttpHeaders Headers { get; }
      Action<Stream> Body { get; set; }
   }
}
