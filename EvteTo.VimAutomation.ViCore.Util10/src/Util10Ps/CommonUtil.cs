using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Net.Sockets;
using EvteTo.Security.CredentialStore;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using SdkCommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Util10Ps
{
   /// <summary>
   /// Filters by wildcard patterns (see the Sdk CommonUtil) and server URL helpers of ViCore.
   /// </summary>
   public static class CommonUtil
   {
      public static List<WildcardPattern> CreateMatcher(IEnumerable<string> patterns)
      {
         return SdkCommonUtil.CreateMatcher(patterns);
      }

      public static bool MatchAny(IEnumerable<WildcardPattern> matchers, string value)
      {
         return SdkCommonUtil.MatchAny(matchers, value);
      }

      public static bool MatchAny(IEnumerable<string> patterns, string value)
      {
         return SdkCommonUtil.MatchAny(patterns, value);
      }

      /// <summary>
      /// The items whose property matches one of the patterns (all items when there are none); with
      /// reportErrorIfNotFound, each pattern without wildcards that matches nothing is reported.
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(IEnumerable<T> stream, string propertyName, IEnumerable<string> patterns, bool reportErrorIfNotFound = false)
      {
         if (!reportErrorIfNotFound)
         {
            return SdkCommonUtil.FilterStream(stream, propertyName, patterns);
         }
         return SdkCommonUtil.FilterStream(stream, new SdkCommonUtil.ItemFilterField<T>(item =>
            {
               object value = item == null || item.GetType().GetProperty(propertyName) == null ? null : item.GetType().GetProperty(propertyName).GetValue(item, null);
               return value == null ? null : value.ToString();
            }), patterns, pattern => string.Format("No item with {0} '{1}' was found.", propertyName, pattern));
      }

      /// <summary>
      /// The items whose field matches one of the patterns; a pattern matching nothing is reported
      /// with the message notFoundMessage gives (when given).
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(IEnumerable<T> stream, SdkCommonUtil.ItemFilterField<T> field,
         IEnumerable<string> patterns, System.Func<string, string> notFoundMessage = null)
      {
         return SdkCommonUtil.FilterStream(stream, field, patterns, notFoundMessage);
      }

      /// <summary>
      /// As above, with the field given by its getter.
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(IEnumerable<T> stream, System.Func<T, string> field,
         IEnumerable<string> patterns, System.Func<string, string> notFoundMessage)
      {
         return SdkCommonUtil.FilterStream(stream, new SdkCommonUtil.ItemFilterField<T>(field), patterns, notFoundMessage);
      }

      /// <summary>
      /// The items for which every field matches one of its patterns.
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(IEnumerable<T> stream, params SdkCommonUtil.ItemFilterField<T>[] fields)
      {
         return SdkCommonUtil.FilterStream(stream, fields);
      }

      /// <summary>
      /// The items whose Id matches one of idList and whose Name matches one of nameList.
      /// </summary>
      public static IEnumerable<T> FilterStream<T>(IEnumerable<T> stream, IEnumerable<string> idList, IEnumerable<string> nameList)
      {
         return FilterStream(FilterStream(stream, "Id", idList), "Name", nameList);
      }

      /// <summary>
      /// The items whose Name matches one of the patterns.
      /// </summary>
      public static List<T> FilterCollection<T>(IEnumerable<T> collection, IEnumerable<string> name)
      {
         return FilterStream(collection, "Name", name).ToList();
      }

      /// <summary>
      /// The items whose property matches one of the patterns; a pattern without wildcards that
      /// matches no item is reported as a non-terminating error.
      /// </summary>
      public static List<T> FilterCollectionReportNotFound<T>(IEnumerable<T> collection, string propertyName, IEnumerable<string> patterns)
      {
         List<T> items = collection.ToList();
         List<T> result = FilterStream(items, propertyName, patterns).ToList();
         if (patterns == null)
         {
            return result;
         }
         foreach (string pattern in patterns)
         {
            if (WildcardPattern.ContainsWildcardCharacters(pattern) ||
                FilterStream(result, propertyName, new[] { pattern }).Any())
            {
               continue;
            }
            Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessErrorEnsureNonTerminating(
               new VimException("Core_CommonUtil_FilterCollectionReportNotFound_NotFound", ErrorCategory.ObjectNotFound,
                  string.Format("No item with {0} '{1}' was found.", propertyName, pattern),
                  VimExceptionSeverity.NonTerminating, pattern));
         }
         return result;
      }

      /// <summary>
      /// The device URL of a lease with its host placeholder "*" replaced by the host name.
      /// </summary>
      public static string NormalizeDeviceUrl(string url, string hostName)
      {
         if (url == null || hostName == null)
         {
            return url;
         }
         return url.Replace("://*", "://" + UrlHost(hostName));
      }

      /// <summary>
      /// The https URL of the server (an IPv6 address in brackets).
      /// </summary>
      public static string BuildServerUrl(string server)
      {
         return "https://" + UrlHost(server);
      }

      /// <summary>
      /// The password of the user of the host kept in the user's credential store.
      /// </summary>
      public static string GetPasswordFromCredentialStore(string host, string user)
      {
         ICredentialStore store = CredentialStoreFactory.CreateCredentialStore(true);
         try
         {
            char[] password = store.GetPassword(host, user);
            if (password == null)
            {
               throw new VimException("Core_CommonUtil_GetPasswordFromCredentialStore_NotFound", ErrorCategory.ObjectNotFound,
                  string.Format("No password of the user '{0}' for '{1}' was found in the credential store.", user, host),
                  VimExceptionSeverity.Error, host);
            }
            return new string(password);
         }
         finally
         {
            store.Close();
         }
      }

      /// <summary>
      /// A field of T to filter on (see the Sdk CommonUtil).
      /// </summary>
      public class ItemFilterField<T> : SdkCommonUtil.ItemFilterField<T>
      {
         public ItemFilterField(System.Func<T, string> getter, string name = null, IEnumerable<string> patterns = null)
            : base(getter, name, patterns)
         {
         }
      }

      private static string UrlHost(string host)
      {
         IPAddress address;
         return IPAddress.TryParse(host, out address) && address.AddressFamily == AddressFamily.InterNetworkV6 && !host.StartsWith("[")
            ? "[" + host + "]"
            : host;
      }
   }
}
