/*
 * Represents a vApp's network configuration as an OVF envelope section that can be read from and
 * written to the server by href. PopulateFromSchemaObject copies the href, the type, the links,
 * the network configurations and any extra XML elements from a NetworkConfigSectionType.
 * UpdateViewData fetches a fresh copy with a REST GET and loads it through that same method.
 * UpdateServerData_Task goes the other way: GetSchemaObject builds the request body,
 * BeforeUpdateServerData receives it, and a PUT returns a server task. Both network calls go to
 * GetHref, which falls back to the original href when Href is null.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System;
    using System.Xml.Serialization;
    using Spring.Http;
    using Spring.Rest.Client;
    using Spring.Rest.Client.Support;
    using EvteTo.VimAutomation.Cloud.Schema;

    // <summary>
    // Specifies network configuration for a vApp.
    // </summary>
    public class NetworkConfigSection : OvfEnvelopeSection, IOriginalHref {
        private string _href;
        private string _type;
        private LinkCollection _link;
        private VAppNetworkConfiguration[] _networkConfig;
        private System.Xml.XmlElement[] _any;
        /// <summary>
        /// Set by the internal constructor only after population finishes, so
        /// PopulateFromSchemaObject must rely on its client parameter rather than on this field.
        /// </summary>
        protected CloudClient _client;
        /// <summary>
        /// Backs the explicit IOriginalHref.OriginalHref property; GetHref reads it only when Href
        /// is null.
        /// </summary>
        protected internal string _originalHref;

        internal NetworkConfigSection(NetworkConfigSectionType schemaObject, CloudClient client) : base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
            this._client = client;
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            NetworkConfigSectionType networkConfigSectionType = ((NetworkConfigSectionType)(schemaObjectData));
            this._href = networkConfigSectionType.href;
            this._type = networkConfigSectionType.type;
            if ((networkConfigSectionType.Link != null)) {
                // The new Link[] array is converted to LinkCollection and then filled slot by
                // slot; when the schema object has no links, _link keeps its previous value.
                this._link = ((LinkCollection)(new Link[networkConfigSectionType.Link.Length]));
                for (int i = 0; (i < networkConfigSectionType.Link.Length); i = (i + 1)) {
                    this._link[i] = SchemaConvertable.ConvertFromSchemaObject<Link>(networkConfigSectionType.Link[i], client);
                }
            }
            if ((networkConfigSectionType.NetworkConfig != null)) {
                this._networkConfig = new VAppNetworkConfiguration[networkConfigSectionType.NetworkConfig.Length];
                for (int i = 0; (i < networkConfigSectionType.NetworkConfig.Length); i = (i + 1)) {
                    this._networkConfig[i] = SchemaConvertable.ConvertFromSchemaObject<VAppNetworkConfiguration>(networkConfigSectionType.NetworkConfig[i], client);
                }
            }
            // Unrecognized XML elements are kept as the same array reference and written back by
            // GetSchemaObject, so they survive a round trip.
            this._any = networkConfigSectionType.Any;
            AfterUpdateFromServer();
        }

        public NetworkConfigSection(string href, CloudClient client) : base(href, client) {
        }

        public NetworkConfigSection() {
        }

        public string Href {
            get { return this._href; }
            set { this._href = value; }
        }

        public string Type {
            get { return this._type; }
            set { this._type = value; }
        }

        public LinkCollection Link {
            get { return this._link; }
            set { this._link = value; }
        }

        public VAppNetworkConfiguration[] NetworkConfig {
            get { return this._networkConfig; }
            set { this._networkConfig = value; }
        }

        public System.Xml.XmlElement[] Any {
            get { return this._any; }
            set { this._any = value; }
        }

        string IOriginalHref.OriginalHref {
            get { return this._originalHref; }
            set { this._originalHref = value; }
        }

        internal override object GetSchemaObject() {
            NetworkConfigSectionType networkConfigSectionType = new NetworkConfigSectionType();
            networkConfigSectionType.type = this.Type;
            // Required and Info come from the OVF section base class; Info is converted only when
            // it is present.
            networkConfigSectionType.required = Required;
            networkConfigSectionType.href = this.Href;
            networkConfigSectionType.AnyAttr = this.AnyAttr;
            if ((this.Info != null)) {
                networkConfigSectionType.Info = ((Msg_Type)(this.Info.GetSchemaObject()));
            }
            if ((this.Link != null)) {
                networkConfigSectionType.Link = new LinkType[this.Link.Length];
                int i = 0;
                for (; (i < this.Link.Length); i = (i + 1)) {
                    networkConfigSectionType.Link[i] = ((LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            if ((this.NetworkConfig != null)) {
                networkConfigSectionType.NetworkConfig = new VAppNetworkConfigurationType[this.NetworkConfig.Length];
                int i = 0;
                for (; (i < this.NetworkConfig.Length); i = (i + 1)) {
                    networkConfigSectionType.NetworkConfig[i] = ((VAppNetworkConfigurationType)(this.NetworkConfig[i].GetSchemaObject()));
                }
            }
            networkConfigSectionType.Any = this.Any;
            return networkConfigSectionType;
        }

        public override void UpdateViewData() {
            NetworkConfigSectionType networkConfigSectionType;
            try {
                // Any failure in the GET is passed through ExceptionUtil.ConvertException and
                // rethrown, so the view's fields change only when the GET succeeds.
                networkConfigSectionType = this.Client.RestClient.GetForObject<NetworkConfigSectionType>(this.GetHref());
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            PopulateFromSchemaObject(networkConfigSectionType, this.Client);
        }

        protected internal string GetHref() {
            // Example: with Href = null and OriginalHref = "a" the result is "a"; when both are
            // null the result is null.
            return Href ?? ((IOriginalHref)this).OriginalHref;
        }

        /// <summary>
        /// Sends the current state with a PUT to GetHref() and returns a Task wrapper. It does not wait
        /// for the server to finish the work.
        /// </summary>
        public Task UpdateServerData_Task() {
            NetworkConfigSectionType schemaObject = ((NetworkConfigSectionType)(this.GetSchemaObject()));
            // The hook receives the same schema object that is later handed to the request
            // callback as the PUT body.
            this.BeforeUpdateServerData(schemaObject);
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(NetworkConfigSectionType), this.Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<TaskType> responseExtractor = new MessageConverterResponseExtractor<TaskType>(this.Client.RestClient.MessageConverters);
            TaskType task;
            try {
                task = this.Client.RestClient.Execute<TaskType>(this.GetHref(), HttpMethod.PUT, requestCallback, responseExtractor);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            // The PUT answer is a TaskType, not the updated section, so the view's own fields are
            // not refreshed here.
            Task result = new Task(task, this.Client);
            return result;
        }

        public void UpdateServerData() {
            Task t = this.UpdateServerData_Task();
            // Waits on the task returned by the PUT; the local fields are not reloaded afterwards,
            // so call UpdateViewData to see the server's state.
            t.Wait();
        }
    }
}
