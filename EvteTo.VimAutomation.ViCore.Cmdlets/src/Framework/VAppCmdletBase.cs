/*
 * Base class for cmdlets that act on vApps. It binds VApp objects by position or from the
 * pipeline, plus the shared Server and RunAsync parameters. Through GetMoListFromCmdletParameter
 * it gives the base framework the bound vApps, converted to interop objects, as the managed-object
 * list. RunAsync reaches the base class only through the ShouldRunAsync override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;


namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   #region cmdlet base class

   public abstract class VAppCmdletBase : Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// Holds DefaultVAppValue.ArrayInstance until the VApp parameter is bound, so it is not null
      /// before binding.
      /// </summary>
      private VApp[] _vapp = DefaultVAppValue.ArrayInstance;

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ObnArgumentTransformationAttribute(typeof(VApp))]
      [ProviderContextAttribute(SearchUp = false, AcceptableType = typeof(VApp))]
      [ViParameter(Mandatory = true)]
      public VApp[] VApp
      {
         get { return _vapp; }
         set { _vapp = value; }
      }

      #region common parameters for the derived cmdlets

      private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;
      [Parameter]
      [ObnArgumentTransformation(typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer), Critical = true)]
      public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>
      /// Stored as bool; SwitchParameter converts implicitly in both directions in the accessors.
      /// </summary>
      private bool _runAsync;
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      /// <summary>
      /// The base class reads the RunAsync choice here; it is false unless the switch was given.
      /// </summary>
      protected override bool ShouldRunAsync
      {
         get { return _runAsync; }
      }

      #endregion



      /// <summary>
      /// Only the VApp type is listed; derived cmdlets such as MoveVApp override this list with a
      /// wider one.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[]
            {
               typeof (EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VApp)
            };
         }
      }

      #region CommonParameter abstract handlers

      /// <summary>
      /// Reports the bound vApps, under the parameter name "VApp", as the objects the framework
      /// should process.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // The cast to IEnumerable lets the ConvertToVersion extension run over the array, and
         // ToArray turns the converted sequence into the IList that the out parameter needs.
         moList = ((IEnumerable) _vapp).ConvertToVersion<VIObjectCoreInterop>().ToArray();
         parameterName = "VApp";
         // Set to true here, whereas FormatVMHostDiskPartition sets the same flag to false.
         isServerParameterObnOnly = true;
      }

      #endregion
   }

   #endregion

}
