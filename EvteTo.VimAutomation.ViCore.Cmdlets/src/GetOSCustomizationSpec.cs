/*
 * Gets OS customization specs through a cmdlet that only collects parameters and a worker that
 * runs the query once per server connection. CreateWorker copies the Id, Name and Type values into
 * a GetOSCustomizationSpecWorker, together with a flag that says whether Type was set and that
 * connection's object list. The worker passes these filters to the core service's
 * GetOSCustomizationSpec and writes the result to the shared output sink. After all records, the
 * requested ids go to the output helper's not-found check.
 */
using System;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   #region Cmdlets.GetOSCustomizationSpec

   [Cmdlet(VerbsCommon.Get,
           "OSCustomizationSpec",
           DefaultParameterSetName = "DefaultSet",
           ConfirmImpact = ConfirmImpact.Low)]
   public class GetOSCustomizationSpec
      : Util10Ps.BaseCmdlet.BaseCmdlet, Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor
   {
      #region Cmdlet parameters

      private string[] _id;
      private string[] _name;
      private OSCustomizationSpecType _osCustomizationSpecType;
      /// <summary>
      /// Stays false until the Type setter runs. OSCustomizationSpecType is a value type, since the
      /// worker wraps it in a nullable, so _osCustomizationSpecType alone can't tell an omitted
      /// Type from one set to the enum's default member.
      /// </summary>
      private bool _typeSpecified = false;
      private VIServer[] _server;

      [ObnArgumentTransformation(new Type[] {typeof (VIServer)}, Critical = true)]
      [Parameter(Position = 1)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         // The connection list is derived from the Server parameter on every read. How a null or
         // empty Server is resolved is up to GetConnectionListFromParameter.
         get { return GetConnectionListFromParameter(Server); }
      }

      [Parameter(Position = 0, ParameterSetName = "DefaultSet")]
      [ValidateNotNullOrEmpty]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [Parameter(ParameterSetName = "DefaultSet")]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(ParameterSetName = "DefaultSet")]
      public OSCustomizationSpecType Type
      {
         get { return _osCustomizationSpecType; }
         set
         {
            _osCustomizationSpecType = value;
            _typeSpecified = true;
         }
      }

      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override Sdk.Util10Ps.BaseCmdlet.ConnectionDispatchHelper CreateConnectionDispatchHelper(WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate)
      {
         return new Sdk.Util10Ps.BaseCmdlet.ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, false);
      }

      public GetOSCustomizationSpec()
      {
         _parameterBackupHelper.SetPropertySkipList("Type");
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The per-connection work goes through CreateWorker and
         // GetOSCustomizationSpecWorker.DoWork, so this override only throws.
         throw new NotImplementedException("The cmdlet logic is implemented in GetOSCustomizationSpecWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Only Id is passed to the not-found check, matched on the VIObject Id property. Name
         // values are not checked here.
         _outputHelper.ReportErrorIfNotFound(Id, typeof(Sdk.Types.V1.VIObject).GetProperty("Id"));
         base.EndProcessingErrorHandled();
      }

      #region Multithreading support

      // Provides connection specific workers and writes output
      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The worker keeps the current parameter values in readonly fields, so the worker for
         // each connection runs with the same filters. DowncastList retypes the SDK interop list
         // to the ViCore interop type that the worker expects.
         return new GetOSCustomizationSpecWorker(outputSink, connectionId, Sdk.Util10.CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList), 
            _id, _name, _osCustomizationSpecType, _typeSpecified);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }

      #endregion
   }

   public class GetOSCustomizationSpecWorker: Util10Ps.BaseCmdlet.CmdletWorker
   {
      private readonly string[] _id;
      private readonly string[] _name;
      private readonly OSCustomizationSpecType _type;
      private readonly bool _typeSpecified;

      public GetOSCustomizationSpecWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] id, string[] name, OSCustomizationSpecType type, bool typeSpecified)
         : base(outputSink, connectionId, moList)
      {
         // Cmdlet parameters
         _id = id;
         _typeSpecified = typeSpecified;
         _type = type;
         _name = name;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // The ternary turns the flag into a nullable. With Type omitted the service gets null;
         // with Type set it gets that value, even the enum's default. The Id and Name arrays are
         // passed as they are, and are null when not supplied.
         WriteOutput(ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(_id, _name, _typeSpecified ? (OSCustomizationSpecType?)_type : null, Client), true);
         return null;
      }
   }
   #endregion
}
