using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// The work of a cmdlet for one connection: DoWork gets the input objects of that connection and
   /// puts its output to the sink (WriteOutput); the tasks it returns are waited for by the cmdlet.
   /// </summary>
   public abstract class CmdletWorker
   {
      private readonly ThreadSafeList _outputSink;
      private readonly string _connectionId;
      private readonly List<VIObjectCoreInterop> _moList;

      protected CmdletWorker(ThreadSafeList outputSink, string connectionId, IList<VIObjectCoreInterop> moList)
      {
         _outputSink = outputSink;
         _connectionId = connectionId;
         _moList = moList == null ? null : new List<VIObjectCoreInterop>(moList);
      }

      public string ConnectionId
      {
         get { return _connectionId; }
      }

      protected List<VIObjectCoreInterop> MoList
      {
         get { return _moList; }
      }

      protected void WriteOutput(object obj)
      {
         _outputSink.Add(obj);
      }

      /// <summary>
      /// Outputs the object, or with enumerateCollection each item of a collection.
      /// </summary>
      protected void WriteOutput(object obj, bool enumerateCollection)
      {
         IEnumerator items = enumerateCollection ? LanguagePrimitives.GetEnumerator(obj) : null;
         if (items == null)
         {
            WriteOutput(obj);
            return;
         }
         while (items.MoveNext())
         {
            WriteOutput(items.Current);
         }
      }

      /// <summary>
      /// Runs the work on the worker's objects.
      /// </summary>
      public List<TaskInterop> Run()
      {
         return DoWork(_moList);
      }

      protected abstract List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList);
   }
}
