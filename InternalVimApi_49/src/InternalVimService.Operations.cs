// Completion of the generated proxy: the operations its callers use, written as its generated neighbours are.
namespace InternalVimApi_49 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceManagerServiceInfo[]))]
    public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RetrieveServiceContentOperationCompleted;
                private System.Threading.SendOrPostCallback RetrieveInternalContentOperationCompleted;
                private System.Threading.SendOrPostCallback RetrievePropertiesOperationCompleted;
                private System.Threading.SendOrPostCallback ExecuteSimpleCommandOperationCompleted;
                private System.Threading.SendOrPostCallback DynamicTypeMgrQueryMoInstancesOperationCompleted;
                private System.Threading.SendOrPostCallback DynamicTypeMgrQueryTypeInfoOperationCompleted;
        
        public event RetrieveServiceContentCompletedEventHandler RetrieveServiceContentCompleted;
                public event RetrieveInternalContentCompletedEventHandler RetrieveInternalContentCompleted;
                public event RetrievePropertiesCompletedEventHandler RetrievePropertiesCompleted;
                public event ExecuteSimpleCommandCompletedEventHandler ExecuteSimpleCommandCompleted;
                public event DynamicTypeMgrQueryMoInstancesCompletedEventHandler DynamicTypeMgrQueryMoInstancesCompleted;
                public event DynamicTypeMgrQueryTypeInfoCompletedEventHandler DynamicTypeMgrQueryTypeInfoCompleted;
                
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
        public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, [System.Xml.Serialization.XmlElementAttribute("specSet")] PropertyFilterSpec[] specSet) {
            object[] results = this.Invoke("RetrieveProperties", new object[] {
                        _this,
                        specSet});
            return ((ObjectContent[])(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieveProperties(ManagedObjectReference _this, PropertyFilterSpec[] specSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveProperties", new object[] {
                        _this,
                        specSet}, callback, asyncState);
        }
        
        public ObjectContent[] EndRetrieveProperties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectContent[])(results[0]));
        }
        
        public void RetrievePropertiesAsync(ManagedObjectReference _this, PropertyFilterSpec[] specSet) {
            this.RetrievePropertiesAsync(_this, specSet, null);
        }
        
        public void RetrievePropertiesAsync(ManagedObjectReference _this, PropertyFilterSpec[] specSet, object userState) {
            if ((this.RetrievePropertiesOperationCompleted == null)) {
                this.RetrievePropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRetrievePropertiesOperationCompleted);
            }
            this.InvokeAsync("RetrieveProperties", new object[] {
                        _this,
                        specSet}, this.RetrievePropertiesOperationCompleted, userState);
        }
        
        private void OnRetrievePropertiesOperationCompleted(object arg) {
            if ((this.RetrievePropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RetrievePropertiesCompleted(this, new RetrievePropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public string ExecuteSimpleCommand(ManagedObjectReference _this, [System.Xml.Serialization.XmlElementAttribute("arguments")] string[] arguments) {
            object[] results = this.Invoke("ExecuteSimpleCommand", new object[] {
                        _this,
                        arguments});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginExecuteSimpleCommand(ManagedObjectReference _this, string[] arguments, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ExecuteSimpleCommand", new object[] {
                        _this,
                        arguments}, callback, asyncState);
        }
        
        public string EndExecuteSimpleCommand(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void ExecuteSimpleCommandAsync(ManagedObjectReference _this, string[] arguments) {
            this.ExecuteSimpleCommandAsync(_this, arguments, null);
        }
        
        public void ExecuteSimpleCommandAsync(ManagedObjectReference _this, string[] arguments, object userState) {
            if ((this.ExecuteSimpleCommandOperationCompleted == null)) {
                this.ExecuteSimpleCommandOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteSimpleCommandOperationCompleted);
            }
            this.InvokeAsync("ExecuteSimpleCommand", new object[] {
                        _this,
                        arguments}, this.ExecuteSimpleCommandOperationCompleted, userState);
        }
        
        private void OnExecuteSimpleCommandOperationCompleted(object arg) {
            if ((this.ExecuteSimpleCommandCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteSimpleCommandCompleted(this, new ExecuteSimpleCommandCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    public partial class RetrievePropertiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RetrievePropertiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ObjectContent[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectContent[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExecuteSimpleCommandCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExecuteSimpleCommandCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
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
    
}
