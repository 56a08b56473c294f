/*
 * Changes the default incoming and outgoing firewall policy on the host behind each policy object
 * passed in. Each direction is held as a nullable flag, so a direction the caller never named
 * stays null and is passed to the service as null, not as false. If neither direction was given,
 * processing stops with a terminating error before any host is contacted. For each policy, the
 * host is looked up by VMHostId only to name it in the confirmation prompt. A failed lookup or
 * service error is reported for that policy alone, and the loop goes on to the next one.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Utilities;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;

using VMHostFirewallDefaultPolicy = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostFirewallDefaultPolicy;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para>Modify the host firewall default policy</para>
   /// </summary>
   /// <example>
   ///   <summary>Disallow incoming traffic on Host1 firewall</summary> 
   ///   <code>PS C:\> Get-VMHostFirewallDefaultPolicy -VMHost (Get-VMHost -Name Host1) | Set-VMHostFirewallDefaultPolicy -AllowIncoming:$false</code> 
	/// </example>
   /// <example>
   ///   <summary>Allow outgoing traffic</summary> 
   ///   <code>PS C:\> Get-VMHostFirewallDefaultPolicy -VMHost (Get-VMHost -Name Host1) | Set-VMHostFirewallDefaultPolicy -AllowOutgoing:$true</code> 
	/// </example>
   /// <para>
   /// If only the <c>AllowIncoming</c> or <c>AllowOutgoing</c> parameter set is specified then
   /// only the corresponding policy will be changed.
   /// </para>
   [Cmdlet(VerbsCommon.Set, "VMHostFirewallDefaultPolicy", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMHostFirewallDefaultPolicy : BaseCmdlet
   {
      #region Fields

      private VMHostFirewallDefaultPolicy[] _policy;
      /// <summary>
      /// Null means the parameter was not bound, which is kept apart from an explicit $false;
      /// validation and the progress message both depend on that difference.
      /// </summary>
      private bool? _allowIncoming = null;
      private bool? _allowOutgoing = null;

      #endregion

      #region Constructors

      public SetVMHostFirewallDefaultPolicy()
      {
         // Puts both direction parameters on the parameter backup helper's skip list, since their
         // values live in nullable fields rather than plain ones.
         _parameterBackupHelper.SetPropertySkipList("AllowIncoming", "AllowOutgoing");
      }

      #endregion

      #region Parameters

      /// <summary>
      /// <para type="description">Specifies whether the incoming connections are enabled.</para>
      /// </summary>
      [Parameter(Position = 0)]
      [ValidateNotNullOrEmpty]
      public bool AllowIncoming
      {
         // Returns false both for an explicit $false and for a parameter that was never set (null
         // == true is false), so only the field can tell the two apart.
         get { return _allowIncoming == true; }
         set { _allowIncoming = value; }
      }

      /// <summary>
      /// <para type="description">Specifies whether the outgoing connections are enabled.</para>
      /// </summary>
      [Parameter(Position = 1)]
      [ValidateNotNullOrEmpty]
      public bool AllowOutgoing
      {
         get { return _allowOutgoing == true; }
         set { _allowOutgoing = value; }
      }

      /// <summary>
      /// <para type="description">A list of firewall policy objects (<see cref="VMHostFirewallDefaultPolicyImpl"/> instances). Use
      /// <see cref="GetVMHostFirewallDefaultPolicy"/> to retrieve policy objects.</para>
      /// </summary>
      [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VMHostFirewallDefaultPolicy[] Policy
      {
         get { return _policy; }
         set { _policy = value; }
      }

      #endregion

      #region Public Methods

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         parameterName = "Policy";
         // The policy objects themselves are handed back as the managed-object list, under the
         // parameter name "Policy".
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_policy);
         isServerParameterObnOnly = false;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Running with only -Policy leaves both fields null and ends here; a single direction is
         // enough to pass.
         if (!_allowIncoming.HasValue && !_allowOutgoing.HasValue)
         {
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(new VimException(
               "Core_SetVMHostFirewallDefaultPolicy_DoWork_Invalid_Argument",
               ErrorCategory.InvalidArgument,
               ResourceHelper.ResourceService.GetString(
                  "Core_SetVMHostFirewallDefaultPolicy_DoWork_Invalid_Argument"),
               VimExceptionSeverity.High,
               null, null, "", null));
         }

         return true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client,
                                                  List<VIObjectCoreInterop> moList)
      {
         foreach (VMHostFirewallDefaultPolicy policy in moList)
         {
            try
            {
               // The host is looked up only so its name can appear in the confirmation message;
               // only the first match is used.
               List<VMHostInterop> hosts = client.InventoryService.GetVMHost(
                  new[] { policy.VMHostId }, null, null, true);
               VMHostInterop host;
               if (hosts != null && hosts.Count > 0)
               {
                  host = hosts[0];
               }
               else
               {
                  // Thrown inside the try, so the local catch reports it as non-terminating and
                  // the loop moves on to the next policy.
                  throw new VimException(
                     "Core_SetVMHostFirewallDefaultPolicy_DoWork_HostNotFound",
                     ErrorCategory.ObjectNotFound,
                     ResourceHelper.ResourceService.GetString(
                        "Core_SetVMHostFirewallDefaultPolicy_DoWork_HostNotFound"),
                     VimExceptionSeverity.High, null, null, "",
                     client.ConnectionId);
               }

               // The message pairs the host name with the text from GetParamsMessage, which names
               // only the directions the caller actually set.
               string action = string.Format(
                  ResourceHelper.ResourceService.GetString(
                     "Core_SetVMHostFirewallDefaultPolicy_DoWork_ActionMessage"),
                  host.Name, GetParamsMessage());
               if (ShouldProcess(action, action, "Perform operation?"))
               {
                  // Both nullable flags are passed as they stand, so a null direction goes to the
                  // service as null.
                  VMHostFirewallDefaultPolicy setPolicy =
                     client.SystemManagementService.SetVMHostFirewallDefaultPolicy(
                        policy.VMHostId, _allowIncoming, _allowOutgoing);
                  WriteObject(setPolicy);
               }
            }
            catch (VimException e)
            {
               // Reports the failure for this policy only; the remaining policies are still
               // processed.
               _messageHelper.WriteNonTerminatingError(e);
            }
         }

         // Each result is written inside the loop, so no tasks are returned.
         return new List<TaskInterop>();
      }

      private string GetParamsMessage()
      {
         StringBuilder result = new StringBuilder();

         if (_allowIncoming.HasValue)
         {
            // Appended without a separator because it is always the first part, e.g.
            // "AllowIncoming: True".
            result.AppendFormat("AllowIncoming: {0}", _allowIncoming);
         }

         if (_allowOutgoing.HasValue)
         {
            // Starts with a comma on the assumption that an incoming part comes first. With only
            // -AllowOutgoing:$false the result is ", AllowOutgoing: False"; with both it is
            // "AllowIncoming: True, AllowOutgoing: False".
            result.AppendFormat(", AllowOutgoing: {0}", _allowOutgoing);
         }

         return result.ToString();
      }

      #endregion
   }
}
