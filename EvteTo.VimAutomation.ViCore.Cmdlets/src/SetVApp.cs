using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using Convert = System.Convert;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet("Set", "VApp", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetVApp : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region Constants

      /// <summary>
      /// Checked in TryValidateParameterListEx_OnProcessRecord. A longer Name fails before any vApp
      /// is touched.
      /// </summary>
      private const int NAME_MAX_LENGTH = 80;

      #endregion


      #region Private members

      private string _name;
      /// <summary>
      /// The nullable fields use null to mean the caller did not pass the parameter. Nulls reach
      /// SetVApp as they are and are left out of the confirmation text.
      /// </summary>
      private SharesLevel? _cpuSharesLevel;
      private bool? _cpuExpandableReservation;
      private long? _cpuLimitMhz;
      private long? _cpuReservationMhz;
      private int? _numCpuShares;
      private SharesLevel? _memSharesLevel;
      private bool? _memExpandableReservation;
      private long? _memLimitMB;
      private long? _memReservationMB;
      private int? _numMemShares;
      /// <summary>
      /// MB and GB parameters write the same field, so these flags record which unit the caller
      /// used for limit and reservation.
      /// </summary>
      private bool _memLimitMBSpecified;
      private bool _memLimitGBSpecified;
      private bool _memReservationMBSpecified;
      private bool _memReservationGBSpecified;
      private VIServer[] _server;

      #endregion

      #region Overrides of BaseCmdlet

      private VApp[] _vApp = DefaultVAppValue.ArrayInstance;
      public SetVApp()
      {
         // These four properties read and write the shared _memLimitMB and _memReservationMB
         // fields, so the parameter backup helper skips them.
         _parameterBackupHelper.SetPropertySkipList("MemLimitMB", "MemLimitGB", "MemReservationMB", "MemReservationGB");
      }

      #endregion

      #region Cmdlet parameters

      /// <summary>
      /// <para type="description">The vApp or vApps whose resource configuration will be modified.</para>
      /// </summary>
      [ObnArgumentTransformation(typeof(VApp), Critical = true)]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = false)]
      [Parameter(ValueFromPipeline = true)]
      public VApp[] VApp
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vApp; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _vApp = value; }
      }

      /// <summary>
      /// <para type="description">The name of the vApp.</para>
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Name
      {

         set { _name = value; }
         [System.Diagnostics.DebuggerStepThrough]
         get { return _name; }
      }

      /// <summary>
      /// <para type="description">When this value is false, a fixed reservation is created. When this value is true, if the reservation is not enough this vApp can borrow resources from the parent resource pool.</para>
      /// </summary>
      [Parameter]
      public bool CpuExpandableReservation
      {
         set { _cpuExpandableReservation = value; }
         // The public getters turn "not passed" into the type default (false, 0, the first enum
         // value). Only the nullable fields can tell unset from an explicit value.
         get { return _cpuExpandableReservation.GetValueOrDefault(); }
      }

      /// <summary>
      ///  <para type="description">The CPU value limit in megahertz (MHz). Value -1 indicates unlimited.</para>
      /// </summary>
      [Parameter]
      public long CpuLimitMhz
      {
         set { _cpuLimitMhz = value; }
         get { return _cpuLimitMhz.GetValueOrDefault(); }
      }

      /// <summary>
      ///<para type="description">The minimum (guaranteed) CPU value in megahertz (MHz). This value can range from 0 to the maximum CPU of the host in megahertz.</para>
      /// </summary>
      [Parameter]
      public long CpuReservationMhz
      {
         set { _cpuReservationMhz = value; }
         get { return _cpuReservationMhz.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">The CPU allocation of this vApp relative to other vApps that have the same parent pool. A Custom shares value must be specified by the NumCpuShares parameter if the value of this parameter is set to Custom.</para>
      /// <para type="description">Valid values: Custom, High, Low and Normal.</para>
      /// </summary>
      [Parameter]
      public SharesLevel CpuSharesLevel
      {
         set { _cpuSharesLevel = value; }
         get { return _cpuSharesLevel.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">When this value is false, a fixed reservation is created. When this value is true, if the reservation is not enough this vApp can borrow resources from the parent resource pool.</para>
      /// </summary>
      [Parameter]
      public bool MemExpandableReservation
      {
         set { _memExpandableReservation = value; }
         get { return _memExpandableReservation.GetValueOrDefault(); }
      }

      /// <summary>
      ///<para type="description">The memory value limit in megabytes (MB) applied to the running virtual machines in this vApp. Value -1 indicates unlimited.</para>
      /// </summary>
      [Parameter]
      public long MemLimitMB
      {
         set
         {
            _memLimitMBSpecified = true;
            _memLimitMB = value;
         }
         get { return _memLimitMB.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">The memory value limit in gigabytes (GB) applied to the running virtual machines in this vApp. Value -1 indicates unlimited.</para>
      /// </summary>
      [Parameter]
      public decimal MemLimitGB
      {
         set
         {
            _memLimitGBSpecified = true;
            // A negative GB value such as -1 (unlimited) is stored unconverted, so -1 GB becomes
            // -1 MB and keeps the unlimited meaning. Convert.ToInt64 rounds to the nearest even
            // integer, so -1.5 becomes -2.
            if (value < 0m)
            {
               _memLimitMB = Convert.ToInt64(value);
            }
            else
            {
               // Non-negative values are converted to MB and stored in the same field MemLimitMB
               // uses.
               _memLimitMB = UnitConverter.ConvertGBToMB(value);
            }
         }
         get
         {
            // This mirrors the setter: a negative stored value is returned as it is rather than
            // converted to GB.
            return MemLimitMB < 0
                      ? MemLimitMB
                      : UnitConverter.ConvertMBToGB(MemLimitMB);
         }
      }

      /// <summary>
      /// <para type="description">The minimum (guaranteed) memory value in megabytes (MB) that is reserved for this vApp. This value can range from 0 to the maximum memory of the host in megabytes (MB).</para>
      /// </summary>
      [Parameter]
      public long MemReservationMB
      {
         set
         {
            _memReservationMBSpecified = true;
            _memReservationMB = value;
         }
         get { return _memReservationMB.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">The minimum (guaranteed) memory value in gigabytes (GB) that is reserved for this vApp. This value can range from 0 to the maximum memory of the host in gigabytes (MB).</para>
      /// </summary>
      [Parameter]
      public decimal MemReservationGB
      {
         set
         {
            _memReservationGBSpecified = true;
            // This shares _memReservationMB with MemReservationMB. Passing both is rejected by
            // TryValidateUnits.
            _memReservationMB = UnitConverter.ConvertGBToMB(value);
         }
         get { return UnitConverter.ConvertMBToGB(MemReservationMB); }
      }

      /// <summary>
      /// <para type="description">The memory allocation of this vApp relative to other vApps that have the same parent pool.</para>
      /// <para type="description">Valid values: Custom, High, Low, Normal.</para>
      /// </summary>
      [Parameter]
      public SharesLevel MemSharesLevel
      {
         set { _memSharesLevel = value; }
         get { return _memSharesLevel.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">The CPU allocation for this vApp relative to the total CPU available to other vApps with the same parent.</para>
      /// </summary>
      [Parameter]
      [ValidateRange(0, 1000000)]
      public int NumCpuShares
      {
         set { _numCpuShares = value; }
         get { return _numCpuShares.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">The memory allocation for this vApp relative to the total memory available to other vApps with the same parent.</para>
      /// </summary>
      [Parameter]
      [ValidateRange(0, 4000000)]
      public int NumMemShares
      {
         set { _numMemShares = value; }
         get { return _numMemShares.GetValueOrDefault(); }
      }

      /// <summary>
      /// <para type="description">Specifies the vSphere servers on which you want to perform the operation. To specify multiple servers, use the vSphere server objects that are returned by the Connect-VIServer cmdlet. If you do not specify a value for the Server parameter, Windows PowerShell uses the default server. If there are multiple vSphere connections but no default servers, the operation fails.</para>
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _server; }
         [System.Diagnostics.DebuggerStepThrough]
         set { _server = value; }
      }

      public override List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      #endregion

      #region BaseCmdlet overrides

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VAppInterop>(VApp).ToArray();
         parameterName = "VApp";
         isServerParameterObnOnly = true;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Both units of one setting may not be given together. Otherwise the later-bound setter
         // would overwrite the other without notice.
         SharedParameterHelper.TryValidateUnits(_memLimitMBSpecified, "MemLimitMB", _memLimitGBSpecified, "MemLimitGB");
         SharedParameterHelper.TryValidateUnits(_memReservationMBSpecified, "MemReservationMB", _memReservationGBSpecified, "MemReservationGB");

         // The length is checked only when Name was passed. A null _name means the vApp keeps its
         // name.
         if (_name != null && _name.Length > NAME_MAX_LENGTH)
         {
            throw ExceptionHelper.CreateClientSideException("Core_SetVApp_TryValidateParameterList_InvalidName",
                                                            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, _name, null,
                                                            typeof(VimException), ResourceHelper.ResourceService, null,
                                                            NAME_MAX_LENGTH);
         }

         //Validate the parameters
         SharedParameterHelper.TryValidateResourcePoolParameters(_cpuSharesLevel, _numCpuShares, _memSharesLevel,
                                                                 _numMemShares, _cpuReservationMhz, _cpuLimitMhz,
                                                                 _memReservationMB, _memLimitMB);
         return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return new[] { typeof(VApp), typeof(ResourcePool) }; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The base class supplies the vApps built from the VApp parameter in
         // GetMoListFromCmdletParameter.
         List<VAppInterop> vApps = MoHelper.ConvertToVersion<VAppInterop>(moList);

         foreach (var vApp in vApps)
         {
            //ShouldProcess
            bool processTarget = ShouldProcess(string.Format(Strings.Core_SetVApp_DoWork_ActionMessage, GetSpecifiedParameters(vApp)), Strings.Core_SetResourcePool_DoWork_ActionCaption);

            // A vApp declined under -WhatIf or -Confirm is skipped without an error.
            if (processTarget)
            {
               try
               {
                  // Unset settings go through as null next to the set ones, and each vApp gets the
                  // same values.
                  var result = client.VappService.SetVApp(vApp, _name, _numCpuShares, _cpuReservationMhz,
                                                          _cpuExpandableReservation, _cpuLimitMhz, _cpuSharesLevel,
                                                          _numMemShares, _memReservationMB, _memExpandableReservation,
                                                          _memLimitMB, _memSharesLevel);
                  // Each updated vApp is written as soon as it is done rather than returned as a
                  // task, so results stream in order.
                  WriteObject(result);
               }
               catch (VimException viEx)
               {
                  // A failure on one vApp is non-terminating, so the remaining vApps are still
                  // processed.
                  _messageHelper.WriteNonTerminatingError(viEx);
               }
               catch (Exception ex)
               {
                  // Other exceptions are turned into a VimException by the error service before
                  // being written. The cast relies on that conversion returning a VimException.
                  _messageHelper.WriteNonTerminatingError((VimException)client.ErrorService.ConvertRawServerException("Core_SetVApp_DoWork_UnknownError", ex));
               }
            }
         }

         // This is always empty, because results were already written inside the loop.
         return new List<TaskInterop>();
      }

      #endregion

      /// <summary>
      /// Builds the -WhatIf and -Confirm text for one vApp. Name is always listed; other settings
      /// are listed only when their nullable field has a value.
      /// </summary>
      private string GetSpecifiedParameters(EvteTo.VimAutomation.Sdk.Types.V1.VIObject vApp)
      {
         var strBuilder = new System.Text.StringBuilder();
         strBuilder.AppendFormat("Update vApp '{0}' by changing: ", vApp.Name);
         strBuilder.AppendFormat("{0}: {1}", "Name", _name);

         if (_cpuExpandableReservation.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "CpuExpandableReservation", _cpuExpandableReservation.Value);
         if (_cpuLimitMhz.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "CpuLimitMhz", _cpuLimitMhz.Value);
         if (_cpuReservationMhz.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "CpuReservationMhz", _cpuReservationMhz.Value);
         if (_cpuSharesLevel.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "CpuSharesLevel", _cpuSharesLevel.Value);
         if (_memExpandableReservation.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "MemExpandableReservation", _memExpandableReservation.Value);
         if (_memLimitMB.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "MemLimitMB", _memLimitMB.Value);
         if (_memReservationMB.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "MemReservationMB", _memReservationMB.Value);
         if (_memSharesLevel.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "MemSharesLevel", _memSharesLevel.Value);
         if (_numCpuShares.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "NumCpuShares", _numCpuShares.Value);
         if (_numMemShares.HasValue)
            strBuilder.AppendFormat("{0}: {1}", "NumMemShares", _numMemShares.Value);

         return strBuilder.ToString();
      }
   }
}
