namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using Strings = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings;
   using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

   /// <summary>
   /// <para type="synopsis">
   ///    The Remove-VMHostNtpServer cmdlet deletes NTP servers from a host.
   /// </para>
   /// </summary>
   ///
   /// <para type="description">
   ///    The Remove-VMHostNtpServer cmdlet removes one or more NTP servers from a host.
   /// </para>
   /// 
   /// <para type="link">Add-VMHostNtpServer</para>
   /// <para type="link">Get-VMHostNtpServer</para>
   /// <para type="link">Set-VMHostNtpServer</para>
   [Cmdlet(VerbsCommon.Remove, "VMHostNtpServer", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class RemoveVMHostNtpServer : BaseCmdlet
   {
      #region Cmdlet Parameters

      private string[] _ntpServer;
      /// <summary>
      /// Starts as the default-host placeholder array, so the host can come from context when
      /// -VMHost is not given.
      /// </summary>
      private VMHost[] _vmHost = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
      private VIServer[] _server;

      [Parameter(Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string[] NtpServer
      {
         get { return _ntpServer; }
         set { _ntpServer = value; }
      }

      [Parameter(Position = 1, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [VmHostContextParameter]
      [ProviderContext]
      [ObnArgumentTransformation(typeof(VMHost))]
      [Alias("Host")]
      public VMHost[] VMHost
      {
         get
         {
            return _vmHost;
         }

         set
         {
            _vmHost = value;
         }
      }

      /// <summary>
      /// <para type="description">The server on which to perform the operation. Default server will be used if omitted.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Uses the field behind Server. If no server was named, the default connection is
            // used.
            return GetConnectionListFromParameter(_server);
         }
      }

      #endregion

      public RemoveVMHostNtpServer()
      {
         this._opName = Strings.Core_RemoveVmHostNtpServer_Ctor_OperationName;
      }

      /// <summary>
      /// Affected object types
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_RemoveVmHostNtpServer_DoWork_ActionCaption;

         // moList is used without a null guard, and each element is cast to VMHostInterop.
         foreach (VMHostInterop vmHostInterop in moList)
         {
            // A new list for each host, so confirmations given for one host never carry over to
            // another.
            var toDelete = new List<string>();

            // We try to remove multiple times, but in one call.

            // First we ensure that the user has confirmed the removal on each server.
            foreach (string serverName in _ntpServer)
            {
               var actionMessage = string.Format(Strings.Core_RemoveVmHostNtpServer_DoWork_ActionMessage, serverName, ((VIObject)vmHostInterop).Name);
               // Asks once for each NTP server on each host. With 2 servers and 3 hosts, that is 6
               // prompts, but only 3 service calls.
               if (ShouldProcess(actionMessage, actionMessage, actionCaption))
               {
                  toDelete.Add(serverName);
               }
            }

            // Then we execute a single server-call which removes all servers that were confirmed.
            try
            {
               // The call is made even when every prompt was declined, and then toDelete is empty.
               // What the service does with an empty array is up to the service.
               client.SystemManagementService.RemoveVmHostNtpServer(toDelete.ToArray(), vmHostInterop);
            }
            catch (VimException ex)
            {
               // An error fails the whole batch for this host, and processing moves on to the next
               // host.
               _messageHelper.WriteNonTerminatingError(ex);
            }
         }

         return new List<TaskInterop>();
      }
   }
}
