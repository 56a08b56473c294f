/*
 * Implements a PowerShell cmdlet that changes the network adapter mappings of OS customization
 * specs. Mappings come from the pipeline or the mandatory parameter and are converted to interop
 * objects, and DoWork then handles them one at a time. For each mapping, DoWork confirms the
 * action, loads the parent spec by its SpecId, checks the IP settings against the spec's OS type,
 * and passes the update to the ViCore service. It writes each result as output. Target selection
 * by MAC or by position comes from the two parameter sets, and Positional is the default. The IP
 * settings come from fields of NicMappingCmdletBase.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using System.Linq;
   using System.Management.Automation;

   using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
   using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;

   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

   using EvteTo.VimAutomation.Sdk.Util10;

   [Cmdlet(VerbsCommon.Set, "OSCustomizationNicMapping", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium, DefaultParameterSetName = POSITIONAL_PARAMETERSET_NAME)]
   public class SetOSCustomizationNicMapping : NicMappingCmdletBase
   {
      #region Constants

      private const string NIC_PARAMETERSET_NAME = "Nic";
      private const string POSITIONAL_PARAMETERSET_NAME = "Positional";

      #endregion

      #region Fields

      private string _networkAdapterMac;

      private int _position;
      /// <summary>
      /// Position is an int, so an unbound value of 0 cannot be told apart from a real one. This
      /// flag records binding so DoWork can pass null when Position was not given.
      /// </summary>
      private bool _positionSpecified;

      private VIServer[] _server;

      #endregion

      #region Constructors

      public SetOSCustomizationNicMapping()
      {
         _parameterBackupHelper.SetPropertySkipList(new string[] { "Position" });
      }

      #endregion

      #region Properties
      [Parameter(ValueFromPipeline = true, Mandatory = true)]
      public OSCustomizationNicMapping[] OSCustomizationNicMapping { get; set; }

      /// <summary>
      /// The adapter mac for network adapter
      /// </summary>
      [Parameter(ParameterSetName = NIC_PARAMETERSET_NAME)]
      [ValidateNotNullOrEmpty]
      public string NetworkAdapterMac
      {
         get { return _networkAdapterMac; }
         set { _networkAdapterMac = value; }
      }

      /// <summary>
      /// The adapter position for network adapter
      /// </summary>
      [Parameter(ParameterSetName = POSITIONAL_PARAMETERSET_NAME)]
      [ValidateNotNullOrEmpty]
      [ValidateRange(1, int.MaxValue)]
      public int Position
      {
         get
         {
            return _position;
         }

         set
         {
            _position = value;
            _positionSpecified = true;
         }
      }

      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         [DebuggerStepThrough]
         get { return _server; }
         [DebuggerStepThrough]
         set { _server = value; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName, out bool isServerParameterObnOnly)
      {
         // Each supplied mapping is converted to its interop form, and that list reaches DoWork as
         // moList. The Server parameter is not restricted to object-by-name resolution here.
         moList = OSCustomizationNicMapping.ConvertToVersion<OSCustomizationNicMappingInterop>().ToArray();
         parameterName = "OSCustomizationSpec";
         isServerParameterObnOnly = false;
      }

      #endregion

      #region BaseCmdlet Implementation

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            // Returning null declares no affected object types for this cmdlet.
            return null;
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         string actionCaption = Strings.Core_SetOSCustomizationNicMapping_DoWork_ActionCaption;
         foreach (OSCustomizationNicMappingInterop mapping in
                  moList.ConvertToVersion<OSCustomizationNicMappingInterop>())
         {
            string actionMessage = string.Format(Strings.Core_SetOSCustomizationNicMapping_DoWork_ActionMessage,
                                                 mapping.SpecId);

            // This honours -WhatIf and -Confirm. A declined mapping is skipped with no output or
            // error.
            if (base.ShouldProcess(actionMessage, actionMessage, actionCaption))
            {
               OSCustomizationSpec spec;
               // Getting the parent spec for the osCustomizationNicMapping
               using (new ErrorCallbackScope(new CustomErrorCallback(error => { throw error; })))
               {
                  spec = ViCoreServiceFactory.ViCoreService.GetOSCustomizationSpec(
                     new[] { mapping.SpecId }, null, null, client)[0];
               }

               // If the validation fails, move to the next spec, because the error is non terminating
               if (!ValidateParameters(spec.OSType, mapping.IPMode))
               {
                  continue;
               }

               try
               {
                  // Position and IP mode are passed as null when not bound, so the service can
                  // tell "not given" from a value. Passing true to WriteObject enumerates a
                  // collection result into separate pipeline objects.
                  this.WriteObject(
                           ViCoreServiceFactory.ViCoreService.SetOSCustomizationNicMapping(
                              mapping,
                              _networkAdapterMac,
                              _positionSpecified ? (int?)_position : null,
                              _ipModeSpecified ? (OSCustomizationIPMode?)_ipMode : null,
                              _vcApplicationArgument,
                              _ipAddress,
                              _subnetMask,
                              _defaultGateway,
                              _alternateGateway,
                              _dns,
                              _wins),
                        true);
               }
               catch (VimException error)
               {
                  // Only a failed update of this one mapping is reported, and the loop goes on
                  // with the remaining mappings.
                  _messageHelper.WriteNonTerminatingError(error);
               }
            }
         }

         // Results have already been written directly, so no tasks are handed back.
         return new List<TaskInterop>();
      }

      #endregion
   }
}
