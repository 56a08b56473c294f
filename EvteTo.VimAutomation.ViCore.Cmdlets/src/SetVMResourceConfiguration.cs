/*
 * Implements a PowerShell cmdlet that changes CPU, memory, disk and hyper-threading resource
 * settings on one or more VM resource configuration objects. Most parameter setters store the
 * value and raise a matching "Specified" flag, so later code can tell an omitted parameter from
 * one explicitly set to a default such as 0. TryValidateParameterListEx_OnProcessRecord rejects
 * conflicting units, invalid shares-level combinations and limits below reservations. DoWork turns
 * the obsolete CpuAffinity flags into a list of core indices and calls the VM service once per
 * object in refs, passing null for every setting that was not given. It writes each response to
 * the pipeline; InvalidArgument errors from the service end the cmdlet, while other VimException
 * failures are reported and the loop moves on to the next object.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Set, "VMResourceConfiguration",
      ConfirmImpact = ConfirmImpact.Medium,
      SupportsShouldProcess = true)]
   public class SetVMResourceConfiguration : BaseCmdlet
   {
      private VMResourceConfiguration[] _configuration;
      /// <summary>
      /// Each value field below is paired with a "Specified" flag that only its own setter raises,
      /// because value types cannot show whether a parameter was passed at all.
      /// </summary>
      private CpuAffinity _cpuaffAffinity;
      private bool _cpuaffAffinitySpecified;
      private long _cpuReservationMhz;
      private bool _cpuReservationMhzSpecified;
      /// <summary>
      /// Nullable because null is a real value for the CPU limit; _cpuLimitMhzSpecified tells "set
      /// to null" apart from "not passed", and DoWork forwards both.
      /// </summary>
      private long? _cpuLimitMhz;
      private bool _cpuLimitMhzSpecified;
      private SharesLevel _cpuSharesLevel;
      private bool _cpuSharesLevelSpecified;
      private int _numCpuShares;
      private bool _numCpuSharesSpecified;
      private long _memReservationMB;
      private bool _memReservationMBSpecified;
      private long? _memLimitMB;
      private bool _memLimitMBSpecified;
      private SharesLevel _memSharesLevel;
      private bool _memSharesLevelSpecified;
      private int _numMemShares;
      private bool _numMemSharesSpecified;
      private HardDisk[] _disk;
      private int _numDiskShares;
      private bool _numDiskSharesSpecified;
      private SharesLevel _diskSharesLevel;
      private bool _diskSharesLevelSpecified;
      private HTCoreSharing _htCoreSharing;
      private bool _htCoreSharingSpecified;
      private long _diskLimitIOPerSecond;
      private bool _diskLimitIOPerSecondSpecified;
      private int[] _cpuaffAffinityList;
      private bool _cpuaffAffinityListSpecified;
      /// <summary>
      /// The GB parameters have no value fields of their own; their setters write into _memLimitMB
      /// and _memReservationMB, and these flags record that the GB form was used.
      /// </summary>
      private bool _memLimitGBSpecified;
      private bool _memReservationGBSpecified;

      #region cmdlet parameters

      /// <summary>
      /// GetMoListFromCmdletParameter hands this array to the base class as the managed object list
      /// under the name "Configuration".
      /// </summary>
      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public VMResourceConfiguration[] Configuration
      {
         get { return _configuration; }
         set { _configuration = value; }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public HTCoreSharing HtCoreSharing
      {
         get { return _htCoreSharing; }
         set
         {
            _htCoreSharing = value;
            _htCoreSharingSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      [Obsolete("Parameter 'CpuAffinity' is obsolete. Please use 'CpuAffinityList' isntead.")]
      public CpuAffinity CpuAffinity
      {
         get { return _cpuaffAffinity; }
         set
         {
            // The obsolete warning is registered whenever the value is bound; validation rejects
            // this parameter when CpuAffinityList is also non-null.
            RegisterObsoleteWarning(Strings.Core_SetVmResourceConfiguration_CpuAffinity, true);
            _cpuaffAffinity = value;
            _cpuaffAffinitySpecified = true;
         }
      }

      /// <summary>
      /// ValidateRange checks each element of the array, so every core index must be non-negative;
      /// null is allowed and DoWork turns it into an empty array.
      /// </summary>
      [ValidateRange(0, Int32.MaxValue)]
      [Parameter]
      public int[] CpuAffinityList
      {
         get { return _cpuaffAffinityList; }
         set
         {
            _cpuaffAffinityListSpecified = true;
            _cpuaffAffinityList = value;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public long CpuReservationMhz
      {
         get { return _cpuReservationMhz; }
         set
         {
            _cpuReservationMhz = value;
            _cpuReservationMhzSpecified = true;
         }
      }

      /// <summary>
      /// With no ValidateNotNullOrEmpty, $null can be bound here; a negative value is accepted by
      /// the binder and rejected later in the validation method.
      /// </summary>
      [Parameter]
      public long? CpuLimitMhz
      {
         get { return _cpuLimitMhz; }
         set
         {
            _cpuLimitMhzSpecified = true;
            _cpuLimitMhz = value;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public SharesLevel CpuSharesLevel
      {
         get { return _cpuSharesLevel; }
         set
         {
            _cpuSharesLevel = value;
            _cpuSharesLevelSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty, ValidateRange(1, Int32.MaxValue)]
      [Parameter]
      public int NumCpuShares
      {
         get { return _numCpuShares; }
         set
         {
            _numCpuShares = value;
            _numCpuSharesSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public long MemReservationMB
      {
         get { return _memReservationMB; }
         set
         {
            _memReservationMB = value;
            _memReservationMBSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public decimal MemReservationGB
      {
         // Derived from the MB field through UnitConverter, so it reflects whichever of the MB or
         // GB setters ran last.
         get { return UnitConverter.ConvertMBToGB(MemReservationMB); }
         set
         {
            _memReservationGBSpecified = true;
            // Shares _memReservationMB with MemReservationMB; the validation method passes both
            // flags to TryValidateUnits.
            _memReservationMB = UnitConverter.ConvertGBToMB(value);
         }
      }

      [Parameter]
      public long? MemLimitMB
      {
         get { return _memLimitMB; }
         set
         {
            _memLimitMBSpecified = true;
            _memLimitMB = value;
         }
      }

      [Parameter]
      public decimal? MemLimitGB
      {
         // A negative MB value is returned as it is instead of being converted.
         get { return (MemLimitMB < 0) ? MemLimitMB : UnitConverter.ConvertMBToGB(MemLimitMB); }
         set
         {
            _memLimitGBSpecified = true;
            // A negative GB value is stored as a plain number instead of being scaled, so -1 stays
            // -1 and the negative-limit check in validation then rejects it while naming
            // MemLimitGB.
            if (value < 0) _memLimitMB = System.Convert.ToInt64(value);
            else _memLimitMB = UnitConverter.ConvertGBToMB(value);
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public SharesLevel MemSharesLevel
      {
         get { return _memSharesLevel; }
         set
         {
            _memSharesLevel = value;
            _memSharesLevelSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty, ValidateRange(1, Int32.MaxValue), Parameter]
      public int NumMemShares
      {
         get { return _numMemShares; }
         set
         {
            _numMemShares = value;
            _numMemSharesSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public HardDisk[] Disk
      {
         // Disk has no Specified flag; DoWork passes it through VerifyHardDiskOwner for every
         // object, even when no disks were given.
         get { return _disk; }
         set { _disk = value; }
      }

      [ValidateNotNullOrEmpty, ValidateRange(1, Int32.MaxValue)]
      [Parameter]
      public int NumDiskShares
      {
         get { return _numDiskShares; }
         set
         {
            _numDiskShares = value;
            _numDiskSharesSpecified = true;
         }
      }

      [ValidateNotNullOrEmpty]
      [Parameter]
      public SharesLevel DiskSharesLevel
      {
         get { return _diskSharesLevel; }
         set
         {
            _diskSharesLevel = value;
            _diskSharesLevelSpecified = true;
         }
      }

      /// <summary>
      /// The lower bound of -1 is the only negative value the binder accepts.
      /// </summary>
      [ValidateRange(-1, Int64.MaxValue)]
      [Parameter]
      [ValidateNotNullOrEmpty]
      public long DiskLimitIOPerSecond
      {
         get { return _diskLimitIOPerSecond; }
         set
         {
            _diskLimitIOPerSecond = value;
            _diskLimitIOPerSecondSpecified = true;
         }
      }

      #endregion

      #region constructors
      public SetVMResourceConfiguration()
      {
         // Configuration, CpuAffinityList, CpuLimitMhz, Disk and DiskLimitIOPerSecond are the
         // parameters not named in this skip list.
         _parameterBackupHelper.SetPropertySkipList(
             "HtCoreSharing",
             "CpuAffinity",
             "CpuReservationMhz",
             "CpuSharesLevel",
             "NumCpuShares",
             "MemReservationMB",
             "MemReservationGB",
             "MemLimitMB",
             "MemLimitGB",
             "MemSharesLevel",
             "NumDiskShares",
             "DiskSharesLevel",
             "NumMemShares");
      }
      #endregion

      protected override Type[] AffectedObjectTypes
      {
         // No affected object types are reported for this cmdlet.
         get { return null; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         // isServerParameterObnOnly is returned as true together with the converted Configuration
         // list.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(Configuration);
         parameterName = "Configuration";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> refs)
      {
         #region process args

         // Take arguments that do not already have the corect format
         if (_cpuaffAffinitySpecified)
         {
            // The obsolete flag value becomes the list of its set bit positions, so flags with
            // bits 0 and 2 set become [0, 2].
            _cpuaffAffinityList = CpuAffinityToApiType(_cpuaffAffinity);
         }
         else if (_cpuaffAffinityListSpecified)
         {
            // Because the cmdlet accepts automaitcally converts null to
            // empty array it's possible to never be specified but the
            // value to be null. This way of setting the value still works
            // because the SetVMDisk supports both null and empty array.
            if (_cpuaffAffinityList == null)
            {
               _cpuaffAffinityList = new int[]{};
            }
         }

         #endregion

         var task_actionCaption = Strings.Core_SetVMResourceConfiguration_DoWork_ActionCaption;
         var opName = Strings.Core_SetVMResourceConfiguration_DoWork_OperationName;
         // The actionCaption and opName strings are read once, before the loop, and reused for
         // every object.
         foreach (VMResourceConfigurationInterop vmRcObj in refs)
         {
            try
            {
               string target = string.Format(
                  Strings.Core_SetVMResourceConfiguration_DoWork_ActionMessage,
                  opName, vmRcObj.VMId
               );
               // ShouldProcess honours -WhatIf and -Confirm; the target text includes the VM id,
               // so each object is confirmed separately.
               if (ShouldProcess(target, target, task_actionCaption))
               {
                  var VmService = client.VmService;

                  // Optional settings go as null when their flag is unset. The two limits go as a
                  // value plus a flag, since null is itself a valid limit. Memory reservation is
                  // sent when either the MB or GB form was given, because both write
                  // _memReservationMB. _cpuaffAffinityList stays null if neither affinity
                  // parameter was used.
                  var response = VmService.SetVMResourceConfiguration(
                     vmRcObj,
                     _cpuaffAffinityList,
                     _cpuReservationMhzSpecified ? _cpuReservationMhz : (long?)null,
                     _cpuLimitMhz,
                     _cpuLimitMhzSpecified,
                     _cpuSharesLevelSpecified ? _cpuSharesLevel : (SharesLevel?)null,
                     _numCpuSharesSpecified ? _numCpuShares : (int?)null,
                     (_memReservationMBSpecified || _memReservationGBSpecified) ? _memReservationMB : (long?)null,
                     _memLimitMB,
                     _memLimitMBSpecified || _memLimitGBSpecified,
                     _memSharesLevelSpecified ? _memSharesLevel : (SharesLevel?)null,
                     _numMemSharesSpecified ? _numMemShares : (int?)null,
                     _htCoreSharingSpecified ? _htCoreSharing : (HTCoreSharing?)null,
                     client.VirtualDeviceService.VerifyHardDiskOwner(vmRcObj.VMId, MoHelper.ConvertToVersion<HardDiskInterop>(_disk)),
                     _numDiskSharesSpecified ? _numDiskShares : (int?)null,
                     _diskSharesLevelSpecified ? _diskSharesLevel : (SharesLevel?)null,
                     _diskLimitIOPerSecondSpecified ? _diskLimitIOPerSecond : (long?)null
                     );

                  // Each service response is written as soon as it arrives, so earlier results
                  // reach the pipeline even if a later object fails.
                  WriteObject(response);
               }
            }
            catch (VimException vimException)
            {
               // InvalidArgument is rethrown and ends processing of the remaining objects; any
               // other VimException becomes a non-terminating error for this object only.
               if (vimException is ViCore.Types.V1.ErrorHandling.InvalidArgument)
               {
                  throw;
               }
               else
               {
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // The list is empty because every result has already been written inside the loop.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Each check throws a terminating error; reaching the end means all parameter combinations
      /// are accepted.
      /// </summary>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Validate memory limit units
         SharedParameterHelper.TryValidateUnits(_memLimitMBSpecified, "MemLimitMB", _memLimitGBSpecified, "MemLimitGB");
         // Validate memory reservation units
         SharedParameterHelper.TryValidateUnits(_memReservationMBSpecified, "MemReservationMB", _memReservationGBSpecified, "MemReservationGB");

         // Validate parameter conflicts
         if (_cpuaffAffinitySpecified && _cpuaffAffinityList != null)
         {
            // The conflict test checks the list value, not its flag, so CpuAffinityList passed as
            // $null together with CpuAffinity is not rejected here.
            throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
               ExceptionHelper.CreateClientSideException(
               "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_CpuAffinity",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, null, null, typeof(ViError), ResourceHelper.ResourceService));
         }

         // Validate invalid combinations(1) 
         if (_diskSharesLevelSpecified && DiskSharesLevel == SharesLevel.Custom && !_numDiskSharesSpecified)
         {
            // A Custom shares level needs an explicit share count; for example, DiskSharesLevel
            // Custom with no NumDiskShares is rejected.
            throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
               ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_CustomDiskSharesLevel",
                  "DiskSharesLevel")
                  );
         }
         if (_memSharesLevelSpecified && MemSharesLevel == SharesLevel.Custom && !_numMemSharesSpecified)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
               ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_CustomMemSharesLevel",
                  "MemSharesLevel")
                  );
         }
         if (_cpuSharesLevelSpecified && CpuSharesLevel == SharesLevel.Custom && !_numCpuSharesSpecified)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
               ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_CustomCpuSharesLevel",
                  "CpuSharesLevel")
                  );
         }

         // Validate invalid combinations(2) 
         if (_diskSharesLevelSpecified && DiskSharesLevel != SharesLevel.Custom && _numDiskSharesSpecified)
         {
            // A share count is only allowed with the Custom level; a count given without any
            // shares level passes these checks.
            throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
               ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_DiskSharesLevel",
                  "DiskSharesLevel")
                  );
         }
         if (_memSharesLevelSpecified && MemSharesLevel != SharesLevel.Custom && _numMemSharesSpecified)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
               ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_MemSharesLevel",
                  "MemSharesLevel")
                  );
         }
         if (_cpuSharesLevelSpecified && CpuSharesLevel != SharesLevel.Custom && _numCpuSharesSpecified)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
               ExceptionHelper.NewInvalidArgument(
                  "Core_SetVmResourceConfiguration_TryValidateParameterList_ParemeterConflict_CpuSharesLevel",
                  "CpuSharesLevel")
                  );
         }


         // Validate memory limit and reservation
         if (_memLimitMB != null)
         {
            // MemLimitMB has no range attribute, so a negative value first gets caught here; the
            // error names the GB parameter if that form was used.
            if (_memLimitMB < 0)
            {
               string parameterName = _memLimitGBSpecified ? "MemLimitGB" : "MemLimitMB";

               throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>
                  (
                  ExceptionHelper.NewInvalidArgument(
                     "Core_SetVmResourceConfiguration_TryValidateParameterList_InvalidValue_MemLimit",
                     parameterName,
                     parameterName)
               );
            }
            // The reservation must fit under the limit; for example, MemLimitMB 1024 with
            // MemReservationMB 2048 fails, naming MemReservationMB. This is only checked when a
            // reservation is given in the same call.
            if ((_memReservationMBSpecified || _memReservationGBSpecified) && _memLimitMB < _memReservationMB)
            {
               string parameterName = _memReservationGBSpecified ? "MemReservationGB" : "MemReservationMB";

               throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>
                  (
                  ExceptionHelper.NewInvalidArgument(
                     "Core_SetVmResourceConfiguration_TryValidateParameterList_InvalidValue_MemReservation",
                     parameterName,
                     parameterName)
               );
            }
         }

         // Validate cpu limit and reservation
         if (_cpuLimitMhz != null)
         {
            // Negative CPU limits are rejected here, since the parameter has no range attribute.
            if (_cpuLimitMhz < 0)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
                  ExceptionHelper.NewInvalidArgument(
                     "Core_SetVmResourceConfiguration_TryValidateParameterList_InvalidValue_CpuLimitMhz",
                     "CpuLimitMhz")
               );
            }
            // For example, CpuLimitMhz 500 with CpuReservationMhz 1000 fails; if no reservation is
            // passed, no comparison is made.
            if (_cpuReservationMhzSpecified && _cpuLimitMhz < _cpuReservationMhz)
            {
               throw ExceptionHelper.MakeDistributedTerminatingError<ViCore.Types.V1.ErrorHandling.InvalidArgument>(
                  ExceptionHelper.NewInvalidArgument(
                     "Core_SetVmResourceConfiguration_TryValidateParameterList_InvalidValue_CpuReservationMhz",
                     "CpuReservationMhz")
               );
            }
         }
         return true;
      }

      #region utilities
      /// <summary>
      /// Returns the zero-based position of every set bit in the flag value; 10 (binary 1010) gives
      /// [1, 3], and 0 gives an empty array.
      /// </summary>
      private static int[] CpuAffinityToApiType(CpuAffinity affinityFlag)
      {
         List<int> vals = new List<int>();
         // The value is cast to ulong so that >>= shifts in zeros; with a signed long whose top
         // bit is set, the shift would keep that bit and the loop would never reach zero.
         ulong raw_enum = (ulong)(long)affinityFlag;

         int rank = 0;
         while (raw_enum != 0)
         {
            if ((raw_enum & 1) != 0)
            {
               vals.Add(rank);
            }
            raw_enum >>= 1;
            rank++;
         }

         return vals.ToArray();
      }
      #endregion

   }
}
