using System;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;

using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Alarm
{
   /// <summary>
   /// Abstract base implementation for alarm actions.
   /// </summary>
   public abstract class AlarmActionImpl
      : VersionedObjectImpl, AlarmActionInterop
   {
      #region Constructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="actionType">The type of the action</param>
      /// <param name="alarmDefinition">The alarm definition for this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      protected AlarmActionImpl(String uid, ActionType actionType, AlarmDefinition alarmDefinition, AlarmActionTrigger[] trigger)
      {
         // Reads the version of an alarm definition passed in directly, so that definition must
         // expose a Uid.
         _uid = uid;
         _actionType = actionType;
         _alarmDefinition = alarmDefinition;
         _trigger = trigger;
         _connectionId = DistinguishedName.GetConnectionDn(uid);
         // Captures the alarm version current at construction, so later edits to the alarm leave
         // this value unchanged.
         _alarmVersion = ObjectVersionService.GetVersion(alarmDefinition.Uid);
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="actionType">The type of the action</param>
      /// <param name="alarmDefinitionUid">The alarm definition Uid for this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      protected AlarmActionImpl(String uid, ActionType actionType, String alarmDefinitionUid, AlarmActionTrigger[] trigger)
      {
         _uid = uid;
         _actionType = actionType;
         // The definition is a lazy object; building the action does not contact the server.
         _alarmDefinition = MoServiceImpl.CreateSmartLazyMo<AlarmDefinitionInterop>(alarmDefinitionUid);
         _trigger = trigger;
         _connectionId = DistinguishedName.GetConnectionDn(uid);

         // An alarm with no registered version is treated as version 0 rather than being
         // registered here.
         if (ObjectVersionService.IsRegistered(alarmDefinitionUid))
         {
            _alarmVersion = ObjectVersionService.GetVersion(alarmDefinitionUid);
         }
         else
         {
            _alarmVersion = 0;
         }
      }

      #endregion

      #region AlarmActionInterop Members

      public ActionType ActionType
      {
         get { return _actionType; }
      }

      public AlarmDefinition AlarmDefinition
      {
         get { return _alarmDefinition; }
      }

      public AlarmActionTrigger[] Trigger
      {
         get { return _trigger; }
         // Internal setter lets triggers be attached after the action exists, since each trigger
         // needs the action to be built first.
         internal set { _trigger = value; }
      }

      public string Uid
      {
         get
         {
            return _uid;
         }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }

      public override string ToString()
      {
         return ActionType.ToString();
      }

      ulong AlarmActionInterop.AlarmVersion
      {
         get { return _alarmVersion; }
      }

      #endregion

      #region Private Members

      private readonly ActionType _actionType;
      private readonly AlarmDefinition _alarmDefinition;
      private AlarmActionTrigger[] _trigger;
      private readonly string _uid;
      private readonly string _connectionId;
      private readonly ulong _alarmVersion;

      #endregion
   }


   /// <summary>
   /// Specifies an email to be sent to specified recipients when an alarm is triggered.
   /// </summary>
   public class EmailActionImpl
      : AlarmActionImpl, EmailActionInterop
   {
      #region Constructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="alarmDefinition">The alarm definition for this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      internal EmailActionImpl(String uid, AlarmDefinition alarmDefinition, AlarmActionTrigger[] trigger, string body, string[] cc, string[] to, string subject)
         : base(uid, ActionType.SendEmail, alarmDefinition, trigger)
      {
         // The arrays are stored as given, so changes the caller makes to them later show through
         // Cc and To.
         _body = body;
         _cc = cc;
         _to = to;
         _subject = subject;
      }
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="alarmDefinitionUid">The Uid of the alarm definition for this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      internal EmailActionImpl(String uid, String alarmDefinitionUid, AlarmActionTrigger[] trigger, string body, string[] cc, string[] to, string subject)
         : base(uid, ActionType.SendEmail, alarmDefinitionUid, trigger)
      {
         _body = body;
         _cc = cc;
         _to = to;
         _subject = subject;
      }

      #endregion

      #region EmailAction Members

      public String Body
      {
         get { return _body; }
      }

      public String[] Cc
      {
         get { return _cc; }
      }

      public String[] To
      {
         get { return _to; }
      }

      public String Subject
      {
         get { return _subject; }
      }

      #endregion

      #region Private Members

      private readonly String _body;
      private readonly String[] _cc;
      private readonly String[] _to;
      private readonly String _subject;

      #endregion
   }


   /// <summary>
   /// Specifies a script to be run when an alarm is triggered.
   /// </summary>
   public class ScriptActionImpl
      : AlarmActionImpl, ScriptActionInterop
   {
      #region Constructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="alarmDefinitionUid">The alarm definition Uid: of this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      /// <param name="scriptFilePath">The path to the script file</param>
      internal ScriptActionImpl(String uid, String alarmDefinitionUid, AlarmActionTrigger[] trigger, String scriptFilePath)
         : base(uid, ActionType.ExecuteScript, alarmDefinitionUid, trigger)
      {
         _scriptFilePath = scriptFilePath;
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="alarmDefinition">The alarm definition for this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      /// <param name="scriptFilePath">The path to the script file</param>
      internal ScriptActionImpl(String uid, AlarmDefinition alarmDefinition, AlarmActionTrigger[] trigger, String scriptFilePath)
         : base(uid, ActionType.ExecuteScript, alarmDefinition, trigger)
      {
         _scriptFilePath = scriptFilePath;
      }

      #endregion

      #region ScriptAction Members

      public String ScriptFilePath
      {
         get { return _scriptFilePath; }
      }

      #endregion

      #region Private members

      private readonly String _scriptFilePath;

      #endregion
   }



   /// <summary>
   /// Specifies an SNMP notification to be sent when an alarm is triggered.
   /// </summary>
   public class SnmpActionImpl
      : AlarmActionImpl, SnmpAction
   {
      #region Constructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="alarmDefinition">The alarm definition for this action</param>
      /// <param name="trigger">The trigger(s) for this action</param>
      internal SnmpActionImpl(String uid, AlarmDefinition alarmDefinition, AlarmActionTrigger[] trigger)
         : base(uid, ActionType.SendSNMP, alarmDefinition, trigger)
      {
      }

      /// <summary>
      /// Like the other overload, no notification details are held; only the type, the alarm and
      /// the triggers.
      /// </summary>
      internal SnmpActionImpl(String uid, String alarmDefinitionUid, AlarmActionTrigger[] trigger)
         : base(uid, ActionType.SendSNMP, alarmDefinitionUid, trigger)
      {
      }

      #endregion
   }


}
