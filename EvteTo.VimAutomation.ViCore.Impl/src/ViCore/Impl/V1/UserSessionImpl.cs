using System;

using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Implementation of a VI user session.
   /// </summary>
   internal class UserSessionImpl : UserSession
   {
      /// <summary>
      /// Initializes a new instance of the UserSessionImpl class.
      /// </summary>
      public UserSessionImpl(string fullName, string key, DateTime lastActiveTime, string locale,
         DateTime loginTime, string messageLocale, string userName, string soapSessionId)
      {
         // Key, locale and user name must not be null or empty; full name, message locale, session
         // id and the times are not checked.
         if (string.IsNullOrEmpty(key))
            throw new ArgumentException("key");

         if (string.IsNullOrEmpty(locale))
            throw new ArgumentException("locale");

         if (string.IsNullOrEmpty(userName))
            throw new ArgumentException("userName");

         // The setters below do no checks, so after construction the required values can still be
         // set to null or empty.
         _fullName = fullName;
         _key = key;
         _lastActiveTime = lastActiveTime;
         _locale = locale;
         _loginTime = loginTime;
         _messageLocale = messageLocale;
         _userName = userName;
         // The constructor parameter soapSessionId is stored as the SOAP session key; both names
         // refer to the same value.
         _soapSessionKey = soapSessionId;
      }

      #region UserSession Members
      /// <summary>
      /// Gets or sets the full name of the user.
      /// </summary>
      public String FullName
      {
         get { return _fullName; }
         set { _fullName = value; }
      }

      /// <summary>
      /// Gets or sets the key of the user session.
      /// </summary>
      public String Key
      {
         get { return _key; }
         set { _key = value; }
      }

      /// <summary>
      /// Gets or sets the last active time of the user session.
      /// </summary>
      public DateTime LastActiveTime
      {
         get { return _lastActiveTime; }
         set { _lastActiveTime = value; }
      }

      /// <summary>
      /// Gets or sets the locale of the user session.
      /// </summary>
      public String Locale
      {
         get { return _locale; }
         set { _locale = value; }
      }

      /// <summary>
      /// Gets or sets the login time of the user session.
      /// </summary>
      public DateTime LoginTime
      {
         get { return _loginTime; }
         set { _loginTime = value; }
      }

      /// <summary>
      /// Gets or sets the locale in which messages are reported to the user.
      /// </summary>
      public String MessageLocale
      {
         get { return _messageLocale; }
         set { _messageLocale = value; }
      }

      /// <summary>
      /// Gets or sets the user name.
      /// </summary>
      public String UserName
      {
         get { return _userName; }
         set { _userName = value; }
      }

      /// <summary>
      /// Gets or sets the session id that is used when communicating with the server.
      /// </summary>
      public String SoapSessionKey
      {
         get { return _soapSessionKey; }
         set { _soapSessionKey = value; }
      }
      #endregion

      #region Private Members

      /// <summary>
      /// The full name of the user.
      /// </summary>
      private string _fullName;

      /// <summary>
      /// The key of the user session.
      /// </summary>
      private string _key;

      /// <summary>
      /// The last active time of the user session.
      /// </summary>
      private DateTime _lastActiveTime;

      /// <summary>
      /// The locale of the user session.
      /// </summary>
      private string _locale;

      /// <summary>
      /// The login time of the user session.
      /// </summary>
      private DateTime _loginTime;

      /// <summary>
      /// The locale in which messages are reported to the user.
      /// </summary>
      private string _messageLocale;

      /// <summary>
      /// The user name.
      /// </summary>
      private string _userName;

      /// <summary>
      /// The session id that is used when communicating with the server.
      /// </summary>
      private string _soapSessionKey;

      #endregion
   }
}
