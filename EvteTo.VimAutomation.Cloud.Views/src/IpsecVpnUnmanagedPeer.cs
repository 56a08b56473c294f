/*
 * Abstract counterpart of IpsecVpnManagedPeer that adds no fields. Its populate step only checks
 * the schema type through the cast and passes control down the IpsecVpnPeer chain.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public abstract class IpsecVpnUnmanagedPeer : IpsecVpnPeer
    {
        internal IpsecVpnUnmanagedPeer(IpsecVpnUnmanagedPeerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnUnmanagedPeerType schemaObject = (IpsecVpnUnmanagedPeerType)schemaObjectData;

             
            this.AfterUpdateFromServer();
        }
        
        public IpsecVpnUnmanagedPeer()
        {
        }
    }
}
