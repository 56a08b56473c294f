using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// Helpers for picking links out of service responses and building request addresses.
   /// </summary>
   internal static class LinkUtil
   {
      /// <summary>
      /// Gets a link from the links array, which types equals argument
      /// </summary>
      /// <param name="links">array of links</param>
      /// <param name="type">link type</param>
      /// <returns>link with specified type</returns>
      public static Link GetLinkByType(Link[] links, string type)
      {
         // Returns the first match, or null if none. Throws if links or type is null, but a link
         // with a null Type simply does not match.
         return Array.Find(links,
                                      (element) => type.Equals(element.Type, StringComparison.OrdinalIgnoreCase)); ;
      }


      /// <summary>
      /// Gets a link from the links array, which rel equals the argument
      /// </summary>
      /// <param name="links">links array</param>
      /// <param name="relation">relation type</param>
      /// <returns>link with specified rel</returns>
      public static Link GetLinkByRelation(Link[] links, string relation)
      {
         return Array.Find(links,
                                      (element) => relation.Equals(element.Rel, StringComparison.OrdinalIgnoreCase)); ;
      }


      /// <summary>
      /// Gets a link from the links array, which rel and type equals the argument
      /// </summary>
      /// <param name="links">links array</param>
      /// <param name="relation">relation type</param>
      /// <param name="type">link type</param>
      /// <returns>link with specified rel and type</returns>
      public static Link GetLink(Link[] links, string relation, string type)
      {
         // Both rel and type must match, ignoring case. The first such link is returned.
         return Array.Find<Link>(links,
            (element) => relation.Equals(element.Rel, StringComparison.OrdinalIgnoreCase) && type.Equals(element.Type, StringComparison.OrdinalIgnoreCase));
      }

      /// <summary>
      /// Appends the given parameters to a url as a query string.
      /// </summary>
      /// <param name="baseUrl">the url to extend</param>
      /// <param name="parameteres">query parameters by name</param>
      /// <returns>the url with the query string</returns>
      public static string BuildQueryUrl(string baseUrl, Dictionary<string, object> parameteres)
      {
         // Keys and values are appended as they are, without URL encoding. A null value gives
         // "key=".
         List<string> query = new List<string>();
         foreach (string key in parameteres.Keys)
         {
            query.Add(key + "=" + parameteres[key]);
         }

         // Making sure the link is well formed.
         if (!baseUrl.EndsWith("?") && !baseUrl.EndsWith("&"))
         {
            baseUrl += "?";
         }

         // An empty dictionary leaves the base with a trailing "?".
         return baseUrl + String.Join("&", query.ToArray());
      }


      /// <summary>
      /// Makes sure the hrefs of the Owner, Href, User, Type and so on link types have "/" between them.
      /// </summary>
      /// <param name="baseUrl">first part of the url</param>
      /// <param name="relativeUrl">second part of the url</param>
      /// <returns>combination of the two url parts, witch exactly one slash between them</returns>
      public static string ConcatUrl(string baseUrl, string relativeUrl)
      {
         // Only one slash is removed from relativeUrl, so "a/" and "//b" give "a//b".
         if (!baseUrl.EndsWith("/")) baseUrl += "/";
         if (relativeUrl.StartsWith("/")) relativeUrl = relativeUrl.Substring(1, relativeUrl.Length - 1);

         return baseUrl + relativeUrl;
      }
   }


}
