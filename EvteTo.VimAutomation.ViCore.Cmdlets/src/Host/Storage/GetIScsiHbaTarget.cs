/*
 * Retrieves iSCSI HBA targets, optionally narrowed by HBA, target type and address:port strings.
 * The base DoWork is never used. As a ParallelConnectionExecutor, the cmdlet builds a
 * GetIScsiHbaTargetWorker per connection id in CreateWorker, passing the type and endpoint
 * filters, and WriteOutput lets objects reach the pipeline through this cmdlet. Connections come
 * from Server through ConnectionListFromParameter, and HBAs come from IScsiHba through
 * GetMoListFromCmdletParameter. At the end, endpoint strings are checked against the found
 * targets, and missing ones are reported as errors.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using EvteTo.VimAutomation.ViCore.Util10;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   [Cmdlet("Get", "IScsiHbaTarget", ConfirmImpact = ConfirmImpact.None)]
   public class GetIScsiHbaTarget : BaseCmdlet, ParallelConnectionExecutor
   {
      private IScsiHba[] _iScsiHba;
      private IScsiHbaTargetType[] _type;
      /// <summary>
      /// Raw address strings serve two purposes: they are passed to each worker as a filter, and
      /// they are reused in EndProcessingErrorHandled for the not-found report.
      /// </summary>
      private string[] _ipEndPoint;
      private VIServer[] _server;

      #region Parameters

      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof (IScsiHba), Critical=true)]
      public IScsiHba[] IScsiHba
      {
         [DebuggerStepThrough]
         get { return _iScsiHba; }
         [DebuggerStepThrough]
         set { _iScsiHba = value; }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public IScsiHbaTargetType[] Type
      {
         [DebuggerStepThrough]
         get { return _type; }
         [DebuggerStepThrough]
         set { _type = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0)]
      [Alias("Address")]
      public string[] IPEndPoint
      {
         [DebuggerStepThrough]
         get { return _ipEndPoint; }
         [DebuggerStepThrough]
         set { _ipEndPoint = value; }
      }

      [ObnArgumentTransformation(typeof (VIServer), Critical = true)]
      [Parameter]
      public VIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         [DebuggerStepThrough]
         set { _server = value; }
      }
      #endregion

      #region Overrides of BaseCmdlet

      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         var downcastMoList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_iScsiHba);
         // ToArray copies the converted list into an array, and a null conversion result is passed
         // on as null.
         moList = downcastMoList != null ? downcastMoList.ToArray() : null;

         parameterName = "IScsiHba";
         isServerParameterObnOnly = false;
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         // Connections are derived only from the Server parameter.
         get { return GetConnectionListFromParameter(Server); }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // This method body shouldn't be called because we have implemented our 
         // own cmdlet execution logic.
         throw new System.NotImplementedException("The cmdlet logic is implemented in GetIScsiHbaTargetWorker class");
      }

      protected override void EndProcessingErrorHandled()
      {
         // Runs before the base end processing. The "<Address:Port>" placeholder describes the
         // expected input form, and GetIScsiTargetIpEndpointString gives each found target the
         // text form used for matching.
         _outputHelper.ReportErrorIfNotFound(_ipEndPoint, "<Address:Port>", GetIScsiTargetIpEndpointString);
         base.EndProcessingErrorHandled();
      }

      private string GetIScsiTargetIpEndpointString(object targetAsObject)
      {
         // Expects every object handed to it to be an IScsiHbaTarget. Any other type makes the
         // cast throw InvalidCastException.
         IScsiHbaTarget target = (IScsiHbaTarget) targetAsObject;
         return string.Format("{0}:{1}", target.Address, target.Port);
      }

      #endregion

      #region ParallelConnectionExecutor implementation

      public CmdletWorker CreateWorker(
         ThreadSafeList outputSink, 
         string connectionId, 
         List<VIObjectCoreInterop> moList)
      {
         // Each worker gets its own connection id and downcast mo list, while all of them share
         // the one output sink and the same filter arrays.
         return new GetIScsiHbaTargetWorker(
            outputSink,
            connectionId,
            CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList),
            _type,
            _ipEndPoint);
      }

      public void WriteOutput(object obj)
      {
         // Lets code outside the cmdlet emit objects through this cmdlet's WriteObject.
         WriteObject(obj);
      }

      #endregion
   }
}
