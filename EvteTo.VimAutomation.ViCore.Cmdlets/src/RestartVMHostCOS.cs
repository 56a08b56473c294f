/*
 * Declares the parameters of the Restart-VMHost cmdlet: the hosts to restart, the Force, Evacuate
 * and RunAsync switches, and the target servers. Each parameter is backed by a private field. The
 * other half of this partial class reads those fields directly when it performs the restart. With
 * ConfirmImpact set to High, PowerShell's default confirmation preference prompts before each
 * restart unless the caller passes -Confirm:$false.
 */
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsLifecycle.Restart, "VMHost",
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public partial class RestartVMHost
   {
      private VMHost[] _host = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
      private bool _force;
      private bool _evacuate;
      private VIServer[] _server;
      private bool _runAsync;

      /// <summary>
      /// Hosts can come from the pipeline, from position 0, or through the Host alias. The
      /// transformation and context attributes resolve the argument before the setter stores it in
      /// _host.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Alias("Host")]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VMHost))]
      [VmHostContextParameter]
      [ProviderContext(SearchUp = true)]
      public VMHost[] VMHost
      {
         get { return _host; }

         set { _host = value; }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public SwitchParameter Force
      {
         get { return _force; }

         set { _force = value; }
      }

      [Parameter]
      public SwitchParameter Evacuate
      {
         get { return _evacuate; }

         set { _evacuate = value; }
      }

      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         get { return _server; }

         set { _server = value; }
      }

      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }

         set { _runAsync = value; }
      }

      /// <summary>
      /// Passes the RunAsync switch on to the base cmdlet, which reads this property instead of the
      /// field.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }
   }
}
