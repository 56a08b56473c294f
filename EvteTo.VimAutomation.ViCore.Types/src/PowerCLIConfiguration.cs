namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents the PowerCLI configuration.
   /// </summary>
   public interface PowerCLIConfiguration
   {
      /// <summary>
      /// Gets the proxy policy for HTTP requests.
      /// </summary>
      ProxyPolicy? ProxyPolicy { get; }

      /// <summary>
      /// Gets the number of simultaneous connections cmdlets could have by default.
      /// </summary>
      DefaultVIServerMode? DefaultVIServerMode { get; }

      /// <summary>
      /// Gets the action PowerCLI will take for certificate warnings.
      /// </summary>
      BadCertificateAction? InvalidCertificateAction { get; }

      /// <summary>
      /// Gets the value indicating whether deprecated cmdlet errors and warnings are reported.
      /// </summary>
      bool? DisplayDeprecationWarnings { get; }

      /// <summary>
      /// Gets the maximum amount of seconds to wait for an http request.
      /// </summary>
      int? WebOperationTimeoutSeconds { get; }

      /// <summary>
      /// Gets the scope of the configuration.
      /// </summary>
      ConfigurationScope Scope { get; }
   }
}
