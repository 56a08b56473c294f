using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using CoreSdk = EvteTo.VimAutomation.Sdk.Interop.V1;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// Lists host user or group accounts on each connection in parallel; the real work runs in
   /// GetVMHostAccountWorker.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VMHostAccount")]
   public class GetVMHostAccount : BaseCmdlet,
      // Inherit from BaseCmdlet and not VIServersAgnosticCmdlet because of a PSInvalidOperationException error bug.
      // If the server parameter is not specified and the Id param is an account that exists, but on some other server,
      // the error message will say "no object found..." because no connection to the server was created.
      ParallelConnectionExecutor
   {
      #region parameters

      private bool _group;
      /// <summary> 
      /// When specified, retrieves the groups for a host. 
      /// </summary> 
      [Parameter]
      public SwitchParameter Group
      {
         get { return _group; }
         set { _group = value; }
      }

      private bool _user;
      /// <summary> 
      /// When specified, retrieves the users for a host. 
      /// </summary> 
      [Parameter]
      public SwitchParameter User
      {
         get { return _user; }
         set { _user = value; }
      }

      private string[] _id;
      /// <summary> 
      /// Specifies the ID of a host account. 
      /// </summary> 
      [Parameter(Position = 0)]
      [Alias("Name")]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      private VIServer[] _server;
      /// <summary> 
      /// Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer. 
      /// </summary> 
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         [DebuggerStepThrough]
         set { _server = value; }
      }
      #endregion

      #region implementation
      // ParallelConnectionExecutor implementation
      // Our replacement for GetMoListFromCmdletParameter
      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      // object types affected by event refresh
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// With neither Group nor User given, the cmdlet defaults to users only; when both are given,
      /// both kinds are returned.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if (!_group && !_user)
         {
            // This default must be set before CreateWorker reads _user, or a worker would fetch
            // nothing.
            _user = true;
         }
         return true;
      }

      /// <summary>
      /// Never called for this cmdlet; each connection's worker does the retrieval instead.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The CmdletBase class provides a default DoWork method that 
         // calls IVIClient.BulkProcess. Since we no longer need the moList,
         // the retrieval logic can go into the worker process. We have a Callback 
         // class that forwards the process arguments - including the VIServerItue Id 
         // to the worker  which is running on the STA thread. This gives us access to 
         // the full suite (and lastest versions) of our Bll Services. The Callback class is
         // the only place where Client Bll Services (i.e. running after session authN) 
         // should be called. 
         throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostAccountWorker class");
      }

      // Override EndProcessingErrorHandled to report not found
      // accounts. Note that we need to validate for not found accounts 
      // before we call WriteEnd(), which flushes the output cache, on the base class.
      protected override void EndProcessingErrorHandled()
      {
         // Must run before the base call, because the base flushes the output cache that the
         // not-found check reads.
         ReportErrorIfNotFound();
         base.EndProcessingErrorHandled();
      }

      /// <summary>
      /// Splits the cached output by account kind so each requested Id is checked only against the
      /// kind that was asked for.
      /// </summary>
      private void ReportErrorIfNotFound()
      {
         List<HostUserAccountInterop> userAccounts = new List<HostUserAccountInterop>();
         List<HostGroupAccountInterop> groupAccounts = new List<HostGroupAccountInterop>();

         // Anything that is not a user account is cast as a group account, so the cache must hold
         // only these two kinds.
         foreach (HostAccountInterop account in _outputHelper.OutputCache.Values)
         {
            if (account is HostUserAccountInterop)
            {
               userAccounts.Add((HostUserAccountInterop) account);
            }
            else
            {
               groupAccounts.Add((HostGroupAccountInterop) account);
            }
         }

         // With both switches set, an Id found only as a group is still reported missing among
         // users, and the reverse.
         // No switch means users (the default set for the record is put back with the other
         // parameters after it).
         if (_user || !_group)
         {
            _outputHelper.ReportErrorIfNotFound(_id,
                  typeof(VIAccount).GetProperty("Id"),
                  userAccounts);
         }
         
         if (_group)
         {
            _outputHelper.ReportErrorIfNotFound(_id,
                  typeof(VIAccount).GetProperty("Id"),
                  groupAccounts);
         }
      }

      #region ParallelConnectionExecutor implementation

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                       string connectionId,
                                       List<CoreSdk.VIObjectCoreInterop> moList)
      {
         // Flags and ids are copied into the worker when it is created, so later changes to the
         // cmdlet's fields do not reach it.
         return new GetVMHostAccountWorker(outputSink,
               connectionId,
               moList.DowncastList<CoreSdk.VIObjectCoreInterop, VIObjectCoreInterop>(),
               _group,
               _user,
               _id);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      #endregion

      #endregion
   }
}
