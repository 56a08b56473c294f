/*
 * Declares a SOAP client class that derives from SoapHttpClientProtocol and exposes one public
 * completion event for each of a long list of virtual-machine, disk, snapshot, alarm, EVC and
 * distributed-switch operations. The class is partial, so the methods that would raise these
 * events can sit in other parts of the same class. Every member here is a field-like event that
 * stays null until a caller subscribes, so any code that raises one must first check for null.
 * Callers attach handlers with += and detach them with -=.
 */
using System.Web.Services;
using System.Xml.Serialization;
using System.Web.Services.Protocols;

namespace InternalVimApi_41 {
public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <summary>
    /// Handlers on a field-like event form a multicast delegate that runs them in the order they
    /// were added. If one handler throws, the handlers after it do not run for that raise.
    /// </summary>
    public event ZeroFillVirtualDisk_TaskCompletedEventHandler ZeroFillVirtualDisk_TaskCompleted;
    
    /// <summary>
    /// Removing a handler with -= that was never added, or that was already removed, changes
    /// nothing and does not throw.
    /// </summary>
    public event SetVirtualDiskUuidCompletedEventHandler SetVirtualDiskUuidCompleted;
    
    public event QueryVirtualDiskUuidCompletedEventHandler QueryVirtualDiskUuidCompleted;
    
    public event QueryVirtualDiskGeometryCompletedEventHandler QueryVirtualDiskGeometryCompleted;
    
    public event ReparentDisks_TaskCompletedEventHandler ReparentDisks_TaskCompleted;
    
    /// <summary>
    /// Events are instance members, so a handler attached on one client object never fires for
    /// calls made through another client object.
    /// </summary>
    public event RefreshStorageInfoCompletedEventHandler RefreshStorageInfoCompleted;
    
    public event RetrieveBackupAgentCompletedEventHandler RetrieveBackupAgentCompleted;
    
    /// <summary>
    /// The snapshot events below (create, revert, remove all) are separate delegates, so a
    /// subscriber that tracks snapshot changes must attach to each event it cares about.
    /// </summary>
    public event CreateSnapshot_TaskCompletedEventHandler CreateSnapshot_TaskCompleted;
    
    public event RevertToCurrentSnapshot_TaskCompletedEventHandler RevertToCurrentSnapshot_TaskCompleted;
    
    public event RemoveAllSnapshots_TaskCompletedEventHandler RemoveAllSnapshots_TaskCompleted;
    
    public event ReconfigVM_TaskCompletedEventHandler ReconfigVM_TaskCompleted;
    
    public event UpgradeVM_TaskCompletedEventHandler UpgradeVM_TaskCompleted;
    
    public event ExtractOvfEnvironmentCompletedEventHandler ExtractOvfEnvironmentCompleted;
    
    /// <summary>
    /// Power-state changes arrive through four separate events (power on, power off, suspend,
    /// reset), and guest-level shutdown, reboot and standby have their own events below.
    /// </summary>
    public event PowerOnVM_TaskCompletedEventHandler PowerOnVM_TaskCompleted;
    
    public event PowerOffVM_TaskCompletedEventHandler PowerOffVM_TaskCompleted;
    
    public event SuspendVM_TaskCompletedEventHandler SuspendVM_TaskCompleted;
    
    public event ResetVM_TaskCompletedEventHandler ResetVM_TaskCompleted;
    
    public event ShutdownGuestCompletedEventHandler ShutdownGuestCompleted;
    
    public event RebootGuestCompletedEventHandler RebootGuestCompleted;
    
    public event StandbyGuestCompletedEventHandler StandbyGuestCompleted;
    
    public event AnswerVMCompletedEventHandler AnswerVMCompleted;
    
    public event CustomizeVM_TaskCompletedEventHandler CustomizeVM_TaskCompleted;
    
    public event CheckCustomizationSpecCompletedEventHandler CheckCustomizationSpecCompleted;
    
    public event MigrateVM_TaskCompletedEventHandler MigrateVM_TaskCompleted;
    
    public event RelocateVM_TaskCompletedEventHandler RelocateVM_TaskCompleted;
    
    public event CloneVM_TaskCompletedEventHandler CloneVM_TaskCompleted;
    
    public event ExportVmCompletedEventHandler ExportVmCompleted;
    
    public event MarkAsTemplateCompletedEventHandler MarkAsTemplateCompleted;
    
    public event MarkAsVirtualMachineCompletedEventHandler MarkAsVirtualMachineCompleted;
    
    public event UnregisterVMCompletedEventHandler UnregisterVMCompleted;
    
    public event ResetGuestInformationCompletedEventHandler ResetGuestInformationCompleted;
    
    public event MountToolsInstallerCompletedEventHandler MountToolsInstallerCompleted;
    
    public event UnmountToolsInstallerCompletedEventHandler UnmountToolsInstallerCompleted;
    
    public event UpgradeTools_TaskCompletedEventHandler UpgradeTools_TaskCompleted;
    
    public event AcquireMksTicketCompletedEventHandler AcquireMksTicketCompleted;
    
    public event AcquireTicketCompletedEventHandler AcquireTicketCompleted;
    
    public event SetScreenResolutionCompletedEventHandler SetScreenResolutionCompleted;
    
    public event DefragmentAllDisksCompletedEventHandler DefragmentAllDisksCompleted;
    
    /// <summary>
    /// The fault-tolerance events run from here through the enable-secondary event. Each has its
    /// own handler type, so one method cannot be attached to all of them unless its signature fits
    /// every one of those delegate types.
    /// </summary>
    public event CreateSecondaryVM_TaskCompletedEventHandler CreateSecondaryVM_TaskCompleted;
    
    public event TurnOffFaultToleranceForVM_TaskCompletedEventHandler TurnOffFaultToleranceForVM_TaskCompleted;
    
    public event MakePrimaryVM_TaskCompletedEventHandler MakePrimaryVM_TaskCompleted;
    
    public event TerminateFaultTolerantVM_TaskCompletedEventHandler TerminateFaultTolerantVM_TaskCompleted;
    
    public event DisableSecondaryVM_TaskCompletedEventHandler DisableSecondaryVM_TaskCompleted;
    
    public event EnableSecondaryVM_TaskCompletedEventHandler EnableSecondaryVM_TaskCompleted;
    
    public event SetDisplayTopologyCompletedEventHandler SetDisplayTopologyCompleted;
    
    public event StartRecording_TaskCompletedEventHandler StartRecording_TaskCompleted;
    
    public event StopRecording_TaskCompletedEventHandler StopRecording_TaskCompleted;
    
    public event StartReplaying_TaskCompletedEventHandler StartReplaying_TaskCompleted;
    
    public event StopReplaying_TaskCompletedEventHandler StopReplaying_TaskCompleted;
    
    public event PromoteDisks_TaskCompletedEventHandler PromoteDisks_TaskCompleted;
    
    public event CreateScreenshot_TaskCompletedEventHandler CreateScreenshot_TaskCompleted;
    
    public event QueryChangedDiskAreasCompletedEventHandler QueryChangedDiskAreasCompleted;
    
    public event QueryUnownedFilesCompletedEventHandler QueryUnownedFilesCompleted;
    
    /// <summary>
    /// This name starts with a lowercase letter, unlike the other events, and subscribers must use
    /// it with exactly this casing because C# identifiers are case-sensitive.
    /// </summary>
    public event reloadVirtualMachineFromPath_TaskCompletedEventHandler reloadVirtualMachineFromPath_TaskCompleted;
    
    public event QueryFaultToleranceCompatibilityCompletedEventHandler QueryFaultToleranceCompatibilityCompleted;
    
    public event InvokeFSR_TaskCompletedEventHandler InvokeFSR_TaskCompleted;
    
    /// <summary>
    /// The alarm events run from here through the set-status event.
    /// </summary>
    public event RemoveAlarmCompletedEventHandler RemoveAlarmCompleted;
    
    public event ReconfigureAlarmCompletedEventHandler ReconfigureAlarmCompleted;
    
    public event CreateAlarmCompletedEventHandler CreateAlarmCompleted;
    
    public event GetAlarmCompletedEventHandler GetAlarmCompleted;
    
    public event AreAlarmActionsEnabledCompletedEventHandler AreAlarmActionsEnabledCompleted;
    
    public event EnableAlarmActionsCompletedEventHandler EnableAlarmActionsCompleted;
    
    public event GetAlarmStateCompletedEventHandler GetAlarmStateCompleted;
    
    public event AcknowledgeAlarmCompletedEventHandler AcknowledgeAlarmCompleted;
    
    public event SetAlarmStatusCompletedEventHandler SetAlarmStatusCompleted;
    
    /// <summary>
    /// The three EVC events (configure, disable, check-configure) are independent, so a handler on
    /// one is not told about the others.
    /// </summary>
    public event ConfigureEVC_TaskCompletedEventHandler ConfigureEVC_TaskCompleted;
    
    public event DisableEVC_TaskCompletedEventHandler DisableEVC_TaskCompleted;
    
    public event CheckConfigureEVC_TaskCompletedEventHandler CheckConfigureEVC_TaskCompleted;
    
    public event CheckAddHost_TaskCompletedEventHandler CheckAddHost_TaskCompleted;
    
    public event ReconfigureDVPortgroup_TaskCompletedEventHandler ReconfigureDVPortgroup_TaskCompleted;
    
    public event QueryAvailableDvsSpecCompletedEventHandler QueryAvailableDvsSpecCompleted;
    
    /// <summary>
    /// This is the last event of the class. Subscribing to it, like subscribing to any event here,
    /// keeps the handler's target object reachable for as long as the client instance holds the
    /// delegate.
    /// </summary>
    public event QueryCompatibleHostForNewDvsCompletedEventHandler QueryCompatibleHostForNewDvsCompleted;
}
}
