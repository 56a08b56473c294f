/*
 * Creates a DRS rule on each cluster passed in, covering the given virtual machines with the given
 * name, enabled flag and KeepTogether flag. The class overrides BaseCmdlet hooks that share the
 * parameter fields. GetMoListFromCmdletParameter hands over the clusters under the parameter name
 * "Cluster". TryValidateParameterListEx_OnProcessRecord rejects VM lists with repeated ids. DoWork
 * sends one NewDrsRule request per cluster through the client's ComputeResourceService and
 * collects the returned tasks. Errors are caught per cluster and written as non-terminating, so
 * the remaining clusters are still tried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.New, "DrsRule", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class NewDrsRule : BaseCmdlet
   {
      #region Parameter Properties

       [Parameter(Position = 0, Mandatory = true)]
       [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [ViParameter(Mandatory = true)]
      [Obsolete("This parameter no longer accepts multiple values.")]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Cluster))]
      [Parameter(Position = 1, ValueFromPipeline = true)]
      public Cluster[] Cluster
      {
         get { return _cluster; }
         set
         {
            // Passing two or more clusters only registers an obsolete warning. The whole array is
            // still stored, and DoWork loops over every cluster in it.
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(
                  string.Format(Strings.Core_PassingMultipleValues_Obsolete, "Cluster", "New-DrsRule"),
                  true);
            }

            _cluster = value;
         }
      }

      [Parameter()]
      [ValidateNotNullOrEmpty()]
      public bool Enabled
      {
         get { return _enabled; }
         set { _enabled = value; }
      }

      [Parameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public bool KeepTogether
      {
         get { return _keepTogether; }
         set { _keepTogether = value; }
      }

      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [Parameter()]
      [ValidateNotNullOrEmpty]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      [Parameter()]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      #region Overriden properties
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(_server);
         }
      }

      protected override bool ShouldRunAsync
      {
         // The same flag is also passed as the last argument of each NewDrsRule request in DoWork.
         get { return _runAsync; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Returning null declares no affected object types for this cmdlet.
            return null;
         }
      }
      #endregion

      #region Overridden Methods

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "Cluster";
         moList = _cluster.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>().ToList();
         isServerParameterObnOnly = true;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Check if multiple VMs with the same Id exist in the passed VM list.
         var existingVmIds = new List<string>();
         // Ids are compared exactly as strings. For VMs with ids A, B, A, the third entry finds A
         // already in the list and throws, so the rule is never created.
         foreach (VirtualMachine VM in _vm)
         {
            if (existingVmIds.Contains(VM.Id))
            {
               // The error is thrown rather than written, so validation stops at the first
               // repeated id and true is not returned.
               throw
                  MakeDistributedTerminatingError<InvalidArgument>(
                     ExceptionHelper.NewInvalidArgument("Core_NewDrsRule_TryValidateParameterList_VMConflict", "VM"));
            }

            existingVmIds.Add(VM.Id);
         }

         // At this time no other validation is required for the parameter 'vm' hence the return value is set to true.
         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> resultTasks = new List<TaskInterop>();
         string what = Strings.Core_NewDrsRule_DoWork_ActionCaption;
         string message;

         foreach (ClusterInterop computeResource in moList)
         {
            try
            {
               message = string.Format(
                  Strings.Core_NewDrsRule_DoWork_ActionMessage,
                  Strings.Core_NewDrsRule_OperationName,
                  computeResource.Name);

               // When -WhatIf is used or the user declines confirmation, no request is sent and
               // nothing is added for this cluster.
               if (ShouldProcess(message, message, what))
               {
                  // The same VM array is sent to every cluster. The Enabled argument comes from
                  // the property, whose backing field starts as true.
                  TaskInterop newRuleTask = client.ComputeResourceService.NewDrsRule(computeResource, _name,
                      Enabled, _keepTogether,
                     _vm.ConvertToVersion<VirtualMachineInterop>(), ShouldRunAsync);

                  // Only non-null tasks are collected, so the returned list can be shorter than
                  // the number of clusters.
                  if (newRuleTask != null)
                  {
                     resultTasks.Add(newRuleTask);
                  }
               }
            }
            catch (VimException ex)
            {
               // VimException errors are written without a connection id. Any other exception
               // falls to the next handler, which tags it with client.ConnectionId. In both cases
               // the loop moves on to the next cluster.
               _messageHelper.WriteNonTerminatingError(ex);
            }
            catch (Exception exception)
            {
               MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
            }
         }

         return resultTasks;
      }
      #endregion

      #region private members
      private string _name;
      private Cluster[] _cluster;
      /// <summary>
      /// New rules are enabled unless the caller passes -Enabled:$false.
      /// </summary>
      private bool _enabled = true;
      private bool _keepTogether;
      private VirtualMachine[] _vm;
      private bool _runAsync;
      private VIServer[] _server;
      #endregion
   }
}
