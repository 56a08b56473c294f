/*
 * Declares the Move-ResourcePool cmdlet, which takes resource pools and a destination that must be
 * a resource pool, vApp, host or cluster. It passes them to the shared base cmdlet through
 * overrides, and it has no move logic of its own. The destination is checked in its setter, at
 * binding time, rather than in a per-record validation override as Move-Folder does. Connections
 * come from the optional Server parameter.
 */
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using System;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
   [Cmdlet(VerbsCommon.Move, "ResourcePool", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
   public class MoveResourcePool : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet {
			#region Parameters
		[Parameter(Position=0,ValueFromPipeline=true)]
		[ViParameter(Mandatory=true)]
		[ObnArgumentTransformation(typeof(ResourcePool))]
		[Alias("Pool")]
		[ProviderContext(SearchUp = false)]
		public ResourcePool[] ResourcePool {
			get {
				return _resourcePools ;
			}
			set {
				_resourcePools = value ;
			}
		}

		[Parameter(Position = 1)]
		[ViParameter(Mandatory=true)]
		[Alias("Location")]
		[ObnArgumentTransformation(typeof(ResourcePool), typeof(VApp), typeof(VMHost), typeof(Cluster), Critical = true)]
		[ValidateNotNullOrEmpty]
		public VIContainer Destination {
			get {
				return _destination ;
			}
			set {
				// The check runs before the value is stored. A rejected container therefore throws
				// during parameter binding and never reaches _destination. ValidateNotNullOrEmpty
				// runs before the setter, so PowerShell binding does not pass null here.
				SharedParameterHelper.TryValidateResourcePoolParentContainer(value.ConvertToVersion<VIContainerInterop>());
				_destination = value;
			}
		}

		[Parameter]
		[ObnArgumentTransformation(typeof(VIServer),Critical=true)]
	   public VIServer[] Server
	   {
		  get
		  {
		     return _server ;
		  }
		  set 
		  {
		     _server = value ;
		  }
	   }
	   #endregion

		#region Constructors
		public MoveResourcePool ()
		{
			_opName = ResourceHelper.ResourceService.GetString("Core_MoveResourcePool_Ctor_OperationName");
		}			
		#endregion


		#region Overridden Methods
      /// <summary>
      /// Supplies the pools as interop objects under the parameter name "ResourcePool". The name
      /// must match the property, not its "Pool" alias.
      /// </summary>
      protected override void GetMoListFromCmdletParameter (out IList<VIObjectCoreInterop> moList,
                                                             out string parameterName, out bool isServerParameterObnOnly)
      {
		  moList = ResourcePool.ConvertToVersion<VIObjectCoreInterop>();
         parameterName = "ResourcePool";
         isServerParameterObnOnly = true;
      }

      protected override System.Type[ ] AffectedObjectTypes
      {
		  get {
		  return new System.Type[ ] { typeof(ResourcePool) } ;
		  }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get 
         {
            return GetConnectionListFromParameter(Server) ;   
         }   
      }
      #endregion

		#region Private members			
        /// <summary>
        /// Defaults to DefaultResourcePoolValue.ArrayInstance instead of null, like the other move
        /// cmdlets.
        /// </summary>
        private ResourcePool[] _resourcePools = DefaultResourcePoolValue.ArrayInstance;
		   private VIContainer _destination ;
         private VIServer[] _server ;
		#endregion	   
   }
}
