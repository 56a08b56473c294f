/*
 * Declares the parameters and checks for moving datacenters into a folder. It holds the
 * datacenters to move, a destination container, an optional server list and an asynchronous
 * switch. The destination's transformation accepts only folders. Each record checks that the
 * destination can be a datacenter's parent. GetMoListFromCmdletParameter turns the datacenters
 * into the interop list the base class works on, and ConnectionListFromParameter builds
 * connections from Server.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Move, "Datacenter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public class MoveDatacenter : BaseCmdlet
   {
      #region Constructors

      public MoveDatacenter() 
        : base()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_MoveDatacenter_Ctor_OperationName");
      }

      #endregion

      #region field

      private Datacenter[] _datacenter = DefaultDatacenterValue.ArrayInstance;
      private VIContainer _destination;
      private VIServer[] _server;
      private bool _runAsync;

      #endregion


      #region Parameter


      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(Datacenter))]
      [ProviderContext(SearchUp = true)]
      public Datacenter[] Datacenter
      {
         get
         {
            return _datacenter;
         }
         set
         {
            _datacenter = value;
         }
      }

      /// <summary>
      /// Only Folder is listed for name-to-object transformation here. Critical marks a failed
      /// lookup of the destination as critical.
      /// </summary>
      [Parameter(Position = 1)]
      [ViParameter(Mandatory = true)]
      [Alias("Location")]
      [ObnArgumentTransformation(typeof(Folder), Critical = true)]
      [ValidateNotNullOrEmpty]
      public VIContainer Destination
      {
         get
         {
            return _destination;
         }
         set
         {
            _destination = value;
         }
      }

      #region Server-related Parameters

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }
      #endregion

      /// <summary>
      /// RunAsync belongs to the "MoveDatacenterSet" parameter set. Using it places the call in
      /// that set.
      /// </summary>
      [Parameter(ParameterSetName = "MoveDatacenterSet")]
      public SwitchParameter RunAsync
      {
         get
         {
            return _runAsync;
         }
         set
         {
            _runAsync = value;
         }
      }
      #endregion

      /// <summary>
      /// Returns the stored switch value directly.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get
         {
            return _runAsync;
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Runs on every record before any work. The destination is first converted to its interop
         // form, and the helper checks that it is a valid parent for datacenters.
         SharedParameterHelper.TryValidateDatacenterParentContainer(MoHelper.ConvertToVersion<VIContainerInterop>(_destination));
         return true;
      }

      /// <summary>
      /// The datacenters are converted to the interop type, and isServerParameterObnOnly is set to
      /// true, as in the other move cmdlets.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         parameterName = "Dataceter";
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_datacenter);
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Datacenter is the only type reported as affected.
            return new[] { typeof(Datacenter) };
         }
      }
   }
}
