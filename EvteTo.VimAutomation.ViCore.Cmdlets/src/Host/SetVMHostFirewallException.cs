/*
 * Enables or disables each firewall exception passed in, applying the one Enabled value to all of
 * them. For each exception, the owning host is looked up by VMHostId to name it in the
 * confirmation message, and then the service sets the exception's state. A failed host lookup or a
 * service error is written as a non-terminating error, and the next exception is still handled.
 * Results are written per exception, and no tasks are returned.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Utilities;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;

using VMHostFirewallException = EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostFirewallException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// <para>This cmdlet changes the status of the host firewall ports.</para>
   /// <para>
   /// If any of the ports must be enabled on the host then specify the <c>$true</c> value
   /// together with the proper Exception parameter. To disable any of the ports specify <c>$false</c> together with the
   /// proper Exception parameter.
   /// </para>
   /// </summary>
   /// <example>
   ///   <summary>Disable host firewall ports on Host1</summary> 
   ///   <code>PS C:\>Get-VMHost -Name Host1 | Get-VmHostFirewallException | Set-VMHostFirewallException -Enabled $false</code> 
	/// </example>
   [Cmdlet(VerbsCommon.Set, "VMHostFirewallException", ConfirmImpact = ConfirmImpact.Medium, SupportsShouldProcess = true)]
   public class SetVMHostFirewallException : BaseCmdlet
   {
      #region Fields

      /// <summary>
      /// Holds the single mandatory state that is applied to every exception in the call.
      /// </summary>
      private bool _enabled;
      private VMHostFirewallException[] _exception;

      #endregion

      #region Constructors

      public SetVMHostFirewallException()
      {
         // The operation name becomes the first value in the confirmation message built in DoWork.
         _opName = Resources.Strings.Core_SetVMHostFirewallException_Ctor_OperationName;

         // Puts Enabled on the parameter backup helper's skip list.
         _parameterBackupHelper.SetPropertySkipList("Enabled");
      }

      #endregion

      #region Parameters

      /// <summary>
      /// <para type="description">Specifies whether the port is enabled.</para>
      /// </summary>
      [Parameter(Position = 0, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public bool Enabled
      {
         get { return _enabled; }
         set { _enabled = value; }
      }

      /// <summary>
      /// <para type="description">A list of firewall exception objects (<see cref="VMHostFirewallException"/> instances). Use
      /// <see cref="GetVMHostFirewallException"/> to retrieve exception objects.</para>
      /// </summary>
      [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VMHostFirewallException[] Exception
      {
         get { return _exception; }
         set { _exception = value; }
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
         parameterName = "Exception";
         // The exception objects themselves become the managed-object list, under the parameter
         // name "Exception".
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_exception);
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client,
                                                  List<VIObjectCoreInterop> moList)
      {
         // Each list element is treated as an exception interop object and is passed unchanged to
         // the service call below.
         foreach (VMHostFirewallExceptionInterop excep in moList)
         {
            try
            {
               // The host is resolved only for its name in the prompt; only the first result is
               // used.
               List<VMHostInterop> hosts = client.InventoryService.GetVMHost(
                  new string[] { excep.VMHostId }, null, null, true);
               VMHostInterop host;
               if (hosts != null && hosts.Count > 0)
               {
                  host = hosts[0];
               }
               else
               {
                  // Thrown inside the try, so the catch below turns it into a non-terminating
                  // error for this exception alone.
                  throw new VimException(
                     "Core_SetVMHostFirewallException_DoWork_HostNotFound",
                     ErrorCategory.ObjectNotFound,
                     Resources.Strings.Core_VMHostFirewallException_DoWork_HostNotFound,
                     VimExceptionSeverity.High, null, null, "",
                     client.ConnectionId);
               }

               // The message is filled with the operation name, the exception name and the host
               // name, in that order.
               string action = String.Format(
                  ResourceHelper.ResourceService.GetString(
                     "Core_SetVMHostFirewallException_DoWork_ActionMessage"),
                  _opName, excep.Name, host.Name);
               if (ShouldProcess(action, action, "Perform operation?"))
               {
                  // The same Enabled value is sent for every exception, and the service's returned
                  // object is written to the pipeline.
                  VMHostFirewallException setExcep = client.SystemManagementService.SetVMHostFirewallException(excep, _enabled);
                  WriteObject(setExcep);
               }
            }
            catch (VimException e)
            {
               // Reports the error and continues with the remaining exceptions.
               _messageHelper.WriteNonTerminatingError(e);
            }
         }

         // Results are already written inside the loop, so no tasks are returned.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
