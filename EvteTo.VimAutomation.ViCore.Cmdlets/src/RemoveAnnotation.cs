using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using System;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
    /// <summary>
    /// <para type="synopsis">Deletes a Custom Field definition. This definition will be removed from all Managed Objects on the specified vCenter Servers.</para>
    ///
    /// <para type="description">The Remove-CustomAttribute cmdlet deletes a custom field from the vCenter Server database.
    /// This definition will be removed from all managed objects on that vCenter Server.
    /// </para>
    /// </summary>
    /// <input>
    /// <item><description><see cref="CustomAttribute"/></description></item>
    /// </input>
    /// <example>
    /// <code>PS C:\> Get-CustomAttribute -Name "Department" | Remove-CustomAttribute </code>
    /// <para>Removes the custom attribute with the name "Department" from all vCenter Servers to which PowerCLI is currently connected.</para>
    /// </example>

    [Cmdlet(VerbsCommon.Remove, "CustomAttribute", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    public class RemoveAnnotation : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
    {
        #region Parameters

        /// <summary>
        /// <para type="description">The CustomAttribute object to remove from vCenter Server.</para>
        /// </summary>
        /// <example>
        /// <code>PS C:\> Get-CustomAttribute -Name "Department" | Remove-CustomAttribute </code>
        /// <para>In this example the Get-CustomAttribute cmdlet retrieves the CustomAttribute object named "Department" and pipes it to the Remove-CustomAttribute cmdlet, which deletes the CustomAttribute object.</para>
        /// </example>
        [Parameter(Position = 0, ValueFromPipeline = true)]
        [ViParameter(Mandatory = true)]
        [ObnArgumentTransformation(typeof(CustomAttribute))]
        public CustomAttribute[] CustomAttribute
        {
            get;
            set;
        }

        /// <summary>
        /// The parameter name given here is "Annotation", not the public name CustomAttribute. The
        /// base class uses this name, so changing it changes how errors and lookups refer to the
        /// parameter.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(CustomAttribute);
            parameterName = "Annotation";
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// <para type="description">Specifies the vCenter Servers on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of Connect-VIServer.</para>
        /// </summary>
        [Parameter]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public VIServer[] Server { get; set; }

        /// <summary>
        /// These are the inventory types that custom attributes can be attached to. The base class
        /// treats them as the objects affected by a removal.
        /// </summary>
        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return new[]
                {
                    typeof(VirtualMachine),
                    typeof(ResourcePool),
                    typeof(Folder),
                    typeof(VMHost),
                    typeof(Cluster),
                    typeof(Datacenter),
                };
            }
        }

        protected override System.Collections.Generic.List<TaskInterop> DoWork(VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            string actionCaption = Strings.Core_RemoveAnnotation_DoWork_ActionCaption;
            string actionMessage;
            // Each definition is confirmed on its own, and the message shows its name and target
            // type. Declining one definition does not skip the others.
            foreach (CustomAttributeInterop customAttributeInterop in moList)
            {
                actionMessage = string.Format(Strings.Core_RemoveAnnotation_DoWork_ActionMessage, customAttributeInterop.Name, customAttributeInterop.TargetType);
                if (ShouldProcess(actionMessage, actionMessage, actionCaption))
                {
                    try
                    {
                        // Removing the definition from the server also removes its values from
                        // every object that carries it. ConfirmImpact is High for this reason.
                        client.InventoryService.RemoveAnnotation(customAttributeInterop);
                    }
                    catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex)
                    {
                        _messageHelper.WriteNonTerminatingError(ex);
                    }
                }
            }

            // The removal is not returned as a task. The list is empty only so that it matches the
            // signature of the base method.
            return new System.Collections.Generic.List<TaskInterop>();
        }

        #endregion
    }
}
