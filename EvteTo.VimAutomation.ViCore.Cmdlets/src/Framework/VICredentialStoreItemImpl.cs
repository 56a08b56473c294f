/*
 * Immutable credential store entry: host, user, password and file path are fixed at construction
 * and exposed through read-only properties.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   internal class VICredentialStoreItemImpl : ViCore.Types.V1.VICredentialStoreItem
   {
      private readonly string _file;
      private readonly string _host;
      private readonly string _password;
      private readonly string _user;

      /// <summary>
      /// Host and user must be non-empty, while password only has to be non-null, so an empty
      /// password is accepted; file is not checked and may be null.
      /// </summary>
      public VICredentialStoreItemImpl(string host, string user, string password, string file)
      {
         if (string.IsNullOrEmpty(host))
         {
            throw new ArgumentException("host");
         }

         if (string.IsNullOrEmpty(user))
         {
            throw new ArgumentException("user");
         }

         if (password == null)
         {
            throw new ArgumentNullException("password");
         }

         _host = host;
         _user = user;
         _password = password;
         _file = file;
      }

      public string Host
      {
         get { return _host; }
      }

      public string User
      {
         get { return _user; }
      }

      public string Password
      {
         get { return _password; }
      }

      public string File
      {
         get { return _file; }
      }
   }
}
