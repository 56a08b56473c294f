/*
 * Holds one scope's PowerCLI configuration settings as an unchanging snapshot. The internal
 * constructor fills every field once, and the get-only properties hand the values back as given. A
 * null setting stays null.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// PowerCLI configuration property implementation.
   /// </summary>
   public class PowerCLIConfigurationImpl : PowerCLIConfigurationInterop
   {
      readonly ProxyPolicy? _proxyPolicy;
      readonly DefaultVIServerMode? _defaultVIServerMode;
      readonly BadCertificateAction? _invalidCertificateAction;
      readonly bool? _displayDeprecationWarnings;
      readonly int? _webOperationTimeoutSeconds;
      /// <summary>
      /// Scope is the only non-nullable value, so every instance names the scope its settings
      /// belong to.
      /// </summary>
      readonly ConfigurationScope _scope;

      /// <summary>
      /// Internal, so only this assembly can build instances. Each readonly field is assigned here
      /// once and cannot change afterwards.
      /// </summary>
      internal PowerCLIConfigurationImpl(
         ProxyPolicy? proxySettings, 
         DefaultVIServerMode? defaultVIServerMode,
         bool sendUsageInformation, 
         bool? displayDeprecationWarnings,
         BadCertificateAction? invalidCertificateAction,
         int? webOperationTimeoutSeconds, 
         ConfigurationScope scope)
      {
         _proxyPolicy = proxySettings;
         _displayDeprecationWarnings = displayDeprecationWarnings;
         _defaultVIServerMode = defaultVIServerMode;
         _invalidCertificateAction = invalidCertificateAction;
         _webOperationTimeoutSeconds = webOperationTimeoutSeconds;
         _scope = scope;
      }

      public DefaultVIServerMode? DefaultVIServerMode
      {
         get { return _defaultVIServerMode; }
      }

      public ProxyPolicy? ProxyPolicy
      {
         get { return _proxyPolicy; }
      }

      public bool? DisplayDeprecationWarnings
      {
         get {return _displayDeprecationWarnings;}
      }

      public BadCertificateAction? InvalidCertificateAction
      {
         get { return _invalidCertificateAction; }
      }

      public int? WebOperationTimeoutSeconds
      {
         get {return _webOperationTimeoutSeconds;}
      }

      public ConfigurationScope Scope
      {
         get { return _scope; }
      }

      /// <summary>
      /// Null settings print as empty text, because a Nullable with no value boxes to null and
      /// string.Format writes null as empty. For example, a null proxy policy yields "ProxyPolicy:,
      /// DefaultServerMode:..." with nothing after the first colon.
      /// </summary>
      public override string ToString()
      {
         return string.Format(
            "ProxyPolicy:{0}, DefaultServerMode:{1}, InvalidCertificateAction:{2}, WebOperationTimeoutSeconds:{3}, Scope:{4}",
            ProxyPolicy, DefaultVIServerMode, InvalidCertificateAction, WebOperationTimeoutSeconds, Scope);
      }
   }
}
