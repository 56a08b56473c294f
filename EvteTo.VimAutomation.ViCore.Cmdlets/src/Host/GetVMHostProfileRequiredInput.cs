/*
 * Implements Get-VMHostProfileRequiredInput, which writes the inputs a host profile needs for one
 * host. The single VMHost is wrapped in a one-element list for the base class, and the Server
 * parameter decides which connections are used. DoWork first checks that any given profile belongs
 * to the connection being processed and throws if it does not. Then, for each host, it asks the
 * system management service for the inputs, passing the Variable table and the Inapplicable
 * switch, and writes each input separately.
 */
using System.Collections.Generic;
using System.Collections;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using System;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   #region Get-VMHostProfileRequiredInput

   /// <summary>See the get-help information for details.</summary>
   /// <seealso cref="!:help Get-VMHostProfileRequiredInput">Get-VMHostProfileRequiredInput help</seealso>
   [Cmdlet(VerbsCommon.Get, "VMHostProfileRequiredInput", ConfirmImpact = ConfirmImpact.None)]
   public class GetVMHostProfileRequiredInput : BaseCmdlet
   {
      /// <summary>
      /// A single host rather than an array, so one call covers one host.
      /// </summary>
      private VMHost _vmHost;
      private VMHostProfile _profile;
      /// <summary>
      /// Passed unchanged to the service call along with the host and profile.
      /// </summary>
      private Hashtable _variable;
      /// <summary>
      /// The switch value is stored as a plain bool and passed unchanged to the service call.
      /// </summary>
      private bool _inapplicable;
      private VIServer[] _server;

      /// <summary>See help for details.</summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new[] { typeof(VMHost) })]
      public VMHost VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      /// <summary>See help for details.</summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 1)]
      public Hashtable Variable
      {
         get { return _variable; }
         set { _variable = value; }
      }

      /// <summary>See help for details.</summary>
      [ValidateNotNullOrEmpty]
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(new[] { typeof(VMHostProfile) }, Critical = true)]
      public VMHostProfile Profile
      {
         get { return _profile; }
         set { _profile = value; }
      }

      /// <summary>See help for details.</summary>
      [Parameter]
      public SwitchParameter Inapplicable
      {
         get { return _inapplicable; }
         set { _inapplicable = value; }
      }

      /// <summary>See help for details.</summary>
      [Parameter]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #region BaseCmdlet Override

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            // Connections are taken from the Server parameter through the base helper.
            return GetConnectionListFromParameter(_server);
         }
      }

      /// <summary>
      /// See base class.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
         get { return null;}
      }

      /// <summary>
      /// Override for the MoHelper and the Service Instance argument completer factory methods.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         parameterName = "VMHost";
         // The single host is wrapped in a one-element array because the base class works with
         // lists.
         moList = new Sdk.Interop.V1.VIObjectCoreInterop[] { MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost) };
         // True tells the base class that Server is used only to resolve names, unlike the false
         // set in Get-VMHostAuthentication.
         isServerParameterObnOnly = true;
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
         // The profile is checked before the loop, so a profile from another connection stops the
         // call before any host is queried.
         VMHostProfileInterop profileInterop = TryValidateVMHostProfileParam(client);

         // moList is expected to be non-null, with every element a VMHostInterop.
         foreach (VMHostInterop hostInterop in moList)
         {
            VMHostProfileInput[] result = client.SystemManagementService.GetVMHostProfileInput(
               hostInterop,
               profileInterop,
               _variable,
               _inapplicable);
            // The true flag enumerates the array, so each VMHostProfileInput reaches the pipeline
            // as its own object.
            WriteObject(result,true);
         }
         // Null means no tasks to wait for.
         return null;
      }
      #endregion

      private VMHostProfileInterop TryValidateVMHostProfileParam(VIAutomation client)
      {
         // A null profile skips the check. Example: a profile whose Uid names connection A, used
         // while processing connection B, fails the comparison and throws.
         if(_profile != null && !(DistinguishedName.GetConnectionDn(_profile.Uid) == client.ConnectionId))
         {
            // The profile's name is passed as the message argument for the resource string named
            // by the first argument.
            throw ExceptionHelper.CreateClientSideException(
               "Core_GetVMHostProfileInput_TryValidateVMHostProfileParam_InvalidClient",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
               _profile, null, typeof(VimException),
               ResourceHelper.ResourceService,
               null,
               _profile.Name);
         }
         return MoHelper.ConvertToVersion<VMHostProfileInterop>(_profile);
      }
   }
   #endregion
}
