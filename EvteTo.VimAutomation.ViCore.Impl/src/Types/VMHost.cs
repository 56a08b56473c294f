using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Host data; State is unset while the host is being validated during add.
   /// </summary>
   public interface VMHost : VIContainer,
                             DatastoreUser
   {
      // Id of the parent inventory item
      string ParentId { get; }

      // VMHostState The state of the VMHost object. The host state is unset when the host is validated
      // to work with the client during an add operation.
      EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostState State { get; }

      // Power state of host
      EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostPowerState PowerState { get; }

      // The id of the data store on this host that is currently being used for the swap file
      string VMSwapfileDatastoreId { get; }

      // The swap file placement policy determines whether the virtual machine swap file should be stored with the virtual
      // machine configuration file or on the swap data store using the system configured swap data store
      VMSwapfilePolicy? VMSwapfilePolicy { get; }

      /// <summary>
      /// Time zone configured on the host.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Types.V1.Host.VMHostTimeZone TimeZone { get; }

      // Version and build information for the virtual infrastructure management server (VIServer).
      string Version { get; }
      /// <summary>
      /// Build goes with Version to identify the exact release.
      /// </summary>
      string Build { get; }
   }
}
