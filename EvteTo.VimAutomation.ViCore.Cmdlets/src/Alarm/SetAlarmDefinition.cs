/*
 * Updates the name, description, enabled state or action repeat interval of one or more alarm
 * definitions. Each optional parameter is stored in a nullable field, so DoWork can pass null for
 * anything the user did not supply. TryValidateParameterList_OnBeginProcessing rejects calls that
 * supply none of the four. DoWork casts each element to AlarmDefinitionInterop, asks for
 * confirmation using text built by GetActionDescription, and writes the definition returned by
 * AlarmService.SetAlarmDefinition. Unlike the remove cmdlets, errors are caught for each
 * definition, so one failure does not stop the rest.
 */
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Alarm
{
   [Cmdlet(VerbsCommon.Set, "AlarmDefinition", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetAlarmDefinition : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      private AlarmDefinition[] _alarmDefinition;
      /// <summary>
      /// Null means the parameter was not given. In that case the public getters return -1 or
      /// false, but DoWork and GetActionDescription read these fields directly, so unset values
      /// reach the service as null.
      /// </summary>
      private int? _actionRepeatMinutes;
      private string _description;
      private bool? _enabled;
      private string _name;
      private VIServer[] _server;
      private static System.Converter<VIObjectCoreInterop, AlarmDefinitionInterop> _convertVIObjectCoreInteropToAlarmDefinitionInterop = delegate(VIObjectCoreInterop coreInterop)
      {
         return (AlarmDefinitionInterop)coreInterop;
      };

      /// <summary>
      /// ValidateNotNullOrEmpty rejects a null or zero-length array before any processing starts.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(AlarmDefinition))]
      public AlarmDefinition[] AlarmDefinition
      {
         get { return _alarmDefinition; }
         set { _alarmDefinition = value; }
      }

      [Parameter]
      public int ActionRepeatMinutes
      {
         get { return _actionRepeatMinutes ?? -1; }
         set { _actionRepeatMinutes = value; }
      }

      [Parameter]
      public string Description
      {
         get { return _description; }
         set { _description = value; }
      }

      [Parameter]
      public bool Enabled
      {
         get { return _enabled ?? false; }
         set { _enabled = value; }
      }

      [Parameter]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>((System.Collections.IEnumerable)_alarmDefinition);
         parameterName = "AlarmDefinition";
         isServerParameterObnOnly = false;
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get { return new [] { typeof(AlarmDefinition) }; }
      }

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Only null counts as missing, so -Name '' or -Description '' passes this check. Server
         // is not considered here.
         if ((!_actionRepeatMinutes.HasValue) && 
             (_description == null) && 
             (!_enabled.HasValue) && 
             (_name == null))
         {
            throw new ParameterBindingException(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Coew_SetAlarmDefinition_TryValidateParameterList_OnBeginProcessing);
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<AlarmDefinitionInterop> alarmDefinitions = moList.ConvertAll(_convertVIObjectCoreInteropToAlarmDefinitionInterop);

         foreach (AlarmDefinitionInterop definition in alarmDefinitions)
         {
            // The try is inside the loop. A VimException for one definition is reported, and the
            // loop moves on to the next definition.
            try
            {
               AlarmService alarmService = (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(client, typeof(AlarmService));

               string description = GetActionDescription(definition);

               // This is the two-argument form. The definition name is the target shown in -WhatIf
               // output and prompts, and the built text describes the action.
               if (ShouldProcess(definition.Name, description))
               {
                  AlarmDefinitionInterop result = alarmService.SetAlarmDefinition(definition, _actionRepeatMinutes, _description, _enabled, _name);

                  WriteObject(result);
               }
            }
            catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
            {
               _messageHelper.WriteNonTerminatingError(exception);
            }
         }

         return new System.Collections.Generic.List<TaskInterop>();
      }

      private string GetActionDescription(AlarmDefinitionInterop definition)
      {
         var description = new StringBuilder();

         description.AppendFormat("Modifying alarm '{0}' with the following parameters:", definition.Name);

         // This check uses IsNullOrEmpty, unlike the null check in validation. An empty name is
         // still sent to the service but is not listed in the description.
         if (!string.IsNullOrEmpty(_name))
         {
            description.AppendFormat("Name = {0}, ", _name);
         }
         if (_actionRepeatMinutes.HasValue)
         {
            description.AppendFormat("ActionRepeatMinutes = {0}, ", _actionRepeatMinutes);
         }
         if (!string.IsNullOrEmpty(_description))
         {
            description.AppendFormat("Description = {0}, ", _description);
         }
         if (_enabled.HasValue)
         {
            description.AppendFormat("Enabled = {0}, ", _enabled);
         }

         // Drops the trailing ", " left by the last appended pair. For example, -Name B -Enabled
         // $true on alarm A gives "Modifying alarm 'A' with the following parameters:Name = B,
         // Enabled = True". If nothing was appended, as with -Name '' alone, the last two
         // characters of the header are removed instead.
         description.Remove(description.Length - 2, 2);

         return description.ToString();
      }
   }
}
