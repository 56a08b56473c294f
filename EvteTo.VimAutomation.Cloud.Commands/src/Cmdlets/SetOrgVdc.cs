using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps.ParameterValidation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// Modifies a specified virtual data center(VDC) in an organization.
   /// </summary>
   /// <remarks>
   /// Available only in EvteTo vCloud.
   /// </remarks>
   [OutputType(new[] { typeof(OrgVdc) })]
   [Cmdlet(VerbsCommon.Set, "OrgVdc", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   public class SetOrgVdc : CIBaseCmdlet
   {
      #region Constants

      private const string NetworkMaxCountParameterName = "NetworkMaxCount";
      private const string NicMaxCountParameterName = "NicMaxCount";
      private const string StorageAllocationGbParameterName = "StorageAllocationGB";
      private const string VMMaxCountParameterName = "VMMaxCount";

      #endregion

      #region Parameters

      /// <summary>
      /// The Org VDC
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(OrgVdc))]
      public OrgVdc[] OrgVdc { get; set; }

      // Each nullable field records whether the value was bound; the public getter returns 0 or
      // false when unset, but only the field reaches the service.
      private double? _cpuAllocationGhz;

      /// <summary>
      /// The CPU allocated for use by VMs, in Ghz.
      /// </summary>
      [Parameter]
      [ValidatePositive]
      public double CpuAllocationGHz
      {
         get
         {
            // An unset value reads as 0 so the non-nullable property type is kept.
            if (!_cpuAllocationGhz.HasValue)
               return default(double);

            return _cpuAllocationGhz.Value;
         }
         set
         {
            _cpuAllocationGhz = value;
         }
      }

      private int? _cpuGuaranteedPercent;

      /// <summary>
      /// The guarantee (percentage) offered to the tenant for CPU allocation
      /// </summary>
      [Parameter]
      [ValidateRange(0, 100)]
      [ValidatePositive]
      public int CpuGuaranteedPercent
      {
         get
         {
            if (!_cpuGuaranteedPercent.HasValue)
               return default(int);

            return _cpuGuaranteedPercent.Value;
         }
         set
         {
            _cpuGuaranteedPercent = value;
         }
      }

      private string _description;
      // Description can be set to null on purpose, so a separate flag tells a bound null from no
      // value.
      private Boolean _descriptionSpecified;

      /// <summary>
      /// VDC description.
      /// </summary>
      [Parameter]
      public string Description
      {
         get
         {
            return _description;
         }
         set
         {
            _description = value;
            _descriptionSpecified = true;
         }
      }

      private bool? _isEnabled;

      /// <summary>
      /// Whether the VDC is enabled for use by the tenant.
      /// </summary>
      [Parameter]
      public bool Enabled
      {
         get
         {
            if (!_isEnabled.HasValue)
               return default(bool);

            return _isEnabled.Value;
         }
         set
         {
            _isEnabled = value;
         }
      }

      private decimal? _memoryAllocationGB;

      /// <summary>
      /// Maximum memory allocation for VMs in the VDC, specified in Gigabytes
      /// </summary>
      [Parameter]
      [ValidatePositive]
      public decimal MemoryAllocationGB
      {
         get
         {
            if (!_memoryAllocationGB.HasValue)
               return default(decimal);

            return _memoryAllocationGB.Value;
         }
         set
         {
            _memoryAllocationGB = value;
         }
      }

      private int? _memoryGuaranteedPercent;

      /// <summary>
      /// The guarantee (percentage) offered to the tenant for memory allocation
      /// </summary>
      [Parameter]
      [ValidateRange(0, 100)]
      [ValidatePositive]
      public int MemoryGuaranteedPercent
      {
         get
         {
            if (!_memoryGuaranteedPercent.HasValue)
               return default(int);

            return _memoryGuaranteedPercent.Value;
         }
         set
         {
            _memoryGuaranteedPercent = value;
         }
      }

      /// <summary>
      /// VDC name.
      /// </summary>
      [Parameter]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      private Boolean _networkMaxCountSpecified;
      // The flag marks a bound value, so a bound null differs from not given and the service is
      // told both.
      private int? _networkMaxCount;

      /// <summary>
      /// Maximum number of networks that can be created in a given Org VDC.
      /// </summary>
      [Parameter]
      public int? NetworkMaxCount
      {
         get
         {
            return _networkMaxCount;
         }
         set
         {
            _networkMaxCount = value;
            _networkMaxCountSpecified = true;
         }
      }

      private Boolean _networkPoolSpecified;
      private NetworkPool _networkPool;

      /// <summary>
      /// The base network pool to use for vApp networking in this VDC.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(NetworkPool))]
      public NetworkPool NetworkPool
      {
         get
         {
            return _networkPool;
         }
         set
         {
            _networkPool = value;
            _networkPoolSpecified = true;
         }
      }

      private Boolean _nicMaxCountSpecified;
      private int? _nicMaxCount;

      /// <summary>
      /// Maximum number of network adapters per VM that can be created in the Org VDC
      /// </summary>
      [Parameter]
      public int? NicMaxCount
      {
         get
         {
            return _nicMaxCount;
         }
         set
         {
            _nicMaxCount = value;
            _nicMaxCountSpecified = true;
         }
      }

      /// <summary>
      /// Gets or sets the server.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      private Boolean _storageAllocationSpecified;
      private decimal? _storageAllocationGB;

      /// <summary>
      /// Maximum storage allocation for VMs in the VDC, specified in Gigabytes
      /// </summary>
      [Parameter]
      public decimal? StorageAllocationGB
      {
         get
         {
            // The getter returns 0 when unset, but the service is passed the raw field and its
            // specified flag.
            return _storageAllocationGB.GetValueOrDefault();
         }
         set
         {
            _storageAllocationSpecified = true;
            _storageAllocationGB = value;
         }
      }

      private bool? _thinProvisioned;

      /// <summary>
      /// Flag to toggle thin provisioning on or off as an allocation model.
      /// </summary>
      [Parameter]
      public bool ThinProvisioned
      {
         get
         {
            if (!_thinProvisioned.HasValue)
               return default(bool);

            return _thinProvisioned.Value;
         }
         set
         {
            _thinProvisioned = value;
         }
      }

      private bool? _useFastProvisioning;

      /// <summary>
      /// Flag to toggle the use of FastProvisioning on or off. Fast provisioning uses linked clones for VMs that are created from vApp templates.
      /// The benefit is that the creation is quicker, but the downside is that it requires an active connection back to the vApp template as
      /// the linked clone is dependent upon it.
      /// </summary>
      [Parameter]
      public bool UseFastProvisioning
      {
         get
         {
            if (!_useFastProvisioning.HasValue)
               return default(bool);

            return _useFastProvisioning.Value;
         }
         set
         {
            _useFastProvisioning = value;
         }
      }

      private long? _vmCpuCoreMHz;

      /// <summary>
      /// The MHz speed of each virtual CPU when running in this VDC.
      /// </summary>
      [Parameter]
      public long VMCpuCoreMHz
      {
         get
         {
            if (!_vmCpuCoreMHz.HasValue)
               return default(long);

            return _vmCpuCoreMHz.Value;
         }
         set
         {
            _vmCpuCoreMHz = value;
         }
      }

      private Boolean _vmMaxCountSpecified;
      private int? _vmMaxCount;

      /// <summary>
      /// Maximum number of VMs that can be created in a given Org VDC.
      /// </summary>
      [Parameter]
      public int? VMMaxCount
      {
         get
         {
            return _vmMaxCount;
         }
         set
         {
            _vmMaxCount = value;
            _vmMaxCountSpecified = true;
         }
      }

      #endregion

      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         // Validated on the raw fields at begin, so unset values (null) pass and only given values
         // of 0 or less fail.
         AssertPositiveArgument(_networkMaxCount, NetworkMaxCountParameterName);
         AssertPositiveArgument(_nicMaxCount, NicMaxCountParameterName);
         AssertPositiveArgument(_vmMaxCount, VMMaxCountParameterName);
         // The int? counts convert implicitly to decimal? for this one helper, keeping null as
         // null.
         AssertPositiveArgument(_storageAllocationGB, StorageAllocationGbParameterName);
      }

      private static void AssertPositiveArgument(decimal? argumentValue, string parameterName)
      {
         // Zero is rejected too: 0 fails, 1 passes.
         if (argumentValue.HasValue && argumentValue.Value <= 0)
         {
            ThrowNotPositiveArgumentException(parameterName);
         }
      }

      private static void ThrowNotPositiveArgumentException(
         string parameterName)
      {
         // The error text and id come from the New-OrgVdc cmdlet resources and are shared with it.
         throw new VimException("Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_BadArgument_Positive",
                                 EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                                 string.Format(
                                 Strings.Core_NewOrgVdc_TryValidateParameterList_OnBeginProcessing_BadArgument_Positive,
                                 parameterName));
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
                                                     out bool isServerParameterObnOnly)
      {
         // ToArray turns the converted list into an array, which also implements IList.
         moList = MoHelper.ConvertToVersion<OrgVdcInterop>(OrgVdc).ToArray();
         parameterName = "OrgVdc";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var result = new List<TaskInterop>();
         // _networkPool is null when the parameter was not given; the conversion result is then
         // checked for null.
         var networkPoolInterop = MoHelper.ConvertToVersion<NetworkPoolInterop>(_networkPool);

         // A custom parameter validation if the network pool object is specified
         if (networkPoolInterop != null)
         {
            // The pool must be on the same connection as the VDCs being changed, or this call
            // fails before any changes.
            AssertSameClient(
               new string[2] { "OrgVdc", "NetworkPool" },
               client,
               networkPoolInterop
            );
         }
         
         // Runs once before the loop, so a non-administrator gets an error before any VDC is
         // changed.
         client.ConnectivityService.AssertUserIsSysAdmin(Strings.Core_SetOrgVdc_Action);
         
         foreach (OrgVdcInterop vdc in moList)
         {
            var actionDescription = Strings.Core_SetOrgVdc_Action;
            var targetName = string.Format(Strings.Core_SetOrgVdc_Target, vdc.Name);
            if (ShouldProcess(targetName, actionDescription))
            {
               // Every raw nullable field and specified flag is passed so the service can change
               // only what was given; Name is passed as is, null when not given.
               result.Add(client.OrganizationVdcService.SetOrgVdc(
                  vdc,
                  _cpuAllocationGhz,
                  _cpuGuaranteedPercent,
                  _description,
                  _descriptionSpecified,
                  _isEnabled,
                  _memoryAllocationGB,
                  _memoryGuaranteedPercent,
                  Name,
                  _networkMaxCount,
                  _networkMaxCountSpecified,
                  networkPoolInterop,
                  _networkPoolSpecified,
                  _nicMaxCount,
                  _nicMaxCountSpecified,
                  _storageAllocationSpecified,
                  _storageAllocationGB,
                  _thinProvisioned,
                  _useFastProvisioning,
                  _vmCpuCoreMHz,
                  _vmMaxCount,
                  _vmMaxCountSpecified));
            }
         }  // foreach

         return result;
      }
   }
}
