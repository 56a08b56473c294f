/*
 * Lists the NIC mappings of OS customization specs through a cmdlet that binds specs and servers
 * and hands the work to a per-connection worker. The cmdlet's own DoWork always throws.
 * CreateWorker passes the targets to GetOSCustomizationNicMappingWorker, which fetches the
 * mappings one spec at a time and writes each result to the output.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
  /// <summary>
  /// Only reads data, hence no ShouldProcess support and no confirm impact.
  /// </summary>
  [Cmdlet(VerbsCommon.Get, "OSCustomizationNicMapping",
      SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
    public class GetOSCustomizationNicMapping : BaseCmdlet, ParallelConnectionExecutor
   {
      #region Private members            

      private VIServer[] _server;
      private OSCustomizationSpec[] _spec;

      #endregion

      #region parameters

        /// <summary>
        /// Mandatory is enforced through ViParameter rather than the Parameter attribute.
        /// </summary>
        [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(OSCustomizationSpec))]
      [Alias("Spec")]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      public OSCustomizationSpec[] OSCustomizationSpec
      {
         get { return _spec; }
         set { _spec = value; }
      }
      #endregion

      #region BaseCmdlet implementation

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Reads the backing field directly; the specs become the target list that is split across
         // connections.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_spec);
         parameterName = "OSCustomizationSpec";
         isServerParameterObnOnly = false;
      }

      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter]
      [ValidateNotNullOrEmpty]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      protected override Type[] AffectedObjectTypes { get { return null; } }

      #region Test Support

      protected override List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(Interop.V1.VIAutomation client,
                                                                                               List<Interop.V1.VIObjectCoreInterop> moList)
      {
         // Always throws; the work runs in the worker returned by CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in GetOSCustomizationNicMappingWorker class");
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink,
                                       string connectionId, List<VIObjectCoreInterop> moList)
      {
         // The worker receives only the targets of its connection, downcast to the interop base
         // type.
         return new GetOSCustomizationNicMappingWorker(outputSink, connectionId,
                                                       moList.DowncastList<VIObjectCoreInterop, Interop.V1.VIObjectCoreInterop>());
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   public class GetOSCustomizationNicMappingWorker: CmdletWorker
   {

      public GetOSCustomizationNicMappingWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink, string connectionId,
      List<Interop.V1.VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }

      protected override List<Interop.V1.Task.TaskInterop> DoWork(List<Interop.V1.VIObjectCoreInterop> moList)
      {
         // Each target is cast to the spec interop type as it is read.
         foreach (Interop.V1.OSCustomization.OSCustomizationSpecInterop spec in moList)
         {
            try
            {
               // The mapping comes from the shared ViCoreService rather than from this worker's
               // Client. A VimException for one spec is processed, and the loop goes on to the
               // next spec.
               WriteOutput(Interop.V1.ViCoreServiceFactory.ViCoreService.GetOSCustomizationNicMapping(spec), true);
            }
            catch (VimException ex)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }
         // Returns null because no tasks are started.
         return null;
      }
   }
}
