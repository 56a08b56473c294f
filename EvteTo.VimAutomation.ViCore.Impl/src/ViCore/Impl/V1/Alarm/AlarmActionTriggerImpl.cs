/*
 * Holds one alarm action trigger: the status change from StartStatus to EndStatus, whether the
 * action repeats, and the action it fires. The connection id is cut from the Uid and used on each
 * Client read to look up the client. The alarm version is copied from the action once, at
 * construction, so replacing AlarmAction later through the internal setter leaves that version
 * unchanged.
 */
using System;

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;

using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Alarm
{
   /// <summary>
   /// Specifies an action that should be invoked when an alarm is triggered.
   /// </summary>
   public class AlarmActionTriggerImpl
      : VersionedObjectImpl, AlarmActionTriggerInterop
   {
      #region Constructors

      internal AlarmActionTriggerImpl(
         String uid,
         InventoryItemStatus startStatus,
         InventoryItemStatus endStatus,
         Boolean repeat,
         AlarmActionInterop alarmAction)
      {
         _uid = uid;
         _startStatus = startStatus;
         _endStatus = endStatus;
         _repeat = repeat;
         _alarmAction = alarmAction;
         _connectionId = DistinguishedName.GetConnectionDn(uid);
         // The action must be non-null here. The trigger records the alarm version the action
         // carried when this trigger was created.
         _alarmVersion = alarmAction.AlarmVersion;
      }

      #endregion

      #region AlarmActionTrigger Members

      public String Uid
      {
         get { return _uid; }
      }

      public InventoryItemStatus StartStatus
      {
         get { return _startStatus; }
      }

      public InventoryItemStatus EndStatus
      {
         get { return _endStatus; }
      }

      public Boolean Repeat
      {
         get { return _repeat; }
      }

      public AlarmAction AlarmAction
      {
         get { return _alarmAction; }
         internal set
         {
            _alarmAction = value;
         }
      }


      ulong AlarmActionTriggerInterop.AlarmVersion
      {
         get 
         { 
            return _alarmVersion; 
         }
      }

      #endregion

      #region VIObjectCoreInterop Members

      VIAutomation VIObjectCoreInterop.Client
      {
         get
         {
            // The client is looked up on each access rather than cached, so the result follows
            // whatever client the manager holds for this connection at that moment.
            return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(this._connectionId);
         }
      }

      #endregion

      #region Public members

      public override string ToString()
      {
         // Gives "start -> end (Repeat)" or "start -> end (Once)", depending on the repeat flag.
         return String.Format("{0} -> {1} ({2})", _startStatus, _endStatus, _repeat ? "Repeat" : "Once");
      }

      #endregion

      #region Private Members

      private readonly String _uid;
      private readonly InventoryItemStatus _startStatus;
      private readonly InventoryItemStatus _endStatus;
      private readonly Boolean _repeat;
      private AlarmAction _alarmAction;
      private readonly ulong _alarmVersion;
      private readonly string _connectionId;

      #endregion
   }
}
