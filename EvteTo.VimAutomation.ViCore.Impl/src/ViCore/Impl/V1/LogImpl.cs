/*
 * Holds a fetched block of log lines together with their line range and the server or host they
 * came from. When a host is given it takes precedence: both SourceEntity and SourceEntityId use
 * the host and fall back to the server only when the host is null.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using VIObject = EvteTo.VimAutomation.Sdk.Types.V1.VIObject;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
	internal class LogImpl :
        LogInterop
	{

		#region Private Members

		private readonly string[] _entries;

		private readonly int _lastLineNum;

		private readonly int _startLineNum;

		private VIServer _server = null;

		private VMHost _host = null;

		private String _key = null;

		private String _sourceEntityId = null;

		#endregion

		#region Public Propeties

        public String Key
        {
            get { return _key; }
        }

		public String SourceEntityId
		{
			get { return _sourceEntityId; }
		}

        public VIObject SourceEntity
        {
            get { return _host ?? (VIObject) _server; }
        }

		public int StartLineNum
		{
			get
			{
				return _startLineNum;
			}
		}

		public int LastLineNum
		{
			get
			{
				return _lastLineNum;
			}
		}

		public string[] Entries
		{
			get
			{
				// Returns the array given to the constructor itself, so a caller's changes to its
				// elements are visible through this property.
				return _entries;
			}
		}

		public VIServer Server
		{
			get
			{
				return _server;
			}
		}

		public VMHost Host
		{
			get
			{
				return _host;
			}
		}


		#endregion


		#region QueryImpl specific methods

        internal LogImpl(int startLineNum, int lastLineNum,
                         String[] entries,
                         VIServer server, VMHost host, string key)
		{
			_startLineNum = startLineNum;
            _lastLineNum = lastLineNum;
			_entries = entries;
			_server = server;
			_host = host;
		    _key = key;
            // At least one of host and server must be non-null; with both null, reading Id on the
            // null reference throws NullReferenceException.
            _sourceEntityId = (host != null ? ((VIObject)host).Id : ((VIObject)server).Id);
		}

		#endregion

        public override string ToString()
        {
            return Key;
        }
	}
}
