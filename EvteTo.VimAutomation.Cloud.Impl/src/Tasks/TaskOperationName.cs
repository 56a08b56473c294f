/*
 * Lists task operation names as constants; TaskResultConverter switches on a finished task's
 * OperationName using these values, so each must match the server's string exactly, case included.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Tasks
{
    public static class TaskOperationName
    {
        /// <summary>
        /// Handled by TaskResultConverter as a VM update: the owner URL is parsed as a VM id.
        /// </summary>
        public const string VappUpdateVm = "vappUpdateVm";
        public const string VdcCreateVdc = "vdcCreateVdc";
        public const string VdcUpdateVdc = "vdcUpdateVdc";
        public const string VdcDeleteVdc = "vdcDeleteVdc";
        public const string VdcDeleteTemplate = "vdcDeleteTemplate";
        public const string ImportSingletonTemplate = "importSingletonTemplate";
        public const string ImportIntoExistingVapp = "importIntoExistingVapp";
        public const string ImportSingletonVapp = "importSingletonVapp";
        public const string VdcCopyVapp = "vdcCopyVapp";
        public const string VdcUpdateVapp = "vdcUpdateVapp";
        public const string VdcInstantiateVapp = "vdcInstantiateVapp";
        public const string VdcCaptureTemplate = "vdcCaptureTemplate";
        public const string VappDeploy = "vappDeploy";
        public const string VappUndeploySuspend = "vappUndeploySuspend";
        public const string VappUndeployShutdown = "vappUndeployShutdown";
        public const string VappUndeployPowerOff = "vappUndeployPowerOff";
        public const string VappReset = "vappReset";
        public const string VappPowerOff = "vappPowerOff";
        public const string VappSuspend = "vappSuspend";
        public const string VappRebootGuest = "vappRebootGuest";
        public const string VappShutdownGuest = "vappShutdownGuest";
        /// <summary>
        /// Not among the cases in TaskResultConverter.ConvertOnSuccess, so a successful task with
        /// this name makes TryConvert return false.
        /// </summary>
        public const string OrgNetworkCreate = "networkCreateOrgNetwork";
        public const string VappDiscardSuspendedState = "vappDiscardSuspendedState";
    }
}
