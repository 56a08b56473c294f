/*
 * Creates a standard virtual switch on one host with a name, a port count, optional physical NICs
 * and an optional MTU. GetMoListFromCmdletParameter wraps the host as a one-element managed-object
 * list. DoWork calls the virtual network service of that element's own client rather than the
 * client argument. NIC objects are reduced to a list of distinct names before the call, and the
 * new switch is written to the pipeline after ShouldProcess approves.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System.Collections;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   [Cmdlet(VerbsCommon.New, "VirtualSwitch", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class NewVirtualSwitch : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Cmdlet Parameters

      /// <summary>
      /// Starts from a framework default host instance, so _host is not null when -VMHost is not
      /// bound.
      /// </summary>
      private VMHost _host = Framework.DefaultValue.DefaultVmHostValue.Instance;
      private string _name;
      /// <summary>
      /// 64 ports are used when -NumPorts is omitted; ValidateRange limits explicit values to 1 to
      /// 1024.
      /// </summary>
      private int _numPorts = 64;
      private PhysicalNic[] _nic;
      private int _mtu;
      /// <summary>
      /// Set only by the Mtu setter, so it tells an omitted -Mtu apart from a given value; because
      /// ValidateRange starts at 1, a bound value is never 0.
      /// </summary>
      private bool _mtuSpecified;
      private VIServer[] _server;

      [Parameter(ValueFromPipeline = true, Position = 0), ValidateNotNull]
      [ViParameter(Mandatory = true)]
      [ProviderContext]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Alias("Host")]
      [VmHostContextParameter]
      public VMHost VMHost
      {
         get { return _host; }
         set { _host = value; }
      }

      [Parameter(Mandatory = true, Position = 1), ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      [Parameter(Position = 2), ValidateRange(1, 1024)]
      public int NumPorts
      {
         get { return _numPorts; }
         set { _numPorts = value; }
      }

      [Parameter(Position = 3), ValidateNotNullOrEmpty, ObnArgumentTransformation(typeof(PhysicalNic), ContextPrincipalName = "VMHost")]
      public PhysicalNic[] Nic
      {
         get { return _nic; }
         set { _nic = value; }
      }

      [Parameter(Position = 4), ValidateNotNullOrEmpty, ValidateRange(1, Int32.MaxValue)]
      public int Mtu
      {
         get { return _mtu; }
         set
         {
            _mtu = value;
            _mtuSpecified = true;
         }
      }

      [Parameter, ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         get { return new Type[] { typeof(VMHost) }; }
      }

      public NewVirtualSwitch()
      {
         _opName = Strings.Core_NewVirtualSwitch_OperationName;
         // NumPorts and Mtu are excluded from the parameter backup helper's property handling.
         _parameterBackupHelper.SetPropertySkipList(new[] { "NumPorts", "Mtu" });
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // A one-element list; DoWork reads the host at index 0 and casts it back to
         // VMHostInterop.
         moList = new[] { EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_host) };
         parameterName = "VMHost";
         // Unlike the other host cmdlets here, this one reports true for isServerParameterObnOnly.
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The message uses the bound _host parameter's name, not the converted object in moList.
         string actionMessage = string.Format(Strings.Core_NewVirtualSwitch_DoWork_ActionMessage, _opName, _host.Name, _name);
         string actionName = Strings.Core_NewVirtualSwitch_DoWork_ActionCaption;

         if (ShouldProcess(actionMessage, actionMessage, actionName))
         {
            // Stays null when -Nic is omitted or empty, and null rather than an empty array is
            // then passed to the service.
            List<string> nicNames = null;
            VirtualSwitchInterop vSwitch;

            // Duplicates are dropped and first-seen order is kept, so NICs named vmnic1, vmnic2,
            // vmnic1 give the name list vmnic1, vmnic2.
            if (_nic != null && _nic.Length > 0)
            {
               nicNames = new List<string>(_nic.Length);
               foreach (PhysicalNic currentNic in _nic)
               {
                  if (!nicNames.Contains(currentNic.Name))
                  {
                     nicNames.Add(currentNic.Name);
                  }
               }
            }

            // VirtualSwitch service is not a singleton any more
            vSwitch = moList[0].Client.VirtualNetworkService.NewVirtualSwitch((VMHostInterop)moList[0], _name, _numPorts, nicNames != null ? nicNames.ToArray() : null, _mtuSpecified ? (int?)_mtu : null);
            // The MTU passed above is null unless the Mtu setter ran, so an omitted -Mtu is sent
            // as no value rather than 0.
            WriteObject(vSwitch);
         }
         return new List<TaskInterop>();
      }
   }
}
