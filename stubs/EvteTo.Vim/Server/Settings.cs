// Stand-in for the Vim server (in-process): advanced options of clusters (HA and DRS), written from its callers in this project.
using System.Linq;

namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>
      /// The advanced options a cluster change gives are merged into the current ones by key: an option with a value sets
      /// it, one without a value (null or empty) removes it. The change then carries the whole merged list.
      /// </summary>
      private static void MergeOptions(object current, object change)
      {
         var given = Val(change, "option") as OptionValue[];
         if (given == null) return;
         var options = ((Val(current, "option") as OptionValue[]) ?? new OptionValue[0]).ToList();
         foreach (var o in given)
         {
            options.RemoveAll(x => x.Key == o.Key);
            if (o.Value != null && !(o.Value is string && (string)o.Value == "")) options.Add(o);
         }
         Set(change, "option", options.ToArray());
      }
   }
}
