/*
 * Fetches host account records on one connection: group accounts when the group flag is set, then
 * user accounts when the user flag is set, each filtered by the given ids. The owning cmdlet
 * passes the flags and ids to the constructor, and the results go out through WriteOutput.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVMHostAccountWorker : CmdletWorker
   {
      private readonly bool _group;
      private readonly bool _user;
      private readonly string[] _id;

      public GetVMHostAccountWorker(ThreadSafeList outputSink,
                                    string connectionId,
                                    List<VIObjectCoreInterop> moList,
                                    bool group,
                                    bool user,
                                    string[] id)
         : base(outputSink, connectionId, moList)
      {
         _group = group;
         _id = id;
         _user = user;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         try
         {
            // With both flags set, group accounts are written before user accounts.
            if (_group)
            {
               this.WriteOutput(Client.SystemManagementService.GetVmHostGroupAccount(_id), true);
            }

            if (_user)
            {
               this.WriteOutput(Client.SystemManagementService.GetVmHostUserAccount(_id), true);
            }
         }
         catch (VimException e)
         {
            // The error is handed to the error service instead of being rethrown; if the group
            // call throws, the user call is skipped.
            Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
         }
         // No tasks are returned; results leave only through WriteOutput.
         return null;
      }
   }
}
