/*
 * Returns the start rules of one or more vApps, optionally narrowed to particular VMs.
 * GetMoListFromCmdletParameter turns the VApp argument into the object list. CreateWorker hands
 * that list and the VM argument to a GetCIVAppStartRuleWorker for a connection. The worker
 * converts both to interop types, calls the vApp service's GetStartPolicy and writes each returned
 * rule to the output sink. The cmdlet's own DoWork throws, so all work goes through the worker.
 */
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{
   [Cmdlet(VerbsCommon.Get, "CIVAppStartRule", ConfirmImpact = ConfirmImpact.None)]
   [OutputType(typeof(CIVAppStartRule))]
   public class GetCIVAppStartRule : CIBaseCmdlet, ParallelConnectionExecutor
   {
      #region Cmdlet parameters

      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0), ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true), ObnArgumentTransformation(typeof(CIVApp))]
      public CIVApp[] VApp { get; set; }

      /// <summary>
      /// VM is optional. When it is omitted, the worker passes null instead of a VM array, so no VM
      /// filter is applied.
      /// </summary>
      [Parameter]
      [ViParameter(Critical = true), ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(CIVM), ContextPrincipalName = "VApp", Critical = true)]
      public CIVM[] VM { get; set; }

      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      #endregion

      #region Cmdlet logic

      /// <summary>
      /// This override throws because the rules are fetched by the worker created in CreateWorker.
      /// </summary>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetCIVAppStartPolicyWorker class");
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         var moListTemp = new List<VIObjectCoreInterop>();
         moList = null;
         var parameterNames = new List<string>();

         if (!CommonUtil.IsEmpty(VApp))
         {
            parameterNames.Add("VApp");
            moListTemp.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(VApp));
         }

         if (moListTemp.Count != 0)
         {
            moList = moListTemp.ToArray();
         }

         parameterName = string.Join(",", parameterNames.ToArray());
         // Unlike the network pool cmdlet, this one reports isServerParameterObnOnly as true.
         isServerParameterObnOnly = true;
      }

      public CmdletWorker CreateWorker(
         ThreadSafeList outputSink,
         // ReSharper disable once AnnotateNotNullParameter
         string connectionId,
         List<VIObjectCoreInterop> moList)
      {
         // The VMs are not part of the object list. They reach the worker directly as a
         // constructor argument.
         return new GetCIVAppStartRuleWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), VM);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion

      #region Worker definition

      public class GetCIVAppStartRuleWorker : CICmdletWorker
      {
         private CIVM[] _vm;

         public GetCIVAppStartRuleWorker(ThreadSafeList sink, string connectionId, IList<CIObjectCoreInterop> moList, CIVM[] vm)
            : base(sink, connectionId, moList)
         {
            _vm = vm;
         }

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            var vapps = MoHelper.ConvertToVersion<CIVAppInterop>(moList);
            // The vApps come from the worker's object list, while the VMs come from the stored
            // cmdlet argument.
            var vms = MoHelper.ConvertToVersion<CIVMInterop>(_vm);
            IEnumerable<CIVAppStartRuleInterop> policies = null;
            // A null VM conversion is passed on as null, so the service receives no VM filter
            // rather than an empty one.
            policies = Client.VAppService.GetStartPolicy(vapps.ToArray(), vms == null ? null : vms.ToArray());
            foreach (var policy in policies)
            {
               // Writes through the worker base class, which feeds the thread-safe output sink,
               // instead of calling the cmdlet's WriteObject.
               base.WriteOutput(policy);
            }

            return null;
         }
      }
      #endregion
   }
}
