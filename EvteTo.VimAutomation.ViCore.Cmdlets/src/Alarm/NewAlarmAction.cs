/*
 * Adds one e-mail, script or SNMP action to an alarm definition bound by position or from the
 * pipeline. GetMoListFromCmdletParameter wraps that definition into a one-element list, and
 * ConnectionListFromParameter supplies connections from Server. DoWork receives a client and a
 * list, casts the first element to an alarm definition and asks for confirmation using
 * GetActionDescription. After confirmation it calls the AlarmService method matching the set
 * switch and writes the returned action. A VimException from this work becomes a non-terminating
 * error, so later pipeline input is still processed.
 */
using System.Collections.Generic;
using System.Management.Automation;
using System.Text.RegularExpressions;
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
   /// <summary>
   /// Adds one e-mail, script or SNMP action to a single alarm definition; the chosen parameter set
   /// decides which kind is created.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "AlarmAction", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class NewAlarmAction : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// These names join each switch to its companion parameters; AlarmDefinition is declared in
      /// all three sets, so it binds whichever set is chosen.
      /// </summary>
      private const string EmailParamSet = "email";
      private const string ScriptParamSet = "script";
      private const string SnmpParamSet = "snmp";

      private SwitchParameter _email;
      private SwitchParameter _script;
      private SwitchParameter _snmp;
      private AlarmDefinition _alarmDefinition;
      private string _body;
      private string _subject;
      private string[] _to;
      private string[] _cc;
      private string _scriptPath;
      private VIServer[] _server;
      /// <summary>
      /// A direct cast, so an element that is not an AlarmDefinitionInterop throws
      /// InvalidCastException, which DoWork does not catch.
      /// </summary>
      private static System.Converter<VIObjectCoreInterop, AlarmDefinitionInterop> _convertVIObjectCoreInteropToAlarmDefinitionInterop = delegate(VIObjectCoreInterop coreInterop)
      {
         return (AlarmDefinitionInterop)coreInterop;
      };

      private readonly Regex _emailRegex = new Regex(@"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

      [ViParameter(Mandatory = true)]
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ParameterSetName = EmailParamSet)]
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ParameterSetName = ScriptParamSet)]
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ParameterSetName = SnmpParamSet)]
      [ObnArgumentTransformation(typeof(AlarmDefinition))]
      public AlarmDefinition AlarmDefinition
      {
         get { return _alarmDefinition; }
         set { _alarmDefinition = value; }
      }

      [Parameter(Mandatory = true, ParameterSetName = EmailParamSet)]
      public SwitchParameter Email
      {
         get { return _email; }
         set { _email = value; }
      }

      [Parameter(ParameterSetName = EmailParamSet)]
      public string Subject
      {
         get { return _subject; }
         set { _subject = value; }
      }

      [Parameter(Mandatory = true, ParameterSetName = EmailParamSet)]
      public string[] To
      {
         get { return _to; }
         set
         {
            // Every address must pass the pattern; the first one that fails aborts binding and
            // none of the list is stored.
            foreach (var address in value)
            {
               if (!_emailRegex.IsMatch(address))
               {
                  throw new ParameterBindingException("Invalid email address: " + address);
               }
            }

            // An empty array passes the loop unchanged and is stored.
            _to = value;
         }
      }

      [Parameter(ParameterSetName = EmailParamSet)]
      public string[] Cc
      {
         get { return _cc; }
         set
         {
            // Same all-or-nothing check as To: one bad address rejects the whole list.
            foreach (var address in value)
            {
               if (!_emailRegex.IsMatch(address))
               {
                  throw new ParameterBindingException("Invalid email address: " + address);
               }
            }

            _cc = value;
         }
      }

      [Parameter(ParameterSetName = EmailParamSet)]
      public string Body
      {
         get { return _body; }
         set { _body = value; }
      }

      [Parameter(Mandatory = true, ParameterSetName = ScriptParamSet)]
      public SwitchParameter Script
      {
         get { return _script; }
         set { _script = value; }
      }

      [Parameter(Mandatory = true, ParameterSetName = ScriptParamSet)]
      public string ScriptPath
      {
         get { return _scriptPath; }
         set { _scriptPath = value; }
      }


      [Parameter(Mandatory = true, ParameterSetName = SnmpParamSet)]
      public SwitchParameter Snmp
      {
         get { return _snmp; }
         set { _snmp = value; }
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
         // Only the one bound definition goes into the list, so DoWork always reads element zero.
         moList = new EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop[]
                  {
                     MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_alarmDefinition)
                  };
         // Gives the parameter that the list entry came from.
         parameterName = "AlarmDefinition";
         isServerParameterObnOnly = false;
      }

      public override List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         // _server stays null when -Server is not given and is passed on unchanged.
         get { return GetConnectionListFromParameter(_server); }
      }

      protected override System.Type[] AffectedObjectTypes
      {
         get
         {
            return new System.Type[0];
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         try
         {
            // The list holds exactly the one definition built in GetMoListFromCmdletParameter.
            AlarmDefinitionInterop alarmDefinitionInterop = moList.ConvertAll(_convertVIObjectCoreInteropToAlarmDefinitionInterop)[0];

            AlarmActionInterop action = null;

            // The description is built before ShouldProcess so the prompt and -WhatIf text show
            // both the action type and the alarm name. If the user declines, no service call is
            // made and an empty list is still returned.
            string description = GetActionDescription(alarmDefinitionInterop.Name);
            if (ShouldProcess(alarmDefinitionInterop.Name, description))
            {
               // The service is looked up only after confirmation, so a declined prompt makes no
               // client call.
               AlarmService alarmService = (AlarmService)ViCoreServiceFactory.ViCoreService.GetClientService(client, typeof(AlarmService));

               // The Email, Script and Snmp switches are each mandatory in their own parameter
               // set, so exactly one of them is set here.
               if (Email)
               {
                  // Subject, Cc and Body are optional and may be null here; they are passed to the
                  // service as bound.
                  action = alarmService.NewAlarmEmailAction(alarmDefinitionInterop, Subject, To, Cc, Body);
               }
               else if (Script)
               {
                  // ScriptPath is mandatory in the script set, so it is bound whenever Script is
                  // true.
                  action = alarmService.NewAlarmScriptAction(alarmDefinitionInterop, ScriptPath);
               }
               else if (Snmp)
               {
                  action = alarmService.NewAlarmSnmpAction(alarmDefinitionInterop);
               }

               // Nothing is written to the pipeline if the service returns no action.
               if (action != null)
               {
                  WriteObject(action);
               }
            }
         }
         catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException exception)
         {
            // Only VimException is caught; any other exception leaves this method.
            _messageHelper.WriteNonTerminatingError(exception);
         }

         // Actions are created directly, so no tasks are handed back for tracking.
         return new System.Collections.Generic.List<TaskInterop>();
      }

      /// <summary>
      /// Builds the confirmation text; any set other than e-mail or script is shown as SNMP.
      /// </summary>
      private string GetActionDescription(string alarmName)
      {
         // The checks run in the same order as DoWork, so the label matches the action that DoWork
         // creates.
         string actionType;

         if (Email)
         {
            actionType = "Email";
         }
         else if (Script)
         {
            actionType = "Script";
         }
         else
         {
            // Reached for the snmp set, because Email and Script are both false there.
            actionType = "Snmp";
         }

         // The resource format string takes the action type as argument zero and the alarm name as
         // argument one, for example "Email" and the definition's name.
         string description = string.Format(EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_NewAlarmAction_OperationDescription, actionType, alarmName);
         return description;
      }
   }
}
