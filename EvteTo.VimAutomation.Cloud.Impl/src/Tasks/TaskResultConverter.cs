/*
 * Turns a finished task into the object its caller should see: the reloaded entity on success, or
 * an exception built from the task's error otherwise. TryConvert resolves the client from the
 * task's Uid, then ConvertOnSuccess picks a lookup by operation name, and for power and deploy
 * operations also by the owner's media type, parsing the id out of the owner Href. A false result
 * means no conversion applies.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Tasks
{
    using Interop.V1;
    using Sdk.Types.V1;
    using Views;

    internal static class TaskResultConverter
    {
        /// <summary>
        /// Returns true when convertedResult holds the final value, which may be null for delete
        /// tasks or for power operations on an unhandled owner type; on false it stays null.
        /// </summary>
        internal static bool TryConvert(CITaskInterop task, Views.Task taskInfo, out object convertedResult)
        {
            convertedResult = null;
            // Resolved before the state check because both the success lookups and the error
            // exception need this client.
            var client = GetClientByObjectUid(task.Uid);

            if (task.State == TaskState.Success)
            {
                return ConvertOnSuccess(client, task, taskInfo, out convertedResult);
            }

            // A task that isn't Success but carries an error still converts, to an exception
            // object handed back as the result rather than thrown.
            if (taskInfo.Error != null)
            {
                convertedResult = ExceptionUtil.CreateCiException("CloudImpl_TaskResultConverter_TryConvert_ErrorResult", client.ConnectionId,
                    taskInfo.Error, null);
                return true;
            }

            // Neither successful nor carrying an error, so there is nothing to convert.
            return false;
        }

        private static bool ConvertOnSuccess(CIClientImpl client, CITaskInterop task, Views.Task taskInfo, out object convertedResult)
        {
            switch (taskInfo.OperationName)
            {
                case TaskOperationName.VdcCreateVdc:
                case TaskOperationName.VdcUpdateVdc:
                    {
                        // Parses the id from the owner Href under the vdc id type name and reloads
                        // the vdc through the client's vdc service.
                        var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, OrgVdcImpl.ApiTypeInfo.IdTypeName);
                        convertedResult = client.OrganizationVdcService.GetOrganizationVdc(new[] { id });
                        return true;
                    }
                case TaskOperationName.VdcDeleteVdc:
                case TaskOperationName.VdcDeleteTemplate:
                    {
                        // Deleted entities have nothing to reload, so the result is null but still
                        // counts as converted.
                        convertedResult = null;
                        return true;
                    }
                case TaskOperationName.VdcCaptureTemplate:
                case TaskOperationName.ImportSingletonTemplate:
                    {
                        var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, CIVAppTemplateImpl.ApiTypeInfo.IdTypeName);
                        convertedResult = client.VAppTemplateService.GetCloudVAppTemplateById(id);
                        return true;
                    }
                case TaskOperationName.ImportIntoExistingVapp:
                    {
                        var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, CIVAppImpl.ApiTypeInfo.IdTypeName);
                        convertedResult = client.VAppService.GetCloudVApp(new[] { id });
                        return true;
                    }
                // Same lookup as ImportIntoExistingVapp: the owner is a vApp and is reloaded by
                // id.
                case TaskOperationName.ImportSingletonVapp:
                case TaskOperationName.VdcCopyVapp:
                case TaskOperationName.VdcUpdateVapp:
                case TaskOperationName.VdcInstantiateVapp:
                    {
                        var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, CIVAppImpl.ApiTypeInfo.IdTypeName);
                        convertedResult = client.VAppService.GetCloudVApp(new[] { id });
                        return true;
                    }
                case TaskOperationName.VappDeploy:
                case TaskOperationName.VappUndeployPowerOff:
                case TaskOperationName.VappUndeployShutdown:
                case TaskOperationName.VappUndeploySuspend:
                case TaskOperationName.VappReset:
                case TaskOperationName.VappSuspend:
                case TaskOperationName.VappPowerOff:
                case TaskOperationName.VappRebootGuest:
                case TaskOperationName.VappShutdownGuest:
                case TaskOperationName.VappDiscardSuspendedState:
                    {
                        // These operations can target either a VM or a vApp, so the owner's media
                        // type chooses both the id type name and the service.
                        switch (taskInfo.Owner.Type)
                        {
                            case CITypeList.VM:
                                {
                                    var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, CIVMImpl.ApiTypeInfo.IdTypeName);
                                    convertedResult = client.VMService.GetCloudVM(new[] { id });
                                    break;
                                }
                            case CITypeList.VApp:
                                {
                                    var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, CIVAppImpl.ApiTypeInfo.IdTypeName);
                                    convertedResult = client.VAppService.GetCloudVApp(new[] { id });
                                    break;
                                }
                            // Any other owner type still returns true, with a null result.
                            default:
                                {
                                    convertedResult = null;
                                    break;
                                }
                        }

                        return true;
                    }
                case TaskOperationName.VappUpdateVm:
                    {
                        var id = IdUtil.GetIdFromUrl(taskInfo.Owner.Href, CIVMImpl.ApiTypeInfo.IdTypeName);
                        convertedResult = client.VMService.GetCloudVM(new[] { id });
                        return true;
                    }
            }

            // Unlisted operation names, such as OrgNetworkCreate, report no conversion.
            convertedResult = null;
            return false;
        }

        private static CIClientImpl GetClientByObjectUid(string uid)
        {
            // The connection DN derived from the object Uid selects which client's services and
            // ConnectionId are used.
            return ((CIClientImpl)CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(uid)));
        }
    }
}
