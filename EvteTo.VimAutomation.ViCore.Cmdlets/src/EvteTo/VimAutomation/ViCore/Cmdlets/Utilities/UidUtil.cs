/*
 * Exposes uid string helpers to PowerShell scripts. Create wraps a new instance in a PSObject, and
 * each method passes its string arguments to the matching static DistinguishedName helper and
 * returns that result unchanged, so the parsing rules live entirely in that type. Every method
 * except DecodeValue throws ArgumentNullException for a null primary argument before delegating.
 * No state is kept between calls.
 */
#region Usings

using EvteTo.VimAutomation.Sdk.Types.V1;
using System;
using System.Management.Automation;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Utilities
{
   /// <summary>
   /// Utilities related to Connection Ids
   /// </summary>
   public class UidUtil
   {
      /// <summary>
      /// The internal constructor means code outside this assembly obtains an instance only through
      /// this factory, already wrapped as a PSObject for script use.
      /// </summary>
      public static PSObject Create()
      {
         return PSObject.AsPSObject(new UidUtil());
      }

      internal UidUtil()
      {
      }

      /// <summary>
      /// Builds a new one-character string on each get, so callers compare by value, not by
      /// reference.
      /// </summary>
      public string ElementDelimiter
      {
         get { return '/'.ToString(); }
      }

      public string KeyValueDelimiter
      {
         get { return '='.ToString(); }
      }

      public bool IsUid(string str)
      {
         if (str == null)
         {
            throw new ArgumentNullException("str");
         }
         return DistinguishedName.IsDistinguishedName(str);
      }

      /// <summary>
      /// Only uid is null-checked; key and value are passed to AppendRdn as given.
      /// </summary>
      public string Append(string uid, string key, string value)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }

         return DistinguishedName.AppendRdn(uid, key, value);
      }

      public string GetKey(string uid)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }

         return DistinguishedName.GetRdnKey(uid);
      }

      public string GetValue(string uid)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }

         return DistinguishedName.GetRdnValue(uid);
      }

      /// <summary>
      /// Unlike the one-argument overload, this passes a key so DistinguishedName can select a
      /// value by that key.
      /// </summary>
      public string GetValue(string uid, string key)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }

         return DistinguishedName.GetRdnValue(uid, key);
      }

      public string EncodeValue(string plainString)
      {
         if (plainString == null)
         {
            throw new ArgumentNullException("plainString");
         }
         return DistinguishedName.EncodeToken(plainString);
      }

      /// <summary>
      /// No null check here, so null goes straight to DecodeToken and its behaviour decides the
      /// result.
      /// </summary>
      public string DecodeValue(string encodedString)
      {
         return DistinguishedName.DecodeToken(encodedString);
      }

      public string GetParentUid(string uid)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }

         return DistinguishedName.GetParentDn(uid);
      }

      /// <summary>
      /// The parentKey argument is passed through unchecked, and GetParentDn decides how it selects
      /// the parent.
      /// </summary>
      public string GetParentUid(string uid, string parentKey)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }

         return DistinguishedName.GetParentDn(uid, parentKey);
      }

      public string GetConnectionUid(string uid)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }
         return DistinguishedName.GetConnectionDn(uid);
      }

      public bool IsOnConnection(string uid, string connectionKey, string connectionValue)
      {
         if (uid == null)
         {
            throw new ArgumentNullException("uid");
         }
         return DistinguishedName.IsOnConnection(uid, connectionKey, connectionValue);
      }

   }
}
