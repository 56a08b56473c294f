/*
 * Holds fixed values for the cloud REST API: the session header name, an Accept header pinned to
 * API version 1.5, the keep-alive period, the system organization name and relative URLs.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   public sealed class CIApiConstants
   {
      #region Constants

      public const string HttpAuthorizationHeader = "x-vcloud-authorization";
      public const string HttpAcceptHeader = "Accept";
      public const string HttpAcceptHeaderValue = "application/*+xml;version=1.5";

      /// <summary>
      /// Used as the session timer interval in ConnectivityServiceImpl.
      /// </summary>
      public const int SessionKeepAliveIntervalMiliSeconds = 120000; // 2 min

      public const string SystemOrganizationName = "System";

      #region Internal

      public const String SupportedVersionsUrl = "versions";
      public const string CurrentSessionUrl = "session";

      #endregion

      #endregion
   }
}
