namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
      using System.Collections.Generic;
      using System.Management.Automation;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Impl.V1;
      using EvteTo.VimAutomation.ViCore.Interop.V1;
      using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
      using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
      using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
      using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
      using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
      using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
      using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
      using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
      using EvteTo.VimAutomation.Sdk.Util10;
      using EvteTo.VimAutomation.Sdk.Util10Ps;
      using EvteTo.VimAutomation.Sdk.Interop.V1;
       using Strings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
       using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
       using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

   /// <summary>
   /// <para type="synopsis">
   ///    The Remove-VMHostNetworkAdapter cmdlet deletes an adapter
   ///    from an existing port group on a virtual switch in the network.
   /// </para>
   /// </summary>
   /// 
   /// <para type="description">
   /// The Remove-VMHostNetworkAdapter cmdlet removes an adapter from a
   /// port group on a standard switch or on a vSphere distributed switch.
   /// </para>
   /// 
   /// <para type="link">Get-VMHostNetworkAdapter</para>
   /// <para type="link">Add-VMHostNetworkAdapter</para>
   /// <para type="link">Set-VMHostNetworkAdapter</para>
   /// <para type="link">New-VirtualPortGroup</para>
   /// <para type="link">Get-VirtualPortGroup</para>
   /// <para type="link">Set-VirtualPortGroup</para>
   /// <para type="link">Remove-VirtualPortGroup</para>
   /// <para type="link">New-VirtualSwitch</para>
   /// <para type="link">Get-VirtualSwitch</para>
   /// <para type="link">Set-VirtualSwitch</para>
   /// <para type="link">Remove-VirtualSwitch</para>
   /// <para type="link">Connect-VIServer</para>
   /// <para type="link">Get-VMHost</para>
   [Cmdlet(VerbsCommon.Remove, "VMHostNetworkAdapter", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVMHostNetworkAdapter : BaseCmdlet
   {
      #region Private members
      private HostVirtualNic[] _nic;
      #endregion

      /// <summary>
      /// Affected object types
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         // Declared as VMHost because removing a virtual NIC changes the host that owns it.
         get { return new Type[] { typeof(VMHost) }; }
      }

      /// <summary>
      /// Implements the GetMoListFromCmdletParameter method of the base class.
      /// </summary>
      /// <param name="moList">List of MO objects created from the NIC parameter.</param>
      /// <param name="parameterName">Name of the parameter which was transformed into MO.</param>
      /// <param name="isServerParameterObnOnly">Specifies whether only OBNs, relying on the -Server parameter, cannot be transformed into MO.</param>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // One entry per adapter, in the order given. The parameter name reported is "NIC", even
         // though the property is named Nic.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_nic);
         parameterName = "NIC";
         // False means adapter names may also be resolved without relying on the -Server
         // parameter.
         isServerParameterObnOnly = false;
      }

      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public HostVirtualNic[] Nic
      {
         get
         {
            return _nic;
         }

         set
         {
            _nic = value;
         }
      }

      public RemoveVMHostNetworkAdapter()
      {
          _opName = Strings.Core_RemoveVmHostNetworkAdapter_Ctor_OperationName;
      }
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_RemoveVmHostNetworkAdapter_DoWork_ActionCaption;
         // A null moList becomes an empty list, so no adapter is touched.
         List<HostVirtualNicInterop> nicList = CommonUtil.DowncastList<VIObjectCoreInterop, HostVirtualNicInterop>(CommonUtil.NullToDefault(moList));

         foreach (HostVirtualNicInterop nic in nicList)
         {
            // The prompt names the port group of the adapter, not the adapter itself. Two adapters
            // on the same port group therefore produce identical prompts.
            string actionMessage = string.Format(Strings.Core_RemoveVmHostNetworkAdapter_DoWork_ActionMessage, _opName, nic.PortGroupName);
            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  // A failure on one adapter is reported and the loop goes on. Earlier removals
                  // are not undone.
                  client.VirtualNetworkService.RemoveVmHostNetworkAdapter(nic);
               }
               catch (VimException ex)
               {
                  // continue processing the next moref if any
                  _messageHelper.WriteNonTerminatingError(ex);
               }
               catch (Exception exc)
               {
                   // This is the fallback for failures that are not VimException. It is tagged
                   // with the connection id so the failing server can be identified when several
                   // are connected.
                   MessageHelper.WriteNonTerminatingError(exc, client.ConnectionId);
               }
            }
         }

         return new List<TaskInterop>();
      }
   }
}
