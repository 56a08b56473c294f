using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// How a cmdlet run went, for the usage statistics.
   /// </summary>
   public class CmdletUsageInfo
   {
      public CmdletUsageInfo()
      {
         ParametersUsed = new List<ParameterUsageInfo>();
      }

      public int ObjectsProcessed { get; set; }

      public int ObjectsProduced { get; set; }

      public int ProcessRecordCalls { get; set; }

      public DateTime BeginProcessingStartTime { get; set; }

      public DateTime EndProcessingStartTime { get; set; }

      public TimeSpan TotalProcessRecordTime { get; set; }

      public List<ParameterUsageInfo> ParametersUsed { get; private set; }
   }

   /// <summary>
   /// A parameter a cmdlet run was given and how it was bound (null: not known).
   /// </summary>
   public class ParameterUsageInfo
   {
      public string Name { get; set; }

      public bool? ByName { get; set; }

      public bool? FromPipelie { get; set; }

      public bool? FromProviderContext { get; set; }
   }
}
