/*
 * Declares the Remove-Datacenter cmdlet with high confirm impact and ShouldProcess support. The
 * class supplies only its parameters, the localized operation name, the async flag, the
 * managed-object list built from the Datacenter array, and the affected object type. How these
 * values are acted on is decided by BaseCmdlet, because this class defines no DoWork of its own.
 */
using System;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Remove-Datacenter cmdlet removes Datacenter objects and detaches them from
   /// their parent folder.
   /// </summary>
   [Cmdlet(VerbsCommon.Remove, "Datacenter", SupportsShouldProcess = true,
           ConfirmImpact = ConfirmImpact.High)]
   public class RemoveDatacenter : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      public RemoveDatacenter()
      {
         // _opName is an inherited field, set here to the localized operation name for datacenter
         // removal.
         _opName = ResourceHelper.ResourceService.GetString("Core_RemoveDatacenter_Ctor_OperationName");
      }

      #region cmdlet parameters

       /// <summary>
       /// The field starts as DefaultDatacenterValue.ArrayInstance rather than null, so reading
       /// Datacenter before binding returns that default array.
       /// </summary>
       private Datacenter[] _datacenter =
          DefaultDatacenterValue.ArrayInstance;

      /// <summary>
      /// The object(s) representing the datacenter(s) that are to be removed.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ProviderContext(SearchUp = false,
                       AcceptableType = typeof(Datacenter))]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(Datacenter))]
      public Datacenter[] Datacenter
      {
         get { return _datacenter; }
         set { _datacenter = value; }
      }

      /// <summary>
      /// Runs remove-datacenter as a separate task that does not block the shell.
      /// </summary>
      [Parameter(ParameterSetName = "RemoveDatacenterSet")]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }
      private bool _runAsync;

      /// <summary>
      /// The server(s) on which the datacenter(s) being removed reside.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      #endregion

      #region cmdlet main logic implementation points

      protected override bool ShouldRunAsync
      {
         // This exposes the -RunAsync switch value to the base class.
         get { return _runAsync; }
      }

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
          // The bound datacenters are converted into the core interop list, with "Datacenter"
          // reported as the parameter they came from.
          moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_datacenter);
         parameterName = "Datacenter";
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
          // The one affected type listed here is Datacenter.
          get { return new[] { typeof(Datacenter) }; }
      }

      #endregion
   }
}
