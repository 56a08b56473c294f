/*
 * Reads alarm definitions, their actions and those actions' triggers from the server, and adds,
 * changes or removes them. Each public method fetches alarm views through the client's ViNetClient
 * and reads or edits the alarm's spec (its Info). Methods that make changes send the whole spec
 * back with ReconfigureAlarm, and exceptions in each try block are converted by the client's
 * ErrorService. Actions and triggers get uids made by appending a content hash to the owning uid,
 * and later calls find them again by recomputing that hash over the spec's current actions.
 * Whether the connection supports API version 4 decides if triggers are stored as transition specs
 * or as four fixed yes/no flags, and the trigger paths branch on it.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using Action = EvteTo.Vim.Action;
   using Alarm = EvteTo.Vim.Alarm;
   using AlarmAction = EvteTo.Vim.AlarmAction;
   using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
   using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
   using NotSupported = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

   /// <summary>
   /// No state is kept but the client, and each call fetches fresh alarm views, so nothing is
   /// cached from one call to the next.
   /// </summary>
   public class AlarmServiceImpl : AlarmService
   {
      /// <summary>
      /// Supplies the ViNetClient for each server call, the ErrorService that converts failures,
      /// the connection id put into errors and uids, and the API version checks that choose the
      /// trigger model.
      /// </summary>
      private readonly VimClient _vimClient;

      /// <summary>
      /// Only stores the client; no server call is made until a service method runs.
      /// </summary>
      public AlarmServiceImpl(VimClient client)
      {
         _vimClient = client;
      }

      #region AlarmService

      /// <summary>
      /// Builds one definition object per alarm, then narrows the list: by entity on the views,
      /// then by name, by id and by enabled state on the built objects. Each filter is skipped when
      /// null or empty (for enabled, when it has no value), so with all four unset every alarm
      /// fetched is returned.
      /// </summary>
      public List<AlarmDefinitionInterop> GetAlarmDefinition(string[] name, string[] id,
          VIObjectInterop[] entity, bool? enabled)
      {
         try
         {
            var result = new List<AlarmDefinitionInterop>();
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            // The alarm manager is found through the connection's service content; null is passed
            // to GetAlarm, and the references it returns are the ones worked on below.
            var alarmManager = new AlarmManager(viNetClient, viNetClient.ServiceContent.AlarmManager);
            var alarmMoRefs = alarmManager.GetAlarm(null);

            // With no alarm references the empty list is returned and no filter runs.
            if (!CommonUtil.IsEmpty(alarmMoRefs))
            {
               if (MoServiceImpl.CanRetriveByFullIds(id))
               {
                  var alarmList = new List<ManagedObjectReference>(alarmMoRefs);
                  var matcher = Sdk.Util10Ps.CommonUtil.CreateMatcher(id);
                  for (var i = alarmList.Count - 1; i >= 0; i--)
                  {
                     if (!Sdk.Util10Ps.CommonUtil.MatchAny(matcher, InteropHelper.ConvertToStringId(alarmList[i])))
                     {
                        alarmList.RemoveAt(i);
                     }
                  }
               }

               // All alarm views come back in one call; each view's Info is read below for the
               // name and the defining entity.
               var viewBaseList = viNetClient.GetViews(alarmMoRefs, null);

               if (!CommonUtil.IsEmpty(entity))
               {
                  // Entity filtering runs on the views, before any definition object is built, and
                  // keeps only alarms declared on at least one of the given entities.
                  viewBaseList = GetOnlyInheritedAlarms(viewBaseList, entity);
               }

               foreach (Alarm alarmView in viewBaseList)
               {
                  // The parent uid sits under the connection id: its key comes from
                  // GetDnKeyListNameFropApiTypeName and its value joins entity type and value with
                  // a dash, so type Folder with value group-d1 gives key Folder and value
                  // Folder-group-d1.
                  var alarmFolderUid = DistinguishedName.AppendRdn(_vimClient.ConnectionId,
                        GetDnKeyListNameFropApiTypeName(alarmView.Info.Entity.Type),
                        alarmView.Info.Entity.Type + "-" + alarmView.Info.Entity.Value);
                  // The definition holds the alarm's reference, its name, the client, a parent
                  // object made from that uid, and the view itself.
                  result.Add(new AlarmDefinitionImpl(alarmView.MoRef, alarmView.Info.Name,
                     _vimClient, MoServiceImpl.CreateSmartLazyMo(alarmFolderUid), alarmView));
               }

               // Name filtering works on the built objects after the entity filter, so a
               // definition must pass both to stay.
               if (!CommonUtil.IsEmpty(name))
                  result = Util10Ps.CommonUtil.FilterCollection(result, name);


               // Id filtering goes through FilterStream on each definition's Id property, with the
               // ids copied into a list.
               if (!CommonUtil.IsEmpty(id))
                  result = new List<AlarmDefinitionInterop>(Util10Ps.CommonUtil.FilterStream(result,
                     "Id", new List<string>(id)));


               if (enabled.HasValue)
               {
                  // Walks backward so RemoveAt does not shift entries not yet checked; with
                  // enabled = false and states [true, false, true], indices 2 and 0 are removed
                  // and only the middle definition remains.
                  for (var i = result.Count - 1; i >= 0; i--)
                  {
                     if (result[i].Enabled != enabled)
                     {
                        result.RemoveAt(i);
                     }
                  }
               }
            }

            return result;
         }
         catch (Exception ex)
         {
            // Any exception from the try block, including ones raised by the filters, is rethrown
            // as the ErrorService's converted exception under this method's key.
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_GetAlarmDefinition_ViError",
               ex);
         }
      }

      /// <summary>
      /// Maps a server type name to the key used in uids: the vApp, host, cluster and
      /// datastore-cluster type names each get a fixed short key, and any other name, such as
      /// Folder, is returned unchanged. Being internal static, it lets other classes in the
      /// assembly build matching uids.
      /// </summary>
      internal static string GetDnKeyListNameFropApiTypeName(string apiTypeName)
      {
         var dnKeyListName = apiTypeName;
         if (apiTypeName == VAppImpl.ClassInfo.TypeName)
            dnKeyListName = "VApp";
         else if (apiTypeName == VMHostImpl.ClassInfo.TypeName)
            dnKeyListName = "VMHost";
         else if (apiTypeName == ClusterImpl.ClassInfo.TypeName)
            dnKeyListName = "Cluster";
         else if (apiTypeName == DatastoreClusterImpl.ClassInfo.TypeName)
            dnKeyListName = "DatastoreCluster";
         return dnKeyListName;
      }

      /// <summary>
      /// Keeps only the alarms whose reference value appears in the declared alarm state of at
      /// least one given entity, removes the rest in place and returns the same list it was given.
      /// Matching compares only the MoRef Value strings, not their types.
      /// </summary>
      private List<ViewBase> GetOnlyInheritedAlarms(List<ViewBase> alarmViewList, VIObjectInterop[] entity)
      {
         var viNetClient = _vimClient.ConnectivityService.ViNetClient;
         // Entity ids are turned back into references so that all entity views are fetched in one
         // call that asks only for declaredAlarmState.
         var entityMoRefs = Array.ConvertAll(entity, interop => InteropHelper.ConvertToMoRef(interop.Id));

         // For each vi entity save alarms
         var entityViewList = viNetClient.GetViews(entityMoRefs, new[] {"declaredAlarmState"});
         // Backward iteration keeps indices of unchecked alarms valid while removing. For an alarm
         // matched by the first entity the remaining entities are still scanned, since the break
         // leaves only the inner loop.
         for (var i = alarmViewList.Count - 1; i >= 0; i--)
         {
            bool toAddAlarm = false;
            foreach (ManagedEntity entityView in entityViewList)
            {
               foreach (AlarmState alarmState in entityView.DeclaredAlarmState)
               {
                  if (alarmState.Alarm.Value == alarmViewList[i].MoRef.Value)
                  {
                     toAddAlarm = true;
                     break;
                  }
               }
            }
            if (!toAddAlarm)
            {
               alarmViewList.RemoveAt(i);
            }
         }
         return alarmViewList;
      }

      /// <summary>
      /// Reads the given definitions back from the server, flattens each alarm's action tree into
      /// action objects, and keeps those whose ActionType is in actionTypes; a null or empty
      /// actionTypes keeps all. With one entry naming the email type, a definition holding a script
      /// action and an email action yields only the email action.
      /// </summary>
      public List<AlarmActionInterop> GetAlarmAction(AlarmDefinitionInterop[] alarmDefinitionInterops, ActionType[] actionTypes)
      {
         try
         {
            var result = new List<AlarmActionInterop>();
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            // Holds the references of the given definitions themselves, not of an alarm manager;
            // they are fetched together in the next call.
            var alarmManager = Array.ConvertAll(alarmDefinitionInterops, interop => InteropHelper.ConvertToMoRef(interop.Id));

            var alarms = viNetClient.GetViews(alarmManager, null);

            foreach (Alarm alarm in alarms)
            {
               // Actions come out per alarm, in the order of the fetched views, and within an
               // alarm in action-tree order.
               result.AddRange(GetAlarmActionsInternal(alarm));
            }

            if (!CommonUtil.IsEmpty(actionTypes))
            {
               // Backward scan removes actions whose type matches none of the requested types,
               // without skipping entries after a removal.
               for (var i = result.Count - 1; i >= 0; i--)
               {
                  var save = false;
                  foreach (var actionType in actionTypes)
                  {
                     if (result[i].ActionType == actionType)
                     {
                        save = true;
                        break;
                     }
                  }

                  if (!save)
                  {
                     result.RemoveAt(i);
                  }
               }
            }

            return result;
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_GetAlarmAction_ViError", ex);
         }
      }

      /// <summary>
      /// For each action: finds its alarm among the fetched views, rebuilds that alarm's triggering
      /// actions, picks the one whose content key equals the key stored in the action uid, and adds
      /// that action's triggers. Triggers are returned in the order of the input actions.
      /// </summary>
      public List<AlarmActionTriggerInterop> GetAlarmActionTrigger(AlarmActionInterop[] alarmActions)
      {
         try
         {
            var result = new List<AlarmActionTriggerInterop>();
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            // One reference per action, taken from its definition; several actions of one
            // definition give repeated references in the same GetViews call.
            var alarmManager = Array.ConvertAll(alarmActions, interop => InteropHelper.ConvertToMoRef(interop.AlarmDefinition.Id));
            var alarms = viNetClient.GetViews(alarmManager, null).ConvertAll(input => (Alarm)input);
            foreach (var alm in alarmActions)
            {
               // The alarm's string id is read from the Alarm part of the action uid and compared
               // with each fetched view's string id.
               var alarmRef = DistinguishedName.GetRdnValue(alm.Uid, "Alarm");
               var alarm = alarms.FindLast(alarmView => InteropHelper.ConvertToStringId(alarmView.MoRef) == alarmRef);

               //get action for current alarm
               var triggeringActions = GetAlarmTriggeringActions(alarm.Info.Action);

               // This is the value GetAlarmActionInterop appended when it built the action uid, so
               // recomputing GetHashCode over the current spec finds the action again as long as
               // the action's content is the same.
               var alarmTriggeringActionHashCode = DistinguishedName.GetRdnValue(alm.Uid);
               // The first triggering action whose recomputed key equals the stored key is taken.
               var alarmTriggeringAction = triggeringActions.Find(action => GetHashCode(action.Action) == alarmTriggeringActionHashCode);
               result.AddRange(GetAlarmActionTriggers(alm, alarmTriggeringAction));
            }
            return result;
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_GetAlarmActionTrigger_ViError", ex);
         }
      }

      /// <summary>
      /// Adds an email action to the alarm with the default trigger from AddNewAction, saves it,
      /// and returns its action object. Both argument checks run before the try, so these two
      /// errors reach the caller unconverted.
      /// </summary>
      public AlarmActionInterop NewAlarmEmailAction(AlarmDefinitionInterop alarmDefinition,
          string subject, string[] to, string[] cc, string body)
      {
         if (alarmDefinition == null)
         {
            throw new ArgumentNullException("alarmDefinition",
                  "AlarmDefinition parameter cannot be empty.");
         }
         if (CommonUtil.IsEmpty(to))
         {
            throw new ArgumentException("To parameter cannot be empty.", "to");
         }
         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(alarmDefinition.Id);
            // The view's Info is edited in place and sent back whole, so the alarm's other
            // settings go back as they were read.
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            GetAlarmTriggeringActions(alarmView.Info.Action);
            var alarmSpec = alarmView.Info;

            var emailAction = new SendEmailAction();

            // A missing subject, body or cc becomes an empty string, and lists are joined with
            // semicolons, so to = {ops, admin} is stored as ops;admin. GetHashCode later hashes
            // these stored strings for the content key.
            emailAction.Subject = subject ?? "";
            emailAction.ToList = string.Join(";", to);
            emailAction.CcList = cc == null ? "" : string.Join(";", cc);
            emailAction.Body = body ?? "";
            // Attaches the new action to alarmSpec and returns the new triggering action, which is
            // used below to build the result.
            var triggeringAction = AddNewAction(alarmSpec, emailAction);


            // Only this call changes the server; every step before it only edits the local spec.
            alarmView.ReconfigureAlarm(alarmSpec);

            //recreate action from api
            var result = null as AlarmActionInterop;
            // The result is built from the local spec object instead of being read back from the
            // server, which gives it the same content key that lookups compute from the saved
            // alarm.
            result = GetAlarmActionInterop(triggeringAction, alarmView);
            return result;
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_NewAlarmEmailAction_ViError", ex);
         }
      }

      /// <summary>
      /// Wraps an action in a triggering action with one default trigger, yellow to red without
      /// repeat, and attaches it to alarmSpec.Action. The spec is changed in place and the new
      /// triggering action is returned.
      /// </summary>
      private AlarmTriggeringAction AddNewAction(AlarmSpec alarmSpec, Action action)
      {
         var actionSpec = new AlarmTriggeringAction();
         actionSpec.Action = action;
         // From API version 4 the trigger is a transition spec; otherwise the same transition is
         // the Yellow2red flag, matching how GetAlarmActionTriggers reads the two models.
         if (_vimClient.ConnectivityService.IsApiVersionSupported(4))
         {
            var transitonSpec = new AlarmTriggeringActionTransitionSpec();
            transitonSpec.StartState = ManagedEntityStatus.yellow;
            transitonSpec.FinalState = ManagedEntityStatus.red;
            transitonSpec.Repeats = false;

            actionSpec.TransitionSpecs = new AlarmTriggeringActionTransitionSpec[] { transitonSpec };
         }
         else
         {
            actionSpec.Yellow2red = true;
         }
         // Three shapes are handled: no action yet becomes a group of one; an existing group gets
         // the new action appended; a single triggering action is wrapped together with the new
         // one in a new group, the existing action first. An alarm with one email action that gets
         // a script action ends with the group [email, script].
         if (alarmSpec.Action == null)
         {
            var actionGroup = new GroupAlarmAction();
            actionGroup.Action = new AlarmAction[] { actionSpec };
            alarmSpec.Action = (GroupAlarmAction)actionGroup;
         }
         else if (alarmSpec.Action is GroupAlarmAction)
         {
            var group = (GroupAlarmAction)alarmSpec.Action;
            // The array is copied into a list and back, since an array cannot grow.
            var actions = new List<AlarmAction>(group.Action);
            actions.Add(actionSpec);
            group.Action = actions.ToArray();
         }
         else if (alarmSpec.Action is AlarmTriggeringAction)
         {
            var group = new GroupAlarmAction();
            var actions = new List<AlarmAction>();

            //add exisiting action
            actions.Add(alarmSpec.Action);

            //add new action
            actions.Add(actionSpec);

            group.Action = actions.ToArray();
            alarmSpec.Action = group;
         }
         return actionSpec;
      }

      /// <summary>
      /// Same flow as NewAlarmEmailAction, with a script action that holds only the script path;
      /// that path is also the action's content key.
      /// </summary>
      public AlarmActionInterop NewAlarmScriptAction(AlarmDefinitionInterop alarmDefinition, string scriptPath)
      {
         if (alarmDefinition == null)
         {
            throw new ArgumentNullException("alarmDefinition",
                  "AlarmDefinition parameter cannot be empty.");
         }
         if (CommonUtil.IsEmpty(scriptPath))
         {
            throw new ArgumentException("To parameter cannot be empty.", "scriptPath");
         }
         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(alarmDefinition.Id);
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            GetAlarmTriggeringActions(alarmView.Info.Action);
            var alarmSpec = alarmView.Info;

            var scriptAction = new RunScriptAction();

            scriptAction.Script = scriptPath;

            var triggeringAction = AddNewAction(alarmSpec, scriptAction);


            // Saves the edited spec; the result below is only built once this call returns.
            alarmView.ReconfigureAlarm(alarmSpec);

            //recreate action from api
            var result = null as AlarmActionInterop;
            result = GetAlarmActionInterop(triggeringAction, alarmView);

            return result;
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_NewAlarmScriptAction_ViError", ex);
         }
      }

      /// <summary>
      /// Same flow with an SNMP action, which carries no settings. Its content key is built from a
      /// fixed string, so it does not depend on any field of the action.
      /// </summary>
      public AlarmActionInterop NewAlarmSnmpAction(AlarmDefinitionInterop alarmDefinition)
      {
         if (alarmDefinition == null)
         {
            throw new ArgumentNullException("alarmDefinition",
                  "AlarmDefinition parameter cannot be empty.");
         }
         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(alarmDefinition.Id);
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            GetAlarmTriggeringActions(alarmView.Info.Action);
            var alarmSpec = alarmView.Info;

            var snmpAction = new SendSNMPAction();

            var triggeringAction = AddNewAction(alarmSpec, snmpAction);


            alarmView.ReconfigureAlarm(alarmSpec);

            //recreate action from api
            var result = null as AlarmActionInterop;
            result = GetAlarmActionInterop(triggeringAction, alarmView);

            return result;
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_NewAlarmSnmpAction_ViError",
               ex);
         }
      }

      /// <summary>
      /// Changes only the settings given: a null number or flag, or a null or empty string, leaves
      /// that setting as read, so an empty description does not clear an existing one. Returns a
      /// new definition object made only from the input's uid, not from the saved alarm.
      /// </summary>
      public AlarmDefinitionInterop SetAlarmDefinition(AlarmDefinitionInterop definition, int? actionRepeatMinutes,
   string description, bool? enabled, string name)
      {
         if (definition == null)
         {
            throw new ArgumentNullException("definition");
         }
         // Runs before the try, so the NotSupported error reaches the caller unconverted; below
         // API 4.0 the whole call is refused when a repeat interval is given, and none of the
         // other settings are applied.
         if (actionRepeatMinutes.HasValue && !_vimClient.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            throw new NotSupported("Client20_AlarmServiceImpl_SetAlarmDefinition_ActionRepeatMinutesNotSupported",
               ErrorCategory.InvalidArgument, Strings.Client20_AlarmServiceImpl_SetAlarmDefinition_ActionRepeatMinutesNotSupported, VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
         }

         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(definition.Id);
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            var alarmSpec = alarmView.Info;

            // The spec holds seconds, so 5 minutes is stored as an ActionFrequency of 300.
            if (actionRepeatMinutes.HasValue)
            {
               //convert to seconds
               alarmSpec.ActionFrequency = actionRepeatMinutes * 60;
            }
            if (!string.IsNullOrEmpty(description))
            {
               alarmSpec.Description = description;
            }
            if (enabled.HasValue)
            {
               alarmSpec.Enabled = enabled.Value;
            }
            if (!string.IsNullOrEmpty(name))
            {
               alarmSpec.Name = name;
            }

            // Every accepted change goes to the server in this one call.
            alarmView.ReconfigureAlarm(alarmSpec);

            return new AlarmDefinitionImpl(definition.Uid);
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_SetAlarmDefinition_ViError", ex);
         }
      }

      /// <summary>
      /// Removes one action from an alarm: the action is found by the content key in its uid, cut
      /// out of the spec, and the spec is saved. No match raises an ObjectNotFound error, which the
      /// catch then converts like any other failure.
      /// </summary>
      public void RemoveAlarmAction(AlarmActionInterop alarmAction)
      {
         if (alarmAction == null)
         {
            throw new ArgumentNullException("alarmAction");
         }
         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(alarmAction.AlarmDefinition.Id);
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            var alarmSpec = alarmView.Info;

            // The list holds the spec's own action objects, not copies, which lets the removal
            // below find the match by reference.
            var triggeringActions = GetAlarmTriggeringActions(alarmView.Info.Action);

            var alarmActionHashCode = DistinguishedName.GetRdnValue(alarmAction.Uid);

            var alarmTriggeringAction = triggeringActions.Find(action => GetHashCode(action.Action) == alarmActionHashCode);

            if (alarmTriggeringAction == null)
            {
               throw new VimException("Client20_AlarmServiceImpl_RemoveAlarmAction_AlarmActionNotFound",
                  ErrorCategory.ObjectNotFound, Strings.Client20_AlarmServiceImpl_RemoveAlarmAction_AlarmActionNotFound, VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
            }

            //remove the action
            if (alarmSpec.Action is GroupAlarmAction)
            {
               var actionGroup = alarmSpec.Action as GroupAlarmAction;

               var actions = new List<AlarmAction>();

               foreach (var action in actionGroup.Action)
               {
                  // Compares by reference, so only the object returned by Find is dropped even
                  // when another action has equal content.
                  if (!ReferenceEquals(action, alarmTriggeringAction))
                  {
                     actions.Add(action);
                  }
               }

               // When the group held only that action, the whole action is set to null rather than
               // saving an empty group.
               if (CommonUtil.IsEmpty(actions))
               {
                  alarmSpec.Action = null;
               }
               else
               {
                  (alarmSpec.Action as GroupAlarmAction).Action = actions.ToArray();
               }
            }
            else
            {
               // A single triggering action is the one found, so the alarm is left with none.
               alarmSpec.Action = null;
            }

            alarmView.ReconfigureAlarm(alarmSpec);
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_RemoveAlarmAction_ViError", ex);
         }
      }

      /// <summary>
      /// Adds a trigger with the given start and end status to an existing action and returns its
      /// trigger object. The repeat check runs before the try, so below API 4 a repeating trigger
      /// is refused unconverted; every other combination is left to UpdateSpecAndGetResult.
      /// </summary>
      public AlarmActionTriggerInterop NewAlarmActionTrigger(AlarmActionInterop alarmAction,
          InventoryItemStatus startStatus, InventoryItemStatus endStatus, bool repeat)
      {
         if (alarmAction == null)
         {
            throw new ArgumentNullException("alarmAction");
         }
         if (repeat && !_vimClient.ConnectivityService.IsApiVersionSupported(4))
         {
            throw new InvalidArgument("Client20_AlarmServiceImpl_NewAlarmActionTrigger_RepeatNotSupported",
               ErrorCategory.InvalidArgument, Strings.Client20_AlarmServiceImpl_NewAlarmActionTrigger_RepeatNotSupported, VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
         }
         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(alarmAction.AlarmDefinition.Id);
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            var triggeringActions = GetAlarmTriggeringActions(alarmView.Info.Action);
            var alarmSpec = alarmView.Info;

            ManagedEntityStatus start, end;
            // Statuses are matched by name, ignoring case, so Yellow becomes yellow; a name with
            // no match makes Enum.Parse throw, which the catch converts.
            ConvertStatuses(startStatus, endStatus, out start, out end);

            var alarmActionHashCode = DistinguishedName.GetRdnValue(alarmAction.Uid);
            var alarmTriggeringAction = triggeringActions.Find(action => GetHashCode(action.Action) == alarmActionHashCode);
            if (alarmTriggeringAction == null)
            {
               throw new VimException("Client20_AlarmServiceImpl_NewAlarmActionTrigger_AlarmActionNotFound",
                  ErrorCategory.ObjectNotFound, Strings.Client20_AlarmServiceImpl_NewAlarmActionTrigger_AlarmActionNotFound, VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
            }

            // Changes the triggering action inside alarmSpec in place, so the save below carries
            // the new trigger; the result is built before the save but returned only after it
            // succeeds.
            var result = UpdateSpecAndGetResult(alarmTriggeringAction, alarmAction, startStatus, endStatus, start, end, repeat);

            alarmView.ReconfigureAlarm(alarmSpec);


            return result;
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_NewAlarmActionTrigger_ViError", ex);
         }
      }

      /// <summary>
      /// Removes one trigger from its action and saves the alarm; the action is found by the key in
      /// the action uid and the trigger by the key in the trigger uid. Removing the last trigger of
      /// an action is refused by AssertActionHasATrigger before anything is saved.
      /// </summary>
      public void RemoveAlarmActionTrigger(AlarmActionTriggerInterop trigger)
      {
         if (trigger == null)
         {
            throw new ArgumentNullException("trigger");
         }
         try
         {
            var viNetClient = _vimClient.ConnectivityService.ViNetClient;
            var moRef = InteropHelper.ConvertToMoRef(trigger.AlarmAction.AlarmDefinition.Id);
            var alarmView = (Alarm)viNetClient.GetView(moRef, null);
            var alarmSpec = alarmView.Info;
            var triggeringActions = GetAlarmTriggeringActions(alarmView.Info.Action);

            var alarmActionHashCode = DistinguishedName.GetRdnValue(trigger.AlarmAction.Uid);
            var alarmTriggeringAction = triggeringActions.Find(action => GetHashCode(action.Action) == alarmActionHashCode);
            if (alarmTriggeringAction == null)
            {
               throw new VimException("Client20_AlarmServiceImpl_RemoveAlarmActionTrigger_AlarmActionNotFound",
                  ErrorCategory.ObjectNotFound, Strings.Client20_AlarmServiceImpl_RemoveAlarmAction_AlarmActionNotFound, VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
            }

            //remove the action trigger
            if (_vimClient.ConnectivityService.IsApiVersionSupported(4))
            {
               // From API 4 the trigger key hashes start, end and repeat, so the spec with the
               // same three values is the one taken out.
               var transitionSpecHashCode = DistinguishedName.GetRdnValue(trigger.Uid);
               var transitionSpecs = new List<AlarmTriggeringActionTransitionSpec>(alarmTriggeringAction.TransitionSpecs);
               var transitionSpec = transitionSpecs.Find(spec => GetHashCode(spec) == transitionSpecHashCode);
               transitionSpecs.Remove(transitionSpec);
               alarmTriggeringAction.TransitionSpecs = transitionSpecs.ToArray();
               AssertActionHasATrigger(alarmTriggeringAction);
            }
            else
            {
               // Before API 4 the trigger key is the hash of a flag name such as yellow2red, as
               // written by GetAlarmActionTriggers; the matching flag is cleared, and a key
               // matching none of the four clears nothing before the check.
               var statuses = DistinguishedName.GetRdnValue(trigger.Uid);
               if (statuses == "green2yellow".GetHashCode().ToString())
                  alarmTriggeringAction.Green2yellow = false;
               else if (statuses == "yellow2red".GetHashCode().ToString())
                  alarmTriggeringAction.Yellow2red = false;
               else if (statuses == "red2yellow".GetHashCode().ToString())
                  alarmTriggeringAction.Red2yellow = false;
               else if (statuses == "yellow2green".GetHashCode().ToString())
                  alarmTriggeringAction.Yellow2green = false;
               AssertActionHasATrigger(alarmTriggeringAction);
            }

            // Saved only after the check above has passed, so a refused removal leaves the server
            // untouched.
            alarmView.ReconfigureAlarm(alarmSpec);
         }
         catch (Exception ex)
         {
            throw _vimClient.ErrorService.ConvertRawServerException("Client20_AlarmServiceImpl_RemoveAlarmActionTrigger_ViError", ex);
         }
      }

      /// <summary>
      /// Throws InvalidOperation when the action would be left with no trigger: from API 4 when it
      /// has no transition specs, otherwise when all four flags are false. An action with only
      /// Yellow2red set counts 0 once that flag is cleared, and is refused.
      /// </summary>
      private void AssertActionHasATrigger(AlarmTriggeringAction action)
      {
         var lackOfTriggers = false;
         if (_vimClient.ConnectivityService.IsApiVersionSupported(4))
         {
            lackOfTriggers = CommonUtil.IsEmpty(action.TransitionSpecs);
         }
         else
         {
            var count = 0;
            if (action.Green2yellow)
               count++;
            if (action.Red2yellow)
               count++;
            if (action.Yellow2green)
               count++;
            if (action.Yellow2red)
               count++;
            if (count == 0)
               lackOfTriggers = true;
         }
         if (lackOfTriggers)
         {
            throw new VimException("Client20_AlarmServiceImpl_AssertActionHasATrigger_CannotRemoveTrigger",
               ErrorCategory.InvalidOperation, Strings.Client20_AlarmServiceImpl_AssertActionHasATrigger_CannotRemoveTrigger, VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
         }
      }

      /// <summary>
      /// Adds the requested trigger to the triggering action and builds its object, refusing
      /// duplicates. From API 4 a duplicate is any spec with the same start and end, whatever its
      /// repeat value, while the new spec's key hashes start, end and repeat.
      /// </summary>
      private AlarmActionTriggerInterop UpdateSpecAndGetResult(AlarmTriggeringAction triggeringAction, AlarmActionInterop alarmAction,
         InventoryItemStatus startStatus, InventoryItemStatus endStatus, ManagedEntityStatus start, ManagedEntityStatus end, bool repeat)
      {
         var result = null as AlarmActionTriggerInterop;
         if (_vimClient.ConnectivityService.IsApiVersionSupported(4))
         {
            // Copied into a list so the new spec can be appended; the array is replaced
            // afterwards.
            var transitionSpecs = new List<AlarmTriggeringActionTransitionSpec>(triggeringAction.TransitionSpecs);

            foreach (var transitionSpec in transitionSpecs)
            {
               if (transitionSpec.StartState == start && transitionSpec.FinalState == end)
               {
                  throw ExceptionHelper.NewInvalidArgument("Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists", "StartStatus,EndStatus", new string[] { start.ToString(), end.ToString() });
               }
            }

            var spec = new AlarmTriggeringActionTransitionSpec();
            spec.StartState = start;
            spec.FinalState = end;
            spec.Repeats = repeat;

            transitionSpecs.Add(spec);

            triggeringAction.TransitionSpecs = transitionSpecs.ToArray();

            result = new AlarmActionTriggerImpl(
                DistinguishedName.AppendRdn(alarmAction.Uid, "AlarmTriggeringActionTransitionSpec", GetHashCode(spec)),
                startStatus, endStatus, repeat, alarmAction);
         }
         else
         {
            // Before API 4 only four flags exist, so the pair is mapped onto them: yellow to red
            // sets Yellow2red, yellow to any other end sets Yellow2green, a green start sets
            // Green2yellow whatever the end, and any other start sets Red2yellow. Green to red
            // therefore sets Green2yellow.
            if (start == ManagedEntityStatus.yellow)
            {
               if (end == ManagedEntityStatus.red)
               {
                  if (triggeringAction.Yellow2red)
                  {
                     throw new VimException("Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists",
                        ErrorCategory.InvalidArgument, string.Format(Strings.Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists, start, end), VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
                  }
                  triggeringAction.Yellow2red = true;
                  // The key is the hash of the flag name, the same value GetAlarmActionTriggers
                  // and RemoveAlarmActionTrigger compute, so the returned trigger can be found
                  // again.
                  result = new AlarmActionTriggerImpl(
                      DistinguishedName.AppendRdn(alarmAction.Uid, "AlarmTriggeringActionTransitionSpec", "yellow2red".GetHashCode().ToString()),
                      startStatus, endStatus, repeat, alarmAction);
               }
               else
               {
                  if (triggeringAction.Yellow2green)
                  {
                     throw new VimException("Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists",
                        ErrorCategory.InvalidArgument, string.Format(Strings.Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists, start, end), VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
                  }
                  triggeringAction.Yellow2green = true;
                  result = new AlarmActionTriggerImpl(
                      DistinguishedName.AppendRdn(alarmAction.Uid, "AlarmTriggeringActionTransitionSpec", "yellow2green".GetHashCode().ToString()),
                      startStatus, endStatus, repeat, alarmAction);
               }
            }
            else if (start == ManagedEntityStatus.green)
            {
               if (triggeringAction.Green2yellow)
               {
                  throw new VimException("Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists",
                     ErrorCategory.InvalidArgument, string.Format(Strings.Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists, start, end), VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
               }
               triggeringAction.Green2yellow = true;
               result = new AlarmActionTriggerImpl(
                   DistinguishedName.AppendRdn(alarmAction.Uid, "AlarmTriggeringActionTransitionSpec", "green2yellow".GetHashCode().ToString()),
                   startStatus, endStatus, repeat, alarmAction);
            }
            else
            {
               if (triggeringAction.Red2yellow)
               {
                  throw new VimException("Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists",
                     ErrorCategory.InvalidArgument, string.Format(Strings.Client20_AlarmServiceImpl_UpdateSpecAndGetResult_TriggerAlredyExists, start, end), VimExceptionSeverity.NonCritical, null, null, null, _vimClient.ConnectionId);
               }
               triggeringAction.Red2yellow = true;
               result = new AlarmActionTriggerImpl(
                   DistinguishedName.AppendRdn(alarmAction.Uid, "AlarmTriggeringActionTransitionSpec", "red2yellow".GetHashCode().ToString()),
                   startStatus, endStatus, repeat, alarmAction);
            }
         }
         return result;
      }

      /// <summary>
      /// Both conversions go through the member name, so they only succeed for names present in
      /// both enums.
      /// </summary>
      private static void ConvertStatuses(InventoryItemStatus startStatus, InventoryItemStatus endStatus, out ManagedEntityStatus start, out ManagedEntityStatus end)
      {
         start = (ManagedEntityStatus)Enum.Parse(typeof(ManagedEntityStatus), startStatus.ToString(), true);
         end = (ManagedEntityStatus)Enum.Parse(typeof(ManagedEntityStatus), endStatus.ToString(), true);
      }

      /// <summary>
      /// Turns each triggering action in the alarm's action tree into an action object, in tree
      /// order.
      /// </summary>
      private List<AlarmActionInterop> GetAlarmActionsInternal(Alarm alarm)
      {
         var result = new List<AlarmActionInterop>();
         var triggeringActions = GetAlarmTriggeringActions(alarm.Info.Action);

         for (var index = 0; index < triggeringActions.Count; index++)
         {
            result.Add(GetAlarmActionInterop(triggeringActions[index], alarm));
         }

         return result;
      }

      /// <summary>
      /// Content key of an action, used in action uids and to find the action again: a script
      /// action hashes its script, an email action hashes Body, CcList, Subject and ToList joined
      /// without separators, an SNMP action hashes a fixed string, and any other action type gives
      /// null.
      /// </summary>
      private static string GetHashCode(Action action)
      {
         string result = null;
         if (action is RunScriptAction)
         {
            result = ((RunScriptAction)action).Script.GetHashCode().ToString();
         }
         else if (action is SendEmailAction)
         {
            var emailAction = (SendEmailAction)action;
            var body = string.Join(";", emailAction.ToList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            var cc = string.Join(";", emailAction.CcList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            // With body B, an empty cc, subject S and to ops, the hashed string is BSops.
            result = (emailAction.Body + emailAction.CcList + emailAction.Subject + emailAction.ToList).GetHashCode().ToString();
         }
         else if (action is SendSNMPAction)
         {
            result = "SendSNMPAction".GetHashCode().ToString();
         }
         return result;
      }

      /// <summary>
      /// Builds the action object for the action's type; its uid is the definition uid plus a part
      /// named after the action type, whose value is the content key. All of its triggers are then
      /// attached, and any other action type gives null.
      /// </summary>
      private AlarmActionInterop GetAlarmActionInterop(AlarmTriggeringAction alarmTriggeringAction, Alarm alarm)
      {
         AlarmActionInterop result = null;
         if (alarmTriggeringAction.Action is RunScriptAction)
         {
            var action = (RunScriptAction)alarmTriggeringAction.Action;
            // The definition object made here gets a null parent, unlike those built by
            // GetAlarmDefinition.
            var alarmDefinition = new AlarmDefinitionImpl(alarm.MoRef, alarm.Info.Name, _vimClient, null, alarm);
            var scriptAction = new ScriptActionImpl(
                  DistinguishedName.AppendRdn(alarmDefinition.Uid, "RunScriptAction", GetHashCode(action)), alarmDefinition,
                  null, action.Script);
            scriptAction.Trigger = GetAlarmActionTriggers(scriptAction, alarmTriggeringAction).ToArray();
            result = scriptAction;
         }
         else if (alarmTriggeringAction.Action is SendEmailAction)
         {
            var action = (SendEmailAction)alarmTriggeringAction.Action;
            var alarmDefinition = new AlarmDefinitionImpl(alarm.MoRef, alarm.Info.Name, _vimClient, null, alarm);
            // Stored cc and to strings are split on semicolons with empty entries dropped, so
            // ops;;admin becomes {ops, admin}.
            var emailAction = new EmailActionImpl(
                  DistinguishedName.AppendRdn(alarmDefinition.Uid, "SendEmailAction", GetHashCode(action)), alarmDefinition,
                  null, action.Body, action.CcList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries),
                  action.ToList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), action.Subject);
            emailAction.Trigger = GetAlarmActionTriggers(emailAction, alarmTriggeringAction).ToArray();
            result = emailAction;
         }
         else if (alarmTriggeringAction.Action is SendSNMPAction)
         {
            var alarmDefinition = new AlarmDefinitionImpl(alarm.MoRef, alarm.Info.Name, _vimClient, null, alarm);
            var snmpAction = new SnmpActionImpl(
                  DistinguishedName.AppendRdn(alarmDefinition.Uid, "SendSNMPAction", GetHashCode(alarmTriggeringAction.Action)), alarmDefinition,
                  null);
            snmpAction.Trigger = GetAlarmActionTriggers(snmpAction, alarmTriggeringAction).ToArray();
            result = snmpAction;
         }
         return result;
      }

      /// <summary>
      /// Trigger key: start, end and repeat as text, joined and hashed, so yellow to red without
      /// repeat hashes yellowredFalse. Specs with the same three values share a key.
      /// </summary>
      private static string GetHashCode(AlarmTriggeringActionTransitionSpec transitionSpec)
      {
         var hashingString = transitionSpec.StartState.ToString() + transitionSpec.FinalState.ToString() + transitionSpec.Repeats.ToString();
         return hashingString.GetHashCode().ToString();
      }

      /// <summary>
      /// Builds the trigger objects of one action, each with a uid under the action uid. From API 4
      /// there is one per transition spec, in array order; before that there is one per set flag,
      /// in the fixed order green2yellow, yellow2red, red2yellow, yellow2green, all with repeat
      /// false because the flags hold no repeat.
      /// </summary>
      private List<AlarmActionTriggerInterop> GetAlarmActionTriggers(AlarmActionInterop alarmActionInterop, AlarmTriggeringAction alarmTriggeringAction)
      {
         var result = new List<AlarmActionTriggerInterop>();

         if (_vimClient.ConnectivityService.IsApiVersionSupported(4))
         {
            for (int i = 0; i < alarmTriggeringAction.TransitionSpecs.Length; i++)
            {
               // Statuses are converted by member name, the reverse of ConvertStatuses.
               var trigger = new AlarmActionTriggerImpl(
               DistinguishedName.AppendRdn(alarmActionInterop.Uid,
                     "AlarmTriggeringActionTransitionSpec", GetHashCode(alarmTriggeringAction.TransitionSpecs[i])),
               CommonUtil.ConvertEnumNameBased<InventoryItemStatus>(alarmTriggeringAction.TransitionSpecs[i].StartState),
               CommonUtil.ConvertEnumNameBased<InventoryItemStatus>(alarmTriggeringAction.TransitionSpecs[i].FinalState),
               alarmTriggeringAction.TransitionSpecs[i].Repeats, alarmActionInterop);
               result.Add(trigger);
            }
         }
         else
         {
            if (alarmTriggeringAction.Green2yellow)
            {
               var trigger = new AlarmActionTriggerImpl(
                  DistinguishedName.AppendRdn(alarmActionInterop.Uid, "AlarmTriggeringActionTransitionSpec", "green2yellow".GetHashCode().ToString()),
                  InventoryItemStatus.Green, InventoryItemStatus.Yellow, false, alarmActionInterop);
               result.Add(trigger);
            }
            if (alarmTriggeringAction.Yellow2red)
            {
               var trigger = new AlarmActionTriggerImpl(
                  DistinguishedName.AppendRdn(alarmActionInterop.Uid, "AlarmTriggeringActionTransitionSpec", "yellow2red".GetHashCode().ToString()),
                  InventoryItemStatus.Yellow, InventoryItemStatus.Red, false, alarmActionInterop);
               result.Add(trigger);
            }
            if (alarmTriggeringAction.Red2yellow)
            {
               var trigger = new AlarmActionTriggerImpl(
                  DistinguishedName.AppendRdn(alarmActionInterop.Uid, "AlarmTriggeringActionTransitionSpec", "red2yellow".GetHashCode().ToString()),
                  InventoryItemStatus.Red, InventoryItemStatus.Yellow, false, alarmActionInterop);
               result.Add(trigger);
            }
            if (alarmTriggeringAction.Yellow2green)
            {
               var trigger = new AlarmActionTriggerImpl(
                  DistinguishedName.AppendRdn(alarmActionInterop.Uid, "AlarmTriggeringActionTransitionSpec", "yellow2green".GetHashCode().ToString()),
                  InventoryItemStatus.Yellow, InventoryItemStatus.Green, false, alarmActionInterop);
               result.Add(trigger);
            }
         }

         return result;
      }

      /// <summary>
      /// Flattens an action tree into its triggering actions, depth first: a triggering action
      /// gives itself, a group gives the results of its members in order, and null or any other
      /// type gives nothing. The list holds the spec's own objects, so changes made through it
      /// change the spec that ReconfigureAlarm later sends.
      /// </summary>
      private static List<AlarmTriggeringAction> GetAlarmTriggeringActions(AlarmAction alarmAction)
      {
         var result = new List<AlarmTriggeringAction>();
         if (alarmAction != null)
         {
            var triggeringAction = alarmAction as AlarmTriggeringAction;
            if (triggeringAction != null)
            {
               result.Add(triggeringAction);
            }
            else
            {
               var actionGroup = alarmAction as GroupAlarmAction;
               if (actionGroup != null)
               {
                  foreach (var action in actionGroup.Action)
                  {
                     result.AddRange(GetAlarmTriggeringActions(action));
                  }
               }
            }
         }
         return result;
      }
      #endregion
   }
}
