using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Creates a vApp container that contains one or more virtual machines and vApps.</para>
   /// <para type="description">By defining a hierarchical container structure in the EvteTo vSphere Inventory, you can use this cmdlet to create a vApp with configurable resource controls and metadata. vApps enable you to power virtual machines on and off together in the right order, in order to satisfy dependencies in multi-tier applications. vApps can be deployed from a vSphere virtual machine template, from an OVF file, from a local PC, or from other vApps.</para>
   /// </summary>
   /// <example>
   ///  <para>Creates a vApp with metadata.</para>
   /// <code>PS C:\>New-VApp -Location DemoCluster -Name MyvApp</code>
   /// <para>The first command creates a vApp with the name MyvApp in the cluster DemoCluster.</para>
   /// </example>
   ///  <example>
   /// <para>Creates a vApp with resource informaion. </para> 
   /// <code>PS C:\>New-VApp -Location DemoRp -Name MyvApp -CpuSharesLevel Standard -NumCpuShares 4000 -CpuReservationMhz 100 -CpuExpandableReservation $True -CpuLimitMhz 4000 -MemSharesLevel High -NumMemShares 6000 -MemReservationMB 100 -MemExpandableReservation $True -MemLimitMB 6000</code>
   /// <para>The first command creates a vApp with the name MyvApp in the resource pool DemoRp.</para>
   /// </example>
   ///  <example>
   /// <para>Copying a vApp </para> 
   /// <code>PS C:\>$vapp = New-VApp -Name "vAppToCopy" -Location "Cluster_1"; $vappCopy = New-Vapp -Name "CopyOfMyVapp" -Location "SampleCluster" -VApp $vapp</code>
   /// <para>The first command creates a vApp with the name vAppToCopy. The second command copies the vApp in the first command and gives it the name CopyOfMyVApp. CopyOfMyVApp is copied to the resource pool Cluster_1.</para>
   /// </example>
    [Cmdlet(VerbsCommon.New, "VApp", SupportsShouldProcess = true,
       DefaultParameterSetName = ParamSetNew, 
       ConfirmImpact = ConfirmImpact.Low)]
   public class NewVApp : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// The "new" set builds a vApp from the resource settings below. The "clone" set copies the
      /// vApp given in VApp and accepts only Location, Name, VMHost, Datastore and the common
      /// parameters.
      /// </summary>
      private const string ParamSetNew = "new";
      private const string ParamSetClone = "clone";

      #region Backing fields

      /// <summary>
      /// Null in these nullable fields means "not given". DoWork and validation pass the fields,
      /// not the properties, so the server can tell unset values apart from explicit zeros or
      /// false.
      /// </summary>
      private bool? _cpuExpandableReservation;
      private long? _cpuLimitMhz;
      private long? _cpuReservationMhz;
      private SharesLevel? _cpuSharesLevel;
      private bool? _memExpandableReservation;
      private long? _memLimitMB;
      private long? _memReservationMB;
      private SharesLevel? _memSharesLevel;
      private string _name;
      private int? _numCpuShares;
      private int? _numMemShares;
      /// <summary>
      /// Starts as DefaultContainerValue.Instance rather than null, so omitting Location does not
      /// trip the null check in validation.
      /// </summary>
      private VIContainer _location = DefaultContainerValue.Instance;
      private VApp _vApp;
      private VMHost _vmHost;
      private Datastore _datastore;
      /// <summary>
      /// These flags record which unit the caller used. MB and GB write the same backing field, so
      /// the flags are the only way to detect both being given.
      /// </summary>
      private bool _memLimitMBSpecified;
      private bool _memLimitGBSpecified;
      private bool _memReservationMBSpecified;
      private bool _memReservationGBSpecified;
      private VIServer[] _server;
      private SwitchParameter _runAsync;

      #endregion
      #region Constructors

      public NewVApp()
      {
         // The four memory unit properties write to two shared fields and set the Specified flags
         // as a side effect, so the backup helper is told to skip them.
         _parameterBackupHelper.SetPropertySkipList(
            "MemLimitMB", "MemLimitGB",
            "MemReservationMB", "MemReservationGB");
      }

      #endregion

      #region Parameters

      /// <summary>
      /// <para type="description">Specifies the container, such as a cluster or a resource pool, on which to create a vApp.</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew,
                 Mandatory = false, ValueFromPipeline = true)]
      [Parameter(ParameterSetName = ParamSetClone)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new[] { typeof(ResourcePool), typeof(VApp), typeof(VMHost), typeof(Cluster) },
                                 Critical = true)]
      [ProviderContext(SearchUp = false)]
      public VIContainer Location
      {
         get { return _location; }
         set { _location = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the name of the vApp to create.</para>
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ParameterSetName = ParamSetNew)]
      [Parameter(Position = 0, ParameterSetName = ParamSetClone)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// <para type="description">Determines whether the vApp can grow if the cpu reservation is insufficient. This property applies when the CpuReservationMhz property is specified. The default is $true.</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      public bool CpuExpandableReservation
      {
         // These getters turn "not given" into false, 0 or the enum default only for reading. They
         // never feed the value sent to the server.
         get { return _cpuExpandableReservation ?? false; }
         set { _cpuExpandableReservation = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the maximum CPU capacity, in MHz, the vApp can consume. This property applies when the CpuReservationMhz property is specified. The default is $null (number of MHz equal to CPU frequency multiplied by CPU thread count).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, long.MaxValue)]
      public long CpuLimitMhz
      {
         get { return _cpuLimitMhz ?? 0; }
         set { _cpuLimitMhz = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the minimum guaranteed CPU capacity, in MHz, the vApp can consume if the account has the CPU resources available. The default is $null (0 MHz).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, long.MaxValue)]
      public long CpuReservationMhz
      {
         get { return _cpuReservationMhz ?? 0; }
         set { _cpuReservationMhz = value;  }
      }

      /// <summary>
      /// <para type="description">Specifies the CPU shares level. Valid values are Low, Normal, High, or Custom. If you set this property to Custom, you must specify the NumCpuShares property. The default is $null (Normal).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      public SharesLevel CpuSharesLevel
      {
         get { return _cpuSharesLevel ?? default(SharesLevel); }
         set { _cpuSharesLevel = value; }
      }

      /// <summary>
      /// <para type="description">Determines whether the vApp can grow if the memory reservation is insufficient. This property applies when the MemReservationMB property is specified. The default is $true.</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      public bool MemExpandableReservation
      {
         get { return _memExpandableReservation ?? false; }
         set { _memExpandableReservation = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the maximum memory capacity, in megabytes, the vApp can consume. This property applies when the MemReservationMB property is specified. The default is $null (unlimited).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, long.MaxValue)]
      public long MemLimitMB
      {
         get { return _memLimitMB ?? 0; }
         set
         {
            _memLimitMBSpecified = true;
            _memLimitMB = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the maximum memory capacity, in gigabytes, the vApp can consume. This property applies when the MemReservationGB property is specified. The default is $null (unlimited).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, 9007199254740991L)]
      public decimal MemLimitGB 
      {
         get
         {
            // A negative MB value is returned unchanged in both units, so -1 MB reads back as -1
            // GB.
            return MemLimitMB < 0 ? MemLimitMB : UnitConverter.ConvertMBToGB(MemLimitMB);
         }
         set
         {
            _memLimitGBSpecified = true;
            // This writes the MB field, so whichever of MemLimitMB or MemLimitGB binds last wins.
            // Giving both is rejected during validation through the Specified flags.
            _memLimitMB = value < 0 ? Convert.ToInt64(value) : UnitConverter.ConvertGBToMB(value);
         }
      }

      /// <summary>
      /// <para type="description">Specifies the minimum guaranteed memory capacity, in megabytes, the account can consume, if the account has the memory resources available. The default is $null (0 MB).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, long.MaxValue)]
      public long MemReservationMB
      {
         get { return _memReservationMB ?? 0; }
         set
         {
            _memReservationMBSpecified = true;
            _memReservationMB = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the minimum guaranteed memory capacity, in gigabytes, the account can consume, if the account has the memory resources available. The default is $null (0 MB).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, 9007199254740991L)]
      public decimal MemReservationGB
      {
         // This is always derived from the MB field. There is no separate GB storage.
         get { return UnitConverter.ConvertMBToGB(MemReservationMB); }
         set
         {
            _memReservationGBSpecified = true;
            _memReservationMB = UnitConverter.ConvertGBToMB(value);
         }
      }

      /// <summary>
      /// <para type="description">Specifies the memory shares level. Valid values are Low, Normal, High, and Custom. If you set this property to Custom, you must specify the NumMemShares property. The default is $null (Normal).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      public SharesLevel MemSharesLevel
      {
         get { return _memSharesLevel ?? default(SharesLevel); }
         set { _memSharesLevel = value; }
      }
      
      /// <summary>
      /// <para type="description">Specifies the CPU shares for this vApp in relation to the parent's total. Shares are used to determine relative CPU allocation under resource contention conditions. This parameter is valid only when the CpuSharesLevel property is Custom. The default is $null (1000).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, 1000000)]
      public int NumCpuShares
      {
         get { return _numCpuShares ?? 0; }
         set { _numCpuShares = value; }
      }
      
      /// <summary>
      /// <para type="description">Specifies the memory shares for this vApp in relation to the parent's total. Shares are used to determine relative memory allocation under resource contention conditions. This parameter is valid only when the MemSharesLevel property is Custom. The default is $null (81920).</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetNew)]
      [ValidateRange(0, 4000000)]
      public int NumMemShares
      {
         get { return _numMemShares ?? 0; }
         set { _numMemShares = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the vApp.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true, ParameterSetName = ParamSetClone)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new[] { typeof(VApp) }, Critical = true)]
      [ProviderContext(SearchUp = false)]
      public VApp VApp
      {
         get { return _vApp; }
         set { _vApp = value; }
      }

      /// <summary>
      /// <para type="description">Specifies the virtual machine host to run the vApp. Must be a stand-alone virtual machine host, or part of a cluster or another virtual machine host.</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetClone)]
      [ObnArgumentTransformation(new[] { typeof(VMHost) })]
      [ProviderContext(SearchUp = false)]
      public VMHost VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      
      /// <summary>
      /// <para type="description">Specifies the datastore that stores the vApp files. Must be an existing datastore. If not specified, this cmdlet selects one automatically.</para>
      /// </summary>
      [Parameter(ParameterSetName = ParamSetClone)]
      [ObnArgumentTransformation(new[] { typeof(Datastore) }, Critical = true)]
      [ProviderContext(SearchUp = false)]
      public Datastore Datastore
      {
         get { return _datastore; }
         set { _datastore = value; }
      }

        /// <summary>
        /// <para type = "description" > Specifies the vCenter Server system on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer.</para>
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         // A null Server is passed through here, and the base class then picks the connections.
         get { return GetConnectionListFromParameter(Server); }
      }
      /// <summary>
      /// <para type="description">If specified, the cmdlet returns immediately, but does not wait for the task to complete. The cmdlet will pass a System.Threading.Tasks.Task object as a parameter to the caller. More info at http://go.microsoft.com/fwlink/?LinkID=293027.</para>
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync
      {
         get { return _runAsync; }
         set { _runAsync = value; }
      }

      protected override bool ShouldRunAsync
      {
         get
         {
            // Only the clone branch of DoWork passes this flag on. The new branch never receives
            // it.
            return _runAsync.IsPresent;
         }
      }

      #endregion

      #region Cmdlet Implementation

      /// <summary>
      /// Determines whether the specified parameter set is specified on the pipeline by checking whether the VImObject is specified.
      /// </summary>
      /// <param name="moList">Gets the values for the while processing the records.</param>
      /// <param name="parameterName">out Name of the parameter.</param>
      /// <param name="isServerParameterObnOnly">out IsServerParameterObnOnly returns true if only the server had FromObn attribute.</param>
      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
      out string parameterName, out bool isServerParameterObnOnly)
      {
          // Picks the object the base class resolves on each server: Location when creating, VApp
          // when copying. DoWork receives it as moList[0].
          if (ParameterSetName == ParamSetNew) // new
          {
              moList = new[] { Location.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>() };
              parameterName = "Location";
              isServerParameterObnOnly = true;
          }
          else // clone
          {
              moList = new[] { VApp.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>() };
              parameterName = "VApp";
              isServerParameterObnOnly = true;
          }
      }

      /// <summary>
      /// Validates if there are no errors in the parameter list, if any error occurred in validating the parameters, return false.
      /// </summary>
      /// <returns>Returns false, if there was an error validating the parameters.</returns>
      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Each memory setting can be given in MB or GB but not both, because both forms write the
         // same field.
         SharedParameterHelper.TryValidateUnits(
            _memLimitMBSpecified, "MemLimitMB",
            _memLimitGBSpecified, "MemLimitGB");

         SharedParameterHelper.TryValidateUnits(
            _memReservationMBSpecified, "MemReservationMB",
            _memReservationGBSpecified, "MemReservationGB");

         // Only the "new" set requires a location. A copy can be placed without one.
         if (ParameterSetName == ParamSetNew && _location == null)
         {
            throw new InvalidArgument("Core_NewVApp_TryValidateParameterList_OnProcessRecord_LocationNotSpecified");
         }

         // Any non-null location, including the default value, must be a valid parent container
         // for a resource pool.
         if (_location != null)
         {
            SharedParameterHelper
               .TryValidateResourcePoolParentContainer(_location.ConvertToVersion<VIContainerInterop>());
         }

         // Passes the raw nullable fields so that checks such as Custom levels needing share
         // counts can tell unset values from zero.
         SharedParameterHelper.TryValidateResourcePoolParameters(
            _cpuSharesLevel, _numCpuShares, _memSharesLevel, _numMemShares,
            _cpuReservationMhz, _cpuLimitMhz, _memReservationMB, _memLimitMB);

        // Validation failures surface as exceptions thrown above, so reaching this line always
        // means success.
        return true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return new Type[] { typeof(VApp), typeof(ResourcePool) };
         }
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
      {
         List<TaskInterop> ret = new List<TaskInterop>();

         try
         {
            // If the prompt is declined, no task is started and an empty list is returned for this
            // server.
            if (ShouldProcess(ResourceHelper.ResourceService.GetString("Core_NewVApp_DoWork_ActionMessage"),
                              GetSpecifiedParameters(),
                              ResourceHelper.ResourceService.GetString("Core_NewVApp_DoWork_ActionCaption")))
            {
               TaskInterop result;
               if (ParameterSetName == ParamSetNew) // new
               {
                  // moList[0] is the Location resolved for this server's connection. The nullable
                  // settings are forwarded so that unset ones stay unset.
                  result = client.VappService.NewVApp((VIContainerInterop)moList[0], _name, 
                                                       _numCpuShares, _cpuReservationMhz, 
                                                       _cpuExpandableReservation, _cpuLimitMhz, 
                                                       _cpuSharesLevel, _numMemShares, 
                                                       _memReservationMB, _memExpandableReservation, 
                                                       _memLimitMB, _memSharesLevel);
               }
               else // clone
               {
                   // moList[0] is the source vApp resolved for this connection. The target
                   // location, host and datastore come from the fields and not from moList.
                   result = client.VappService.CopyVApp((VAppInterop)moList[0], 
                                                         _name, 
                                                         _location.ConvertToVersion<VIContainerInterop>(),
                                                         _vmHost.ConvertToVersion<VMHostInterop>(),
                                                         _datastore.ConvertToVersion<DatastoreInterop>(),
                                                         ShouldRunAsync);
               }

               ret.Add(result);
            }
         }
         catch (VimException ex)
         {
            // When HandleError does not throw, the error has already been written as
            // non-terminating, and ret stays empty for this server.
            HandleError(ex);
         }

         return ret;
      }

      /// <summary>
      /// Applies the same error rules both in DoWork and as the callback during EndProcessing. A
      /// missing Location object stops the whole pipeline. An invalid name is rethrown as is. Any
      /// other VimException is reported as non-terminating, and the method returns true.
      /// </summary>
      private bool HandleError(VimException ex)
      {
         if (_location != null && ex is ManagedObjectNotFound &&
             ((ManagedObjectNotFound)ex).Obj == _location.Id)
         {
            throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(ex);
         }

         if (ex is InvalidName)
         {
            throw ex;
         }

         _messageHelper.WriteNonTerminatingError(ex);
         return true;
      }

      protected override void EndProcessingErrorHandled()
      {
         // Routes errors raised while the base class finishes through HandleError. The pop in
         // finally keeps the callback stack balanced even when the base call throws.
         CoreServiceFactory.CoreService.ErrorService.PushCallback(new CustomErrorCallback(HandleError));
         try
         {
            base.EndProcessingErrorHandled();
         }
         finally
         {
            CoreServiceFactory.CoreService.ErrorService.PopCallback();
         }
      }

      /// <summary>
      /// Builds the detail text shown by ShouldProcess. In the "new" set it lists only the values
      /// the caller actually gave, checked through HasValue. Location, VMHost and Server are never
      /// listed.
      /// </summary>
      private string GetSpecifiedParameters()
      {
         StringBuilder sb = new StringBuilder();

         if (ParameterSetName == ParamSetNew)
         {
            // Name is mandatory in this set, so it is always listed.
            sb.AppendFormat("{0}: {1}", "Name", _name);
            if (_cpuExpandableReservation.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "CpuExpandableReservation", _cpuExpandableReservation.Value);
            }
            if (_cpuLimitMhz.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "CpuLimitMhz", _cpuLimitMhz.Value);
            }
            if (_cpuReservationMhz.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "CpuReservationMhz", _cpuReservationMhz.Value);
            }
            if (_cpuSharesLevel.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "CpuSharesLevel", _cpuSharesLevel.Value);
            }
            if (_memExpandableReservation.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "MemExpandableReservation", _memExpandableReservation.Value);
            }
            if (_memLimitMB.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "MemLimitMB", _memLimitMB.Value);
            }
            if (_memReservationMB.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "MemReservationMB", _memReservationMB.Value);
            }
            if (_memSharesLevel.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "MemSharesLevel", _memSharesLevel.Value);
            }
            if (_numCpuShares.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "NumCpuShares", _numCpuShares.Value);
            }
            if (_numMemShares.HasValue)
            {
               sb.AppendFormat("{0}: {1}", "NumMemShares", _numMemShares.Value);
            }
         }
         else
         {
               // The clone branch reads _vApp.Name, so VApp must be bound by the time
               // ShouldProcess runs.
               sb.AppendFormat("{0}: {1}", "VApp", _vApp.Name);
               if (_datastore != null)
               {
                  sb.AppendFormat("{0}: {1}", "Datastore", _datastore.Name);
               }
         }

         return sb.ToString();
      }
      #endregion
   }
}
