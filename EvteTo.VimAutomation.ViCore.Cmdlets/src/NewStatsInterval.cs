using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Stat;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Cmdlet for creating a new stats interval.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "StatInterval", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class NewStatsInterval : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region cmdlet parameters

      /// <summary>
      /// <para type="description">
      /// Name of the stat interval.
      /// </para>
      /// </summary>
      [Parameter(Mandatory = true, Position = 0)]
      public String Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string _name;

      /// <summary>
      /// <para type="description">
      /// Number of seconds for which data over one sample are retained. For example, if you provide a value of 300 seconds for this parameter, 
      /// aggregated data will be retained. If you provide a value of 60 for this parameter, the aggregated data will be retained only for the last minute. 
      /// </para>
      /// </summary>
      [Parameter(Mandatory = true, Position = 1)]
      public Int32 SamplingPeriodSecs
      {
         get { return _samplingPeriodSecs; }
         set { _samplingPeriodSecs = value; }
      }
      private int _samplingPeriodSecs;

      /// <summary>
      /// <para type="description">
      /// Data is stored for a period of time, which is defined by the value that you provide for this parameter. 
      /// </para>
      /// </summary>
      [Parameter(Mandatory = true, Position = 2)]
      public Int32 StorageTimeSecs
      {
         get { return _storageTimeSecs; }
         set { _storageTimeSecs = value; }
      }
      private int _storageTimeSecs;
      
      /// <summary>
      /// <para type="description">
      /// Specifies the vCenter Servers on which you want to run the cmdlet. If no value is given to this parameter, the command runs on the default servers. 
      /// For more information about default servers, see the description of Connect-VIServer. 
      /// </para>
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 3)]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         // Null because the result is written directly here rather than produced from tasks.
         get { return null; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            List<VIConnection> result = null;

            // With no Server given this returns null, which the base class treats as "use the
            // default servers".
            if (_server != null)
            {
               result = new List<VIConnection>(Array.ConvertAll(_server, input => (VIConnection)input));
            }

            return result;
         }
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Names longer than 80 characters are rejected before any server call.
         if (Name.Length > 80)
         {
            throw ExceptionHelper.NewInvalidArgument("Core_NewStatsInterval_TryValidateParameterList_NameTooLong", "Name");
         }

         // Both periods must be at least one second; the error names SamplingPeriodSecs even when
         // only StorageTimeSecs is invalid.
         if (_samplingPeriodSecs < 1 || _storageTimeSecs < 1)
         {
            throw ExceptionHelper.NewInvalidArgument("Core_NewStatsInterval_TryValidateParameterList_InvalidSetting", "SamplingPeriodSecs");
         }

         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         try
         {
            string actionMsg = string.Format(
               Strings.Core_NewStatsInterval_DoWork_ActionMessage, _name, _samplingPeriodSecs, _storageTimeSecs);

            // ConfirmImpact is High, so this prompts by default unless confirmation is turned off.
            if (ShouldProcess(actionMsg))
            {
               StatIntervalInterop statsInterval = client.RuntimeDataService.NewStatsInterval(Name, SamplingPeriodSecs, StorageTimeSecs);
               WriteObject(statsInterval);
            }
         }
         catch (VimException exc)
         {
            _messageHelper.WriteNonTerminatingError(exc);
         }
         catch (Exception exc)
         {
            MessageHelper.WriteNonTerminatingError(exc, client.ConnectionId);
         }
         // No tasks are produced; the interval is written directly to the pipeline.
         return null;
      }
   }
}
