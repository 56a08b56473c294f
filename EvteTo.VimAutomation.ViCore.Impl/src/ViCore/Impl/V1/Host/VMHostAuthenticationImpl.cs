/*
 * Represents a host's authentication manager as an automation object, holding the domain, trusted
 * domains and domain membership status given at construction. The static constructor registers the
 * managed type with its single "info" property. Create turns an already-fetched property bag into
 * a view seeded with that info and passes it to the system management service, which builds the
 * object. The owning host and the raw extension data are both resolved lazily: the host on the
 * first VMHost read, and the raw view on the first ExtensionData read unless updates are locked
 * through the ExtensionData interface.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1;
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{


    public class VMHostAuthenticationImpl : VIObjectImpl, VMHostAuthenticationInterop, EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData
    {

        #region Structural Update metadata

        /// <summary>
        /// Class metadata shared by every instance; it is built once in the static constructor and
        /// read through ClassInfo.
        /// </summary>
        private static readonly ManagedClassInfo s_classInfo;

        internal static ManagedClassInfo ClassInfo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return s_classInfo;
            }
        }

        static VMHostAuthenticationImpl()
        {
            s_classInfo = new ManagedClassInfo(
            "HostAuthenticationManager",
            typeof(VMHostAuthenticationImpl),
            "HostAuthenticationManager",
            new Dictionary<string, ApiVersion>()
            );
            // Only "info" is registered, at V1, and it is the one property Create reads from its
            // property bag.
            s_classInfo.Properties.Add("info", ApiVersion.V1);
        }
        #endregion

        #region Static Creation Methods

        internal static VMHostAuthenticationImpl Create(
            ManagedObjectReference moRef,
            VimClient client,
            Dictionary<string, object> props,
            object extensionData)
        {
            // props must hold an "info" entry of type HostAuthenticationManagerInfo; a missing key
            // throws KeyNotFoundException, and a value of another type fails the cast.
            var info = (HostAuthenticationManagerInfo)props["info"];
            var haManager = new Vim.HostAuthenticationManager(
                 client.ConnectivityService.ViNetClient,
                 moRef);

            var dynamicProperty = new Vim.DynamicProperty { Name = "info", Val = info };

            // Seeds the view with the already-retrieved info under the same property name, so the
            // view holds that value before it reaches the service that derives the automation
            // object from it.
            haManager.SetViewData(new ObjectContent { Obj = moRef, PropSet = new[] { dynamicProperty } }, new[] { "info" });
            return client.SystemManagementService.CreateVMHostAuthenticationFromInfo(haManager, null);
        }

        #endregion

        private VMHost _vmHost;
        private readonly string _vmHostUid;
        private readonly String _domain;
        private readonly string[] _trustedDomains;
        private readonly DomainMembershipStatus? _domainMembershipStatus;
        /// <summary>
        /// The base receives a null name. extensionData becomes the stored raw view until the first
        /// unlocked ExtensionData read replaces it.
        /// </summary>
        internal VMHostAuthenticationImpl(string vmHostUid, string domain, string[] trustedDomains,
                                          DomainMembershipStatus? domainMembershipStatus,
                                          HostAuthenticationManager extensionData, ManagedObjectReference moRef,
                                          VIAutomation client)
            : base(moRef, null, "HostAuthenticationManager", client)
        {
            _vmHostUid = vmHostUid;
            _domain = domain;
            _trustedDomains = trustedDomains;
            _domainMembershipStatus = domainMembershipStatus;
            _extensionData = extensionData;
        }

        #region VMHostAuthentication Members

        public VMHost VMHost
        {
            get
            {
                // The host is cached after the first non-null lookup; a null result leaves the
                // field null, so the next read looks it up again.
                if (_vmHost == null)
                {
                    _vmHost = InitializeVMHost();
                }
                return _vmHost;
            }
        }

        private VMHost InitializeVMHost()
        {
            // Without a host uid, the host is found through the service from this manager's own
            // reference; with a uid, a lazily resolved host object is built from it instead.
            if (String.IsNullOrEmpty(_vmHostUid))
            {
                return VimClient.SystemManagementService.GetHostByAuthenticationManager(MoRef);
            }
            else
            {

                return MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(_vmHostUid);

            }
        }

        // Extension property. Name property isn't available in case of lazy initialized objects
        private String Name
        {
            get
            {
                return base.Name;
            }
        }

        public String Domain
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _domain;
            }
        }

        public string[] TrustedDomains
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _trustedDomains;
            }
        }

        public DomainMembershipStatus? DomainMembershipStatus
        {
            get
            {
                return _domainMembershipStatus;
            }
        }

        #endregion

        #region ExtensionData

        private EvteTo.Vim.HostAuthenticationManager _extensionData;
        private bool _extensionDataUpdated;

        /// <summary>
        /// Should only be accessed by ViExtensionDataService
        /// </summary>
        public virtual object ExtensionData
        {
            get
            {
                lock (this)
                {
                    // Refreshes at most once per instance. While updates are locked, the value
                    // passed to the constructor is returned and the flag stays false, so the first
                    // read after UnlockUpdates still fetches a fresh view.
                    if (!_extensionDataUpdated && !_lock)
                    {
                        _extensionData = UpdateExtensionData();
                        _extensionDataUpdated = true;
                    }

                    return _extensionData;
                }
            }
        }

        // On the first access, _extensionData is updated. In the case continuous streaming
        // of events is happening and this is not desired behavior this method makes
        // sure there will be no additional updates as a result of a property access.

        void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.LockUpdates()
        {
            // Uses the same monitor as ExtensionData, so a lock request cannot interleave with a
            // refresh in progress; it takes effect at the next read.
            lock (this)
            {
                _lock = true;
            }
        }

        void EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData.UnlockUpdates()
        {
            lock (this)
            {
                _lock = false;
            }
        }

        private EvteTo.Vim.HostAuthenticationManager UpdateExtensionData()
        {
            // Builds a new view bound to this object's reference on the underlying connection
            // rather than reusing _extensionData, so a failed update leaves the cached value
            // untouched.
            EvteTo.Vim.VimClient vimClient = VimClient.ConnectivityService.ViNetClient;
            EvteTo.Vim.HostAuthenticationManager newValue =
                new EvteTo.Vim.HostAuthenticationManager(vimClient, MoRef);

            try
            {
                newValue.UpdateViewData();
            }
            catch (Exception e)
            {
                // Any failure during the update is rethrown as the error service's converted
                // exception, tagged with this message key.
                throw VimClient.ErrorService.ConvertRawServerException(
                    "Client20_VMHostAuthenticationImpl_UpdateExtensionData_ViError", e);
            }

            return newValue;
        }
        /// <summary>
        /// Set and cleared only inside lock(this) by LockUpdates and UnlockUpdates; while it is
        /// true, ExtensionData stops refreshing.
        /// </summary>
        private bool _lock;

        #endregion

    }
}
