using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Create new resource pool.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "ResourcePool", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class NewResourcePool : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      #region cmdlet parameters

      /// <summary>
      /// <para type="description">
      /// Location where the resource pool will be created.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(
         new[] {typeof (ResourcePool), typeof (VApp), typeof (VMHost), typeof (Cluster)}, Critical = true)]
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = true)]
      #endregion
      public VIContainer Location
      {
         get { return _location; }
         set { _location = value; }
      }
      /// <summary>
      /// Starts as the default container placeholder rather than null, so an unbound Location is
      /// distinguishable from an explicit value and can be resolved from the provider context.
      /// </summary>
      private VIContainer _location = DefaultContainerValue.Instance;

      /// <summary>
      /// <para type="description">
      /// Name of the resource pool.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = true)]
      #endregion
      [ValidateNotNull]
      public String Name
      {
         get { return _name; }
         set { _name = value; }
      }
      private string _name;

      /// <summary>
      /// <para type="description">
      /// Determines if the CPU reservation is expandable up to some parent's limit.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Boolean CpuExpandableReservation
      {
         // Backed by a nullable so the server call can tell "not given" (null) from an explicit
         // false; the getter only reports false when unset.
         get { return _cpuExpandableReservation.GetValueOrDefault(); }
         set { _cpuExpandableReservation = value; }
      }
      private Nullable<Boolean> _cpuExpandableReservation;

      /// <summary>
      /// <para type="description">
      /// Absolute limit in megahertz on CPU consumption or -1 for no limit.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Int64 CpuLimitMhz
      {
         get { return _cpuLimitMhz.GetValueOrDefault(); }
         set { _cpuLimitMhz = value; }
      }
      private Nullable<Int64> _cpuLimitMhz;

      /// <summary>
      /// <para type="description">
      /// Amount in megahertz of CPU resource guaranteed available to the resource pool.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Int64 CpuReservationMhz
      {
         get { return _cpuReservationMhz.GetValueOrDefault(); }
         set { _cpuReservationMhz = value; }
      }
      private Nullable<Int64> _cpuReservationMhz;

      /// <summary>
      /// <para type="description">
      /// CPU shares level.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public SharesLevel CpuSharesLevel
      {
         get { return _cpuSharesLevel.GetValueOrDefault(); }
         set { _cpuSharesLevel = value; }
      }
      private Nullable<SharesLevel> _cpuSharesLevel;

      /// <summary>
      /// <para type="description">
      /// Determines if the memory reservation is expandable up to some parent's limit.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Boolean MemExpandableReservation
      {
         get { return _memExpandableReservation.GetValueOrDefault(); }
         set { _memExpandableReservation = value; }
      }
      private Nullable<Boolean> _memExpandableReservation;

      /// <summary>
      /// <para type="description">
      /// Absolute limit in MB on memory consumption or -1 for no limit.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Int64 MemLimitMB
      {
         get { return _memLimitMB.GetValueOrDefault(); }
         // The MB and GB parameters share one backing field; the specified flag records which unit
         // the caller used so validation can reject supplying both.
         set { _memLimitMBSpecified = true; _memLimitMB = value; }
      }
      private Nullable<Int64> _memLimitMB;
      private		bool		_memLimitMBSpecified = false;

      /// <summary>
      /// <para type="description">
      /// Absolute limit in GB on memory consumption or -1 for no limit.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Decimal MemLimitGB
      {
         get
         {
            // A negative limit (-1 means no limit) is passed through unchanged instead of being
            // converted, so -1 MB reads back as -1 GB rather than a tiny fraction.
            if (this.MemLimitMB < 0)
               return this.MemLimitMB;
            else
               return UnitConverter.ConvertMBToGB(this.MemLimitMB);
         }
         set
         {
            _memLimitGBSpecified = true;

            // Negative values are kept as the sentinel; converting -1 GB to MB would turn "no
            // limit" into a real negative amount.
            if (value < 0)
               _memLimitMB = Convert.ToInt64(value);
            else
               _memLimitMB = UnitConverter.ConvertGBToMB(value);
         }
      }
      private		bool		_memLimitGBSpecified = false;

      /// <summary>
      /// <para type="description">
      /// Amount in MB of memory that is guaranteed available to the resource pool.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Int64 MemReservationMB
      {
         get { return _memReservationMB.GetValueOrDefault(); }
         set { _memReservationMBSpecified = true; _memReservationMB = value; }
      }
      private Nullable<Int64> _memReservationMB;
      private		bool		_memReservationMBSpecified = false;

      /// <summary>
      /// <para type="description">
      /// Amount in GB of memory that is guaranteed available to the resource pool.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public Decimal MemReservationGB
      {
         get
         {
            return UnitConverter.ConvertMBToGB(this.MemReservationMB);
         }
         set
         {
            _memReservationGBSpecified = true;
            // Unlike the limit, the reservation has no -1 sentinel, so every value is converted;
            // writing into the MB field means the MB parameter and this one cannot both win.
            _memReservationMB = UnitConverter.ConvertGBToMB(value);
         }
      }
      private		bool		_memReservationGBSpecified = false;


      /// <summary>
      /// <para type="description">
      /// Memory shares level.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      #endregion
      public SharesLevel MemSharesLevel
      {
         get { return _memSharesLevel.GetValueOrDefault(); }
         set { _memSharesLevel = value; }
      }
      private Nullable<SharesLevel> _memSharesLevel;

      /// <summary>
      /// <para type="description">
      /// Number of CPU shares allocated to the resource pool.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      [ValidateRange(0, 1000000)]
      #endregion
      public Int32 NumCpuShares
      {
         // Valid range is 0 to 1000000 via ValidateRange; null means the server applies its own
         // default.
         get { return _numCpuShares.GetValueOrDefault(); }
         set { _numCpuShares = value; }
      }
      private Nullable<Int32> _numCpuShares;

      /// <summary>
      /// <para type="description">
      /// Number of memory shares allocated to the resource pool.
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter(Mandatory = false)]
      [ValidateRange(0, 4000000)]
      #endregion
      public Int32 NumMemShares
      {
         // Valid range is 0 to 4000000, wider than the CPU share range.
         get { return _numMemShares.GetValueOrDefault(); }
         set { _numMemShares = value; }
      }
      private Nullable<Int32> _numMemShares;

      /// <summary>
      /// <para type="description">
      /// Specifies the vCenter Servers on which you want to run the cmdlet. If no value is given to this parameter, the command runs on the default servers. 
      /// For more information about default servers, see the description of Connect-VIServer. 
      /// </para>
      /// </summary>
      #region parameter attributes
      [Parameter]
      [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
      #endregion
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }
	   private VIServer[] _server;
      #endregion

      #region constructor
      public NewResourcePool()
      {
         // The memory MB/GB pairs share backing fields and carry their own specified flags, so
         // they are excluded from the generic parameter backup and restore.
         _parameterBackupHelper.SetPropertySkipList("MemLimitMB", "MemLimitGB", "MemReservationMB", "MemReservationGB");
      }
      #endregion

      #region Base Cmdlet Member Implementation

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly )
		{
			// Exactly one container is sent to the base class; DoWork relies on moList[0] being
			// that container.
			moList = new[] { MoHelper.ConvertToVersion<VIObjectCoreInterop>(Location)};
			parameterName = "Location";
			// Server only disambiguates object-by-name lookup of Location; it does not select
			// connections on its own.
			isServerParameterObnOnly = true;
      }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Reports an error when both the MB and GB form of the same setting were supplied, since
         // both write the same field.
         SharedParameterHelper.TryValidateUnits(_memLimitMBSpecified, "MemLimitMB", _memLimitGBSpecified, "MemLimitGB");
         SharedParameterHelper.TryValidateUnits(_memReservationMBSpecified, "MemReservationMB", _memReservationGBSpecified, "MemReservationGB");

         // Location may be null when bound explicitly; the parent-container check runs only when
         // there is a value.
         if (_location != null)
         {
            SharedParameterHelper.TryValidateResourcePoolParentContainer(
               MoHelper.ConvertToVersion<VIContainerInterop>(_location));
         }

         return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new Type[] { typeof(ResourcePool)}; }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         if (ShouldProcess(
            ResourceHelper.ResourceService.GetString("Core_NewResourcePool_DoWork_ActionMessage"),
            GetSpecifiedParameters(),
            ResourceHelper.ResourceService.GetString("Core_NewResourcePool_DoWork_ActionCaption")))
         {
            ResourcePool result;

            try
            {
               // Nullable fields are passed as-is so unset settings stay null and the server keeps
               // its defaults for them.
               result = client.ComputeResourceService.NewResourcePool(
                  (VIContainerInterop)moList[0],
                  _name,
                  _numCpuShares,
                  _cpuReservationMhz,
                  _cpuExpandableReservation,
                  _cpuLimitMhz,
                  _cpuSharesLevel,
                  _numMemShares,
                  _memReservationMB,
                  _memExpandableReservation,
                  _memLimitMB,
                  _memSharesLevel);
            }
            catch (InvalidArgument exc)
            {
               // An invalid argument from the server stops the whole pipeline rather than being
               // reported per object.
               throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError(exc);
            }

            WriteObject(result);
         }

         // Creation completes synchronously here, so no task is handed back to the base class.
         return new List<TaskInterop>(); // just to satisfy the return value
      }

      #endregion

      #region private methods
      /// <summary>
      /// Builds the ShouldProcess text from only the settings the user actually supplied; entries
      /// are appended without separators.
      /// </summary>
      private string GetSpecifiedParameters()
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendFormat("{0}: {1}", "Name", _name);

         if (_cpuExpandableReservation != null)
         {
           sb.AppendFormat("{0}: {1}", "CpuExpandableReservation", _cpuExpandableReservation.Value);
         }

         if (_cpuLimitMhz != null)
         {
            sb.AppendFormat("{0}: {1}", "CpuLimitMhz", _cpuLimitMhz.Value);
         }

         if (_cpuReservationMhz != null)
         {
            sb.AppendFormat("{0}: {1}", "CpuReservationMhz", _cpuReservationMhz.Value);
         }

         if (_cpuSharesLevel != null)
         {
            sb.AppendFormat("{0}: {1}", "CpuSharesLevel", _cpuSharesLevel.Value);
         }

         if (_memExpandableReservation != null)
         {
            sb.AppendFormat("{0}: {1}", "MemExpandableReservation", _memExpandableReservation.Value);
         }

         // MemLimitMB covers both MB and GB input, since MemLimitGB writes the same field.
         if (_memLimitMB != null)
         {
            sb.AppendFormat("{0}: {1}", "MemLimitMB", _memLimitMB.Value);
         }

         if (_memReservationMB != null)
         {
            sb.AppendFormat("{0}: {1}", "MemReservationMB", _memReservationMB.Value);
         }

         if (_memSharesLevel != null)
         {
            sb.AppendFormat("{0}: {1}", "MemSharesLevel", _memSharesLevel.Value);
         }

         if (_numCpuShares != null)
         {
            sb.AppendFormat("{0}: {1}", "NumCpuShares", _numCpuShares.Value);
         }

         if (_numMemShares != null)
         {
            sb.AppendFormat("{0}: {1}", "NumMemShares", _numMemShares.Value);
         }

         return sb.ToString();
      }
      #endregion
   }
}
