/*
 * Keeps TaskImpl objects by Id so that a task's CmdletTaskInfo carries over to newer TaskImpl
 * objects with the same Id. GetSetTask checks the cache first; on a miss it fills CmdletTaskInfo
 * from the provider and stores the new object. CleanupByAliveServerObjectList drops the Ids
 * missing from a given list.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Task
{
   public class TaskCache
   {
      private Dictionary<string, TaskImpl> _taskListAliveOnServer = new Dictionary<string, TaskImpl>();

      public TaskImpl GetSetTask(
         TaskImpl newValue,
         CmdletTaskInfoProvider cmdletTaskInfoProvider)
      {
         var cachedValue =
            UseTaskFromCacheIfPossible(newValue);

         if (cachedValue == null)
         {
            cachedValue =
               UseNewValue(newValue, cmdletTaskInfoProvider);
         }

         return cachedValue;
      }

      public TaskImpl GetSetTask(
         TaskImpl newValue,
         Sdk.Interop.V1.Task.CmdletTaskInfo cmdletTaskInfo)
      {
         // The lambda ignores its task argument, so every task passed to the provider gets the
         // same cmdletTaskInfo.
         Func<Sdk.Types.V1.Task, Sdk.Interop.V1.Task.CmdletTaskInfo> cmdletTaskInfoSupplierFunc = task => cmdletTaskInfo;
         var cmdletTaskInfoProvider = new CmdletTaskInfoProvider(cmdletTaskInfoSupplierFunc);

         return GetSetTask(newValue, cmdletTaskInfoProvider);
      }

      public void CleanupByAliveServerObjectList(IList<TaskInterop> aliveTaskList)
      {
         // The dictionary acts as a set of alive Ids; a duplicate Id in aliveTaskList makes Add
         // throw.
         var aliveObjKeyDictionary = new Dictionary<string, string>(aliveTaskList.Count);

         foreach (var objectListItem in aliveTaskList)
         {
            aliveObjKeyDictionary.Add(objectListItem.Id, null);
         }

         // Keys are copied into an array first because removing from the dictionary while
         // enumerating its Keys would throw.
         var deleteObjKeyIdList = new string[_taskListAliveOnServer.Keys.Count];
         _taskListAliveOnServer.Keys.CopyTo(deleteObjKeyIdList, 0);

         foreach (var objKey in deleteObjKeyIdList)
         {
            if (!aliveObjKeyDictionary.ContainsKey(objKey))
            {
               _taskListAliveOnServer.Remove(objKey);
            }
         }
      }

      private TaskImpl UseTaskFromCacheIfPossible(TaskImpl newValue)
      {
         TaskImpl cachedValue =
            null;

         TaskImpl temporaryValue;
         _taskListAliveOnServer.TryGetValue(newValue.Id, out temporaryValue);

         // On a hit, the incoming object inherits the stored CmdletTaskInfo and replaces the
         // stored object under its Id.
         if (temporaryValue != null)
         {
            cachedValue = newValue;

            cachedValue.CmdletTaskInfo = temporaryValue.CmdletTaskInfo;

            _taskListAliveOnServer[cachedValue.Id] = cachedValue;
         }

         return cachedValue;
      }

      private TaskImpl UseNewValue(TaskImpl newValue, CmdletTaskInfoProvider cmdletTaskInfoProvider)
      {
         // With a null provider, newValue keeps whatever CmdletTaskInfo it already had.
         if (cmdletTaskInfoProvider != null)
         {
            newValue.CmdletTaskInfo = cmdletTaskInfoProvider(newValue);
         }
            
         _taskListAliveOnServer[newValue.Id] = newValue;

         return newValue;
      }
   }
}
