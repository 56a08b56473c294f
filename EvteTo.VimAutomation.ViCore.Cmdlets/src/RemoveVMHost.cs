using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">The Remove-VMHost cmdlet is used to remove a VMHost from the vCenter Server inventory.</para>
   /// <para type="description">The Remove-VMHost cmdlet removes a VMHost from the vCenter Server inventory.
   /// 
   /// When the VMHost is successfully removed, all of the virtual machines that were in its inventory are also removed from the inventory.</para>
   /// </summary> 
   /// <example>
   ///   <code>PS C:\> Remove-VMHost MyVMHost </code>
   ///   <para>This command removes the VMHost MyVMHost from the VIServer.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "VMHost", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVMHost : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Parameters

      /// <summary>
      /// Starts as DefaultVmHostValue.ArrayInstance, not null. ViParameter(Mandatory = true) marks
      /// it as required.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      /// <summary>
      /// <para type="description">The VMHost to remove.</para>
      /// </summary>
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = false, AcceptableType = typeof(VMHost))]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Alias("Host")]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      private VIServer[] _server;

      /// <summary>
      /// <para type="description">The servers to target - if no server is specified, the command executes against all connected servers.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Only VMHost objects are listed as affected. Per the cmdlet description, a successful
      /// removal also takes the host's virtual machines out of the inventory.
      /// </summary>
      protected override Type[] AffectedObjectTypes { get { return _AffectedObjectTypes; } }

      private static Type[] _AffectedObjectTypes = new[] { typeof(VMHost) };

      /// <summary>
      /// Supplies the objects to act on from the VMHost parameter. parameterName must match the
      /// bound property name "VMHost".
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out String parameterName, out Boolean isServerParameterObnOnly)
      {
         // Converted to the base VIObjectCoreInterop type, and the result is used as returned,
         // with no ToArray call.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         isServerParameterObnOnly = true;
      }

      #endregion
   }
}
