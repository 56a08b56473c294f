// Stand-in for the Vim server (in-process): the alarm states of entities, written from their callers in this project.
using System.Collections.Generic;
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>The alarms that apply to an entity: those defined on it or on one of its ancestors (all green).</summary>
      private AlarmState[] DeclaredAlarms(ManagedEntity entity)
      {
         var line = new HashSet<ManagedObjectReference>();
         for (var e = entity; e != null; e = e.Parent != null && Exists(e.Parent) ? Get(e.Parent) as ManagedEntity : null)
         {
            if (!line.Add(e.MoRef)) break;
         }
         return All<Alarm>().Where(a => a.Info != null && a.Info.Entity != null && line.Contains(a.Info.Entity))
            .Select(a => Make<AlarmState>("key", a.MoRef.Value + "." + entity.MoRef.Value, "entity", entity.MoRef, "alarm", a.MoRef, "overallStatus", ManagedEntityStatus.green, "acknowledged", false))
            .ToArray();
      }
   }
}
