using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   /// <summary>
   /// Base for cmdlets that take one or more virtual machines, from the pipeline or the provider
   /// location.
   /// </summary>
   public abstract class VMTaskBaseCmdlet: EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [ProviderContext(SearchUp = false, AcceptableType = typeof(VirtualMachine))]
      public VirtualMachine[] VM { get; set; } = DefaultVmValue.ArrayInstance;

      [Parameter]
      [ObnArgumentTransformation(typeof(ViCore.Types.V1.VIServer), Critical = true)]
      public ViCore.Types.V1.VIServer[] Server { get; set; }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         // The VM objects are handed to the base class in interop form as the objects to work on.
         moList = VM == null ? null : VM.ConvertToVersion<VirtualMachineInterop>().ToArray();
         parameterName = "VM";
         // Servers can be named only for resolving VM names, not for choosing where the work runs.
         isServerParameterObnOnly = true;
      }
   }
}
