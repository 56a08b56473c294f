/*
 * Holds one host time zone as read-only values fixed at construction, and resolves the owning host
 * object lazily from its managed-object id on first use of VMHost. The constructor derives three
 * identifiers from the host uid and client: the host's own id, the connection id, and this
 * object's uid, which extends the host uid with a VMHostTimeZone component keyed by the zone key.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
	public class VMHostTimeZoneImpl :
		VersionedObjectImpl, VMHostTimeZoneInterop, EvteTo.VimAutomation.Types.VIObjectCore
	{
		#region Private Members

		private readonly string _vmHostId;
		private readonly string _description;
		private readonly int _gmtOffset;
		private readonly string _key;
		private readonly string _connectionId;
		private readonly string _uid;
		private readonly string _name;

		private VMHost _vmHost = null;
		private VIAutomation _client = null;

		#endregion



		#region Public Properties

		public string VMHostId
		{
			get
			{
				return _vmHostId;
			}
		}

		public VMHost VMHost
		{
			get
			{
				// The lookup runs only while the cached host is null, so a lookup that yields null
				// is repeated on the next read; there is no locking around the check.
				if (_vmHost == null)
				{
					InitializeHost();
				}
				return _vmHost;
			}
		}

		private void InitializeHost()
		{
			_vmHost = _client.MoService.GetMoById<VMHostInterop>(_vmHostId);
		}

		public string Description
		{
			get
			{
				return _description;
			}
		}

		public int GmtOffset
		{
			get
			{
				return _gmtOffset;
			}
		}

		public string Key
		{
			get
			{
				return _key;
			}
		}

		#endregion

		#region VMHostTimeZoneInterop Interface Implementation

		VIAutomation VIObjectCoreInterop.Client
		{
			get
			{
				// Resolved on every read from the stored connection id rather than from the client
				// given to the constructor.
				return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId);
			}
		}

		string EvteTo.VimAutomation.Sdk.Types.V1.VIObjectCore.Uid
		{
			get
			{
				return _uid;
			}
		}

		string EvteTo.VimAutomation.Types.VIObjectCore.Uid
		{
			get
			{
				return _uid;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		#endregion

		#region Constructors

		internal VMHostTimeZoneImpl(string vmHostUid, string description, int gmtOffset, string key, string name, VIAutomation client)
		{
			_client = client;
			_vmHostId = DistinguishedName.GetRdnValue(vmHostUid);
			_description = description;
			_gmtOffset = gmtOffset;
			_key = key;
			_name = name;
			_connectionId = client.ConnectionId;
			// Two zones under one host with the same key get the same uid.
			_uid = DistinguishedName.AppendRdn(vmHostUid, "VMHostTimeZone", key);
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return _key;
		}

		#endregion
	}
}
