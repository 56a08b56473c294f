using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using System;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Deletes an existing datastore cluster from the vCenter Server inventory.</para>
    /// <para type="description">The Remove-DatastoreCluster cmdlet deletes a datastore cluster from the vCenter Server
    /// inventory.
    /// </para>
    /// </summary>
    /// <example>
    /// <code>PS C:\> Get-DatastoreCluster -Name Cluster1 | Remove-DatastoreCluster</code>
    /// <para>The command removes the datastore cluster with name "Cluster1" from the inventory.</para>
    /// </example>

    [Cmdlet(VerbsCommon.Remove, "DatastoreCluster", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    public class RemoveDatastoreCluster : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Parameters

        /// <summary>
        /// <para type="description">Specifies the datastore cluster from the vCenter Server inventory which you want to remove.</para>
        /// </summary>
        /// <example>
        /// <code>PS C:\> Get-DatastoreCluster -Name Cluster1 | Remove-DatastoreCluster</code>
        /// <para>Deletes the datastore cluster with name "Cluster1" from the inventory.</para>
        /// </example>
        [Parameter(ValueFromPipeline = true, Position = 0)]
        [ViParameter(Mandatory = true)]
        [ObnArgumentTransformation(typeof(DatastoreCluster))]
        public DatastoreCluster[] DatastoreCluster { get; set; }

        /// <summary>
        /// <para type="description">Specifies the vCenter Servers on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer.</para>
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer),Critical = true)]
        public VIServer[] Server { get; set; }

        /// <summary>
        /// Gets the connection list from the Server parameter
        /// </summary>
        public override System.Collections.Generic.List<VIConnection> ConnectionListFromParameter
        {
            // Server connections are taken only from the Server parameter. When the parameter is
            // omitted, the base helper decides which servers to use.
            get { return GetConnectionListFromParameter(Server); }
        }

        #endregion

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return new[]
                {
                    typeof (DatastoreCluster), 
                };
            }
        }

        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(DatastoreCluster);
            parameterName = "DatastoreCluster";
            // This flag is true, so the Server parameter is used only to resolve clusters given by
            // name. Cluster objects passed in keep their own connection.
            isServerParameterObnOnly = true;
        }

        protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            string actionCaption = Strings.Core_RemoveDatastoreCluster_DoWork_ActionCaption;
            string actionMessage = Strings.Core_RemoveDatastoreCluster_DoWork_ActionMessage;

            string message;
            foreach (DatastoreClusterInterop datastoreCluster in moList)
            {
                message = string.Format(actionMessage, datastoreCluster.Name);
                if (ShouldProcess(message, message, actionCaption))
                {
                    try
                    {
                        // Clusters are removed one at a time, each with its own confirmation. A
                        // failure is handed to the shared error service, and the loop goes on with
                        // the next cluster.
                        client.StorageService.RemoveDatastoreCluster(datastoreCluster);
                    }
                    catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                    {
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                    }
                }
            }

            // Unlike the other commands here, this one returns null and not an empty list. The
            // caller must therefore accept null for "no tasks".
            return null;
        }
    }
}
