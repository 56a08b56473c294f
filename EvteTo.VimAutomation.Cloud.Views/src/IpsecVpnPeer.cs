/*
 * Abstract root for every IPsec VPN peer view. It adds no data and only chains population to
 * VCloudExtensible, so an IpsecVpnTunnel can hold any kind of peer through this one type.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public abstract class IpsecVpnPeer : VCloudExtensible
    {
        internal IpsecVpnPeer(IpsecVpnPeerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            this.AfterUpdateFromServer();
        }
        
        public IpsecVpnPeer()
        {
        }
    }
}
