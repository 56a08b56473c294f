/*
 * Collects host, VM and template objects from the parameters and gives them, per connection, to a
 * GetPassthroughDeviceWorker created by CreateWorker. The worker asks the virtual device service
 * for the passthrough devices on each object, filtered by Name, Id and an optional Type, and
 * writes what it finds. The cmdlet's own DoWork only throws, so all querying runs through the
 * worker. At the end, EndProcessingErrorHandled checks the Id patterns and names against the
 * cached output and reports any that matched nothing.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using CoreServiceFactory = EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ViError = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   [Cmdlet("Get", "PassthroughDevice", ConfirmImpact = ConfirmImpact.None)]
   public class GetPassthroughDevice : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      #region Cmdlet Parameters

      private Template[] _template;
      [Parameter(ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(Template))]
      public Template[] Template
      {
         get { return _template; }
         set { _template = value; }
      }

      private VirtualMachine[] _vm;
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VirtualMachine))]
      [ValidateNotNullOrEmpty]
      public VirtualMachine[] VM
      {
         get { return _vm; }
         set { _vm = value; }
      }

      private VMHost[] _vmHost;
      [Parameter(ValueFromPipeline = true)]
      [Alias("Host")]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VMHost))]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      private PassthroughDeviceType _type;
      /// <summary>
      /// Set only by the Type setter, so the code can tell an omitted Type from one equal to the
      /// enum's default value.
      /// </summary>
      private bool _typeSpecified;

      [Parameter(Position = 1),
      ValidateNotNullOrEmpty]
      public PassthroughDeviceType Type
      {
         get { return _type; }
         set { _type = value; _typeSpecified = true; }
      }

      private string[] _name;
      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      private string[] _id;
      /// <summary>
      /// The array itself may not be null, but its elements may be empty strings.
      /// </summary>
      [Parameter]
      [ValidateNotNull]
      [AllowEmptyString]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      private VIServer[] _server;
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      public GetPassthroughDevice()
      {
         // Type goes on the backup helper's skip list; its value reaches the workers through
         // CreateWorker together with _typeSpecified.
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Type" });
         _uidDispatchHelper.SimplifyIds = false;
      }

      #region Overriden methods/properties

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Objects are appended in a fixed order, VMHost then VM then Template, and the same order
         // is used for the names in parameterName.
         List<VIObjectCoreInterop> list = new List<VIObjectCoreInterop>();
         StringBuilder paramName = new StringBuilder();

         if (_vmHost != null)
         {
            list.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost));
            paramName.Append("VMHost,");
         }
         if (_vm != null)
         {
            list.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vm));
            paramName.Append("VM,");
         }
         if (_template != null)
         {
            list.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(_template));
            paramName.Append("Template,");
         }
         moList = list.ToArray();
         // Each name is written with a trailing comma, and the last one is cut off here: VMHost
         // plus Template gives "VMHost,Template,", which becomes "VMHost,Template". If none was
         // given, the name is an empty string.
         if (paramName.Length > 0)
         {
            parameterName = paramName.ToString().Substring(0, paramName.Length - 1);
         }
         else
         {
            parameterName = "";
         }
         isServerParameterObnOnly = true;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // The base validation runs first; this override then requires at least one of VM, VMHost
         // or Template and throws a terminating client-side error if all three are null.
         base.TryValidateParameterListEx_OnProcessRecord();
         if (VM == null && VMHost == null && Template == null)
         {
            throw ExceptionHelper.CreateClientSideException("Core_GetPassthroughDevice_TryValidateParameterList_OnBeginProcessing",
               ErrorCategory.InvalidArgument,
               null, null, typeof(ViError),
               ResourceHelper.ResourceService, null);
         }
         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // Never reached in normal use, because the per-connection work is done by the worker that
         // CreateWorker returns.
         throw new NotImplementedException("The cmdlet logic is implemented in GetPassthroughDeviceWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Each Id becomes a case-insensitive wildcard pattern and is tested against the Uid and
         // the Key text of every cached output device. An Id that matches none of them produces a
         // not-found error. For example, an Id of "*" fails only when nothing was output at all.
         if (!CommonUtil.IsEmpty(_id))
         {
            // Find not found errors (i.e. Id parameters not found) and report for them.
            foreach (string id in _id)
            {
               WildcardPattern pattern = new WildcardPattern(id, WildcardOptions.Compiled | WildcardOptions.IgnoreCase);
               bool found = false;
               foreach (PassThroughDevice pfd in _outputHelper.OutputCache.Values)
               {
                  if (pattern.IsMatch(pfd.Uid) ||
                     pattern.IsMatch(pfd.Key.ToString()))
                  {
                     found = true;
                     break;
                  }
               }
               if (!found)
                  _outputHelper.WriteNotFoundError("Uid or Key", id);
            }
         }
         // Names that matched nothing are reported by the output helper before the base end
         // processing runs.
         _outputHelper.ReportErrorIfNotFound(Name);
         base.EndProcessingErrorHandled();
      }

      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The worker gets its own copies of the filters. The object list is downcast to the
         // ViCore interop type the worker expects.
         return new GetPassthroughDeviceWorker(outputSink, connectionId, moList.DowncastList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(), _type, _typeSpecified, _name, _id);
      }

      public void WriteOutput(object obj)
      {
         base.WriteObject(obj);
      }
      #endregion
   }

   /// <summary>
   /// Runs the device query for the objects of one connection, using the filters captured at
   /// construction.
   /// </summary>
   public class GetPassthroughDeviceWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      readonly PassthroughDeviceType _type;
      readonly bool _typeSpecified;
      readonly string[] _name;
      readonly string[] _id;

      public GetPassthroughDeviceWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, PassthroughDeviceType type, bool typeSpecified, string[] name, string[] id)
         : base(outputSink, connectionId, moList)
      {
         _type = type;
         _id = id;
         _name = name;
         _typeSpecified = typeSpecified;
      }
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Each object (host, VM or template) is queried separately. Type is passed as null when
         // it was not specified. Passing true to WriteOutput writes each device in the result on
         // its own. A VimException for one object goes to the error service and the loop moves on
         // to the next object.
         foreach (VIObjectInterop vmHostInterop in moList)
         {
            try
            {
               WriteOutput(
                  Client.VirtualDeviceService.
                     GetPassthroughDevice(vmHostInterop, _name, _id,
                     _typeSpecified ? (PassthroughDeviceType?)_type : null)
                  , true);
            }
            catch (VimException.VimException vex)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vex);
            }
         }
         return null;
      }
   }
}
