/*
 * Creates a host profile from one reference host and writes the new profile to the pipeline. The
 * bound ReferenceHost is wrapped into a one-element object list, and DoWork casts the first entry
 * of its list to a host before calling the system management service with the name, description
 * and compatibility flag. Every failure from that call becomes a terminating error, so a single
 * run either outputs one profile or stops.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
   using System.Management.Automation;
   using System.Collections.Generic;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

   /// <summary>
   /// With ConfirmImpact Low, PowerShell asks for confirmation only when -Confirm is given or
   /// $ConfirmPreference is set to Low; -WhatIf still skips the creation.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "VMHostProfile", ConfirmImpact = ConfirmImpact.Low, SupportsShouldProcess = true)]
   public class NewVMHostProfile : BaseCmdlet
   {
      #region Private members
      /// <summary>
      /// Starts as the framework's default host value and keeps it when no ReferenceHost is bound.
      /// </summary>
      private VMHost _referenceHost = Framework.DefaultValue.DefaultVmHostValue.Instance;
      private string _name;
      private string _description;
      private bool _compatibilityMode;
      private VIServer[] _server;
      #endregion


      #region Cmdlet parameters
      [Parameter (Mandatory = true, Position = 0)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      /// <summary>
      /// Not mandatory for PowerShell binding; the ViParameter attribute carries the required flag
      /// for the framework, and pipeline input binds here as well as to Server.
      /// </summary>
      [Parameter(ValueFromPipeline=true, Position=1)]
      [VmHostContextParameter]
      [ProviderContext]
      [ValidateNotNullOrEmpty]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(VMHost))]
      public VMHost ReferenceHost
      {
         get
         {
            return _referenceHost;
         }
         set
         {
            _referenceHost = value;
         }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Description
      {
         get
         {
            return _description;
         }
         set
         {
            _description = value;
         }
      }

      /// <summary>
      /// SwitchParameter converts implicitly to and from bool, so the switch is kept as a plain
      /// bool and passed as is to the service call.
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public SwitchParameter CompatibilityMode
      {
         get
         {
            return _compatibilityMode;
         }
         set
         {
            _compatibilityMode = value;
         }
      }

      [Parameter(Mandatory = false, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get
         {
            return _server;
         }

         set
         {
            _server = value;
         }
      }
      #endregion

      public NewVMHostProfile()
      {
          // The operation name set here is the first argument of the confirmation message built in
          // DoWork.
          _opName = Strings.Core_NewVMHostProfile_OperationName;
      }

      /// <summary>
      /// Only one host is accepted, so the list always has exactly one entry; DoWork reads it back
      /// as moList[0].
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         moList = new VIObjectCoreInterop[] { MoHelper.ConvertToVersion<VIObjectCoreInterop>(_referenceHost) };
         parameterName = "ReferenceHost";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new Type[] { typeof(VMHost) }; }
      }

      #region Method overrides.
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The host name comes from the bound parameter object, not from the converted list entry.
         string actionMessage = string.Format(Strings.Core_NewVMHostProfile_DoWork_ActionMessage, 
            _opName,
            _referenceHost.Name);
          string actionCaption = Strings.Core_NewVMHostProfile_DoWork_ActionCaption;

          // The same text serves as both the WhatIf description and the confirmation query; if it
          // is declined, nothing is created and an empty list is still returned.
          if (ShouldProcess(actionMessage, actionMessage, actionCaption))
          {
             VMHostProfileInterop vmHostProfileInterop = null;
             try
            {
               // The result stays null only if the service returns null, which the check below
               // handles.
               vmHostProfileInterop = client.SystemManagementService.NewVMHostProfile(_name, _description, (VMHostInterop)moList[0], _compatibilityMode);
            }
            catch (DuplicateName dn)
            {
               // A profile with the same name already exists.
               throw ExceptionHelper.MakeDistributedTerminatingError<DuplicateName>(dn);
            }
            catch (NoHost nh)
            {
               // The host for the profile extraction is not in a valid state. Give up.
               throw ExceptionHelper.MakeDistributedTerminatingError<NoHost>(nh);
            }
            catch (VimException ex)
            {
               // Some other error occurred. Give up.
               throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(ex);
            }

            // Output happens only inside the ShouldProcess branch, so -WhatIf writes nothing.
            if (vmHostProfileInterop != null) WriteObject(vmHostProfileInterop);
         }

         // The profile is returned by the service call itself rather than through a tracked task,
         // so there are no tasks to hand back.
         return new List<TaskInterop>();
      }
      #endregion
   }
}
