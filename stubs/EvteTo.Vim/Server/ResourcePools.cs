// Stand-in for the Vim server (in-process): the shares a resource pool's level stands for, written from the callers in this project.
namespace EvteTo.Vim.Server
{
   internal sealed partial class VimServer
   {
      /// <summary>Gives the shares of a low, normal or high level their number (CPU 2000/4000/8000, memory 81920/163840/327680); custom keeps its own.</summary>
      internal static ResourceConfigSpec WithLevelShares(ResourceConfigSpec config)
      {
         if (config == null) return null;
         foreach (var kind in new[] { "cpuAllocation", "memoryAllocation" })
         {
            var shares = Val(config, kind + ".shares") as SharesInfo;
            if (shares == null || shares.Level == SharesLevel.custom) continue;
            var normal = kind == "cpuAllocation" ? 4000 : 163840;
            shares.Shares = shares.Level == SharesLevel.low ? normal / 2 : shares.Level == SharesLevel.high ? normal * 2 : normal;
         }
         return config;
      }
   }
}
