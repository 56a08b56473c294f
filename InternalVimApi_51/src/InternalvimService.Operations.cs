// Completion of the generated proxy: the operations its callers use, written as its generated neighbours are.
namespace InternalVimApi_51 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    public partial class InternalvimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RetrieveServiceContentOperationCompleted;
                private System.Threading.SendOrPostCallback RetrieveInternalContentOperationCompleted;
                private System.Threading.SendOrPostCallback QueryServiceEndpointListOperationCompleted;
                private System.Threading.SendOrPostCallback RetrieveDynamicTypeManagerOperationCompleted;
                private System.Threading.SendOrPostCallback RetrieveManagedMethodExecuterOperationCompleted;
                private System.Threading.SendOrPostCallback DynamicTypeMgrQueryMoInstancesOperationCompleted;
                private System.Threading.SendOrPostCallback DynamicTypeMgrQueryTypeInfoOperationCompleted;
                private System.Threading.SendOrPostCallback ExecuteSoapOperationCompleted;
                private System.Threading.SendOrPostCallback QueryLicenseDataManagerOperationCompleted;
                private System.Threading.SendOrPostCallback QueryEntityLicenseDataOperationCompleted;
                private System.Threading.SendOrPostCallback QueryAssociatedLicenseDataOperationCompleted;
                private System.Threading.SendOrPostCallback UpdateAssociatedLicenseDataOperationCompleted;
                private System.Threading.SendOrPostCallback ApplyAssociatedLicenseDataOperationCompleted;
        
        public event RetrieveServiceContentCompletedEventHandler RetrieveServiceContentCompleted;
                public event RetrieveInternalContentCompletedEventHandler RetrieveInternalContentCompleted;
                public event QueryServiceEndpointListCompletedEventHandler QueryServiceEndpointListCompleted;
                public event RetrieveDynamicTypeManagerCompletedEventHandler RetrieveDynamicTypeManagerCompleted;
                public event RetrieveManagedMethodExecuterCompletedEventHandler RetrieveManagedMethodExecuterCompleted;
                public event DynamicTypeMgrQueryMoInstancesCompletedEventHandler DynamicTypeMgrQueryMoInstancesCompleted;
                public event DynamicTypeMgrQueryTypeInfoCompletedEventHandler DynamicTypeMgrQueryTypeInfoCompleted;
                public event ExecuteSoapCompletedEventHandler ExecuteSoapCompleted;
                public event QueryLicenseDataManagerCompletedEventHandler QueryLicenseDataManagerCompleted;
                public event QueryEntityLicenseDataCompletedEventHandler QueryEntityLicenseDataCompleted;
                public event QueryAssociatedLicenseDataCompletedEventHandler QueryAssociatedLicenseDataCompleted;
                public event UpdateAssociatedLicenseDataCompletedEventHandler UpdateAssociatedLicenseDataCompleted;
                public event ApplyAssociatedLicenseDataCompletedEventHandler ApplyAssociatedLicenseDataCompleted;
                
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ServiceContent RetrieveServiceContent(ManagedObjectReference _this) {
            object[] results = this.Invoke("RetrieveServiceContent", new object[] {
                        _this});
            return ((ServiceContent)(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieveServiceContent(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveServiceContent", new object[] {
                        _this}, callback, asyncState);
        }
        
        public ServiceContent EndRetrieveServiceContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceContent)(results[0]));
        }
        
        public void RetrieveServiceContentAsync(ManagedObjectReference _this) {
            this.RetrieveServiceContentAsync(_this, null);
        }
        
        public void RetrieveServiceContentAsync(ManagedObjectReference _this, object userState) {
            if ((this.RetrieveServiceContentOperationCompleted == null)) {
                this.RetrieveServiceContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveServiceContentOperationCompleted);
            }
            this.InvokeAsync("RetrieveServiceContent", new object[] {
                        _this}, this.RetrieveServiceContentOperationCompleted, userState);
        }
        
        private void OnRetrieveServiceContentOperationCompleted(object arg) {
            if ((this.RetrieveServiceContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveServiceContentCompleted(this, new RetrieveServiceContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public InternalServiceInstanceContent RetrieveInternalContent(ManagedObjectReference _this) {
            object[] results = this.Invoke("RetrieveInternalContent", new object[] {
                        _this});
            return ((InternalServiceInstanceContent)(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieveInternalContent(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveInternalContent", new object[] {
                        _this}, callback, asyncState);
        }
        
        public InternalServiceInstanceContent EndRetrieveInternalContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((InternalServiceInstanceContent)(results[0]));
        }
        
        public void RetrieveInternalContentAsync(ManagedObjectReference _this) {
            this.RetrieveInternalContentAsync(_this, null);
        }
        
        public void RetrieveInternalContentAsync(ManagedObjectReference _this, object userState) {
            if ((this.RetrieveInternalContentOperationCompleted == null)) {
                this.RetrieveInternalContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveInternalContentOperationCompleted);
            }
            this.InvokeAsync("RetrieveInternalContent", new object[] {
                        _this}, this.RetrieveInternalContentOperationCompleted, userState);
        }
        
        private void OnRetrieveInternalContentOperationCompleted(object arg) {
            if ((this.RetrieveInternalContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveInternalContentCompleted(this, new RetrieveInternalContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ServiceEndpoint[] QueryServiceEndpointList(ManagedObjectReference _this) {
            object[] results = this.Invoke("QueryServiceEndpointList", new object[] {
                        _this});
            return ((ServiceEndpoint[])(results[0]));
        }
        
        public System.IAsyncResult BeginQueryServiceEndpointList(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryServiceEndpointList", new object[] {
                        _this}, callback, asyncState);
        }
        
        public ServiceEndpoint[] EndQueryServiceEndpointList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ServiceEndpoint[])(results[0]));
        }
        
        public void QueryServiceEndpointListAsync(ManagedObjectReference _this) {
            this.QueryServiceEndpointListAsync(_this, null);
        }
        
        public void QueryServiceEndpointListAsync(ManagedObjectReference _this, object userState) {
            if ((this.QueryServiceEndpointListOperationCompleted == null)) {
                this.QueryServiceEndpointListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryServiceEndpointListOperationCompleted);
            }
            this.InvokeAsync("QueryServiceEndpointList", new object[] {
                        _this}, this.QueryServiceEndpointListOperationCompleted, userState);
        }
        
        private void OnQueryServiceEndpointListOperationCompleted(object arg) {
            if ((this.QueryServiceEndpointListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryServiceEndpointListCompleted(this, new QueryServiceEndpointListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference RetrieveDynamicTypeManager(ManagedObjectReference _this) {
            object[] results = this.Invoke("RetrieveDynamicTypeManager", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieveDynamicTypeManager(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveDynamicTypeManager", new object[] {
                        _this}, callback, asyncState);
        }
        
        public ManagedObjectReference EndRetrieveDynamicTypeManager(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void RetrieveDynamicTypeManagerAsync(ManagedObjectReference _this) {
            this.RetrieveDynamicTypeManagerAsync(_this, null);
        }
        
        public void RetrieveDynamicTypeManagerAsync(ManagedObjectReference _this, object userState) {
            if ((this.RetrieveDynamicTypeManagerOperationCompleted == null)) {
                this.RetrieveDynamicTypeManagerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveDynamicTypeManagerOperationCompleted);
            }
            this.InvokeAsync("RetrieveDynamicTypeManager", new object[] {
                        _this}, this.RetrieveDynamicTypeManagerOperationCompleted, userState);
        }
        
        private void OnRetrieveDynamicTypeManagerOperationCompleted(object arg) {
            if ((this.RetrieveDynamicTypeManagerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveDynamicTypeManagerCompleted(this, new RetrieveDynamicTypeManagerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference RetrieveManagedMethodExecuter(ManagedObjectReference _this) {
            object[] results = this.Invoke("RetrieveManagedMethodExecuter", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieveManagedMethodExecuter(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveManagedMethodExecuter", new object[] {
                        _this}, callback, asyncState);
        }
        
        public ManagedObjectReference EndRetrieveManagedMethodExecuter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void RetrieveManagedMethodExecuterAsync(ManagedObjectReference _this) {
            this.RetrieveManagedMethodExecuterAsync(_this, null);
        }
        
        public void RetrieveManagedMethodExecuterAsync(ManagedObjectReference _this, object userState) {
            if ((this.RetrieveManagedMethodExecuterOperationCompleted == null)) {
                this.RetrieveManagedMethodExecuterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrieveManagedMethodExecuterOperationCompleted);
            }
            this.InvokeAsync("RetrieveManagedMethodExecuter", new object[] {
                        _this}, this.RetrieveManagedMethodExecuterOperationCompleted, userState);
        }
        
        private void OnRetrieveManagedMethodExecuterOperationCompleted(object arg) {
            if ((this.RetrieveManagedMethodExecuterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrieveManagedMethodExecuterCompleted(this, new RetrieveManagedMethodExecuterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public DynamicTypeMgrMoInstance[] DynamicTypeMgrQueryMoInstances(ManagedObjectReference _this, DynamicTypeMgrMoFilterSpec filterSpec) {
            object[] results = this.Invoke("DynamicTypeMgrQueryMoInstances", new object[] {
                        _this,
                        filterSpec});
            return ((DynamicTypeMgrMoInstance[])(results[0]));
        }
        
        public System.IAsyncResult BeginDynamicTypeMgrQueryMoInstances(ManagedObjectReference _this, DynamicTypeMgrMoFilterSpec filterSpec, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DynamicTypeMgrQueryMoInstances", new object[] {
                        _this,
                        filterSpec}, callback, asyncState);
        }
        
        public DynamicTypeMgrMoInstance[] EndDynamicTypeMgrQueryMoInstances(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DynamicTypeMgrMoInstance[])(results[0]));
        }
        
        public void DynamicTypeMgrQueryMoInstancesAsync(ManagedObjectReference _this, DynamicTypeMgrMoFilterSpec filterSpec) {
            this.DynamicTypeMgrQueryMoInstancesAsync(_this, filterSpec, null);
        }
        
        public void DynamicTypeMgrQueryMoInstancesAsync(ManagedObjectReference _this, DynamicTypeMgrMoFilterSpec filterSpec, object userState) {
            if ((this.DynamicTypeMgrQueryMoInstancesOperationCompleted == null)) {
                this.DynamicTypeMgrQueryMoInstancesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDynamicTypeMgrQueryMoInstancesOperationCompleted);
            }
            this.InvokeAsync("DynamicTypeMgrQueryMoInstances", new object[] {
                        _this,
                        filterSpec}, this.DynamicTypeMgrQueryMoInstancesOperationCompleted, userState);
        }
        
        private void OnDynamicTypeMgrQueryMoInstancesOperationCompleted(object arg) {
            if ((this.DynamicTypeMgrQueryMoInstancesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DynamicTypeMgrQueryMoInstancesCompleted(this, new DynamicTypeMgrQueryMoInstancesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public DynamicTypeMgrAllTypeInfo DynamicTypeMgrQueryTypeInfo(ManagedObjectReference _this, DynamicTypeMgrTypeFilterSpec filterSpec) {
            object[] results = this.Invoke("DynamicTypeMgrQueryTypeInfo", new object[] {
                        _this,
                        filterSpec});
            return ((DynamicTypeMgrAllTypeInfo)(results[0]));
        }
        
        public System.IAsyncResult BeginDynamicTypeMgrQueryTypeInfo(ManagedObjectReference _this, DynamicTypeMgrTypeFilterSpec filterSpec, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DynamicTypeMgrQueryTypeInfo", new object[] {
                        _this,
                        filterSpec}, callback, asyncState);
        }
        
        public DynamicTypeMgrAllTypeInfo EndDynamicTypeMgrQueryTypeInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DynamicTypeMgrAllTypeInfo)(results[0]));
        }
        
        public void DynamicTypeMgrQueryTypeInfoAsync(ManagedObjectReference _this, DynamicTypeMgrTypeFilterSpec filterSpec) {
            this.DynamicTypeMgrQueryTypeInfoAsync(_this, filterSpec, null);
        }
        
        public void DynamicTypeMgrQueryTypeInfoAsync(ManagedObjectReference _this, DynamicTypeMgrTypeFilterSpec filterSpec, object userState) {
            if ((this.DynamicTypeMgrQueryTypeInfoOperationCompleted == null)) {
                this.DynamicTypeMgrQueryTypeInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDynamicTypeMgrQueryTypeInfoOperationCompleted);
            }
            this.InvokeAsync("DynamicTypeMgrQueryTypeInfo", new object[] {
                        _this,
                        filterSpec}, this.DynamicTypeMgrQueryTypeInfoOperationCompleted, userState);
        }
        
        private void OnDynamicTypeMgrQueryTypeInfoOperationCompleted(object arg) {
            if ((this.DynamicTypeMgrQueryTypeInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DynamicTypeMgrQueryTypeInfoCompleted(this, new DynamicTypeMgrQueryTypeInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ReflectManagedMethodExecuterSoapResult ExecuteSoap(ManagedObjectReference _this, string moid, string version, string method, [System.Xml.Serialization.XmlElementAttribute("argument")] ReflectManagedMethodExecuterSoapArgument[] argument) {
            object[] results = this.Invoke("ExecuteSoap", new object[] {
                        _this,
                        moid,
                        version,
                        method,
                        argument});
            return ((ReflectManagedMethodExecuterSoapResult)(results[0]));
        }
        
        public System.IAsyncResult BeginExecuteSoap(ManagedObjectReference _this, string moid, string version, string method, ReflectManagedMethodExecuterSoapArgument[] argument, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ExecuteSoap", new object[] {
                        _this,
                        moid,
                        version,
                        method,
                        argument}, callback, asyncState);
        }
        
        public ReflectManagedMethodExecuterSoapResult EndExecuteSoap(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ReflectManagedMethodExecuterSoapResult)(results[0]));
        }
        
        public void ExecuteSoapAsync(ManagedObjectReference _this, string moid, string version, string method, ReflectManagedMethodExecuterSoapArgument[] argument) {
            this.ExecuteSoapAsync(_this, moid, version, method, argument, null);
        }
        
        public void ExecuteSoapAsync(ManagedObjectReference _this, string moid, string version, string method, ReflectManagedMethodExecuterSoapArgument[] argument, object userState) {
            if ((this.ExecuteSoapOperationCompleted == null)) {
                this.ExecuteSoapOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteSoapOperationCompleted);
            }
            this.InvokeAsync("ExecuteSoap", new object[] {
                        _this,
                        moid,
                        version,
                        method,
                        argument}, this.ExecuteSoapOperationCompleted, userState);
        }
        
        private void OnExecuteSoapOperationCompleted(object arg) {
            if ((this.ExecuteSoapCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteSoapCompleted(this, new ExecuteSoapCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference QueryLicenseDataManager(ManagedObjectReference _this) {
            object[] results = this.Invoke("QueryLicenseDataManager", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        public System.IAsyncResult BeginQueryLicenseDataManager(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryLicenseDataManager", new object[] {
                        _this}, callback, asyncState);
        }
        
        public ManagedObjectReference EndQueryLicenseDataManager(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void QueryLicenseDataManagerAsync(ManagedObjectReference _this) {
            this.QueryLicenseDataManagerAsync(_this, null);
        }
        
        public void QueryLicenseDataManagerAsync(ManagedObjectReference _this, object userState) {
            if ((this.QueryLicenseDataManagerOperationCompleted == null)) {
                this.QueryLicenseDataManagerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryLicenseDataManagerOperationCompleted);
            }
            this.InvokeAsync("QueryLicenseDataManager", new object[] {
                        _this}, this.QueryLicenseDataManagerOperationCompleted, userState);
        }
        
        private void OnQueryLicenseDataManagerOperationCompleted(object arg) {
            if ((this.QueryLicenseDataManagerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryLicenseDataManagerCompleted(this, new QueryLicenseDataManagerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public LicenseDataManagerEntityLicenseData[] QueryEntityLicenseData(ManagedObjectReference _this) {
            object[] results = this.Invoke("QueryEntityLicenseData", new object[] {
                        _this});
            return ((LicenseDataManagerEntityLicenseData[])(results[0]));
        }
        
        public System.IAsyncResult BeginQueryEntityLicenseData(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryEntityLicenseData", new object[] {
                        _this}, callback, asyncState);
        }
        
        public LicenseDataManagerEntityLicenseData[] EndQueryEntityLicenseData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LicenseDataManagerEntityLicenseData[])(results[0]));
        }
        
        public void QueryEntityLicenseDataAsync(ManagedObjectReference _this) {
            this.QueryEntityLicenseDataAsync(_this, null);
        }
        
        public void QueryEntityLicenseDataAsync(ManagedObjectReference _this, object userState) {
            if ((this.QueryEntityLicenseDataOperationCompleted == null)) {
                this.QueryEntityLicenseDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryEntityLicenseDataOperationCompleted);
            }
            this.InvokeAsync("QueryEntityLicenseData", new object[] {
                        _this}, this.QueryEntityLicenseDataOperationCompleted, userState);
        }
        
        private void OnQueryEntityLicenseDataOperationCompleted(object arg) {
            if ((this.QueryEntityLicenseDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryEntityLicenseDataCompleted(this, new QueryEntityLicenseDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public LicenseDataManagerLicenseData QueryAssociatedLicenseData(ManagedObjectReference _this, ManagedObjectReference entity, bool followInheritance) {
            object[] results = this.Invoke("QueryAssociatedLicenseData", new object[] {
                        _this,
                        entity,
                        followInheritance});
            return ((LicenseDataManagerLicenseData)(results[0]));
        }
        
        public System.IAsyncResult BeginQueryAssociatedLicenseData(ManagedObjectReference _this, ManagedObjectReference entity, bool followInheritance, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryAssociatedLicenseData", new object[] {
                        _this,
                        entity,
                        followInheritance}, callback, asyncState);
        }
        
        public LicenseDataManagerLicenseData EndQueryAssociatedLicenseData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((LicenseDataManagerLicenseData)(results[0]));
        }
        
        public void QueryAssociatedLicenseDataAsync(ManagedObjectReference _this, ManagedObjectReference entity, bool followInheritance) {
            this.QueryAssociatedLicenseDataAsync(_this, entity, followInheritance, null);
        }
        
        public void QueryAssociatedLicenseDataAsync(ManagedObjectReference _this, ManagedObjectReference entity, bool followInheritance, object userState) {
            if ((this.QueryAssociatedLicenseDataOperationCompleted == null)) {
                this.QueryAssociatedLicenseDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryAssociatedLicenseDataOperationCompleted);
            }
            this.InvokeAsync("QueryAssociatedLicenseData", new object[] {
                        _this,
                        entity,
                        followInheritance}, this.QueryAssociatedLicenseDataOperationCompleted, userState);
        }
        
        private void OnQueryAssociatedLicenseDataOperationCompleted(object arg) {
            if ((this.QueryAssociatedLicenseDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryAssociatedLicenseDataCompleted(this, new QueryAssociatedLicenseDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateAssociatedLicenseData(ManagedObjectReference _this, ManagedObjectReference entity, LicenseDataManagerLicenseData licenseData) {
            this.Invoke("UpdateAssociatedLicenseData", new object[] {
                        _this,
                        entity,
                        licenseData});
        }
        
        public System.IAsyncResult BeginUpdateAssociatedLicenseData(ManagedObjectReference _this, ManagedObjectReference entity, LicenseDataManagerLicenseData licenseData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateAssociatedLicenseData", new object[] {
                        _this,
                        entity,
                        licenseData}, callback, asyncState);
        }
        
        public void EndUpdateAssociatedLicenseData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void UpdateAssociatedLicenseDataAsync(ManagedObjectReference _this, ManagedObjectReference entity, LicenseDataManagerLicenseData licenseData) {
            this.UpdateAssociatedLicenseDataAsync(_this, entity, licenseData, null);
        }
        
        public void UpdateAssociatedLicenseDataAsync(ManagedObjectReference _this, ManagedObjectReference entity, LicenseDataManagerLicenseData licenseData, object userState) {
            if ((this.UpdateAssociatedLicenseDataOperationCompleted == null)) {
                this.UpdateAssociatedLicenseDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAssociatedLicenseDataOperationCompleted);
            }
            this.InvokeAsync("UpdateAssociatedLicenseData", new object[] {
                        _this,
                        entity,
                        licenseData}, this.UpdateAssociatedLicenseDataOperationCompleted, userState);
        }
        
        private void OnUpdateAssociatedLicenseDataOperationCompleted(object arg) {
            if ((this.UpdateAssociatedLicenseDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAssociatedLicenseDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ApplyAssociatedLicenseData(ManagedObjectReference _this, ManagedObjectReference entity) {
            this.Invoke("ApplyAssociatedLicenseData", new object[] {
                        _this,
                        entity});
        }
        
        public System.IAsyncResult BeginApplyAssociatedLicenseData(ManagedObjectReference _this, ManagedObjectReference entity, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ApplyAssociatedLicenseData", new object[] {
                        _this,
                        entity}, callback, asyncState);
        }
        
        public void EndApplyAssociatedLicenseData(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void ApplyAssociatedLicenseDataAsync(ManagedObjectReference _this, ManagedObjectReference entity) {
            this.ApplyAssociatedLicenseDataAsync(_this, entity, null);
        }
        
        public void ApplyAssociatedLicenseDataAsync(ManagedObjectReference _this, ManagedObjectReference entity, object userState) {
            if ((this.ApplyAssociatedLicenseDataOperationCompleted == null)) {
                this.ApplyAssociatedLicenseDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyAssociatedLicenseDataOperationCompleted);
            }
            this.InvokeAsync("ApplyAssociatedLicenseData", new object[] {
                        _this,
                        entity}, this.ApplyAssociatedLicenseDataOperationCompleted, userState);
        }
        
        private void OnApplyAssociatedLicenseDataOperationCompleted(object arg) {
            if ((this.ApplyAssociatedLicenseDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyAssociatedLicenseDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveServiceContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetrieveServiceContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ServiceContent Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceContent)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveInternalContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetrieveInternalContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public InternalServiceInstanceContent Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InternalServiceInstanceContent)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryServiceEndpointListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryServiceEndpointListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ServiceEndpoint[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceEndpoint[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveDynamicTypeManagerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetrieveDynamicTypeManagerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ManagedObjectReference Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ManagedObjectReference)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RetrieveManagedMethodExecuterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetrieveManagedMethodExecuterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ManagedObjectReference Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ManagedObjectReference)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DynamicTypeMgrQueryMoInstancesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DynamicTypeMgrQueryMoInstancesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DynamicTypeMgrMoInstance[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DynamicTypeMgrMoInstance[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DynamicTypeMgrQueryTypeInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DynamicTypeMgrQueryTypeInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public DynamicTypeMgrAllTypeInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DynamicTypeMgrAllTypeInfo)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExecuteSoapCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExecuteSoapCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ReflectManagedMethodExecuterSoapResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ReflectManagedMethodExecuterSoapResult)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryLicenseDataManagerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryLicenseDataManagerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ManagedObjectReference Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ManagedObjectReference)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryEntityLicenseDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryEntityLicenseDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LicenseDataManagerEntityLicenseData[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LicenseDataManagerEntityLicenseData[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryAssociatedLicenseDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryAssociatedLicenseDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public LicenseDataManagerLicenseData Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LicenseDataManagerLicenseData)(this.results[0]));
            }
        }
    }
    
}
