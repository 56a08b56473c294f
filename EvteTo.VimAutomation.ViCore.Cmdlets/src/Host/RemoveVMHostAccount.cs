namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
   using System.Management.Automation;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Utilities;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Util10Ps;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;
   using EvteTo.VimAutomation.ViCore.Types.V1;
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
   ///    The Remove-VMHostAccount cmdlet deletes a host account.
   /// </para>
   /// </summary>
   /// 
   /// <para type="description">
   /// The Remove-VMHostAccount cmdlet removes a user or group account from a host.
   /// </para>
   /// <para type="link">New-VMHostAccount</para>
   /// <para type="link">Get-VMHostAccount</para>
   /// <para type="link">Set-VMHostAccount</para>
   [Cmdlet(VerbsCommon.Remove, "VMHostAccount", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
   public class RemoveVMHostAccount : BaseCmdlet
   {
      #region Cmdlet Parameters

      /// <summary>
      /// This field is set only through the HostAccount property.
      /// </summary>
      private HostAccount[] _hostAccount;

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(HostAccount))]
      public HostAccount[] HostAccount
      {
         get { return _hostAccount; }
         set { _hostAccount = value; }
      }

      /// <summary>
      /// Gets or sets the VIServer parameter.
      /// </summary>
      /// <value>
      /// <para type="description">The server on which to perform the operation. Default server will be used if omitted.</para>
      /// </value>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server { get; set; }
      #endregion

      public RemoveVMHostAccount()
      {
         this._opName = Strings.Core_RemoveVmHostAccount_OperationName;
      }

      /// <summary>
      /// Implements the GetMoListFromCmdletParameter method of the base class.
      /// </summary>
      /// <param name="moList">List of MO objects created from the VMHostAccount parameter.</param>
      /// <param name="parameterName">Name of the parameter which was transformed into MO.</param>
      /// <param name="isServerParameterObnOnly">Specifies whether only OBNs, relying on the -Server parameter, cannot be transformed into MO.</param>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // One entry per account, in the order given. Accounts given by name are resolved against
         // the Server connections.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_hostAccount);
         parameterName = "HostAccount";
         isServerParameterObnOnly = false;
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }
      
      #region Method overrides.
      /// <summary>
      /// Affected object types
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         // Null means no affected object types are declared for this cmdlet.
         get { return null; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // This variables will hold information for a single account. It is declared outside
         // the foreach loop so it can be efficiently reused in every iteration.
         string actionMessage ;
         string actionCaption = Strings.Core_RemoveVmHostAccount_DoWork_ActionCaption;

         // The foreach casts each element to HostAccountInterop. An element of any other type
         // throws InvalidCastException here, which is outside the try below. This loop has no
         // NullToDefault guard, unlike the sibling cmdlets.
         foreach (HostAccountInterop account in moList)
         {
            // The prompt says "group" only for a HostGroupAccount. Every other account is reported
            // as "user", and the Id is shown rather than a name.
            actionMessage = string.Format(Strings.Core_RemoveVmHostAccount_DoWork_ActionMessage,
                                          this._opName, 
                                          account is HostGroupAccount ? "group" : "user",
                                          account.Id);
            // ConfirmImpact is High, so each account is confirmed on its own.
            if (ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               try
               {
                  // Only VimException is caught. Any other exception escapes the loop, and the
                  // accounts after it are not processed.
                  client.SystemManagementService.RemoveHostAccount(account);
               }
               catch (VimException ex)
               {
                  this._messageHelper.WriteNonTerminatingError(ex);
               }
            }
         }

         return new List<TaskInterop>();
      }
      #endregion
   }
}
