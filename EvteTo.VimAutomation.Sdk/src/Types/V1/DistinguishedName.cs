using System;
using System.Collections.Generic;
using System.Text;

namespace EvteTo.VimAutomation.Sdk.Types.V1
{
   /// <summary>
   /// Distinguished names (DNs) identify objects across connections: "/Key=Value/Key=Value/".
   /// The first RDN names the connection (e.g. "/VIServer=user@host:443/"), the last one the object.
   /// Values are escaped with EncodeToken, so they may hold '/', '=' and '\'.
   /// </summary>
   public static class DistinguishedName
   {
      public const string RDN_KEY_CISERVER = "CIServer";
      public const string RDN_KEY_TASK = "Task";

      private const char Separator = '/';
      private const char KeyValueSeparator = '=';
      private const char Escape = '\\';

      /// <summary>
      /// The empty DN; connection DNs are appended to it.
      /// </summary>
      public static readonly string RootDn = "/";

      /// <summary>
      /// Connection DN of objects that live on no server (created locally).
      /// </summary>
      public static readonly string LocalRootDn = "/Local=/";

      public static string AppendRdn(this string dn, string key, string value)
      {
         if (string.IsNullOrEmpty(dn))
         {
            dn = RootDn;
         }
         return dn + EncodeToken(key) + KeyValueSeparator + EncodeToken(value) + Separator;
      }

      public static bool IsDistinguishedName(string value)
      {
         if (string.IsNullOrEmpty(value) || value[0] != Separator || value[value.Length - 1] != Separator)
         {
            return false;
         }
         List<KeyValuePair<string, string>> rdns;
         return TryParse(value, out rdns) && rdns.Count > 0;
      }

      /// <summary>
      /// The DN of the connection the object belongs to (its first RDN).
      /// </summary>
      public static string GetConnectionDn(this string dn)
      {
         List<KeyValuePair<string, string>> rdns = Parse(dn);
         return AppendRdn(RootDn, rdns[0].Key, rdns[0].Value);
      }

      public static string GetRdnKey(string dn)
      {
         List<KeyValuePair<string, string>> rdns = Parse(dn);
         return rdns[rdns.Count - 1].Key;
      }

      public static string GetRdnValue(string dn)
      {
         List<KeyValuePair<string, string>> rdns = Parse(dn);
         return rdns[rdns.Count - 1].Value;
      }

      /// <summary>
      /// The value of the last RDN with the given key; null when the DN has none.
      /// </summary>
      public static string GetRdnValue(string dn, string key)
      {
         List<KeyValuePair<string, string>> rdns = Parse(dn);
         for (int i = rdns.Count - 1; i >= 0; i--)
         {
            if (rdns[i].Key == key)
            {
               return rdns[i].Value;
            }
         }
         return null;
      }

      /// <summary>
      /// The DN without its last RDN.
      /// </summary>
      public static string GetParentDn(string dn)
      {
         List<KeyValuePair<string, string>> rdns = Parse(dn);
         return Build(rdns, rdns.Count - 1);
      }

      /// <summary>
      /// The DN up to (and with) the last RDN of the given key; null when the DN has none.
      /// </summary>
      public static string GetParentDn(string dn, string key)
      {
         List<KeyValuePair<string, string>> rdns = Parse(dn);
         for (int i = rdns.Count - 1; i >= 0; i--)
         {
            if (rdns[i].Key == key)
            {
               return Build(rdns, i + 1);
            }
         }
         return null;
      }

      /// <summary>
      /// Whether the DN's connection RDN has the given key and (unless value is null) value.
      /// </summary>
      public static bool IsOnConnection(string dn, string connectionKey, string connectionValue)
      {
         List<KeyValuePair<string, string>> rdns;
         if (!TryParse(dn, out rdns) || rdns.Count == 0)
         {
            return false;
         }
         return rdns[0].Key == connectionKey && (connectionValue == null || rdns[0].Value == connectionValue);
      }

      public static string EncodeToken(string token)
      {
         if (token == null)
         {
            return string.Empty;
         }
         StringBuilder result = new StringBuilder(token.Length);
         foreach (char c in token)
         {
            if (c == Separator || c == KeyValueSeparator || c == Escape)
            {
               result.Append(Escape);
            }
            result.Append(c);
         }
         return result.ToString();
      }

      public static string DecodeToken(string token)
      {
         if (token == null)
         {
            return null;
         }
         StringBuilder result = new StringBuilder(token.Length);
         for (int i = 0; i < token.Length; i++)
         {
            if (token[i] == Escape && i + 1 < token.Length)
            {
               i++;
            }
            result.Append(token[i]);
         }
         return result.ToString();
      }

      private static string Build(List<KeyValuePair<string, string>> rdns, int count)
      {
         string dn = RootDn;
         for (int i = 0; i < count; i++)
         {
            dn = AppendRdn(dn, rdns[i].Key, rdns[i].Value);
         }
         return dn;
      }

      private static List<KeyValuePair<string, string>> Parse(string dn)
      {
         List<KeyValuePair<string, string>> rdns;
         if (!TryParse(dn, out rdns) || rdns.Count == 0)
         {
            throw new ArgumentException(string.Format("'{0}' is not a distinguished name.", dn), "dn");
         }
         return rdns;
      }

      private static bool TryParse(string dn, out List<KeyValuePair<string, string>> rdns)
      {
         rdns = new List<KeyValuePair<string, string>>();
         if (string.IsNullOrEmpty(dn) || dn[0] != Separator)
         {
            return false;
         }
         StringBuilder key = new StringBuilder();
         StringBuilder value = new StringBuilder();
         bool inValue = false;
         for (int i = 1; i < dn.Length; i++)
         {
            char c = dn[i];
            if (c == Escape && i + 1 < dn.Length)
            {
               (inValue ? value : key).Append(dn[++i]);
            }
            else if (c == KeyValueSeparator && !inValue)
            {
               inValue = true;
            }
            else if (c == Separator)
            {
               if (!inValue || key.Length == 0)
               {
                  return false;
               }
               rdns.Add(new KeyValuePair<string, string>(key.ToString(), value.ToString()));
               key.Length = 0;
               value.Length = 0;
               inValue = false;
            }
            else
            {
               (inValue ? value : key).Append(c);
            }
         }
         return key.Length == 0 && !inValue;
      }
   }
}
