/*
 * Implements Get-VMHostAuthentication, which writes the authentication info of hosts. Hosts come
 * from the VMHost parameter, or from all hosts on the connection when the base class passes no
 * list. Each host must be Connected or in Maintenance before its authentication info is fetched by
 * Uid. The info is written only when its Id or Uid matches the Id filter. Failures are written as
 * non-terminating errors, so the loop continues with the next host. At the end, Id values are
 * handed to the output helper's not-found check.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10Ps.CommonUtil;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   #region Get-VMHostAuthentication

   /// <summary>See the get-help information for details.</summary>
   /// <seealso cref="!:help Get-VMHostAuthentication">Get-VMHostAuthentication help</seealso>
   [Cmdlet(VerbsCommon.Get, "VMHostAuthentication", DefaultParameterSetName = DEFAULT_PARAM_SET,
      ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostAuthentication : BaseCmdlet
   {
      /// <summary>
      /// Id and VMHost belong to different parameter sets, so one call filters either by Id or by
      /// host.
      /// </summary>
      private const string ID_PARAM_SET = "byId";
      private const string DEFAULT_PARAM_SET = "default";
      private string[] _id;
      private VMHost[] _vmHost;
      private VIServer[] _server;

      [ViParameter(Mandatory = true)]
      [Parameter(ParameterSetName = ID_PARAM_SET)]
      public string[] Id
      {
         get { return _id; }
         set { _id = value; }
      }

      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAM_SET)]
      [ObnArgumentTransformation(new[] { typeof(VMHost) }, Critical = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #region BaseCmdlet Override

      /// <summary>
      /// See base class.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Overriden for the MoHelper methods.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                            out string parameterName,
                                                            out bool isServerParameterObnOnly)
      {
         // The base class reads this list and the parameter name to resolve which hosts to pass to
         // DoWork.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         parameterName = "VMHost";
         // False here, unlike the required-input cmdlet, which returns true for the same flag.
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// While actually doing the work this method is called by the base class with the list of VIObject to work on.
      /// Expected to be overridden by child classes.
      /// </summary>
      /// <param name="moList">List of vicore client objects to work on</param>
      /// <param name="client">VIAutomationVersion via which to work</param>
      /// <returns>List of tasks if the cmdlet works async manner.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<VMHostInterop> vmHostIopList;
         // A null list means no hosts were named, so every host on this connection is loaded with
         // extended properties.
         if (moList == null)
         {
            vmHostIopList = client.InventoryService.GetVMHost(
               null, // ids
               null, // names
               null, // vicontianers
               true, // extended properties
               null, // datastores
               null, //hostState_ref
               null, // resource pool
               null, // vms
               null); // DistributedSwitches
         }
         else
         {
            vmHostIopList = Sdk.Util10.CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(moList);
         }

         // Built once from the Id filter and reused for each host.
         var matchers = CommonUtil.CreateMatcher(_id);

         VMHostAuthenticationInterop authenticationInfo;
         foreach (VMHostInterop host in vmHostIopList)
         {
            try
            {
               // Hosts in any other state should fail this check; whatever it throws is caught
               // below, and the loop moves on.
               VMHostState[] valideStates = new VMHostState[] { VMHostState.Connected, VMHostState.Maintenance };
               ViCore.Util10.SharedParameterHelper.VerifyVmHostState(host, valideStates);

               authenticationInfo = client.SystemManagementService.GetVMHostAuthenticationInfo(host.Uid);

               // Either the Id or the Uid may match a filter entry, so callers can pass either
               // form.
               if (CommonUtil.MatchAny(matchers, authenticationInfo.Id) ||
                   CommonUtil.MatchAny(matchers, authenticationInfo.Uid))
               {                  
                  WriteObject(authenticationInfo);
               }
            }
            catch (VimException vimException)
            {
               // A VimException is reported with its own context, while any other exception is
               // reported with this connection's id.
               MessageHelper.WriteNonTerminatingError(vimException);
            }
            catch (Exception ex)
            {
               MessageHelper.WriteNonTerminatingError(ex, client.ConnectionId);
            }
         }
         // An empty list rather than null, so there are no tasks to wait for.
         return new List<TaskInterop>();
      }

      protected override void EndProcessingErrorHandled()
      {
         // Passing VIObject's Id property lets the helper match the Id values against the objects
         // that were written.
         _outputHelper.ReportErrorIfNotFound(Id, typeof (VIObject).GetProperty("Id"));
         base.EndProcessingErrorHandled();
      }

      #endregion
   }

   #endregion
}
