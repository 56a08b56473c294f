/*
 * Holds parameter names as constants whose values equal their names, so code can refer to a
 * parameter without a bare string literal. A changed value must still match the property name the
 * cmdlet declares, or lookups by it find nothing.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Names of cmdlet parameters, as the cmdlets declare them.
   /// </summary>
   internal static class Params
   {
      /// <summary>
      /// Kept in alphabetical order; the GB and MB forms of a memory setting are separate names.
      /// </summary>
      public const string CpuExpandableReservation = "CpuExpandableReservation";
      public const string CpuLimitMhz = "CpuLimitMhz";
      public const string CpuReservationMhz = "CpuReservationMhz";
      public const string CpuSharesLevel = "CpuSharesLevel";
      public const string Interval = "Interval";
      public const string MemExpandableReservation = "MemExpandableReservation";
      public const string MemLimitGB = "MemLimitGB";
      public const string MemLimitMB = "MemLimitMB";
      public const string MemReservationGB = "MemReservationGB";
      public const string MemReservationMB = "MemReservationMB";
      public const string MemSharesLevel = "MemSharesLevel";
      public const string Name = "Name";
      public const string NumCpuShares = "NumCpuShares";
      public const string NumMemShares = "NumMemShares";
      public const string ResourcePool = "ResourcePool";
      public const string Snapshot = "Snapshot";
   }
}
