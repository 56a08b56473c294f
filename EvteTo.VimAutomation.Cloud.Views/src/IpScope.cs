/*
 * Holds one IP scope view, with gateway, netmask, two DNS servers, a DNS suffix, an inherited
 * flag, the IP ranges and the allocated addresses, and converts it both ways against the generated
 * IpScopeType. The internal constructor hands the schema object to PopulateFromSchemaObject. That
 * method first lets the base class copy its own part, then copies the scalar fields and turns the
 * two nested schema objects into views through SchemaConvertable. GetSchemaObject goes the other
 * way and builds a fresh IpScopeType from the current property values, so whatever was set through
 * the setters is what gets written out.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class IpScope : VCloudExtensible
    {
        bool _isInherited;

        string _gateway;

        string _netmask;

        string _dns1;

        string _dns2;

        string _dnsSuffix;

        IpRanges _ipRanges;

        IpAddresses _allocatedIpAddresses;
        
        internal IpScope(IpScopeType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Expects an IpScopeType, and any other object makes the cast throw InvalidCastException.
        /// The base call runs first so the inherited members are filled before
        /// AfterUpdateFromServer is called at the end.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            
            IpScopeType schemaObject = (IpScopeType)schemaObjectData;

            this._isInherited = schemaObject.IsInherited;

            this._gateway = schemaObject.Gateway;

            this._netmask = schemaObject.Netmask;

            this._dns1 = schemaObject.Dns1;

            this._dns2 = schemaObject.Dns2;

            this._dnsSuffix = schemaObject.DnsSuffix;

            this._ipRanges = SchemaConvertable.ConvertFromSchemaObject<IpRanges>(schemaObject.IpRanges, client);

            this._allocatedIpAddresses = SchemaConvertable.ConvertFromSchemaObject<IpAddresses>(schemaObject.AllocatedIpAddresses, client);
             
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every field at its default: false for IsInherited and null for the strings and
        /// the nested objects.
        /// </summary>
        public IpScope()
        {
        }

        public bool IsInherited
        {
            get { return this._isInherited; }
            set { this._isInherited = value; }
        }

        public string Gateway
        {
            get { return this._gateway; }
            set { this._gateway = value; }
        }

        public string Netmask
        {
            get { return this._netmask; }
            set { this._netmask = value; }
        }

        public string Dns1
        {
            get { return this._dns1; }
            set { this._dns1 = value; }
        }

        public string Dns2
        {
            get { return this._dns2; }
            set { this._dns2 = value; }
        }

        public string DnsSuffix
        {
            get { return this._dnsSuffix; }
            set { this._dnsSuffix = value; }
        }

        public IpRanges IpRanges
        {
            get { return this._ipRanges; }
            set { this._ipRanges = value; }
        }

        public IpAddresses AllocatedIpAddresses
        {
            get { return this._allocatedIpAddresses; }
            set { this._allocatedIpAddresses = value; }
        }
        
        /// <summary>
        /// Converts this object to it's schema object equivalent.
        /// </summary>
        /// <returns>The schema type object</returns>
        internal override object GetSchemaObject()
        {
            // A new schema object is built on every call. A null IpRanges or AllocatedIpAddresses
            // is left unset on it, while null strings are copied as null.
            IpScopeType schemaObject = new IpScopeType();
            schemaObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                // Each extension is converted by its own GetSchemaObject, so every element must be
                // non-null; an empty array gives an empty array.
                for (int i = 0; i < this.VCloudExtension.Length; i++) schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            schemaObject.IsInherited = this.IsInherited;
            schemaObject.Gateway = this.Gateway;
            schemaObject.Netmask = this.Netmask;
            schemaObject.Dns1 = this.Dns1;
            schemaObject.Dns2 = this.Dns2;
            schemaObject.DnsSuffix = this.DnsSuffix;
            if (this.IpRanges != null) schemaObject.IpRanges = (IpRangesType)this.IpRanges.GetSchemaObject();
            if (this.AllocatedIpAddresses != null) schemaObject.AllocatedIpAddresses = (IpAddressesType)this.AllocatedIpAddresses.GetSchemaObject();
            return (object)schemaObject;
        }
    }
}
