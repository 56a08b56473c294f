/*
 * Holds an Org network's configuration: IP scope, parent network reference, fence mode, a
 * retain-across-deployments flag, a list of network services, syslog settings and router info.
 * PopulateFromSchemaObject converts each nested schema object into its view through
 * SchemaConvertable.ConvertFromSchemaObject. GetSchemaObject turns each non-null view back through
 * that view's own GetSchemaObject, so a NatService in Features is converted by NatService's
 * override. The optional boolean travels as a nullable on the view and as a value plus a Specified
 * flag on the schema type.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System;
    using System.Xml.Serialization;
    using EvteTo.VimAutomation.Cloud.Schema;

    // <summary>
    // Describes the network configuration for an Org network.
    // </summary>
    public class NetworkConfiguration : VCloudExtensible {
        private IpScope _ipScope;
        private Reference _parentNetwork;
        private string _fenceMode;
        /// <summary>
        /// Null means the value was not given; only in that case is the element left out of the
        /// schema object.
        /// </summary>
        private System.Nullable<bool> _retainNetInfoAcrossDeployments;
        private NetworkService[] _features;
        private SyslogServerSettings _syslogServerSettings;
        private RouterInfo _routerInfo;

        internal NetworkConfiguration(NetworkConfigurationType schemaObject, CloudClient client) : base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            NetworkConfigurationType networkConfigurationType = ((NetworkConfigurationType)(schemaObjectData));
            this._ipScope = SchemaConvertable.ConvertFromSchemaObject<IpScope>(networkConfigurationType.IpScope, client);
            this._parentNetwork = SchemaConvertable.ConvertFromSchemaObject<Reference>(networkConfigurationType.ParentNetwork, client);
            this._fenceMode = networkConfigurationType.FenceMode;
            // A value is loaded only when it is marked Specified; otherwise the field keeps
            // whatever it held, which is null for a newly constructed view.
            if (networkConfigurationType.RetainNetInfoAcrossDeploymentsSpecified) {
                this._retainNetInfoAcrossDeployments = new System.Nullable<bool>(networkConfigurationType.RetainNetInfoAcrossDeployments);
            }
            // A null Features list leaves _features unchanged; otherwise each entry is converted
            // in order into a NetworkService view.
            if ((networkConfigurationType.Features != null)) {
                this._features = new NetworkService[networkConfigurationType.Features.Length];
                for (int i = 0; (i < networkConfigurationType.Features.Length); i = (i + 1)) {
                    // Typed as NetworkService; the concrete subclass of each element depends on
                    // what the conversion returns for that schema entry.
                    this._features[i] = SchemaConvertable.ConvertFromSchemaObject<NetworkService>(networkConfigurationType.Features[i], client);
                }
            }
            this._syslogServerSettings = SchemaConvertable.ConvertFromSchemaObject<SyslogServerSettings>(networkConfigurationType.SyslogServerSettings, client);
            this._routerInfo = SchemaConvertable.ConvertFromSchemaObject<RouterInfo>(networkConfigurationType.RouterInfo, client);
            AfterUpdateFromServer();
        }

        public NetworkConfiguration() {
        }

        public IpScope IpScope {
            get { return this._ipScope; }
            set { this._ipScope = value; }
        }

        public Reference ParentNetwork {
            get { return this._parentNetwork; }
            set { this._parentNetwork = value; }
        }

        public string FenceMode {
            get { return this._fenceMode; }
            set { this._fenceMode = value; }
        }

        public System.Nullable<bool> RetainNetInfoAcrossDeployments {
            get { return this._retainNetInfoAcrossDeployments; }
            set { this._retainNetInfoAcrossDeployments = value; }
        }

        public NetworkService[] Features {
            get { return this._features; }
            set { this._features = value; }
        }

        public SyslogServerSettings SyslogServerSettings {
            get { return this._syslogServerSettings; }
            set { this._syslogServerSettings = value; }
        }

        public RouterInfo RouterInfo {
            get { return this._routerInfo; }
            set { this._routerInfo = value; }
        }

        internal override object GetSchemaObject() {
            NetworkConfigurationType networkConfigurationType = new NetworkConfigurationType();
            networkConfigurationType.AnyAttr = this.AnyAttr;
            if ((this.VCloudExtension != null)) {
                networkConfigurationType.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                int i = 0;
                for (; (i < this.VCloudExtension.Length); i = (i + 1)) {
                    networkConfigurationType.VCloudExtension[i] = ((VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            // Each nested view is converted only when it is set, so a null property leaves the
            // matching schema member null rather than failing.
            if ((this.IpScope != null)) {
                networkConfigurationType.IpScope = ((IpScopeType)(this.IpScope.GetSchemaObject()));
            }
            if ((this.ParentNetwork != null)) {
                networkConfigurationType.ParentNetwork = ((ReferenceType)(this.ParentNetwork.GetSchemaObject()));
            }
            networkConfigurationType.FenceMode = this.FenceMode;
            // Example: RetainNetInfoAcrossDeployments = true writes true with Specified = true;
            // null sets Specified = false, and XmlSerializer then omits the element whatever the
            // bool holds.
            if (this.RetainNetInfoAcrossDeployments.HasValue) {
                networkConfigurationType.RetainNetInfoAcrossDeployments = RetainNetInfoAcrossDeployments.Value;
                networkConfigurationType.RetainNetInfoAcrossDeploymentsSpecified = true;
            } else {
                networkConfigurationType.RetainNetInfoAcrossDeploymentsSpecified = false;
            }
            if ((this.Features != null)) {
                networkConfigurationType.Features = new NetworkServiceType[this.Features.Length];
                int i = 0;
                // Every Features entry must be non-null; each one is cast to NetworkServiceType
                // after its own GetSchemaObject runs.
                for (; (i < this.Features.Length); i = (i + 1)) {
                    networkConfigurationType.Features[i] = ((NetworkServiceType)(this.Features[i].GetSchemaObject()));
                }
            }
            if ((this.SyslogServerSettings != null)) {
                networkConfigurationType.SyslogServerSettings = ((SyslogServerSettingsType)(this.SyslogServerSettings.GetSchemaObject()));
            }
            if ((this.RouterInfo != null)) {
                networkConfigurationType.RouterInfo = ((RouterInfoType)(this.RouterInfo.GetSchemaObject()));
            }
            return networkConfigurationType;
        }
    }
}
