using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Util10;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using MoHelper = EvteTo.VimAutomation.Sdk.Util10.MoHelper;


using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   ///    <para type="synopsis">
   ///       <em>Configures the SNMP agent on the host.</em>
   ///    </para>
   ///    <para type="description">
   ///       <em>
   ///          The Set-VmhostSnmpConfiguration cmdlet configures the SNMP agent on the host.
   ///          You can specify the following options.
   ///          Enabling the SNMP agent. Valid input types are $true and $false.
   ///          Specifying a port number to receive environment traps and query requests, for valid input types, see the Port parameter description.
   ///          Specify one or more community strings that are to be included for authentication for accepting SNMP GET requests, for valid input types, see the ReadOnlyCommunity parameter description.
   ///          Removing an existing trap destination.
   ///       </em>
   ///    </para>
   /// </summary>
   [Cmdlet(VerbsCommon.Set,
      "VMHostSnmp",
      DefaultParameterSetName = DEFAULT_PARAMETER_SET_NAME,
      SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVmHostSnmp : BaseCmdlet
   {
      #region Public properties

      private const string DEFAULT_PARAMETER_SET_NAME = "Default";
      private const string ADD_PARAMETER_SET_NAME = "Add Trap Target";
      private const string REMOVE_PARAMETER_SET_NAME = "Remove Trap Target";
      private const string REMOVE_BY_OBJECT_PARAMETER_SET_NAME = "Remove Trap Target By Object";

      private VmHostSnmp[] _hostSnmp;
      private bool _enabled;
      /// <summary>
      /// Each "Specified" flag records whether the caller set that parameter. A value type cannot
      /// tell "not given" apart from its default (false or 0), and only set parameters are sent as
      /// non-null.
      /// </summary>
      private bool _enabledSpecified;
      private int _port;
      private bool _portSpecified;
      private string[] _readOnlyCommunity;
      private string _targetCommunity;
      private int _targetPort;
      private bool _targetPortSpecified;
      private string _targetHost;
      private bool _removeTarget = false;
      private TrapTarget _trapTargetToRemove;
      /// <summary>
      /// An explicitly passed null or empty community list must be told apart from an omitted one,
      /// so it can be rejected in validation.
      /// </summary>
      private bool _readOnlyCommunitySpecified;
      private SwitchParameter _addTarged;

      /// <summary>
      ///    <para type="description">
      ///       <em>Specifies the host whose Snmp agent you want to configure.</em>
      ///    </para>
      ///    <para type="description">
      ///       <em>Valid input types are <code>VmHostId</code> value.</em>
      ///    </para>
      /// </summary>
      [Parameter(ValueFromPipeline = true,
                 Mandatory = true,
                 Position = 0)]
      [ValidateNotNullOrEmpty]
      public VmHostSnmp[] HostSnmp
      {
         get { return _hostSnmp; }
         set { _hostSnmp = value; }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>Specifies whether the Snmp agent should be enabled on the host.</em>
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

      /// <summary>
      ///    <para type="description">
      ///       <em>Specifies the UDP port that the agent uses to receive environment traps and query requests.</em>
      ///    </para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      [ValidateRange(1, 65535)]
      public int Port
      {
         get { return _port; }
         set
         {
            _port = value;
            _portSpecified = true;
         }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies one or more community strings that are to be included for authentication.
      ///          The SNMP agent accepts SNMP GET requests from these community strings.
      ///          In the vSphere API the strings are packed in an object of type $ArrayOfString, actually an array of strings.
      ///          In PowerCLI the array is represented by a collection of strings.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter]
      public string[] ReadOnlyCommunity
      {
         get { return _readOnlyCommunity; }
         set
         {
            _readOnlyCommunity = value;
            _readOnlyCommunitySpecified = true;
         }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies the community string that is to be used to send the environment traps.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = ADD_PARAMETER_SET_NAME)]
      [Parameter(ParameterSetName = REMOVE_PARAMETER_SET_NAME)]
      public string TargetCommunity
      {
         get { return _targetCommunity; }
         set { _targetCommunity = value; }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies the UDP port used to send environment traps.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter(ParameterSetName = ADD_PARAMETER_SET_NAME)]
      [Parameter(ParameterSetName = REMOVE_PARAMETER_SET_NAME)]
      [ValidateRange(1, 65535)]
      [ValidateNotNullOrEmpty]
      public int TargetPort
      {
         get { return _targetPort; }
         set
         {
            _targetPort = value;
            _targetPortSpecified = true;
         }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies the host name or IP address of the system that is to receive the environmental traps. 
      ///          The value is in the format "hostname[:port]".
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = ADD_PARAMETER_SET_NAME)]
      [Parameter(ParameterSetName = REMOVE_PARAMETER_SET_NAME)]
      public string TargetHost
      {
         get { return _targetHost; }
         set { _targetHost = value; }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies whether a new trap target should be added.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = ADD_PARAMETER_SET_NAME)]
      public SwitchParameter AddTarget
      {
         get { return _addTarged; }
         set { _addTarged = value; }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Specifies whether the trap target should be removed.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = REMOVE_PARAMETER_SET_NAME)]
      [Parameter(ParameterSetName = REMOVE_BY_OBJECT_PARAMETER_SET_NAME)]
      public SwitchParameter RemoveTarget
      {
         get { return _removeTarget; }
         set { _removeTarget = value; }
      }

      /// <summary>
      ///    <para type="description">
      ///       <em>
      ///          Trap target to remove.
      ///       </em>
      ///    </para>
      /// </summary>
      [Parameter(Mandatory = true, ParameterSetName = REMOVE_BY_OBJECT_PARAMETER_SET_NAME)]
      public TrapTarget TrapTargetToRemove
      {
         get { return _trapTargetToRemove; }
         set { _trapTargetToRemove = value; }
      }

      #endregion

      public SetVmHostSnmp()
      {
         _opName = Resources.Strings.Core_SetVmHostSnmp_OperationName;
         //Used to avoid asserts when combining properties and methods
         _parameterBackupHelper.SetPropertySkipList (new string[]{"Enabled","Port","ReadOnlyCommunity","TargetPort"});
      }

      /// <summary>
      /// Summary of action performed by this cmdlet
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      /// <summary>
      /// Gets the MOs from the HostSnmp parameter
      /// </summary>
      /// <param name="moList"></param>
      /// <param name="parameterName"></param>
      /// <param name="isServerParameterObnOnly"></param>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "HostSnmp";
         // Unlike the other cmdlets, this list is not copied with ToArray before it is returned.
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_hostSnmp);
         isServerParameterObnOnly = false;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         if (_removeTarget)
         {
            // RemoveTarget without any way to pick a target would have nothing to match against.
            // Example: -RemoveTarget alone throws, while -RemoveTarget -TargetPort 162 is
            // accepted.
            if (_targetCommunity == null && _targetHost == null && !_targetPortSpecified && _trapTargetToRemove == null)
            {
               throw ExceptionHelper.NewInvalidArgument("Core_SetVmHostSnmp_TryValidateParameterList_NoRemoveParameterSpecified", "RemoveTarget");
            }
         }

         if (_readOnlyCommunitySpecified)
         {
            // Passing null, or a single empty string such as -ReadOnlyCommunity "", is rejected.
            // An empty array, or several strings that include "", still get through.
            if (_readOnlyCommunity == null || _readOnlyCommunity.Length == 1 && _readOnlyCommunity[0] == "")
            {
               throw ExceptionHelper.NewInvalidArgument("Core_SetVmHostSnmp_TryValidateParameterList_InvalidReadOnlyCommunity", "ReadOnlyCommunity");
            }
         }

         return true;
      }

      /// <summary>
      /// Modifies the MOs in the <paramref name="moList"/> list
      /// </summary>
      /// <param name="client">A VIAutomation client object used to run the cmdlet.</param>
      /// <param name="moList">The list of VMHostSnmp MOs.</param>
      protected override List<TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         string actionCaption = Resources.Strings.Core_SetVmHostSnmp_DoWork_ActionCaption;
         string actionMessage;
         foreach (VmHostSnmpInterop hostSnmp in moList)
         {
            try
            {
               actionMessage = string.Format(
                   Resources.Strings.Core_SetVmHostSnmp_DoWork_ActionMessage,
                   _opName, hostSnmp.VmHostId);
               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  // Unset options go to the service as null so the host keeps their current
                  // values. The community list goes with its own flag, so "not given" is not
                  // confused with a value.
                  WriteObject(client.SystemManagementService.SetVmHostSnmp(
                     hostSnmp,
                     _enabledSpecified ? (bool?)_enabled : null,
                     _portSpecified ? (int?)_port : null,
                     _readOnlyCommunity,
                     _readOnlyCommunitySpecified,
                     _targetCommunity,
                     _targetPortSpecified ? (int?)_targetPort : null,
                     _targetHost,
                     MoHelper.ConvertToVersion<TrapTargetInterop>(_trapTargetToRemove),
                     _removeTarget || _trapTargetToRemove != null));
               }
            }
            catch (VimException exception)
            {
               // A failure on one host is reported and the remaining hosts are still configured.
               this._messageHelper.WriteNonTerminatingError(exception);
            }
         }

         // Return an empty list since there are no tasks to wait for.
         return new List<TaskInterop>();
      }
   }
}
