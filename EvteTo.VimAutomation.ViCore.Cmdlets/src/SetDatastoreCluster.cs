/*
 * Changes the name and four settings of datastore clusters through the client's StorageService:
 * I/O latency threshold, I/O load balancing, automation level and space utilization threshold.
 * Each of the four settings has a Specified flag that its setter raises, so a value given
 * explicitly as 0 or false is told apart from one never given. Name uses null for the same
 * purpose. TryValidateParameterList_OnBeginProcessing rejects a call that changes nothing or uses
 * an unsupported automation level. DoWork then maps every unset setting to null for the service
 * call and writes back each updated cluster.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {

   using System;
   using System.Management.Automation;
   using System.Collections.Generic;
   using System.Text;
   using Sdk.Interop.V1;
   using Sdk.Util10;
   using Sdk.Util10Ps;
   using Sdk.Types.V1;
   using Sdk.Types.V1.ErrorHandling.VimException;
   using Types.V1;
   using Types.V1.Cluster;
   using Types.V1.DatastoreManagement;
   using Types.V1.ErrorHandling;
   using Util10Ps.BaseCmdlet;
   using ObnArgumentTransformationAttribute = Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
   using ViParameterAttribute = Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
   using Resources;
   using ViCore.Interop.V1.Cluster;
   using ViCore.Interop.V1.DatastoreManagement;
   using ViCore.Interop.V1.Task;
   using ViCore.Util10;
   using ErrorCategory = Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

   [Cmdlet(VerbsCommon.Set, "DatastoreCluster", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetDatastoreCluster : BaseCmdlet {

      #region Parameters

      [ViParameter(Mandatory = true)]
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(DatastoreCluster))]
      public DatastoreCluster[] DatastoreCluster { get; set; }

      private int _ioLatencyThresholdMillisecond;
      /// <summary>
      /// Lets DoWork send a value only when the user supplied one, since the int field alone cannot
      /// tell 0 from "not given".
      /// </summary>
      private bool _ioLatencyThresholdMillisecondSpecified = false;
      [Parameter]
      [ValidateRange(5, 100)]
      public int IOLatencyThresholdMillisecond {
         get {
            return _ioLatencyThresholdMillisecond;
         }
         set {
            _ioLatencyThresholdMillisecond = value;
            _ioLatencyThresholdMillisecondSpecified = true;
         }
      }


      private bool _ioLoadBalanceEnabled;
      /// <summary>
      /// Needed because false is both the default and a meaningful value to send.
      /// </summary>
      private bool _ioLoadBalanceEnabledSpecified = false;
      [Parameter]
      public bool IOLoadBalanceEnabled {
         get {
            return _ioLoadBalanceEnabled;
         }
         set {
            _ioLoadBalanceEnabled = value;
            _ioLoadBalanceEnabledSpecified = true;
         }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      private DrsAutomationLevel _sdrsAutomationLevel;
      private bool _sdrsAutomationLevelSpecified = false;
      [Parameter]
      public DrsAutomationLevel SdrsAutomationLevel {
         get {
            return _sdrsAutomationLevel;
         }
         set {
            _sdrsAutomationLevel = value;
            _sdrsAutomationLevelSpecified = true;
         }
      }

      private int _spaceUtilizationThresholdPercent;
      /// <summary>
      /// No initializer, but a bool field defaults to false, the same as the other flags.
      /// </summary>
      private bool _spaceUtilizationThresholdPercentSpecified;
      [Parameter]
      [ValidateRange(50, 100)]
      public int SpaceUtilizationThresholdPercent {
         get {
            return _spaceUtilizationThresholdPercent;
         }
         set {
            _spaceUtilizationThresholdPercent = value;
            _spaceUtilizationThresholdPercentSpecified = true;
         }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server { get; set; }

      public override List<VIConnection> ConnectionListFromParameter {
         get {
            return GetConnectionListFromParameter(Server);
         }
      }

      #endregion


      public SetDatastoreCluster()
         : base() {
         // The skip list holds exactly the four properties whose setters raise Specified flags;
         // Name, DatastoreCluster and Server are not in it.
         _parameterBackupHelper.SetPropertySkipList("IOLatencyThresholdMillisecond", "IOLoadBalanceEnabled", "SdrsAutomationLevel", "SpaceUtilizationThresholdPercent");
      }

      protected override Type[] AffectedObjectTypes {
         get {
            return new[] {typeof(DatastoreCluster)};
         }
      }

      protected override void TryValidateParameterList_OnBeginProcessing() {
         // Name and all four flags absent means there is nothing to change. The error lists the
         // five names joined with ", ", as in "Name, IOLatencyThresholdMillisecond,
         // IOLoadBalanceEnabled, ...".
         if ((Name == null) &&
             (!_ioLatencyThresholdMillisecondSpecified) &&
             (!_ioLoadBalanceEnabledSpecified) &&
             (!_sdrsAutomationLevelSpecified) &&
             (!_spaceUtilizationThresholdPercentSpecified)) {
            string[] parameterNames = new[] {"Name", "IOLatencyThresholdMillisecond", "IOLoadBalanceEnabled", "SdrsAutomationLevel", "SpaceUtilizationThresholdPercent"};
            throw ExceptionHelper.CreateClientSideException("Core_SetDatastoreCluster_TryValidateParameterList_OnBeginProcessing_NoParameterSpecified", ErrorCategory.InvalidOperation, null, null, typeof(VimException), ResourceHelper.ResourceService, null, string.Join(", ", parameterNames));
         }

         // Only FullyAutomated, Manual and Disabled are accepted. Any other DrsAutomationLevel
         // value raises an invalid-argument error that carries the parameter name and the rejected
         // value's text.
         if ((_sdrsAutomationLevelSpecified) &&
             _sdrsAutomationLevel != DrsAutomationLevel.FullyAutomated &&
             _sdrsAutomationLevel != DrsAutomationLevel.Manual &&
             _sdrsAutomationLevel != DrsAutomationLevel.Disabled) {
            throw ExceptionHelper.NewInvalidArgument("Core_SetDatastoreCluster_TryValidateParameterList_OnBeginProcessing_InvalidSdrsAutomationLevel", "SdrsAutomationLevel", _sdrsAutomationLevel.ToString());
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(DatastoreCluster);
         parameterName = "DatastoreCluster";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(ViCore.Interop.V1.VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList) {

         string actionCaption = Strings.Core_SetDatastoreCluster_DoWork_ActionCaption;

         foreach (DatastoreClusterInterop dscInterop in moList) {
            // The confirmation text pairs the cluster name with the multi-line summary of the
            // properties being changed.
            string actionMessage = string.Format(Strings.Core_SetDatastoreCluster_DoWork_ActionMessage, dscInterop.Name, FormatShouldProcessMessage());

            if (ShouldProcess(actionMessage, actionMessage, actionCaption)) {
               try {
                  // Each ternary turns an unset setting into null. For example, if only
                  // IOLoadBalanceEnabled is given as false, the call receives (cluster, null,
                  // null, false, null, null).
                  DatastoreClusterInterop updatedDscInterop = client.StorageService.SetDatastoreCluster(
                     dscInterop,
                     Name,
                     _ioLatencyThresholdMillisecondSpecified ? IOLatencyThresholdMillisecond : (int?)null,
                     _ioLoadBalanceEnabledSpecified ? IOLoadBalanceEnabled : (bool?)null,
                     _sdrsAutomationLevelSpecified ? SdrsAutomationLevel : (DrsAutomationLevel?)null,
                     _spaceUtilizationThresholdPercentSpecified ? SpaceUtilizationThresholdPercent : (int?)null);
                  // Only a non-null result is written to the pipeline.
                  if (updatedDscInterop != null) {
                     WriteObject(updatedDscInterop);
                  }
               } catch (VimException vimException) {
                  // A failure is handed to the error service inside the loop, so the remaining
                  // clusters are still processed.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
               }
            }
         }

         return null;
      }

      /// <summary>
      /// Builds the change summary for ShouldProcess. It starts with a blank line so the entries
      /// appear below the action text, then adds one template line per given property in a fixed
      /// order. For example, Name "dsc2" with SpaceUtilizationThresholdPercent 80 yields a newline,
      /// the template filled with ("Name", "dsc2"), then the template filled with
      /// ("SpaceUtilizationThresholdPercent", 80).
      /// </summary>
      private string FormatShouldProcessMessage() {
         var sb = new StringBuilder();
         sb.AppendLine();
         if (null != Name) {
            sb.AppendLine(string.Format(Strings.Core_SetDatastoreCluster_FormatShouldProcessMessage_PropertyChangedTemplate, "Name", Name));
         }
         if (_ioLatencyThresholdMillisecondSpecified) {
            sb.AppendLine(string.Format(Strings.Core_SetDatastoreCluster_FormatShouldProcessMessage_PropertyChangedTemplate, "IOLatencyThresholdMillisecond", IOLatencyThresholdMillisecond));
         }
         if (_ioLoadBalanceEnabledSpecified) {
            sb.AppendLine(string.Format(Strings.Core_SetDatastoreCluster_FormatShouldProcessMessage_PropertyChangedTemplate, "IOLoadBalanceEnabled", IOLoadBalanceEnabled));
         }
         if (_sdrsAutomationLevelSpecified) {
            sb.AppendLine(string.Format(Strings.Core_SetDatastoreCluster_FormatShouldProcessMessage_PropertyChangedTemplate, "SdrsAutomationLevel", SdrsAutomationLevel));
         }
         if (_spaceUtilizationThresholdPercentSpecified) {
            sb.AppendLine(string.Format(Strings.Core_SetDatastoreCluster_FormatShouldProcessMessage_PropertyChangedTemplate, "SpaceUtilizationThresholdPercent", SpaceUtilizationThresholdPercent));
         }
         return sb.ToString();
      }
   }
}
