using System;
using System.Collections.Generic;
using System.Text;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
   /// <summary>
   /// <para type="synopsis">Sets settings of virtual machine network adapter.</para>
   /// </summary>
   /// 
   [Cmdlet(VerbsCommon.Set, "NetworkAdapter", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class SetNetworkAdapter : VirtualDeviceSetter
   {
      #region Constructors

      /// <summary>
      /// The four value-type parameters are skipped by the parameter backup helper because a bool
      /// or enum left at its default cannot be told apart from one the caller passed; whether each
      /// was given is tracked by its own "Specified" flag instead.
      /// </summary>
      public SetNetworkAdapter()
      {
         // PS treat bool with default parameter value false as not handled
         _parameterBackupHelper.SetPropertySkipList("StartConnected", "Connected", "WakeOnLan", "Type");
      }

      #endregion

      #region Parameters
      
      /// <summary>
      /// <para type="description">The network adapter to modify.</para>
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0), ValidateNotNull]
      public NetworkAdapter[] NetworkAdapter {
         get { return _networkAdapter; }
         set { _networkAdapter = value; }
      }
      private NetworkAdapter[] _networkAdapter;

      /// <summary>
      /// <para type="description">The MAC address of the network adapter.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public string MacAddress {
         get { return _macAddress; }
         set { _macAddress = value; }
      }
      private string _macAddress;

      /// <summary>
      /// <para type="description">The Standard Switch network to set the network adapter to use.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public string NetworkName {
         get { return _networkName; }
         set { _networkName = value; }
      }
      private string _networkName;

      /// <summary>
      /// <para type="description">Start the virtual machine connected.</para>
      /// </summary>
      [Parameter]
      public bool StartConnected
      {
         get { return _startConnected; }
         set
         {
            _startConnected = value;
            // Records that the caller passed the switch, so DoWork sends the value; otherwise null
            // is sent and the adapter's current setting stays as it is.
            _startConnectedSpecified = true;
         }
      }
      private bool _startConnected;
      private bool _startConnectedSpecified;
      
      /// <summary>
      /// <para type="description">The network connection state of the network adapter. $true is
      /// the virtual machine is connected to the specified network, otherwise $false.</para>
      /// </summary>
      [Parameter]
      public bool Connected
      {
         get { return _connected; }
         set
         {
            _connected = value;
            // Lets an explicit $false be sent as a change, where an unset parameter is sent as
            // null and leaves the connection state alone.
            _connectedSpecified = true;
         }
      }
      private bool _connected;
      private bool _connectedSpecified;

      /// <summary>
      /// <para type="description">Specifies whether Wake-on-LAN is enabled on this virtual network adapter.</para>
      /// </summary>
      [Parameter]
      public bool WakeOnLan
      {
         get { return _wakeOnLan; }
         set
         {
            _wakeOnLan = value;
            _wakeOnLanSpecified = true;
         }
      }
      private bool _wakeOnLan;
      private bool _wakeOnLanSpecified;

      /// <summary>
      /// <para type="description">The virtual network adapter type. Supported types include: E1000, Vlance, Vmxnet, Vmxnet2, Vmxnet3.
      /// If no type specified, default type to be assigned is E1000.
      /// </para>
      /// </summary>
      [Parameter]
      public VirtualNetworkAdapterType Type
      {
         get { return _type; }
         set
         {
            _type = value;
            // Needed because the enum's default value is itself a valid type; without the flag an
            // unset Type could not be told apart from a chosen one.
            _typeSpecified = true;
         }
      }
      private VirtualNetworkAdapterType _type;
      private bool _typeSpecified;

      /// <summary>
      /// <para type="description">The port identifier on the distributed virtual switch.</para>
      /// </summary>
      [Parameter, ValidateNotNull]
      public string PortKey
      {
         get { return _portKey; }
         set { _portKey = value; }
      }
      private string _portKey;

      /// <summary>
      /// <para type="description">The DistributedSwitch on which the port resides.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(DistributedSwitch)), ValidateNotNull, Parameter]
      public DistributedSwitch DistributedSwitch
      {
         get { return _distributedSwitch; }
         set { _distributedSwitch = value; }
      }
      private DistributedSwitch _distributedSwitch;
      
      /// <summary>
      /// <para type="description">The vSphere server(s) onto which to set settings of the targeted virtual machine network adapter. If no virtual center servers are specified
      /// (either by using this parameter, or by specifying target PowerCLI inventory objects using the Target parameter) the first connected virtual center server 
      /// is used. If more than one virtual center server is connected only the first one is implicitly used. Only objects in sessions to the specified virtual centers are 
      /// acceptable. Specifying target inventory objects from a session to another virtual center than the specified ones generates an error.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      private VIServer[] _server;

      #endregion

      /// <summary>
      /// Rejects bad parameter combinations before any adapter is touched, so a bad call changes
      /// nothing on any adapter.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         #region Mac address
         if (_macAddress != null)
         {
            SharedParameterHelper.TryValidateStaticMacAddress(_macAddress);
         }
         #endregion

         #region Network vs Port/DistributedSwitch
         // A network name cannot be combined with a distributed switch port; the adapter is bound
         // to one or the other.
         if (!string.IsNullOrEmpty(_networkName) && 
            (!string.IsNullOrEmpty(_portKey) || _distributedSwitch != null))
         {
            throw new ParameterBindingException(Strings.Core_SetNetworkAdapter_TryValidateParameterList_PortAndNetworkNameSpecified);
         }

         // PortKey and DistributedSwitch are accepted together or both absent. PortKey without a
         // switch throws. A switch without PortKey falls through both branches and is let through.
         if ((!string.IsNullOrEmpty(_portKey) && _distributedSwitch != null) ||
             (string.IsNullOrEmpty(_portKey) && _distributedSwitch == null))
         {
            // OK
         }
         else if (!string.IsNullOrEmpty(_portKey) && _distributedSwitch == null)
         {
            throw new ParameterBindingException(Strings.Core_SetNetworkAdapter_TryValidateParameterList_PortSwitchNotSpecified);
         }
         #endregion

         return true;
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(NetworkAdapter);
         parameterName = "NetworkAdapter";
         isServerParameterObnOnly = false;
      }

      public override List<VIConnection> ConnectionListFromParameter { get { return GetConnectionListFromParameter(Server); } }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] {typeof(VirtualMachine)}; }
      }
      /// <summary>
      /// Each adapter is confirmed and changed on its own. One adapter's failure is reported as a
      /// non-terminating error and the rest still run, except in the network-name case below.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> relatedTasks = new List<TaskInterop>();

         List<NetworkAdapterInterop> tmpNetworkAdapterTypedList =
            CommonUtil.DowncastList<VIObjectCoreInterop, NetworkAdapterInterop>(CommonUtil.NullToDefault(moList));

         // The confirmation text lists only the parameters the caller actually set, so the prompt
         // shows what will change.
         string actionMessage = string.Format(ResourceHelper.ResourceService.GetString("Core_SetNetworkAdapter_DoWork_ActionMessage"), JoinPassedParameters(", "));

         foreach (NetworkAdapterInterop networkAdapterInterop in tmpNetworkAdapterTypedList)
         {
            if(ShouldProcess(networkAdapterInterop.Name, actionMessage))
            {
               try
               {
                  // Unset optional values go as null so the service changes only the settings that
                  // were passed. ShouldRunAsync decides whether a task is returned for the caller
                  // to wait on.
                  relatedTasks.Add(client.VirtualDeviceService.SetVirtualNetworkAdapter(
                     networkAdapterInterop,
                     _macAddress,
                     MoHelper.ConvertToVersion<DistributedSwitchInterop>(_distributedSwitch),
                     _networkName,
                     _portKey,
                     _startConnectedSpecified ? _startConnected : (bool?)null,
                     _connectedSpecified ? _connected : (bool?)null,
                     _wakeOnLanSpecified ? _wakeOnLan : (bool?)null,
                     _typeSpecified ? _type : (VirtualNetworkAdapterType?)null,
                     ShouldRunAsync));
               }
               catch (VimException exception)
               {
                  // Cmdlet will Terminate when invalid Network based on their name (which is wrongly typed in) 
                  // at the validation of vmNetwork param. To have Unique behavior for both DVSwitchName & NetworkName 
                  // Cmdlet will be terminated when the Disrtibuted switch name is wrongly Typed. 

                 if (exception.TargetObject != null && exception.TargetObject.ToString() == _networkName)
                  {
                     // A failure whose target is the requested network name stops the whole
                     // pipeline rather than repeating the same error for every adapter.
                     throw ExceptionHelper.MakeDistributedTerminatingError(exception);
                  }

                  _messageHelper.WriteNonTerminatingError(exception);
               }
               catch (Exception exception)
               {
                  MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
               }
            }
         }

         return relatedTasks;
      }

      /// <summary>
      /// Builds "Name: value" pairs joined by the separator. For example MacAddress and
      /// Connected=$false with ", " give "MacAddress: &lt;mac&gt;, Connected: False". An empty
      /// string is returned when nothing was set.
      /// </summary>
      private string JoinPassedParameters(string separator)
      {
         StringBuilder nameValueStringBuilder = new StringBuilder();
         if (!string.IsNullOrEmpty(MacAddress))
         {
            nameValueStringBuilder.AppendFormat("{0}: {1}{2}", "MacAddress", MacAddress, separator);
         }
         if (!string.IsNullOrEmpty(NetworkName))
         {
            nameValueStringBuilder.AppendFormat("{0}: {1}{2}", "NetworkName", NetworkName, separator);
         }
         if (_startConnectedSpecified)
         {
            nameValueStringBuilder.AppendFormat("{0}: {1}{2}", "StartConnected", StartConnected, separator);
         }
         if (_connectedSpecified)
         {
            nameValueStringBuilder.AppendFormat("{0}: {1}{2}", "Connected", Connected, separator);
         }
         if (_wakeOnLanSpecified)
         {
            nameValueStringBuilder.AppendFormat("{0}: {1}{2}", "WakeOnLan", WakeOnLan, separator);
         }
         if (_typeSpecified)
         {
            nameValueStringBuilder.AppendFormat("{0}: {1}{2}", "Type", Type, separator);
         }

         // Removes the trailing separator left after the last pair; this only happens when at
         // least one pair was appended.
         if (nameValueStringBuilder.Length > separator.Length)
         {
            nameValueStringBuilder.Remove(nameValueStringBuilder.Length - separator.Length, separator.Length);
         }

         return nameValueStringBuilder.ToString();
      }
   }
}
