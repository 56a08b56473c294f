using System.Linq;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Defines the properties for the DHCP service.
    /// </summary>
    public class DhcpService : NetworkService
    {
        private int? _defaultLeaseTime;
        private int? _maxLeaseTime;
        private IpRange _ipRange;

        //Schema Constructor
        internal DhcpService(Schema.DhcpServiceType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // The base constructor has already filled the inherited members, so this call only
            // adds the DHCP-specific fields.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            Schema.DhcpServiceType schemaObject = (Schema.DhcpServiceType)schemaObjectData;
            // A lease time the server left out stays null instead of becoming zero, so "not set"
            // and 0 remain distinguishable.
            if (schemaObject.DefaultLeaseTimeSpecified)
            {
                this._defaultLeaseTime = schemaObject.DefaultLeaseTime;
            }
            if (schemaObject.MaxLeaseTimeSpecified)
            {
                this._maxLeaseTime = schemaObject.MaxLeaseTime;
            }
            // The range is converted into its own view object, so edits to it do not touch the
            // schema object.
            this._ipRange = SchemaConvertable.ConvertFromSchemaObject<IpRange>(schemaObject.IpRange, client);
            // Runs last, after every field is filled, so any hook sees the complete server state.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public DhcpService()
        {
        }

        /// <summary>
        /// <para type="description">
        /// DHCP Lease time in seconds.
        /// The default is 7200 if not specified when configured.
        /// </para>
        /// </summary>
        public int? DefaultLeaseTime
        {
            get { return _defaultLeaseTime; }
            set { _defaultLeaseTime = value; }
        }

        /// <summary>
        /// <para type="description">
        /// Maximum lease time that a client can request from the DHCP service.
        /// If specified, should be a number greater than 0 in seconds.
        /// </para>
        /// </summary>
        public int? MaxLeaseTime
        {
            get { return _maxLeaseTime; }
            set { _maxLeaseTime = value; }
        }

        /// <summary>
        /// <para type="description">
        /// The IP address pool used to assign IP addresses to clients.
        /// </para>
        /// </summary>
        public IpRange IpRange
        {
            get { return _ipRange; }
            set { _ipRange = value; }
        }


        // Get a schemaObject representing this object.
        internal override object GetSchemaObject()
        {
            Schema.DhcpServiceType resultObject = new Schema.DhcpServiceType();
            resultObject.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                resultObject.VCloudExtension = new Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    resultObject.VCloudExtension[i] = (Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.IsEnabled.HasValue)
            {
                resultObject.IsEnabled = (bool)this.IsEnabled;
                resultObject.IsEnabledSpecified = true;
            }
            else
            {
                resultObject.IsEnabledSpecified = false;
            }
            // The Specified flag must follow HasValue; leaving it false drops the element from the
            // request even when a value was assigned.
            if (this.DefaultLeaseTime.HasValue)
            {
                resultObject.DefaultLeaseTime = (int)this.DefaultLeaseTime;
                resultObject.DefaultLeaseTimeSpecified = true;
            }
            else
            {
                resultObject.DefaultLeaseTimeSpecified = false;
            }
            if (this.MaxLeaseTime.HasValue)
            {
                resultObject.MaxLeaseTime = (int)this.MaxLeaseTime;
                resultObject.MaxLeaseTimeSpecified = true;
            }
            else
            {
                resultObject.MaxLeaseTimeSpecified = false;
            }
            // With no range set, the schema property stays at its default and no IpRange element
            // is produced.
            if (this.IpRange != null)
            {
                resultObject.IpRange = (Schema.IpRangeType)this.IpRange.GetSchemaObject();
            }
            return resultObject;

        }
    }
}
