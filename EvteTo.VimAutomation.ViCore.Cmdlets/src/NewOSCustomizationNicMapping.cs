using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Util10;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Creates an in-memory guest NIC mapping for an OS customization specification. By creating a new NIC
   /// mapping, you override the existing mappings in an OS customization specification with the
   /// same network adapter.</para>
   /// </summary>
   /// <remarks>
   /// <para type="description">The New-OSCustomizationNicMapping cmdlet creates an in-memory guest NIC mapping for an OS customization
   /// specification. By creating a new NIC mapping, you override the existing mappings in an OS
   /// customization specification with the same network adapter. You can change your working
   /// directory to the VimInventory\OSCustomSpecs directory by using the
   /// Set-Location Provider cmdlet to list the available OS customization specifications.</para>
   /// <para type="description">The Get-OSCustomizationSpec and Get-OSCustomizationNicMapping cmdlets return an object that has
   /// changes submitted to the vCenter Server system. These changes are not automatically
   /// saved on the vCenter Server system. You must use the Set-OSCustomizationSpec cmdlet
   /// to save the changes.</para>
   /// </remarks>
   [Cmdlet(VerbsCommon.New, "OSCustomizationNicMapping", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low, DefaultParameterSetName = DEFAULT_PARAMETERSET_NAME)]
   public class NewOSCustomizationNicMapping : NicMappingCmdletBase
   {
      #region Private Fields
      /// <summary>
      /// Exactly one of _networkAdapterMac and _position is used, chosen by the active parameter
      /// set. Both stay null in the Default set.
      /// </summary>
      private string[] _networkAdapterMac;
      private int[] _position;
      private OSCustomizationSpec[] _spec;
      private VIServer[] _server;
      #endregion Private Fields

      #region Private Consts
      /// <summary>
      /// These names select the mapping kind in DoWork: Nic maps by MAC address, Positional by
      /// adapter position, and Default uses neither.
      /// </summary>
      private const string NIC_PARAMETERSET_NAME = "Nic";
      private const string POSITIONAL_PARAMETERSET_NAME = "Positional";
      private const string DEFAULT_PARAMETERSET_NAME = "Default";
      #endregion Private Consts

      #region Parameter Properties
      /// <summary>
      /// <para type="description">Specifies the OSCustomizationSpec object to which you add
      /// a NIC mapping. Retrieves a guest OS customization specification from the vCenter Server.</para>
      /// </summary>
      [ViParameter(Mandatory = true)]
      [Alias("Spec")]
      [Parameter(ValueFromPipeline = true)]
      [Obsolete("This parameter no longer accepts multiple values.")]
      [ObnArgumentTransformation(typeof(OSCustomizationSpec))]
      public OSCustomizationSpec[] OSCustomizationSpec
      {
         get { return _spec; }
         set
         {
            if (value != null && value.Length > 1)
            {
               RegisterObsoleteWarning(
                  string.Format(Strings.Core_PassingMultipleValues_Obsolete, "OSCustomizationSpec",
                     "New-OSCustomizationNicMapping"),
                  true);
            }

            _spec = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the network adapter as a MAC address on which you want to create the NIC mapping. Use with 
      /// both the IpMode and VcApplicationArguments parameters.</para>
      /// <para type="description">The Position, NetworkAdapterMac, and DefaultMapping parameters are mutually exclusive.</para>
      /// </summary>
      [Parameter(ParameterSetName = NIC_PARAMETERSET_NAME)]
      [ValidateNotNullOrEmpty]
      public string[] NetworkAdapterMac
      {
         get { return _networkAdapterMac; }
         set { _networkAdapterMac = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the network adapter as a signed integer position on which you want to create the NIC 
      /// mapping. Use with both the IpMode and VcApplicationArguments parameters.</para>
      /// <para type="description">The Position, NetworkAdapterMac, and DefaultMapping parameters are mutually exclusive.</para>
      /// </summary>
      [Parameter(ParameterSetName = POSITIONAL_PARAMETERSET_NAME)]
      [ValidateRange(1, Int32.MaxValue)]
      [ValidateNotNullOrEmpty]
      public int[] Position
      {
         get { return _position; }
         set { _position = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is given to this parameter, 
      /// the command runs on the default servers. For more information about default servers and their role, see the 
      /// description of the Connect-VIServer cmdlet.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
      #endregion Parameter Properties

      #region Overriden Methods
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // Each spec becomes one element of moList. Extra specs are processed even though the
         // property setter flags them as obsolete.
         moList = _spec.ConvertToVersion<OSCustomizationSpecInterop>().ToArray();
         parameterName = "OSCustomizationSpec";
         isServerParameterObnOnly = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }
      #endregion Overriden Methods

      #region Protected Methods
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // This runs before the loop so that every spec receives the same IP mode.
         InitializeDefaultValues();

         //Start the actual process for each OS Customization Spec given or obtained from the pipeline
         string what = Strings.Core_NewOSCustomizationNicMapping_DoWork_ActionCaption;
         string message;
         foreach (OSCustomizationSpecInterop curSpec in moList)
         {
            // A spec whose OS type fails validation is skipped without creating a mapping; the
            // second argument is null here.
            if (ValidateParameters(curSpec.OSType, null))
            {
               message = string.Format(Strings.Core_NewOSCustomizationNicMapping_DoWork_ActionMessage, curSpec.Name);
               if (ShouldProcess(message, message, what))
               {
                  try
                  {
                     // In every branch the IP settings are the same shared fields. Only the way
                     // the adapter is identified (MAC, position or neither) changes.
                     if (ParameterSetName == NIC_PARAMETERSET_NAME)
                     {
                        foreach (string networkAdapterMac in _networkAdapterMac)
                        {
                           // A MAC must be six colon-separated hex pairs, upper or lower case, for
                           // example 00:50:56:AB:cd:01. Dashes, or pairs without separators, do
                           // not match. Each bad MAC is reported on its own, and the remaining
                           // MACs are still mapped.
                           if (!Regex.IsMatch(networkAdapterMac, @"^(([0-9A-Fa-f]){2}:){5}([0-9A-Fa-f]){2}$"))
                           {
                              _messageHelper.WriteNonTerminatingError(ExceptionHelper.NewInvalidArgument("Core_NewOSCustomizationNicMapping_TryValidateParameterList_OnBeginProcessing_InvalidMac", "NetworkAdapterMac"));
                           }
                           else
                           {
                              var newNicMappingInterop = ViCoreServiceFactory.ViCoreService.NewOSCustomizationNicMapping(
                                   curSpec, networkAdapterMac, null, _ipMode,
                                   _vcApplicationArgument, _ipAddress, _subnetMask,
                                   _defaultGateway, _alternateGateway, _dns, _wins);
                              WriteObject(newNicMappingInterop, true);
                           }
                        }
                     }
                     else if (ParameterSetName == POSITIONAL_PARAMETERSET_NAME)
                     {
                        // Each position yields one mapping. ValidateRange has already made every
                        // value at least 1.
                        foreach (var positionalNicMapping in _position)
                        {
                           var newPositionalNicMappingInterop = ViCoreServiceFactory.ViCoreService.NewOSCustomizationNicMapping(
                              curSpec, null, positionalNicMapping, _ipMode,
                              _vcApplicationArgument, _ipAddress, _subnetMask,
                              _defaultGateway, _alternateGateway, _dns, _wins);
                           WriteObject(newPositionalNicMappingInterop, true);
                        }
                     }
                     else
                     {
                        // With no MAC and no position, the service call receives null for both and
                        // creates the default mapping.
                        var newDefaultNicMappingInterop = ViCoreServiceFactory.ViCoreService.NewOSCustomizationNicMapping(
                           curSpec, null, null, _ipMode,
                           _vcApplicationArgument, _ipAddress, _subnetMask,
                           _defaultGateway, _alternateGateway, _dns, _wins);
                        WriteObject(newDefaultNicMappingInterop, true);
                     }
                  }
                  catch (VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                  {
                     // One VimException abandons the rest of this spec's MACs or positions, but
                     // the loop still moves on to the next spec. Mappings already written for this
                     // spec remain in the output.
                     _messageHelper.WriteNonTerminatingError(ex);
                     continue;
                  }
               }
            }
         }

         // The mappings are written as in-memory output only, so there are no server tasks to
         // return.
         return new List<TaskInterop>();
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// Only an unspecified IP mode is replaced, so an explicit -IpMode is never overwritten.
      /// </summary>
      private void InitializeDefaultValues()
      {
         // Initialize the IP mode to UseDhcp only if user has not specified any IP mode.
         if (!_ipModeSpecified)
         {
            _ipMode = OSCustomizationIPMode.UseDhcp;
         }
      }
      #endregion

   }
}
