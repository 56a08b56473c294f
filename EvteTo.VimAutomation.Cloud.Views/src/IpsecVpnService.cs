/*
 * Holds an IPsec VPN network service: its external and public addresses and the tunnels it
 * carries, on top of the enabled flag kept by NetworkService. PopulateFromSchemaObject turns each
 * schema tunnel into an IpsecVpnTunnel view through SchemaConvertable. GetSchemaObject turns each
 * view back through the tunnel's own GetSchemaObject, and the order of the tunnels is kept both
 * ways.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class IpsecVpnService : NetworkService
    {
        string _externalIpAddress;

        string _publicIpAddress;

        IpsecVpnTunnel[] _ipsecVpnTunnel;
        
        internal IpsecVpnService(IpsecVpnServiceType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnServiceType schemaObject = (IpsecVpnServiceType)schemaObjectData;

            this._externalIpAddress = schemaObject.ExternalIpAddress;

            this._publicIpAddress = schemaObject.PublicIpAddress;

            // When the schema has no tunnel array the field is not touched, so it keeps its
            // previous value, which is null on a new object. An empty array gives an empty array.
            if (schemaObject.IpsecVpnTunnel != null)
            {
                this._ipsecVpnTunnel = new IpsecVpnTunnel[schemaObject.IpsecVpnTunnel.Length];
                for (int i = 0; i < schemaObject.IpsecVpnTunnel.Length; i++) this._ipsecVpnTunnel[i] = SchemaConvertable.ConvertFromSchemaObject<IpsecVpnTunnel>(schemaObject.IpsecVpnTunnel[i], client);
            }
             
            this.AfterUpdateFromServer();
        }

        public IpsecVpnService()
        {
        }

        public string ExternalIpAddress
        {
            get { return this._externalIpAddress; }
            set { this._externalIpAddress = value; }
        }

        public string PublicIpAddress
        {
            get { return this._publicIpAddress; }
            set { this._publicIpAddress = value; }
        }

        public IpsecVpnTunnel[] IpsecVpnTunnel
        {
            get { return this._ipsecVpnTunnel; }
            set { this._ipsecVpnTunnel = value; }
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            IpsecVpnServiceType schemaObject = new IpsecVpnServiceType();
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            // IsEnabled is nullable here but a plain bool in the schema, so the Specified flag
            // records whether it is present. Null gives IsEnabledSpecified false and leaves
            // IsEnabled untouched; true or false is written with the flag set to true.
            if (this.IsEnabled != null)
            {
                schemaObject.IsEnabled = (bool)this.IsEnabled;
                schemaObject.IsEnabledSpecified = true;
            }
            else
            {
                schemaObject.IsEnabledSpecified = false;
            }
            schemaObject.ExternalIpAddress = this.ExternalIpAddress;
            schemaObject.PublicIpAddress = this.PublicIpAddress;
            if (this.IpsecVpnTunnel != null)
            {
                // Every tunnel must be non-null, since the GetSchemaObject of each element is
                // called; the array keeps the same length and order.
                schemaObject.IpsecVpnTunnel = new IpsecVpnTunnelType[this.IpsecVpnTunnel.Length];
                for (int i = 0; i < this.IpsecVpnTunnel.Length; i++) schemaObject.IpsecVpnTunnel[i] = (IpsecVpnTunnelType)this.IpsecVpnTunnel[i].GetSchemaObject();
            }
            return (object)schemaObject;
        }
    }
}
