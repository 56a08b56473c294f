using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Get-VIToolkitConfiguration cmdlet is used to retreive the settings of the PowerCLI session &amp; shell.
   /// </summary> 
   [Cmdlet(VerbsCommon.Get, "PowerCLIConfiguration")]
   public class GetVIToolkitConfiguration : PSCmdlet
   {
      #region Parameters

      /// <summary>
      /// Property representing the optional -Scope Parameter.
      /// </summary>
      [Parameter()]
      public ConfigurationScope Scope
      {
         get { return _scope; }
         // The flag records that -Scope was given, since an unset enum field cannot be told apart
         // from its default value.
         set { _scope = value; _scopeSpecified = true; }
      }
      private ConfigurationScope _scope;
      private bool _scopeSpecified;

      #endregion

      #region Cmdlet Overrides

      /// <summary>
      /// Retreives and writes the toolkit configurations
      /// </summary>
      protected override void ProcessRecord()
      {
         base.ProcessRecord();
         PowerCLIConfigurationInterop[] configurations;
         if (_scopeSpecified)
         {
            configurations = ViCoreServiceFactory.ViCoreService.GetViToolkitConfiguration(this.Scope);
         }
         else
         {
            // Without -Scope, the default configuration set is returned.
            configurations = ViCoreServiceFactory.ViCoreService.GetDefaultViToolkitConfiguration();
         }
         foreach (PowerCLIConfigurationInterop config in configurations)
         {
            WriteObject(config, true);
         }
      }
      #endregion
   }
}
