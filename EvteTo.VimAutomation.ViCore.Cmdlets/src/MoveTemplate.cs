/*
 * Declares the Move-Template cmdlet, which moves templates into a folder or datacenter by starting
 * one move task per template. Validation runs in two stages. At begin-processing, a destination
 * that is already an interop object is checked for existence on the server. On each record, a null
 * destination is rejected and the container kind is asserted. DoWork asks for confirmation for
 * each template, calls the VM service, and returns every task it started, whether or not -RunAsync
 * is set. Per-item failures become non-terminating errors.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    [Cmdlet(VerbsCommon.Move, "Template", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium)]
    public class MoveTemplate : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Parameters

        [ProviderContext(SearchUp=false,
            AcceptableType = typeof(Template))]
        [ViParameter(Mandatory = true)]
        [Parameter(Position = 1, ValueFromPipeline = true)]
        [ObnArgumentTransformation(typeof(Template))]
        public Template[] Template
        {
            get { return _template; }
            set
            {
                _template = value;
            }
        }

        /// <summary>
        /// Destination takes position 0 and Template takes position 1. Both accept pipeline input,
        /// so positional calls give the destination first.
        /// </summary>
        [ViParameter(Mandatory=true)]
        [ValidateNotNull]
        [Parameter(Position = 0, ValueFromPipeline = true)]
        [ObnArgumentTransformation(typeof(Folder), typeof(Datacenter))]
        [Alias("Location")]
        public VIContainer Destination
        {
            get { return _destination; }
            set
            {
                _destination = value;
            }
        }
        
        [Parameter]
        public SwitchParameter RunAsync
        {
            get { return _runAsync; }
            set { _runAsync = value; }
        }
        protected override bool ShouldRunAsync
        {
            get { return _runAsync; }
        }

        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }
        #endregion
        protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                             out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = Template.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>();
            parameterName = "Template";
            isServerParameterObnOnly = true;
        }

        /// <summary>
        /// Runs once before any record. Only a destination already bound as an interop object can
        /// be looked up here, because a name piped in with templates is resolved later, per record.
        /// The lookup's failure cause is thrown as is.
        /// </summary>
        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            base.TryValidateParameterList_OnBeginProcessing();
            Exception failCause;
            // Check if destination is an existing managed object (a name given beside piped templates is looked up with each record)
            if (_destination is EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop && !((EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop)_destination).Client.MoService.IsMoExisting(_destination.Id, out failCause))
            {
                throw failCause;
            }
        }

        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            base.TryValidateParameterListEx_OnProcessRecord();

            // Although the parameter is mandatory, the destination is re-checked on each record. A
            // missing one produces a distributed terminating error carrying an InvalidArgument
            // that names "Destination".
            if (_destination == null)
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.MakeDistributedTerminatingError<InvalidArgument>(
                    EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Core_MoveTemplate_TryValidateParameterList_OnProcessRecord_DestinationNotSpecified",
                                                       "Destination"));
            }

            // This is an assert rather than the Try-style check the folder cmdlet uses. A
            // destination of the wrong container kind stops processing of the record.
            SharedParameterHelper.AssertTemplateParentContainer(
                                        _destination.ConvertToVersion<VIContainerInterop>());

            return true;
        }

        protected override System.Type[] AffectedObjectTypes
        {
            get
            {
                // Returns null rather than a type list. Move-Folder and Move-ResourcePool name
                // their affected type here.
                return null;
            }
        }

        #region Overridden methods

        /// <summary>
        /// Every template that passes confirmation gets a task added to the list, regardless of
        /// RunAsync. No waiting happens in this method. Each element of moList is cast to
        /// TemplateInterop by the foreach.
        /// </summary>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            var taskList = new List<TaskInterop>();
            string opName = MyInvocation.MyCommand.Name;

            foreach (TemplateInterop subject in moList)
            {
                string msg = string.Format(Resources.Strings.Core_MoveTemplate_DoWork_ActionMessage, subject.Name);

                // The confirmation caption is the invoked command name from MyInvocation, not the
                // resource-based _opName set in the constructor.
                if (!ShouldProcess(msg, opName))
                {
                    continue;
                }
                try
                {
                    // Register task in the list of running tasks.
                    taskList.Add(client.VmService.MoveTemplate(subject, Destination.ConvertToVersion<VIContainerInterop>(), 
                                                               ShouldRunAsync)
                                );
                }
                catch (ManagedObjectNotFound exc)
                {
                    MessageHelper.WriteNonTerminatingError(exc);
                }
                catch (VimException vimException)
                {
                    _messageHelper.WriteNonTerminatingError(vimException);
                }
                catch (Exception e)
                {
                    // The connection id comes from the template's own client, not from the client
                    // passed into DoWork as in Move-Inventory.
                    MessageHelper.WriteNonTerminatingError(e, subject.Client.ConnectionId);
                }
            }
            return taskList;
        }
        #endregion

        #region Private members

        private Template[] _template = DefaultTemplateValue.ArrayInstance;
        private VIContainer _destination;
        private bool _runAsync;
        private VIServer[] _server;
        #endregion

        #region Constructor
        public MoveTemplate()
        {
            // The operation name is read from the generated Resources.Strings class, not through
            // ResourceHelper.ResourceService as the other move cmdlets do.
            _opName = Resources.Strings.Core_MoveTemplate_Ctor_OperationName;
        }
        #endregion
    }
}
