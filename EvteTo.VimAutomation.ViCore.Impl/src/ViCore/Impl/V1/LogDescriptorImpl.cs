/*
 * Wraps one log descriptor returned by the diagnostic manager as read-only values fixed at
 * construction. The source entity uid supplies three derived values: the entity id, the connection
 * id used to look up the client on each Client read, and this descriptor's uid. That uid extends
 * the entity uid with a LogDescriptor component keyed by the log key.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using Description = EvteTo.VimAutomation.ViCore.Types.V1.Description;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
	public class LogDescriptorImpl :
		VersionedObjectImpl,
		LogDescriptorInterop
	{
		#region Private Members

		private readonly string _sourceEntityId;

		private readonly string _creator;

		private readonly string _filename;

		private readonly string _format;

		private readonly Description _info;

		private readonly string _key;

		private readonly string _mimeType;

	    private readonly string _connectionId;

        private readonly string _uid;

	    #endregion

		#region Public Propeties

		public string SourceEntityId
		{
			get
			{
				return _sourceEntityId;
			}
		}

		public string Creator
		{
			get
			{
				return _creator;
			}
		}

		public string Filename
		{
			get
			{
				return _filename;
			}
		}

		public string Format
		{
			get
			{
				return _format;
			}
		}

		public Description Info
		{
			get
			{
				return _info;
			}
		}

		public string Key
		{
			get
			{
				return _key;
			}
		}

		public string MimeType
		{
			get
			{
				return _mimeType;
			}
		}

	    #endregion

		#region LogDescriptorInterop Interface Implementation

		VIAutomation VIObjectCoreInterop.Client
		{
			get
			{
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

	    /// <summary>
	    /// Returned unchanged by ExtensionData; nothing in this class reloads it from the server.
	    /// </summary>
	    private readonly DiagnosticManagerLogDescriptor _extensionData;



	    #endregion

		#region QueryImpl specific methods

		internal LogDescriptorImpl(string sourceEntityUid, string creator, string filename,
		                           string format, Description info, string key,
		                           string mimeType,
		                           DiagnosticManagerLogDescriptor extensionData)
		{
			_sourceEntityId = DistinguishedName.GetRdnValue(sourceEntityUid);
			_creator = creator;
			_filename= filename;
			_format = format;
			_info = info;
			_key = key;
			_mimeType = mimeType;
		    _extensionData = extensionData;


		    // Derived from the entity uid itself, since the constructor receives no client; Client
		    // later resolves the client from this id.
		    _connectionId = DistinguishedName.GetConnectionDn(sourceEntityUid);
            _uid = DistinguishedName.AppendRdn(sourceEntityUid, "LogDescriptor", _key);
		}

		#endregion

		#region LogDescriptorImpl ExtensionData

		public object ExtensionData
		{
			get
			{
				return _extensionData;
			}
		}

		/// <summary>
		/// Locking and unlocking have no effect here because ExtensionData only returns the stored
		/// descriptor and never refreshes it.
		/// </summary>
		void 
			ExtensionData.LockUpdates()
		{

		}

		void
			ExtensionData.UnlockUpdates()
		{

		}

		#endregion


        public override string ToString()
        {
            // If no key was given, ToString returns null.
            return Key;
        }
	}
}
