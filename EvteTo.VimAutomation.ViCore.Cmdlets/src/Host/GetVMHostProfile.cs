/*
 * Implements the Get-VMHostProfile cmdlet: the cmdlet class collects filters and picks which
 * inventory objects to dispatch on, and a worker object runs the actual query.
 * GetMoListFromCmdletParameter takes its object list from Entity when Entity is bound, and from
 * ReferenceHost only when Entity is not bound. CreateWorker hands the worker that object list,
 * every filter and the dispatch flag. The worker puts the list back in place of the array it came
 * from, asks SystemManagementService for matching profiles and writes each one out. After
 * processing, EndProcessingErrorHandled reports requested names and ids that matched nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using InteropTask = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using SdkHostProfileInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    [Cmdlet(VerbsCommon.Get, "VMHostProfile")]
    public class GetVMHostProfile : BaseCmdlet, ParallelConnectionExecutor
   {
      /// <summary>
      /// Backing fields for the parameters below; none has an initializer, so an unbound parameter
      /// leaves its field null, and the dispatch rule and entity validation depend on that null.
      /// </summary>
      private string[] _name;
      private string[] _description;
      private VMHost[] _referenceHost;
      private InventoryItem[] _entity;
      private string[] _id;
      private VIServer[] _server;

      #region Parameters

      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public String[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public String[] Description
      {
         get { return _description; }
         set { _description = value; }
      }

      /// <summary>
      /// Accepts pipeline input; the transformation attribute lists VMHost and Cluster as the types
      /// a name can be turned into.
      /// </summary>
      [Parameter(ValueFromPipeline = true)]
         [ObnArgumentTransformation(
            typeof(VMHost),
            typeof(Cluster))]
      public InventoryItem[] Entity
      {
         get { return _entity; }
         set { _entity = value; }
      }

      /// <summary>
      /// Used as the dispatch list only when Entity is not bound; otherwise it is passed to the
      /// query as an extra filter.
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
         [ObnArgumentTransformation(
            typeof(VMHost),
            Critical = true)]
      public VMHost[] ReferenceHost
      {
         get { return _referenceHost; }
         set { _referenceHost = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(ValueFromPipeline = true)]
         [ObnArgumentTransformation(
            typeof(VIServer),
            Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion
      #region Overrides of ConnectedAccessObservingCmdlet

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Connections are taken from the Server parameter only; entity and host arguments do
            // not add connections here.
            return GetConnectionListFromParameter(Server);
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
            //This validation is needed if the user uses a custom inventory object 
            //because the custom inventory object will be casted to a VMHost object and
            //then the invokation will proceed to VMHostProfileEntity set so without
            //the validation below
            //most of the non supported entities will not be checked
         if (_entity != null)
         {
            SharedParameterHelper.TryValidateVMHostProfileEntity(_entity);
         }
         // Returns true on every path, so a rejected entity can only surface through the helper
         // call above, not through this return value.
         return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Example: Entity unbound and ReferenceHost = [h1] gives moList [h1] and parameterName
         // "ReferenceHost"; with both bound, Entity wins and ReferenceHost stays a plain filter.
         if (IsDispatchingByReferenceHost)
         {
                // By ReferenceHost parameter
                moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_referenceHost);
                parameterName = nameof(ReferenceHost);
         }
         else
         {
                // By Entity parameter
                moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_entity);
                parameterName = nameof(Entity);
         }

         isServerParameterObnOnly = false;
      }


      private bool IsDispatchingByReferenceHost
      {
         // True only when Entity is null and ReferenceHost is non-null; the worker reads this same
         // flag to decide which array its object list replaces.
         get { return _entity == null && _referenceHost != null; }
      }

      protected override List<InteropTask> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // Never used for this cmdlet; the work runs in GetVMHostProfileWorker, which CreateWorker
         // builds.
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostProfileWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
                // Name is checked with no property, while Id is checked against the VIObject.Id
                // property.
                _outputHelper.ReportErrorIfNotFound(Name, (PropertyInfo)null);

                _outputHelper.ReportErrorIfNotFound(
               Id,
                    typeof(VIObject).GetProperty(nameof(VIObject.Id)));

                // Runs only after both not-found checks.
                base.EndProcessingErrorHandled();
      }

      #endregion

      #region Implementation of ParallelConnectionExecutor

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
            // Converts the SDK-level object list to the ViCore interop type that the worker
            // expects.
            var downCastMoList = CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList);

            return new GetVMHostProfileWorker(outputSink, connectionId, 
                downCastMoList, 
                Name, Description, 
                ReferenceHost, Entity, IsDispatchingByReferenceHost, Id);
      }

      #endregion

      #region IWorkItemOutputSink

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   public class GetVMHostProfileWorker : CmdletWorker
   {
        private readonly string[] _name;
        private readonly string[] _id;
        private readonly string[] _description;
        private readonly VMHost[] _referenceHost;
        private readonly InventoryItem[] _entity;
        private readonly bool _isDispatchingByReferenceHost;
        /// <summary>
        /// Stores the raw parameter arrays; in DoWork the passed moList replaces one of them,
        /// chosen by isDispatchingByReferenceHost.
        /// </summary>
        public GetVMHostProfileWorker(
         ThreadSafeList outputSink,
         string connectionId,
         List<ViCore.Interop.V1.VIObjectCoreInterop> moList,
         string[] name,
         string[] description,
         VMHost[] referenceHost,
         InventoryItem[] entity,
         bool isDispatchingByReferenceHost,
         string[] id)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _isDispatchingByReferenceHost = isDispatchingByReferenceHost;
         _entity = entity;
         _referenceHost = referenceHost;
         _description = description;
      }

      #region Overrides of CmdletWorker
      protected override List<InteropTask> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         try
         {
                IList<VIObjectInterop> entity = null;
                IList<VMHostInterop> referenceHost = null;
                // When moList is null, both entity and referenceHost stay null and the query is
                // filtered by name, id and description only.
                if (moList != null)
                {
                    if (_isDispatchingByReferenceHost)
                    {
                        // On this branch _entity is null by the dispatch rule, so the hosts come
                        // from moList and the entity filter comes from the converted null array.
                        entity = MoHelper.ConvertToVersion<VIObjectInterop>(_entity);
                        // By ReferenceHost parameter
                        referenceHost =
                            CommonUtil.DowncastList<ViCore.Interop.V1.VIObjectCoreInterop, VMHostInterop>(moList).ToArray();
                    }
                    else
                    {
                        // Entity dispatch: moList supplies the entities, while the full
                        // ReferenceHost array is converted and passed as a filter.
                        entity = CommonUtil
                            .DowncastList<ViCore.Interop.V1.VIObjectCoreInterop, VIObjectInterop>(moList).ToArray();
                        // By Entity parameter
                        referenceHost = MoHelper.ConvertToVersion<VMHostInterop>(_referenceHost);
                    }
                }

                // All five filters go in one call.
                var result = Client.SystemManagementService.GetVMHostProfile(_name, _id, _description, entity, referenceHost);

            if (result != null)
            {
                // Each profile is written on its own; a null result writes nothing.
                foreach (SdkHostProfileInterop.VMHostProfileInterop profile in result)
                {
                        WriteOutput(profile);
                    }
            }
         }
         catch (VimException e)
         {
                // One VimException anywhere in the query or output loop ends this worker's output
                // and is routed to the error service instead of being thrown.
                CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         // Returns no task list; results leave only through WriteOutput.
         return null;
      }
      #endregion
   }
}
