/*
 * Bundles polling state: a filter object reference, the last checked version string and expired
 * task identifiers.
 */
using System;

// ReSharper disable InconsistentNaming

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   internal class PollState
   {
      public EvteTo.Vim.ManagedObjectReference PollFilterRef;
      public String PollLastCheckVersion;
      public String[] ExpiredTaskUidList;
   }
}
