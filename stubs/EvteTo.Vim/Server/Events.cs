// Stand-in for the Vim server (in-process): the events its direct (non-task) state changes raise, written from its callers in this project.
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The message of each direct state change ({0}: the first argument) and whether that argument is the entity it concerns.</summary>
      private static readonly Dictionary<string, KeyValuePair<string, bool>> s_changeEvents = new Dictionary<string, KeyValuePair<string, bool>>
      {
         { "AddAuthorizationRole", new KeyValuePair<string, bool>("Role {0} created", false) },
         { "UpdateAuthorizationRole", new KeyValuePair<string, bool>("Role {0} changed", false) },
         { "RemoveAuthorizationRole", new KeyValuePair<string, bool>("Role {0} removed", false) },
         { "SetEntityPermissions", new KeyValuePair<string, bool>("Permissions set on {0}", true) },
         { "RemoveEntityPermission", new KeyValuePair<string, bool>("Permission removed from {0}", true) },
         { "AddCustomFieldDef", new KeyValuePair<string, bool>("Custom field {0} created", false) },
         { "RenameCustomFieldDef", new KeyValuePair<string, bool>("Custom field {0} renamed", false) },
         { "RemoveCustomFieldDef", new KeyValuePair<string, bool>("Custom field {0} removed", false) },
         { "SetField", new KeyValuePair<string, bool>("Custom field of {0} set", true) },
         { "CreatePerfInterval", new KeyValuePair<string, bool>("Statistics interval created", false) },
         { "UpdatePerfInterval", new KeyValuePair<string, bool>("Statistics interval changed", false) },
         { "RemovePerfInterval", new KeyValuePair<string, bool>("Statistics interval of {0} s removed", false) },
         { "UpdateOptions", new KeyValuePair<string, bool>("Settings changed", false) },
      };

      /// <summary>
      /// A direct call that changed the server's state raises its event: an entity a Create or Register method makes,
      /// the listed manager changes, and an alarm's reconfiguration (on the alarm's entity).
      /// </summary>
      private void RaiseChangeEvent(ViewBase obj, string method, object[] args, object result)
      {
         var made = result as ManagedObjectReference;
         if (made != null && (method.StartsWith("Create") || method.StartsWith("Register")) && Exists(made) && Get(made) is ManagedEntity)
         {
            AddEvent(made.Type + " " + ((ManagedEntity)Get(made)).Name + " created", made);
            return;
         }
         var alarm = obj as Alarm;
         if (alarm != null && method == "ReconfigureAlarm")
         {
            AddEvent("Alarm " + alarm.Info.Name + " reconfigured", alarm.Info.Entity);
            return;
         }
         KeyValuePair<string, bool> change;
         if (!s_changeEvents.TryGetValue(method, out change)) return;
         var first = args.Length > 0 ? args[0] : null;
         var entity = change.Value ? first as ManagedObjectReference : null;
         var text = entity != null && Exists(entity) && Get(entity) is ManagedEntity ? ((ManagedEntity)Get(entity)).Name : first is System.Array ? null : System.Convert.ToString(first);
         AddEvent(string.Format(change.Key, text).Replace("  ", " "), entity);
      }
   }
}
