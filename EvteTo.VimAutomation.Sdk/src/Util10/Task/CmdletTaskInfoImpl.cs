using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

namespace EvteTo.VimAutomation.Sdk.Util10.Task
{
   public class CmdletTaskInfoImpl : CmdletTaskInfo
   {
      private readonly CmdletTaskName _name;
      private readonly bool _isRequestedAsync;

      public CmdletTaskInfoImpl(CmdletTaskName name, bool isRequestedAsync)
      {
         _name = name;
         _isRequestedAsync = isRequestedAsync;
      }

      public CmdletTaskName Name
      {
         get { return _name; }
      }

      public bool IsRequestedAsync
      {
         get { return _isRequestedAsync; }
      }
   }

   /// <summary>
   /// Gives the cmdlet information to attach to a task when it is created.
   /// </summary>
   public delegate CmdletTaskInfo CmdletTaskInfoProvider(EvteTo.VimAutomation.Sdk.Types.V1.Task task);
}
