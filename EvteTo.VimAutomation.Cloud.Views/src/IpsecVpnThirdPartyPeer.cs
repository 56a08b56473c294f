using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Third-party peer; it has no fields beyond extension data.
    /// </summary>
    public class IpsecVpnThirdPartyPeer : IpsecVpnUnmanagedPeer
    {
        internal IpsecVpnThirdPartyPeer(IpsecVpnThirdPartyPeerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnThirdPartyPeerType schemaObject = (IpsecVpnThirdPartyPeerType)schemaObjectData;

             
            this.AfterUpdateFromServer();
        }
        
        public IpsecVpnThirdPartyPeer()
        {
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            // Only AnyAttr and the extension data are copied, because this type keeps nothing
            // else.
            IpsecVpnThirdPartyPeerType schemaObject = new IpsecVpnThirdPartyPeerType();
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            return (object)schemaObject;
        }
    }
}
