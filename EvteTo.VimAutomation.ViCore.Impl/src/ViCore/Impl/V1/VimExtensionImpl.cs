/*
 * Supplies the data-free argument and handler delegate for VimClientConnection's connect and
 * disconnect events. It also holds two immutable classes that record a vim extension's version and
 * the servers it lists.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Carries no data, so handlers learn only the sender.
   /// </summary>
   public class ConnectionEventArgs : EventArgs
   {
      public ConnectionEventArgs()
      {
      }
   }

   public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);

   internal class VimExtensionImpl : VimExtension
   {
      private readonly VimExtensionServerInfo[] _serversInfo;
      private readonly string _version;

      #region Constructors

      /// <summary>
      /// Rejects a null or empty version and a null or empty server array; the ArgumentException
      /// carries the parameter name as its message.
      /// </summary>
      public VimExtensionImpl(string version, VimExtensionServerInfo[] serversInfo)
      {
         if (string.IsNullOrEmpty(version))
         {
            throw new ArgumentException("version");
         }

         if (serversInfo == null || serversInfo.Length == 0)
         {
            throw new ArgumentException("serversInfo");
         }

         _version = version;
         // The array is stored by reference, so later changes the caller makes to it show through
         // ServersInfo.
         _serversInfo = serversInfo;
      }

      #endregion

      #region Properties

      public string Version
      {
         get { return _version; }
      }

      public VimExtensionServerInfo[] ServersInfo
      {
         get { return _serversInfo; }
      }

      #endregion
   }

   public class VimExtensionServerInfoImpl : VimExtensionServerInfo
   {
      private readonly string[] _adminEmail;
      private readonly string _company;
      private readonly DescriptionInterop _description;
      private readonly string _type;
      private readonly string _url;

      #region Constructors

      /// <summary>
      /// Unlike VimExtensionImpl, nothing is validated here, so any of these values may be null.
      /// </summary>
      public VimExtensionServerInfoImpl(
         string[] adminEmail,
         string company,
         DescriptionInterop description,
         string type,
         string url)
      {
         // The adminEmail array is kept by reference, not copied.
         _adminEmail = adminEmail;
         _company = company;
         _description = description;
         _type = type;
         _url = url;
      }

      #endregion

      #region Properties

      public string[] AdminEmail
      {
         get { return _adminEmail; }
      }

      public string Company
      {
         get { return _company; }
      }

      public DescriptionInterop Description
      {
         get { return _description; }
      }

      public string Type
      {
         get { return _type; }
      }

      public string Url
      {
         get { return _url; }
      }

      #endregion
   }
}
