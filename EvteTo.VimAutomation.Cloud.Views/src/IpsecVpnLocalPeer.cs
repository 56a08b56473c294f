/*
 * Models the local end of an IPsec VPN tunnel as a managed peer whose only data, Id and Name,
 * lives in IpsecVpnManagedPeer. GetSchemaObject writes the extensions plus Id and Name into a new
 * IpsecVpnLocalPeerType.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class IpsecVpnLocalPeer : IpsecVpnManagedPeer
    {
        /// <summary>
        /// PopulateFromSchemaObject is virtual, so the constructors of IpsecVpnPeer and
        /// IpsecVpnManagedPeer already run this override before this body runs it again.
        /// </summary>
        internal IpsecVpnLocalPeer(IpsecVpnLocalPeerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Adds no fields of its own; Id and Name come from the IpsecVpnManagedPeer override
        /// reached through the base call.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnLocalPeerType schemaObject = (IpsecVpnLocalPeerType)schemaObjectData;

             
            this.AfterUpdateFromServer();
        }
        
        public IpsecVpnLocalPeer()
        {
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            IpsecVpnLocalPeerType schemaObject = new IpsecVpnLocalPeerType();
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            schemaObject.Id = this.Id;
            schemaObject.Name = this.Name;
            return (object)schemaObject;
        }
    }
}
