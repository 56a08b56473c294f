/*
 * Abstract base for peers that carry an Id and a Name, filled from IpsecVpnManagedPeerType after
 * the populate step of IpsecVpnPeer. It has no GetSchemaObject of its own, so each concrete
 * subclass copies Id and Name itself when it builds its schema object.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public abstract class IpsecVpnManagedPeer : IpsecVpnPeer
    {
        string _id;

        string _name;
        
        internal IpsecVpnManagedPeer(IpsecVpnManagedPeerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Expects an IpsecVpnManagedPeerType or a subtype; anything else throws
        /// InvalidCastException.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnManagedPeerType schemaObject = (IpsecVpnManagedPeerType)schemaObjectData;

            this._id = schemaObject.Id;

            this._name = schemaObject.Name;
             
            this.AfterUpdateFromServer();
        }

        public IpsecVpnManagedPeer()
        {
        }

        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
    }
}
