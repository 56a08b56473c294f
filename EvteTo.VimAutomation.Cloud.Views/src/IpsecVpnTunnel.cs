/*
 * Holds one IPsec VPN tunnel: name, description, the peer, the peer's address and network, the
 * shared secret, encryption protocol, MTU, the enabled and operational state, and any error
 * details. PopulateFromSchemaObject copies these from IpsecVpnTunnelType and converts the nested
 * peer through SchemaConvertable as the abstract IpsecVpnPeer. GetSchemaObject writes them back
 * into a new schema object and asks the peer for its own schema form. IsOperational is the only
 * field read and written with a Specified flag, so it is kept nullable here, while IsEnabled and
 * Mtu are plain values.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class IpsecVpnTunnel : VCloudExtensible
    {
        string _name;

        string _description;

        /// <summary>
        /// Typed as the abstract IpsecVpnPeer so that a tunnel can refer to a local, remote or
        /// third-party peer.
        /// </summary>
        IpsecVpnPeer _ipsecVpnPeer;

        string _peerIpAddress;

        string _peerNetworkAddress;

        string _peerNetworkMask;

        string _sharedSecret;

        string _encryptionProtocol;

        int _mtu;

        bool _isEnabled;

        /// <summary>
        /// Null means the schema did not mark the value as specified; the Specified flag is checked
        /// on read and set on write.
        /// </summary>
        bool? _isOperational;

        string _errorDetails;
        
        internal IpsecVpnTunnel(IpsecVpnTunnelType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnTunnelType schemaObject = (IpsecVpnTunnelType)schemaObjectData;

            this._name = schemaObject.Name;

            this._description = schemaObject.Description;

            this._ipsecVpnPeer = SchemaConvertable.ConvertFromSchemaObject<IpsecVpnPeer>(schemaObject.IpsecVpnPeer, client);

            this._peerIpAddress = schemaObject.PeerIpAddress;

            this._peerNetworkAddress = schemaObject.PeerNetworkAddress;

            this._peerNetworkMask = schemaObject.PeerNetworkMask;

            this._sharedSecret = schemaObject.SharedSecret;

            this._encryptionProtocol = schemaObject.EncryptionProtocol;

            // Mtu and IsEnabled have no Specified check, unlike IsOperational below, so their
            // schema values are always taken.
            this._mtu = schemaObject.Mtu;

            this._isEnabled = schemaObject.IsEnabled;
            // Read only when the schema marks it present. Otherwise the field keeps its previous
            // value, null for a new object, instead of taking the schema's unspecified value.
            if (schemaObject.IsOperationalSpecified) this._isOperational = schemaObject.IsOperational;

            this._errorDetails = schemaObject.ErrorDetails;
             
            this.AfterUpdateFromServer();
        }
        
        /// <summary>
        /// Leaves all fields at their defaults: null strings and peer, Mtu 0, IsEnabled false and
        /// IsOperational null.
        /// </summary>
        public IpsecVpnTunnel()
        {
        }
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        public IpsecVpnPeer IpsecVpnPeer
        {
            get { return this._ipsecVpnPeer; }
            set { this._ipsecVpnPeer = value; }
        }

        public string PeerIpAddress
        {
            get { return this._peerIpAddress; }
            set { this._peerIpAddress = value; }
        }

        public string PeerNetworkAddress
        {
            get { return this._peerNetworkAddress; }
            set { this._peerNetworkAddress = value; }
        }

        public string PeerNetworkMask
        {
            get { return this._peerNetworkMask; }
            set { this._peerNetworkMask = value; }
        }

        public string SharedSecret
        {
            get { return this._sharedSecret; }
            set { this._sharedSecret = value; }
        }

        public string EncryptionProtocol
        {
            get { return this._encryptionProtocol; }
            set { this._encryptionProtocol = value; }
        }

        public int Mtu
        {
            get { return this._mtu; }
            set { this._mtu = value; }
        }

        public bool IsEnabled
        {
            get { return this._isEnabled; }
            set { this._isEnabled = value; }
        }

        public bool? IsOperational
        {
            get { return this._isOperational; }
            set { this._isOperational = value; }
        }

        public string ErrorDetails
        {
            get { return this._errorDetails; }
            set { this._errorDetails = value; }
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            IpsecVpnTunnelType schemaObject = new IpsecVpnTunnelType();
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            schemaObject.Name = this.Name;
            schemaObject.Description = this.Description;
            // The peer's GetSchemaObject is virtual, so a remote peer yields an
            // IpsecVpnRemotePeerType with its Vcd fields. The cast to IpsecVpnPeerType holds only
            // when that type derives from it, and a null peer leaves the schema peer unset.
            if (this.IpsecVpnPeer != null) schemaObject.IpsecVpnPeer = (IpsecVpnPeerType)this.IpsecVpnPeer.GetSchemaObject();
            schemaObject.PeerIpAddress = this.PeerIpAddress;
            schemaObject.PeerNetworkAddress = this.PeerNetworkAddress;
            schemaObject.PeerNetworkMask = this.PeerNetworkMask;
            schemaObject.SharedSecret = this.SharedSecret;
            schemaObject.EncryptionProtocol = this.EncryptionProtocol;
            schemaObject.Mtu = this.Mtu;
            schemaObject.IsEnabled = this.IsEnabled;
            // Mirrors the read side: null sets IsOperationalSpecified false, and a value is
            // written with the flag set. For example, IsOperational false still produces
            // IsOperational false with IsOperationalSpecified true.
            if (this.IsOperational != null)
            {
                schemaObject.IsOperational = (bool)this.IsOperational;
                schemaObject.IsOperationalSpecified = true;
            }
            else
            {
                schemaObject.IsOperationalSpecified = false;
            }
            schemaObject.ErrorDetails = this.ErrorDetails;
            return (object)schemaObject;
        }
    }
}
