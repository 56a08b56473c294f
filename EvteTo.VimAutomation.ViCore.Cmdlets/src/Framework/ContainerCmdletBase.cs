/*
 * Base for cmdlets that act on container locations, with Name, Id, NoRecursion and Server
 * parameters split into the Default and ById parameter sets. On each record, validation first
 * drops null Server entries, writing a non-terminating error for each one. It then keeps only the
 * containers whose type appears in ValidLocationTypes, and throws a terminating error if none are
 * left. The surviving containers become the object list under the parameter name "Location". At
 * end of processing, Id entries that parse as GUIDs are removed from Id, and the remaining ids and
 * names are reported if the server did not return them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
    /// <summary>
    /// Base cmdlet for cmdlets operating on the container resources in vSphere.
    /// </summary>
    public abstract class ContainerCmdletBase : BaseCmdlet
    {
        #region Constants

        /// <summary>
        /// Default parameter set name. 
        /// </summary>
        protected const string DEFAULT_PARAMETER_SET = "Default";

        /// <summary>
        /// Id parameter set name. 
        /// </summary>
        protected const string ID_PARAMETER_SET = "ById";

        #endregion

        #region Parameters

        protected string[] _name;
        /// <summary>
        /// Optional and positional, in the Default set only; empty arrays are rejected.
        /// </summary>
        [Parameter(Mandatory = false,
                   Position = 0,
                   ParameterSetName = DEFAULT_PARAMETER_SET)]
        [ValidateNotNullOrEmpty]
        public virtual string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        protected string[] _id;
        /// <summary>
        /// Mandatory through ViParameter in the ById set, so it cannot be combined with Name or
        /// NoRecursion.
        /// </summary>
        [Parameter(ParameterSetName = ID_PARAMETER_SET)]
        [ViParameter(Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public virtual string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        protected bool _noRecursion;
        [Parameter(ParameterSetName = DEFAULT_PARAMETER_SET)]
        public virtual SwitchParameter NoRecursion
        {
            get { return _noRecursion; }
            set { _noRecursion = value; }
        }

        protected VIServer[] _server;
        [Parameter]
        [ObnArgumentTransformation(new Type[] { typeof(VIServer) }, Critical = true)]
        public virtual VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        #region Overrides

        public override List<VIConnection> ConnectionListFromParameter
        {
            get
            {
                // The connections are taken from the Server parameter as it stands after
                // validation has removed null entries.
                return GetConnectionListFromParameter(Server);
            }
        }

        protected override Type[] AffectedObjectTypes
        {
            get { return null; }
        }

        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // No tasks are started at this level, so null is returned.
            return null;
        }

        /// <summary>
        /// Rewrites _server and _containers in place and returns true whenever it does not throw.
        /// </summary>
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            if (_server != null && _server.Length > 0)
            {
               var serverList = new List<VIServerInterop>();
               // Entries that come out of the conversion as null are reported and skipped, not
               // passed on.
               var onlyExisting = MoHelper.ConvertToVersion<VIServerInterop>(_server);
                foreach(var item in onlyExisting)
                {
                   if (item != null)
                   {
                      serverList.Add(item);
                   }
                   else
				       {
					        _messageHelper.WriteNonTerminatingError(
                           ExceptionHelper.CreateClientSideException(
                              "Core_ContainerCmdletBase_TryValidateParameterList_ServerNullElement",
                              ErrorCategory.InvalidArgument,
                              _server,
                              exceptionType: typeof(VimException),
                              resourceService: ResourceHelper.ResourceService,
                              args: new object[] {MyInvocation.MyCommand.Name}
                              ));
				       }

                
                }

            // If every entry was null, _server becomes an empty array, not null.
            _server = serverList.ToArray();
            }

            if (_containers != null && _containers.Length > 0)
            {
               var allLocations = MoHelper.ConvertToVersion<VIContainerInterop>(_containers);
                // Each invalid location has already produced its own non-terminating error inside
                // GetValidLocations.
                var validLocations = GetValidLocations(allLocations);
                if (validLocations.Length > 0)
                {
                    _containers = validLocations;
                }
                else
                {
                  // For example, with two locations where both are invalid, two non-terminating
                  // errors are written and then this terminating error is thrown. With one valid
                  // location out of two, one error is written and _containers keeps the valid one.
                  throw ExceptionHelper.MakeDistributedTerminatingError<VimException>(
                     ExceptionHelper.CreateClientSideException(
                        "Core_ContainerCmdletBase_TryValidateParameterList_AllLocationsAreInvalid",
                        ErrorCategory.InvalidArgument,
                        _containers,
                        exceptionType: typeof(VimException),
                        resourceService: ResourceHelper.ResourceService,
                        args: new object[]
                        {
                           MyInvocation.MyCommand.Name
                        }));
                }
            }
            else
            {
                // A null or empty container array is normalized to null, so the object list built
                // from it also comes out null.
                _containers = null;
            }
            
            return true;
        }

        protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // The null-conditional keeps moList null instead of throwing when the conversion
            // yields null.
            moList = MoHelper.ConvertToVersion<VIContainerInterop>(_containers)?.ToArray();
            parameterName = "Location";
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Keeps the locations that IsInventoryLocationValid accepts for ValidLocationTypes, in
        /// their input order. Returns an empty array when the input is null.
        /// </summary>
        private VIContainerInterop[] GetValidLocations(IEnumerable<VIContainerInterop> locationList)
        {
            var validLocations = new List<VIContainerInterop>();
            if (locationList != null)
            {
               var converted = MoHelper.ConvertToVersion<VIContainerInterop>(locationList);
               foreach (var item in converted)
               {
                     if (SharedParameterHelper.IsInventoryLocationValid(item, ValidLocationTypes))
                     {
                        validLocations.Add(item);
                     }
                     else
                     {
                        // A null item is still reported, with no connection id and an empty type
                        // name in the message.
                        var ex = ExceptionHelper.CreateClientSideException(
                           "Core_ContainerCmdletBase_GetValidLocations_InvalidLocation",
                           ErrorCategory.InvalidArgument,
                           item,
                           exceptionType: typeof(VimException),
                           resourceService: ResourceHelper.ResourceService,
                           connectionId: item?.Client.ConnectionId,
                           args: new object[]
                           {
                              item != null ? item.GetType().Name : String.Empty,
                              MyInvocation.MyCommand.Name
                           });
                        _messageHelper.WriteNonTerminatingError(ex);
                     }
               }
            }
            
            return validLocations.ToArray();
        }

        /// <summary>
        /// Supplied by each subclass; it decides which container types count as valid locations.
        /// </summary>
        protected abstract IEnumerable<Type> ValidLocationTypes { get; }

        /// <summary>
        /// Starts as the default container instance, not null, until the parameter is bound or
        /// validation replaces it.
        /// </summary>
        protected VIContainer[] _containers = DefaultContainerValue.ArrayInstance;
        #endregion

        #region End-region methods

        /// <summary>
        /// Extracts the persistent Ids from the input ids and reports the names and ids that were not found.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            // Called for its effect on Id: afterwards Id holds only the non-GUID entries, so the
            // not-found report below checks just those.
            ExtractPersistentId();

            // Determine and report which names were not returned by the server
            _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
            // Names are reported only if the server did not return them, alongside the Id check
            // above.
            _outputHelper.ReportErrorIfNotFound(Name);

            base.EndProcessingErrorHandled();
        }
        /// <summary>
        /// Splits Id into GUID and non-GUID strings and returns the GUIDs. For example, Id =
        /// {"0f8fad5b-d9cb-469f-a165-70867728950e", "vm-42"} returns the first entry and leaves Id
        /// as {"vm-42"}.
        /// </summary>
        protected string[] ExtractPersistentId()
        {
            // Extract array of ids from input
            var idList = new List<string>();
            var nonIdList = new List<string>();
            // When Id is null, Id is left untouched and an empty array is returned.
            if (Id != null)
            {
                foreach (var item in Id)
                {
                    Guid id;
                    if (Guid.TryParse(item, out id))
                    {
                        idList.Add(item);
                    }
                    else
                    {
                        nonIdList.Add(item);
                    }
                }
                // Assigned through the virtual property, so an override of Id receives the
                // narrowed list.
                Id = nonIdList.ToArray();
            }
            return idList.ToArray();
        }

        #endregion
    }
}
