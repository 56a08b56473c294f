using System;
using System.Collections.Generic;
using System.Management.Automation;
using ObnVMHost = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// Base class for cmdlets that modifies start and stop policies.
   /// </summary>
   public abstract class VMStartPolicyBaseCmdlet : BaseCmdlet
   {

      #region Public Properties

      protected int _startDelay;
      /// <summary>
      /// These flags let the subclass send only the parameters the user actually passed. Without
      /// them, StartDelay 0 or WaitForHeartBeat false would overwrite the host's settings.
      /// </summary>
      protected bool _startDelaySpecified;
      /// <summary>
      ///    <para type="description">
      ///       <em>Specifies the how long vCenter server should await for virtual machine to start before starting the next one.</em>
      ///    </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public int StartDelay
      {
         get { return _startDelay; }
         set
         {
            _startDelay = value;
            _startDelaySpecified = true;
         }
      }

      /// <summary>
      /// The backing fields for StopAction, StopDelay and WaitForHeartBeat are private, so
      /// subclasses read them through the properties and only the flags are protected.
      /// </summary>
      VmStopAction _stopAction;
      protected bool _stopActionSpecified;
      /// <summary>
      ///    <para type="description">
      ///       <em>Specifies the action that vCenter server should take with the virtual machine after the PreferredStopWaitTime is passed.</em>
      ///    </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public VmStopAction StopAction
      {
         get { return _stopAction; }
         set
         {
            _stopAction = value;
            _stopActionSpecified = true;
         }
      }

      int _stopDelay;
      protected bool _stopDelaySpecified;
      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies the how long vCenter server should await for virtual machine to stop before SetVmHostStartPolicy with Stop Action
      ///          set to SystemDefault.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public int StopDelay
      {
         get { return _stopDelay; }
         set
         {
            _stopDelay = value;
            _stopDelaySpecified = true;
         }
      }

      bool _waitForHeartBeat;
      protected bool _waitForHeartBeatSpecified;
      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies that the vCenter Server should wait for the virtual machines HeartBeat before going to consider the virtual machine 
      ///          started and start the next one.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter]
      public bool WaitForHeartBeat
      {
         get { return _waitForHeartBeat; }
         set
         {
            _waitForHeartBeat = value;
            _waitForHeartBeatSpecified = true;
         }
      }

      #endregion

      #region Base Cmdlet overrided members

      /// <summary>
      /// Summary of action performed by this cmdlet
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      #endregion

      /// <summary>
      /// The shared start/stop parameters use "Specified" flags, so they are kept out of parameter
      /// backup to avoid asserts.
      /// </summary>
      public VMStartPolicyBaseCmdlet()
      {
         //Used to avoid asserts when combining properties and methods
         _parameterBackupHelper.SetPropertySkipList(new string[] {"StartDelay",
                                                                   "StopAction",
                                                                   "StopDelay",
                                                                   "WaitForHeartBeat"});
      }
   }

   /// <summary>
   /// <para type="synopsis">Sets the VMStart Policies of the given VMHost.</para>
   /// <para type="description"><em>Sets the VMStart Policies of the given VMHost.</em></para>
   /// </summary>
   /// <example>
   /// <summary>Example 1</summary>
   /// <code>PS C:\Support&gt; Get-VMHost host3.example | Get-VMHostStartPolicy | Set-VMHostStartPolicy -StopAction PowerOff</code>
   /// <remarks>Sets the VMHostStartPolicy StopAction to powerOff for all VMs on the given host</remarks>
   /// </example>
   [Cmdlet(VerbsCommon.Set,
           "VMHostStartPolicy",
           ConfirmImpact = ConfirmImpact.Medium,
           SupportsShouldProcess = true)]
   public class SetVMHostStartPolicy : VMStartPolicyBaseCmdlet
   {
      #region Public Properties

      VMHostStartPolicy[] _vmHostStartPolicy;
      /// <summary>
      /// <para type="description">Specifies the vmHostStartPolicy whose properties we're modifying</para>
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = true, Mandatory = true, Position = 0)]
      public VMHostStartPolicy[] VMHostStartPolicy
      {
         get { return _vmHostStartPolicy; }
         set { _vmHostStartPolicy = value; }
      }

      // Starting AutoStart feature   
      bool _enabled;
      bool _enabledSpecified;
      /// <summary>
      ///    <para type="description">
      ///       <em>Specifies whether automatic start is enabled on the host.</em>
      ///    </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public bool Enabled
      {
         get { return _enabled; }
         set
         {
            _enabled = value;
            _enabledSpecified = true;
         }
      }

      #endregion

      #region Constructor

      public SetVMHostStartPolicy()
      {
         // The derived constructor adds its own skip list. It runs after the base constructor, so
         // whether this replaces or extends the base list depends on SetPropertySkipList, which is
         // not shown here.
         _opName = ResourceHelper.ResourceService.GetString("Core_SetVMHostStartPolicy_Ctor_OperationName");
         //Used to avoid asserts when combining properties and methods
         _parameterBackupHelper.SetPropertySkipList(new string[] {"Enabled",
                                                                   "StartDelay"});
      }

      #endregion

      #region Base Cmdlet overrided methods

      /// <summary>
      /// Gets the MOs from the VMHost parameter
      /// </summary>
      /// <param name="moList"></param>
      /// <param name="parameterName"></param>
      /// <param name="isServerParameterObnOnly"></param>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // The reported parameter name is "VMHost", although the input parameter is named
         // VMHostStartPolicy.
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<VMHostStartPolicyInterop>(_vmHostStartPolicy).ToArray();
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Modifies the MOs in the <paramref name="moList"/> list
      /// </summary>
      /// <param name="client">A VIAutomation client object used to run the cmdlet.</param>
      /// <param name="moList">The list of VMHostStartPolicy MOs.</param>
      protected override List<TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client,
         List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         // The message names only the operation and not the object, so every confirmation prompt
         // reads the same.
         string actionMessage = string.Format(
            ResourceHelper.ResourceService.GetString("Core_SetVMHostStartPolicy_DoWork_ActionMessage"),
            _opName);
         string actionCaption = ResourceHelper.ResourceService.GetString("Core_SetVMHostStartPolicy_DoWork_ActionCaption");
         foreach (VMHostStartPolicyInterop inMo in moList)
         {
            // Each policy gets its own confirmation. There is no try/catch here, so an exception
            // from the service call stops the loop for the remaining policies.
            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               // Every optional setting is sent as null unless the user passed it, so only the
               // given fields change on the host.
               WriteObject(client.VmService.SetVmHostStartPolicy(inMo,
                                                                 _enabledSpecified ? (bool?)_enabled : null,
                                                                 _startDelaySpecified ? (int?)_startDelay : null,
                                                                 _stopActionSpecified ? (VmStopAction?)StopAction : null,
                                                                 _stopDelaySpecified ? (int?)StopDelay : null,
                                                                 _waitForHeartBeatSpecified ? (bool?)WaitForHeartBeat : null));
            }
         }

         // Return an empty list since there are no tasks to wait for.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
