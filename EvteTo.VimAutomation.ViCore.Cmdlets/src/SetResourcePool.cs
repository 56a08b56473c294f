/*
 * Updates one or more existing resource pools with the CPU, memory, share and name settings the
 * caller supplied, and passes any setting the caller left out as null. Each setting is held in a
 * nullable field, so an unset parameter stays null while the public getters report the type's
 * default instead. Validation runs per record before DoWork. It checks the MB and GB forms of each
 * memory setting as pairs, caps the name length, and sends the full set of raw values to a shared
 * resource-pool check. DoWork asks for one confirmation covering all pools, then updates each pool
 * in turn and writes the returned pool to the pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Text;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Sets the properties of a resource pool.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, Utils.Cmdlets.ResourcePool, SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class SetResourcePool : BaseCmdlet
   {
      /// <summary>
      /// Longest accepted value for Name; a longer name fails validation, and this limit is passed
      /// into the error message.
      /// </summary>
      private const int NAME_MAX_LENGTH = 80;

      /// <summary>
      /// Null means "not specified" for each of these settings; only non-null values are listed in
      /// the confirmation text, and all of them are passed as they are to UpdateResourcePool.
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
      /// Set by the MB and GB memory setters so validation can tell which unit forms the caller
      /// used, since both forms of a setting write the same backing field.
      /// </summary>
      private bool _memLimitMBSpecified;
      private bool _memLimitGBSpecified;
      private bool _memReservationMBSpecified;
      private bool _memReservationGBSpecified;

      /// <summary>
      /// Starts as DefaultResourcePoolValue.ArrayInstance rather than null until the parameter is
      /// bound.
      /// </summary>
      private ResourcePool[] _resourcePools = DefaultResourcePoolValue.ArrayInstance;

      public SetResourcePool()
      {
         // Registers the four memory parameters with the parameter backup helper's skip list;
         // these are the parameters whose MB and GB forms share backing fields through unit
         // conversion.
         _parameterBackupHelper.SetPropertySkipList(new[]
            {
               Params.MemLimitMB,
               Params.MemLimitGB,
               Params.MemReservationMB,
               Params.MemReservationGB
            });
      }

      /// <summary>
      /// Return reference to the Resourcepool object.
      /// </summary>
      [Parameter(ValueFromPipeline = true, Position = 0)]
      [ObnArgumentTransformation(typeof(ResourcePool))]
      [ProviderContext(SearchUp = false)]
      [ViParameter(Mandatory = true)]
      public ResourcePool[] ResourcePool
      {
         get { return _resourcePools; }
         set { _resourcePools = value; }
      }

      /// <summary>
      /// Name for the specified resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateNotNullOrEmpty]
      public string Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Flag whether the CPU reservation on this resource pool will be expandable
      /// from resource pools above it.
      /// </summary>
      [Parameter(Mandatory = false)]
      public bool CpuExpandableReservation
      {
         // Returns false when the parameter was never set, because the nullable field is unwrapped
         // with its default; the other getters work the same way and return zero or the default
         // shares level.
         get { return _cpuExpandableReservation.GetValueOrDefault(); }
         set { _cpuExpandableReservation = value; }
      }

      /// <summary>
      /// Maximum amount of CPU in MHz configured for this resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(-1L, Int64.MaxValue)]
      public Int64 CpuLimitMhz
      {
         get { return _cpuLimitMhz.GetValueOrDefault(); }
         set { _cpuLimitMhz = value; }
      }

      /// <summary>
      /// Amount of CPU in MHz dedicated to this resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(0L, Int64.MaxValue)]
      public Int64 CpuReservationMhz
      {
         get { return _cpuReservationMhz.GetValueOrDefault(); }
         set { _cpuReservationMhz = value; }
      }

      /// <summary>
      /// Amount of shares granted in relation to the sum of all shares of child resource pools
      /// and virtual machines in the next higher resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      public SharesLevel CpuSharesLevel
      {
         get { return _cpuSharesLevel.GetValueOrDefault(); }
         set { _cpuSharesLevel = value; }
      }

      /// <summary>
      /// Flag whether the memory reservation on this resource pool will be expandable
      /// from resource pools above it.
      /// </summary>
      [Parameter(Mandatory = false)]
      public bool MemExpandableReservation
      {
         get { return _memExpandableReservation.GetValueOrDefault(); }
         set { _memExpandableReservation = value; }
      }

      /// <summary>
      /// Maximum amount of memory in MB configured for this resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(-1L, Int64.MaxValue)]
      public Int64 MemLimitMB
      {
         get
         {
            return _memLimitMB.GetValueOrDefault();
         } 
         set
         {
            _memLimitMBSpecified = true;
            _memLimitMB = value;
         }
      }

      /// <summary>
      /// Maximum amount of memory in GB configured for this resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(-1, 9007199254740991L)]
      public decimal MemLimitGB
      {
         // Reports the stored MB limit in GB; a negative limit is returned unchanged, so a stored
         // -1 MB reads back as -1 rather than being converted.
         get { return MemLimitMB < 0 ? MemLimitMB : UnitConverter.ConvertMBToGB(MemLimitMB); }
         set
         {
            _memLimitGBSpecified = true;
            // Negative values, which the range limits to -1, are stored directly as that many MB
            // and skip the GB-to-MB conversion; for example, -1 GB is stored as -1 MB.
            if (value < 0)
            {
                // use custom conversion since to avoid loss of sign when value is too small
                _memLimitMB = Convert.ToInt64(value);
                return;
            }
            // Non-negative GB values overwrite the same _memLimitMB field that the MB parameter
            // uses, so both forms end up as one MB value sent to the server.
            _memLimitMB = UnitConverter.ConvertGBToMB(value);
         }
      }

      /// <summary>
      /// Amount of memory in MB dedicated to this resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(0L, Int64.MaxValue)]
      public Int64 MemReservationMB
      {
         get { return _memReservationMB.GetValueOrDefault(); }
         set
         {
            _memReservationMBSpecified = true;
            _memReservationMB = value;
         }
      }

      /// <summary>
      /// Amount of memory in GB dedicated to this resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(0, 9007199254740991L)]
      public decimal MemReservationGB
      {
         // Unlike MemLimitGB, this getter has no negative case, since the reservation range starts
         // at 0.
         get { return UnitConverter.ConvertMBToGB(MemReservationMB); }
         set
         {
            _memReservationGBSpecified = true;
            // Like MemLimitGB, this setter writes the shared MB field, so the stored value is
            // whatever the last-bound form supplied; the specified flags are what let validation
            // see that both forms were given.
            _memReservationMB = UnitConverter.ConvertGBToMB(value);
         }
      }

      /// <summary>
      /// Amount of shares granted in relation to the sum of all shares of child resource pools
      /// and virtual machines in the next higher resource pool.
      /// </summary>
      [Parameter(Mandatory = false)]
      public SharesLevel MemSharesLevel
      {
         get { return _memSharesLevel.GetValueOrDefault(); }
         set { _memSharesLevel = value; }
      }

      /// <summary>
      /// Number of CPU-related shares available for child resource pools or virtual machines.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(0, 1000000)]
      public Int32 NumCpuShares
      {
         get { return _numCpuShares.GetValueOrDefault(); }
         set { _numCpuShares = value; }
      }

      /// <summary>
      /// Number of memory-related shares available for child resource pools or virtual machines.
      /// </summary>
      [Parameter(Mandatory = false)]
      [ValidateRange(0, 4000000)]
      public Int32 NumMemShares
      {
         get { return _numMemShares.GetValueOrDefault(); }
         set { _numMemShares = value; }
      }

      /// <summary>
      /// Specifies the VIServer object that represents the instance against which the command will be executed.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      public VIServer[] Server { get; set; }

      protected override bool TryValidateParameterListEx_OnProcessRecord()
      {
         // Each call receives the specified flag and the parameter name for both the MB and the GB
         // form of one memory setting, so the helper can check the pair together.
         SharedParameterHelper.TryValidateUnits(_memLimitMBSpecified, Params.MemLimitMB, _memLimitGBSpecified, Params.MemLimitGB);
         SharedParameterHelper.TryValidateUnits(_memReservationMBSpecified, Params.MemReservationMB, _memReservationGBSpecified, Params.MemReservationGB);
         // A null name means no rename was requested and is not checked; for example, an
         // 81-character name throws here and an 80-character name passes.
         if (_name != null && _name.Length > NAME_MAX_LENGTH)
         {
            throw ExceptionHelper.CreateClientSideException(
               Core.SetResourcePool_TryValidateParameterList_InvalidName,
               ErrorCategory.InvalidArgument,
               _name,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               null,
               NAME_MAX_LENGTH
               );
         }
         // Receives the raw nullable fields rather than the property getters, so the helper sees
         // which settings were left unset instead of their default values.
         SharedParameterHelper.TryValidateResourcePoolParameters(
            _cpuSharesLevel,
            _numCpuShares,
            _memSharesLevel,
            _numMemShares,
            _cpuReservationMhz,
            _cpuLimitMhz,
            _memReservationMB,
            _memLimitMB
            );
         return true;
      }
      
      protected override void GetMoListFromCmdletParameter(
         out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
         out string parameterName,
         out bool isServerParameterObnOnly
         )
      {
         // Hands the ResourcePool parameter values to the base class as the objects to act on,
         // under the ResourcePool parameter name.
         moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(ResourcePool);
         parameterName = Params.ResourcePool;
         isServerParameterObnOnly = true;
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return new[] { typeof(ResourcePool) }; }
      }

      protected override List<TaskInterop> DoWork(
         VIAutomation client,
         List<VIObjectCoreInterop> moList
         )
      {
         // One confirmation prompt covers every pool in the call, with the text from
         // GetSpecifiedParameters as its target; declining skips all updates and still returns an
         // empty task list.
         bool actionConfirmed = ShouldProcess(
            ResourceHelper.ResourceService.GetString(Core.SetResourcePool_DoWork_ActionMessage),
            GetSpecifiedParameters(),
            ResourceHelper.ResourceService.GetString(Core.SetResourcePool_DoWork_ActionCaption)
            );
         if (actionConfirmed)
         {
            // Iterates the pools held in the ResourcePool parameter field, not the moList
            // argument.
            foreach (ResourcePool resourcePool in _resourcePools)
            {
               ResourcePoolInterop resourcePoolInterop = (ResourcePoolInterop)resourcePool;
               try
               {
                  // Settings the caller left out are passed as null; the pool written to the
                  // pipeline is the one returned by the compute resource service.
                  ResourcePool updatedResourcePool = 
                     client.ComputeResourceService.UpdateResourcePool(
                        resourcePoolInterop,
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
                        _memSharesLevel
                        );
                  WriteObject(updatedResourcePool);
               }
               catch (VimException vimException)
               {
                  // Errors are written as non-terminating, so a failure on one pool does not stop
                  // the loop over the remaining pools.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
               catch (Exception e)
               {
                  // Any other exception is converted by the client's error service into a
                  // VimException, using the unknown-error message key, and is then reported the
                  // same way.
                  _messageHelper.WriteNonTerminatingError(
                     (VimException)client.ErrorService.ConvertRawServerException(Core.SetResourcePool_UnknownError, e));
               }
            }
         }
         // Updated pools are written directly, so no tasks are returned to the base class.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Builds the confirmation target text from the settings the caller supplied, with one
      /// "Parameter: value" entry per setting in a fixed order.
      /// </summary>
      private string GetSpecifiedParameters()
      {
         StringBuilder builder = new StringBuilder();
         // Name is appended unconditionally, so when no rename was requested it appears with an
         // empty value.
         builder.AppendFormat("{0}: {1}", Params.Name, _name);
         if (_cpuExpandableReservation != null)
         {
            builder.AppendFormat("{0}: {1}", Params.CpuExpandableReservation, _cpuExpandableReservation.Value);
         }
         if (_cpuLimitMhz != null)
         {
            builder.AppendFormat("{0}: {1}", Params.CpuLimitMhz, _cpuLimitMhz.Value);
         }
         if (_cpuReservationMhz != null)
         {
            builder.AppendFormat("{0}: {1}", Params.CpuReservationMhz, _cpuReservationMhz.Value);
         }
         if (_cpuSharesLevel != null)
         {
            builder.AppendFormat("{0}: {1}", Params.CpuSharesLevel, _cpuSharesLevel.Value);
         }
         if (_memExpandableReservation != null)
         {
            builder.AppendFormat("{0}: {1}", Params.MemExpandableReservation, _memExpandableReservation.Value);
         }
         // Memory values are listed in MB under the MB parameter names even when they were given
         // in GB, because both forms share these fields; for example, a MemLimitGB value shows as
         // MemLimitMB with its converted MB number.
         if (_memLimitMB != null)
         {
            builder.AppendFormat("{0}: {1}", Params.MemLimitMB, _memLimitMB.Value);
         }
         if (_memReservationMB != null)
         {
            builder.AppendFormat("{0}: {1}", Params.MemReservationMB, _memReservationMB.Value);
         }
         if (_memSharesLevel != null)
         {
            builder.AppendFormat("{0}: {1}", Params.MemSharesLevel, _memSharesLevel.Value);
         }
         if (_numCpuShares != null)
         {
            builder.AppendFormat("{0}: {1}", Params.NumCpuShares, _numCpuShares.Value);
         }
         if (_numMemShares != null)
         {
            builder.AppendFormat("{0}: {1}", Params.NumMemShares, _numMemShares.Value);
         }
         return builder.ToString();
      }
   }
}
