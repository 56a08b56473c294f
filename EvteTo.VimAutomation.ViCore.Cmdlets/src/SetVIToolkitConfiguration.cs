using System.Diagnostics.CodeAnalysis;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10.Settings.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Updates the vSphere PowerCLI settings.</para>
   /// <para type="description">The Set-PowerCLIConfiguration cmdlet updates the vSphere PowerCLI configuration. Use the cmdlet to set, update, or reset to default the individual settings for the vSphere PowerCLI.</para>
   /// </summary>
   /// <example>
   /// <para>-------------------------- Example 1 --------------------------</para>
   /// <code>PS C:\> Set-PowerCLIConfiguration -DefaultVIServerMode Multiple</code>
   /// <para>Explanation: Sets the DefaultVIServerMode to Multiple.</para>
   /// </example>
   /// <example>
   /// <para>-------------------------- Example 2 --------------------------</para>
   /// <code>PS C:\> Set-PowerCLIConfiguration -ProxyPolicy NoProxy</code>
   /// <para>Explanation: Sets the ProxyPolicy to NoProxy.</para>
   /// </example>
   /// <para type="link">Set-PowerCLIConfiguration</para>
   /// <para type="link">Get-PowerCLIConfiguration</para>
   /// </summary>
   [Cmdlet("Set", "PowerCLIConfiguration", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   [SuppressMessage(category: "Microsoft.Maintainability", checkId: "CA1506:AvoidExcessiveClassCoupling", Justification = "This cmdlet has more than 10 parameters and most validations are done in the cmdlet itself.")]
   public class SetVIToolkitConfiguration : PSCmdlet
   {
      #region Private members

      /// <summary>
      /// Each enum or int setting has a Specified flag, because the type default cannot be told
      /// apart from "not passed". Only specified settings reach the service; the rest go as null.
      /// </summary>
      private ProxyPolicy _proxyPolicy;
      private bool _proxyPolicySpecified;
      private DefaultVIServerMode _defaultServerMode;
      private bool _defaultServerModeSpecified;
      private BadCertificateAction _invalidCertificateAction;
      private bool _invalidCertificateActionSpecified;
      private int _webOperationTimeoutSeconds;
      private bool _webOperationTimeoutSecondsSpecified;
      private ConfigurationScope _scope;
      private bool _scopeSpecified;
      /// <summary>
      /// Nullable for the same reason: null means the setting was not given, and it is passed on as
      /// null.
      /// </summary>
      private bool? _sendUsageInformation = null;
      private bool? _displayDeprecationWarnings = null;

      #endregion

      #region Cmdlets' parameters

      /// <summary>
      /// <para type="description">Sets the proxy policy for vSphere PowerCLI.</para>
      /// <para type="description">Valid values: NoProxy and UseSystemProxy.</para>
      /// <para type="description"><list type="bullet"><listItem><para>Use NoProxy to disable the usage of a proxy server.</para></listItem></list></para>
      /// <para type="description"><list type="bullet"><listItem><para>Use UseSystemProxy to force the vSphere PowerCLI cmdlets to use the default Windows proxy.</para></listItem></list></para>
      /// </summary>
      [Parameter(ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public ProxyPolicy ProxyPolicy
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _proxyPolicy; }
         set
         {
            _proxyPolicy = value;
            _proxyPolicySpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Use this parameter to change the default server mode of vSphere PowerCLI. This setting works with the vSphere PowerCLI default server concepts. </para>
      /// <para type="description">Valid values: Multiple and Single.</para>
      /// <para type="description"><list type="bullet"><listItem><para>When you connect vSphere PowerCLI to multiple vCenter servers and the DefaultVIServerMode value is Single, all new connections to vCenter servers overwrite the default servers list that corresponds to the pipe variable $DefaultVIServer.</para></listItem></list></para>
      /// <para type="description"><list type="bullet"><listItem><para>When you connect vSphere PowerCLI to multiple vCenter servers and the DefaultVIServerMode value is Multiple, all new connections to vCenter servers are added to the default servers list for the shell session.</para></listItem></list></para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public DefaultVIServerMode DefaultVIServerMode
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _defaultServerMode; }
         set
         {
            _defaultServerMode = value;
            _defaultServerModeSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Sets the vSphere PowerCLI behavior to Fail, Warn, or Ignore when the target host for a connection is found to have an invalid certificate.</para>
      /// <para type="description">Valid values: Fail, Warn, and Ignore.</para>
      /// <para type="description"><list type="bullet"><listItem><para>If you set the value to Fail, attempts to connect vSphere PowerCLI to servers with invalid certificates fail.</para></listItem></list></para>
      /// <para type="description"><list type="bullet"><listItem><para>If you set the value to Warn, attempts to connect vSphere PowerCLI to servers with invalid certificates succeed but a warning is displayed.</para></listItem></list></para>
      /// <para type="description"><list type="bullet"><listItem><para>If you set the value to Ignore, attempts to connect vSphere PowerCLI to servers with invalid certificates succeed without warnings or failures.</para></listItem></list></para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public BadCertificateAction InvalidCertificateAction
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _invalidCertificateAction; }
         set
         {
            _invalidCertificateAction = value;
            _invalidCertificateActionSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">vSphere PowerCLI contains certain cmdlets (referred to as deprecated cmdlets), that are scheduled for removal in future releases. When you attempt to run these cmdlets, the vSphere PowerCLI default behavior is to display a warning that the cmdlet is deprecated. The message also recommends a new cmdlet to replace the deprecated one. To disable deprecation warnings and run old cmdlet syntax without warnings, use -DisplayDeprecationWarnings $false.</para>
      /// </summary>
      [Parameter]
      public bool DisplayDeprecationWarnings
      {
         // An unset value reads as false here. The null in the field still marks it as not given.
         [System.Diagnostics.DebuggerStepThrough]
         get { return _displayDeprecationWarnings ?? false; }
         set { _displayDeprecationWarnings = value; }
      }

      /// <summary>
      /// <para type="description">This parameter overrides the default timeout (30 seconds) for Esxcli cmdlets that are applicable for ESXi 6.5 and later. The user can configure the web operation timeout in seconds using this parameter.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      [Alias("EsxcliOperationTimeoutSeconds")]
      public int WebOperationTimeoutSeconds
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _webOperationTimeoutSeconds; }
         set
         {
            _webOperationTimeoutSeconds = value;
            _webOperationTimeoutSecondsSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Use this parameter to set if the user wants to modify individual settings for all users of the parent process of vSphere PowerCLI or just the currently logged-in user. Possible scope values are Session or User. If nothing is specified, by default the scope is set to AllUsers.</para>
      /// </summary>
      [Parameter]
      public ConfigurationScope Scope
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _scope; }
         set
         {
            _scope = value;
            _scopeSpecified = true;
         }
      }

      #endregion

      #region PSCmdlet overrides

      protected override void BeginProcessing()
      {
         // The checks below run once before any pipeline input. A failure stops the cmdlet before
         // ShouldProcess or any change.
         base.BeginProcessing();

         //check if setting is specified
         if (!_proxyPolicySpecified
            && !_defaultServerModeSpecified
            && !_sendUsageInformation.HasValue
            && !_displayDeprecationWarnings.HasValue
            && !_invalidCertificateActionSpecified
            && !_webOperationTimeoutSecondsSpecified
            && !_scopeSpecified)
         {
            throw new InvalidArgument("Core_SetVIToolkitConfiguration_ProcessRecord_InvalidArgument",
                               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, Resources.Strings.Core_SetVIToolkitConfiguration_ProcessRecord_InvalidArgument);
         }

         //only Administrator can set AllUsers scope.
         if (!_scopeSpecified || SettingsScope.IsFlagSpecified(Scope, ConfigurationScope.AllUsers))
         {
            if (!SecurityHelper.IsCurrentUserAdministrator())
            {
               throw new InvalidArgument("Core_SetVIToolkitConfiguration_ProcessRecord_InvalidScope",
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.PermissionDenied, Resources.Strings.Core_SetVIToolkitConfiguration_ProcessRecord_InvalidScope);
            }
         }
      }

      protected override void ProcessRecord()
      {
         // "vSphere PowerCLI" is the name placed into the operation-name resource for the
         // confirmation message.
         string shellName = string.Format(Resources.Strings.Core_SetVIToolkitConfiguration_DoWork_OperationName, "vSphere PowerCLI");

         string actionMsg = string.Format(Resources.Strings.Core_SetVIToolkitConfiguration_DoWork_ActionMessage,
                                          shellName);
         string actionCaption = Resources.Strings.Core_SetVIToolkitConfiguration_DoWork_ActionCaption;

         // ConfirmImpact is High, so without -Confirm:$false this prompts under the default
         // preference.
         if (ShouldProcess(actionMsg, actionMsg, actionCaption))
         {
            // This default must stay in step with the administrator check in BeginProcessing.
            ConfigurationScope settingScope = _scopeSpecified ? Scope : ConfigurationScope.AllUsers;

            var serviceRef = ViCoreServiceFactory.ViCoreService;

            // Unspecified settings go as null, so only the given settings are passed to the
            // service with values. The returned configuration is written to the pipeline.
            WriteObject(serviceRef.SetVIToolkitConfiguration(_proxyPolicySpecified ? (ProxyPolicy?)_proxyPolicy : null,
                           _defaultServerModeSpecified ? (DefaultVIServerMode?)_defaultServerMode : null,
                           _sendUsageInformation,
                           _displayDeprecationWarnings,
                           _invalidCertificateActionSpecified ? (BadCertificateAction?)_invalidCertificateAction : null,
                           _webOperationTimeoutSecondsSpecified ? (int?)_webOperationTimeoutSeconds : null,
                           settingScope), true);

            //In single server mode only the first default server is kept.
            if (_defaultServerModeSpecified)
            {
               //start deleting
               if(DefaultVIServerMode.Single == _defaultServerMode)
               {
                  // Index 0 is the server kept. The loop starts at 1 and removes every later entry
                  // from the default servers variable.
                  VIServer[] servers = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.SessionStateManager.GetDefaultVISeversFromPSVariable(SessionState);
                  // This is null when no default servers are set, and then nothing is removed.
                  if (servers != null)
                  {
                     // Removal is done one server at a time through SessionStateManager, which
                     // receives the session state and host.
                     for (int i = 1; i < servers.Length; i++)
                     {
                        EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.SessionStateManager.RemoveServerFromDefaultVISeversPSVariable(servers[i], SessionState, Host);
                     }
                  }
               }
            }

            // This warns only when usage-information sending was given, since the warning text
            // asks for a PowerCLI restart.
            if (_sendUsageInformation.HasValue)
            {
               string warning = Resources.Strings.Core_SetVIToolkitConfiguration_ProcessRecord_RestartPowerCLI_Warning;

               WriteWarning(warning);
            }
         }
      }

      #endregion
   }
}
