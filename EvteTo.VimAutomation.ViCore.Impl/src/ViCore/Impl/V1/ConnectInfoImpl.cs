/*
 * Read-only triple of nullable flags describing connection settings, where null means the value
 * was not supplied. ToString renders only the known flags as a comma-separated list.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    using System;
    using System.Collections.Generic;
    using Types = EvteTo.VimAutomation.ViCore.Types.V1;

    using EvteTo.VimAutomation.ViCore.Interop.V1;
    using Interop = EvteTo.VimAutomation.ViCore.Interop.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
    
    public class ConnectInfoImpl : ConnectInfo
    {    
        #region Private Members

        private readonly Boolean? _allowGuestControl;
        private readonly Boolean? _connected;
        private readonly Boolean? _startConnected;

        #endregion

        #region ConnectInfoInterop Members

        public Boolean? AllowGuestControl
        {
            get { return _allowGuestControl; }
        }

        public Boolean? Connected 
        {
            get { return _connected;  }
        }

        public Boolean? StartConnected
        {
            get { return _startConnected; }
        }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Leaves all three flags null, so ToString returns an empty string.
        /// </summary>
        internal ConnectInfoImpl()
        {
        }

        internal ConnectInfoImpl(Boolean? allowGuestControl, Boolean? connected, Boolean? startConnected)
        {
            // A flag without a value leaves its field at null.
            if (allowGuestControl.HasValue)
            {
                _allowGuestControl = allowGuestControl;
            }

            if (connected.HasValue)
            {
                _connected = connected;
            }

            if (startConnected.HasValue)
            {
                _startConnected = startConnected;
            }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Flags appear in the order Connected, AllowGuestControl, StartConnected, and null
            // ones are left out. For example, connected true, guest control false and start
            // unknown give "Connected, NoGuestControl".
            List<String> connections = new List<String>();

            if (Connected != null)
            {
                connections.Add(Connected.Value ? "Connected" : "NotConnected");
            }

            if (AllowGuestControl != null)
            {
                connections.Add(AllowGuestControl.Value ? "GuestControl" : "NoGuestControl");
            }

            if (StartConnected != null)
            {
                connections.Add(StartConnected.Value ? "StartConnected" : "NoStartConnected");
            }

            return String.Join(", ", connections.ToArray());

        }
        #endregion
    }
}
