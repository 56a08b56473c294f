/*
 * Changes the sampling period, the storage time, or both, for one or more statistics intervals.
 * Both settings are nullable, so an omitted value is passed to the server call as null and shown
 * as "<no change>" in the prompt. Validation per record requires at least one setting and rejects
 * values below 1. DoWork then asks for confirmation per interval, applies the change, and re-reads
 * the interval by name so it can write its current state. Connections come from the Server
 * parameter when it is given.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Set, EvteTo.VimAutomation.ViCore.Util10.Utils.Cmdlets.StatInterval,
      SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class SetStatsInterval : BaseCmdlet
   {
      /// <summary>
      /// Null in the nullable fields means the parameter was not supplied.
      /// </summary>
      private StatInterval[] _interval;
      private int? _samplingPeriodSecs;
      private int? _storageTimeSecs;
      private VIServer[] _server;

      [Parameter(Position = 0)]
      public int SamplingPeriodSecs
      {
         // Reads back 0 when unset; DoWork and validation use the nullable field, not this getter.
         get { return _samplingPeriodSecs ?? 0; }
         set { _samplingPeriodSecs = value; }
      }

      [Parameter(Position = 1)]
      public int StorageTimeSecs
      {
         get { return _storageTimeSecs ?? 0; }
         set { _storageTimeSecs = value; }
      }

      [ObnArgumentTransformation(typeof(StatInterval))]
      [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      public StatInterval[] Interval
      {
         get { return _interval; }
         set { _interval = value; }
      }

      /// <summary>
      /// Specifies the VIServer object that represents the instance against which the command will be executed.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 3)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         // No object types are declared as affected by this cmdlet.
         get { return null; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Without Server, this returns null rather than an empty list; otherwise each VIServer
            // is cast to VIConnection in order.
            List<VIConnection> viConnections = null;
            if (_server != null)
            {
               viConnections = new List<VIConnection>(Array.ConvertAll(
                  _server,
                  input => (VIConnection)input
                  ));
            }
            return viConnections;
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // At least one of the two settings must be given; with only Interval there would be
         // nothing to change.
         if (_samplingPeriodSecs == null && _storageTimeSecs == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               Core.SetStatsInterval_TryValidateParameterList_NotEnoughParams,
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               null
               );
         }
         // Only supplied values are checked, and each must be at least 1; for example, a
         // SamplingPeriodSecs of 0 or a StorageTimeSecs of -5 is rejected, while leaving one of
         // them out is allowed.
         if ((_samplingPeriodSecs != null &&
              _samplingPeriodSecs < 1) ||
             (_storageTimeSecs != null &&
              _storageTimeSecs < 1))
         {
            throw ExceptionHelper.CreateClientSideException(
               Core.RemoveStatsInterval_TryValidateParameterList_InvalidSetting,
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               null
               );
         }
         return true;
      }

      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly
         )
      {
         isServerParameterObnOnly = false;
         // The Interval values become the object list handed to the base class, under the Interval
         // parameter name.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_interval);
         parameterName = Params.Interval;
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<VIObjectCoreInterop> moList
         )
      {
         foreach (StatIntervalInterop intervalInterop in moList)
         {
            // For example, passing only StorageTimeSecs 3600 yields a message showing "<no
            // change>" for the sampling period and 3600 for the storage time.
            string actionMessage = String.Format(
               Strings.Core_SetStatsInterval_DoWork_ActionMessage,
               intervalInterop.Name,
               (_samplingPeriodSecs != null) ? _samplingPeriodSecs.ToString() : "<no change>",
               (_storageTimeSecs != null) ? _storageTimeSecs.ToString() : "<no change>"
               );

            // ConfirmImpact is High, so with PowerShell's default confirm preference each interval
            // is prompted for separately.
            if (ShouldProcess(actionMessage))
            {
               try
               {
                  client.RuntimeDataService.SetStatsInterval(
                     intervalInterop,
                     _samplingPeriodSecs,
                     _storageTimeSecs
                     );

                  // Re-reads the interval by name after the update, so the written object reflects
                  // the server's stored values rather than the input; the second argument is
                  // passed as null.
                  StatInterval[] intervals = client.RuntimeDataService.GetStatsInterval(
                     new[] { intervalInterop.Name },
                     null).ToArray();
                  // Enumerates the returned array so each interval is written as its own pipeline
                  // object.
                  WriteObject(intervals, true);
               }
               catch (VimException vimException)
               {
                  // Errors for one interval are non-terminating, so the remaining intervals are
                  // still processed.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
               catch (Exception e)
               {
                  MessageHelper.WriteNonTerminatingError(e, client.ConnectionId);
               }
            }
         }
         // Returns null instead of a task list; results are written directly.
         return null;
      }
   }
}
