/*
 * A managed peer that adds the VcdUrl, VcdOrganization and VcdUsername strings to the inherited Id
 * and Name. Values come in through the chained PopulateFromSchemaObject overrides. They go out
 * through GetSchemaObject, which writes all five strings plus any extensions into a new
 * IpsecVpnRemotePeerType.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class IpsecVpnRemotePeer : IpsecVpnManagedPeer
    {
        string _vcdUrl;

        string _vcdOrganization;

        string _vcdUsername;
        
        /// <summary>
        /// The constructors of IpsecVpnPeer and IpsecVpnManagedPeer already call the virtual
        /// PopulateFromSchemaObject, which lands in this override. The Vcd fields are therefore set
        /// before this body sets them again from the same object.
        /// </summary>
        internal IpsecVpnRemotePeer(IpsecVpnRemotePeerType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Expects an IpsecVpnRemotePeerType. The base call fills Id and Name before the three Vcd
        /// strings are copied, and null strings stay null.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpsecVpnRemotePeerType schemaObject = (IpsecVpnRemotePeerType)schemaObjectData;

            this._vcdUrl = schemaObject.VcdUrl;

            this._vcdOrganization = schemaObject.VcdOrganization;

            this._vcdUsername = schemaObject.VcdUsername;
             
            this.AfterUpdateFromServer();
        }

        public IpsecVpnRemotePeer()
        {
        }

        public string VcdUrl
        {
            get { return this._vcdUrl; }
            set { this._vcdUrl = value; }
        }

        public string VcdOrganization
        {
            get { return this._vcdOrganization; }
            set { this._vcdOrganization = value; }
        }

        public string VcdUsername
        {
            get { return this._vcdUsername; }
            set { this._vcdUsername = value; }
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            IpsecVpnRemotePeerType schemaObject = new IpsecVpnRemotePeerType();
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            // Id and Name are read through the inherited properties, because IpsecVpnManagedPeer
            // builds no schema object of its own.
            schemaObject.Id = this.Id;
            schemaObject.Name = this.Name;
            schemaObject.VcdUrl = this.VcdUrl;
            schemaObject.VcdOrganization = this.VcdOrganization;
            schemaObject.VcdUsername = this.VcdUsername;
            return (object)schemaObject;
        }
    }
}
