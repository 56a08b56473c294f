/*
 * Holds one IP route of a host as a fixed snapshot: destination, gateway, prefix length, IP
 * version, the owning host and the raw route entry it came from. The caller supplies every value
 * at construction, including the host object and Uid, and nothing is fetched later. ExtensionData
 * therefore always returns the entry that was passed in, and the lock and unlock calls have
 * nothing to control.
 */
using System.Net;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1;
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
    public class VMHostRouteImpl : VersionedObjectImpl, VMHostRouteInterop, EvteTo.VimAutomation.ViCore.Types.V1.ExtensionData
    {
        private readonly IPAddress _destination;
        private readonly IPAddress _gateway;
        private readonly IPVersion _ipVersion;
        /// <summary>
        /// The number of leading network bits of Destination; for example, 24 covers a block of 256
        /// addresses.
        /// </summary>
        private readonly int _prefixLength;
        private readonly string _vmHostId;
        private readonly VIAutomation _client;
        /// <summary>
        /// Taken as given rather than derived here, so its uniqueness rests with the caller.
        /// </summary>
        private readonly string _uid;
        private readonly VMHost _vmHost;
        private readonly EvteTo.Vim.HostIpRouteEntry _extensionData;

        internal VMHostRouteImpl(IPAddress destination,
                                 IPAddress gateway,
                                 IPVersion ipVersion,
                                 int prefixLength,
                                 string vmHostId,
                                 VIAutomation client,
                                 string uid,
                                 VMHost vmHost,
                                 EvteTo.Vim.HostIpRouteEntry extensionData)
        {
            _destination = destination;
            _gateway = gateway;
            _ipVersion = ipVersion;
            _prefixLength = prefixLength;
            _vmHostId = vmHostId;
            _client = client;
            _uid = uid;
            _vmHost = vmHost;
            _extensionData = extensionData;
        }

        public IPAddress Destination
        {
            get { return _destination; }
        }

        public IPAddress Gateway
        {

            get { return _gateway; }
        }

        public int PrefixLength
        {
            get { return _prefixLength; }
        }

        public IPVersion IPVersion
        {
            get { return _ipVersion; }
        }

        public string VMHostId
        {
            get { return _vmHostId; }
        }

        /// <summary>
        /// Returns the client captured at construction, unlike the patch types, which re-resolve it
        /// by connection id.
        /// </summary>
        VIAutomation VIObjectCoreInterop.Client
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _client; }
        }

        public string Uid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _uid; }
        }

        public VMHost VMHost
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _vmHost; }
        }

        public object ExtensionData
        {
            get { return _extensionData; }
        }

        void ExtensionData.LockUpdates()
        {
            // We won't do updates ever.
        }

        void ExtensionData.UnlockUpdates()
        {
            // We won't do updates ever.
        }

        #region Object overrides

        /// <summary>
        /// Joins destination and gateway with a colon; a null gateway prints as nothing after the
        /// colon, because string.Format writes null arguments as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", Destination, Gateway);
        }

        #endregion
    }
}
