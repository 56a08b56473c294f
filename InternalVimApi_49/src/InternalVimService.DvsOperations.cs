/*
 * Client stubs for twelve SOAP operations, each offered as a blocking call, a Begin/End pair and
 * an event-based Async pair. Every form hands the operation name and an object array of arguments
 * to the SoapHttpClientProtocol base. The base looks up the attributed blocking method by that
 * name to decide how to serialize the arguments, so the array must follow that method's parameter
 * order. Each response comes back as an object array whose first entry is the returnval element,
 * cast to the declared type. For the Async form, a per-operation SendOrPostCallback field is
 * created on first use, and InvokeAsync posts completion to the matching On...OperationCompleted
 * handler. That handler raises the public event with a typed arguments object whose Result
 * property reads the same first entry.
 */
namespace InternalVimApi_49 {
    public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every operation in this class shares the same SOAP action and the wrapped literal style.
        /// The action string is not unique per method; the request element named by the method is
        /// what tells operations apart on the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference DatastoreExitMaintenanceMode_Task(ManagedObjectReference _this) {
            // The synchronous call blocks until the SOAP response arrives. A SOAP fault comes back
            // as an exception from Invoke rather than as a null result.
            object[] results = this.Invoke("DatastoreExitMaintenanceMode_Task", new object[] {
                        _this});
            // In the wrapped style the single returnval element is the first result. The cast
            // throws if the response holds a different type.
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request as the blocking call but returns at once. The IAsyncResult must
        /// later go to EndDatastoreExitMaintenanceMode_Task, which is where a fault or transport
        /// error surfaces. callback runs when the response arrives, and asyncState can be read back
        /// as AsyncState on the returned object.
        /// </summary>
        public System.IAsyncResult BeginDatastoreExitMaintenanceMode_Task(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            // The name string must match the attributed blocking method exactly, because the base
            // finds serialization settings by that name. A misspelled name compiles but fails at
            // run time. This holds for every Begin, Invoke and InvokeAsync call in this class.
            return this.BeginInvoke("DatastoreExitMaintenanceMode_Task", new object[] {
                        _this}, callback, asyncState);
        }
        
        /// <summary>
        /// Only an IAsyncResult returned by the matching Begin method is valid here. This call
        /// blocks until that request completes and rethrows any fault it raised.
        /// </summary>
        public ManagedObjectReference EndDatastoreExitMaintenanceMode_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Same index and cast as the blocking form, so both paths give the caller the
            // identical reference.
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Returns at once with nothing to wait on. The outcome arrives only through the
        /// DatastoreExitMaintenanceMode_TaskCompleted event, so a handler must be attached before
        /// the response comes back.
        /// </summary>
        public void DatastoreExitMaintenanceMode_TaskAsync(ManagedObjectReference _this) {
            this.DatastoreExitMaintenanceMode_TaskAsync(_this, null);
        }
        
        /// <summary>
        /// The completion callback delegate is created on first use and reused by every later call,
        /// so repeated calls do not allocate a new delegate each time.
        /// </summary>
        public void DatastoreExitMaintenanceMode_TaskAsync(ManagedObjectReference _this, object userState) {
            // The field is kept per proxy instance. If two threads reach this test together, both
            // may assign a delegate, but each targets the same handler, so whichever one
            // InvokeAsync receives completes the call correctly.
            if ((this.DatastoreExitMaintenanceMode_TaskOperationCompleted == null)) {
                this.DatastoreExitMaintenanceMode_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDatastoreExitMaintenanceMode_TaskOperationCompleted);
            }
            // userState is handed back unchanged in the completion arguments and can be used to
            // tell overlapping calls apart. Completion is posted through the callback created
            // above.
            this.InvokeAsync("DatastoreExitMaintenanceMode_Task", new object[] {
                        _this}, this.DatastoreExitMaintenanceMode_TaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion is passed on only when the field is non-null. Otherwise the result and any
        /// Error from the call are dropped with no other notice, so a caller that needs the outcome
        /// must set the field before starting the call.
        /// </summary>
        private void OnDatastoreExitMaintenanceMode_TaskOperationCompleted(object arg) {
            // InvokeAsync posts this callback through the SynchronizationContext captured when the
            // call started. Under a UI context the handler therefore runs on that UI thread; with
            // no context it runs on a thread-pool thread.
            if ((this.DatastoreExitMaintenanceMode_TaskCompleted != null)) {
                // The cast holds because InvokeAsync always hands its callback an
                // InvokeCompletedEventArgs built from the finished request.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and Cancelled are forwarded as received. Reading Results on the event
                // arguments after a failed call is not meaningful, so check Error first.
                this.DatastoreExitMaintenanceMode_TaskCompleted(this, new DatastoreExitMaintenanceMode_TaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// host follows _this as a second element. A null host is left out of the request by the
        /// serializer rather than sent as an empty element, because the parameter has no nullable
        /// setting.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public DiagnosticManagerLogDescriptor[] QueryDescriptions(ManagedObjectReference _this, ManagedObjectReference host) {
            // Argument order _this, host mirrors the signature above. Swapping them would put each
            // value under the other element's name.
            object[] results = this.Invoke("QueryDescriptions", new object[] {
                        _this,
                        host});
            // The returned array comes straight from the deserialized response and may contain any
            // number of descriptors.
            return ((DiagnosticManagerLogDescriptor[])(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndQueryDescriptions. The request is identical to the blocking form because
        /// both pass the same operation name.
        /// </summary>
        public System.IAsyncResult BeginQueryDescriptions(ManagedObjectReference _this, ManagedObjectReference host, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryDescriptions", new object[] {
                        _this,
                        host}, callback, asyncState);
        }
        
        /// <summary>
        /// Pass only an IAsyncResult from BeginQueryDescriptions. The cast below assumes this
        /// operation's response shape, so a result from another Begin method would fail the cast.
        /// </summary>
        public DiagnosticManagerLogDescriptor[] EndQueryDescriptions(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DiagnosticManagerLogDescriptor[])(results[0]));
        }
        
        public void QueryDescriptionsAsync(ManagedObjectReference _this, ManagedObjectReference host) {
            // The shorter overload forwards null as userState, so completions started this way
            // cannot be told apart by userState.
            this.QueryDescriptionsAsync(_this, host, null);
        }
        
        /// <summary>
        /// With a non-null userState, a call that is still pending can be stopped through the base
        /// CancelAsync(userState). Its completion then arrives with Cancelled set.
        /// </summary>
        public void QueryDescriptionsAsync(ManagedObjectReference _this, ManagedObjectReference host, object userState) {
            if ((this.QueryDescriptionsOperationCompleted == null)) {
                this.QueryDescriptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryDescriptionsOperationCompleted);
            }
            this.InvokeAsync("QueryDescriptions", new object[] {
                        _this,
                        host}, this.QueryDescriptionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// The handler builds QueryDescriptionsCompletedEventArgs, whose Result getter calls
        /// RaiseExceptionIfNecessary first. A handler that reads Result after a failed or cancelled
        /// call therefore gets an exception instead of the array.
        /// </summary>
        private void OnQueryDescriptionsOperationCompleted(object arg) {
            if ((this.QueryDescriptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // results, Error, Cancelled and UserState are passed on unchanged. When Error is
                // set, results may hold nothing usable, which is why Result checks first.
                this.QueryDescriptionsCompleted(this, new QueryDescriptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public DiagnosticManagerLogHeader BrowseDiagnosticLog(ManagedObjectReference _this, ManagedObjectReference host, string key, int start, [System.Xml.Serialization.XmlIgnoreAttribute()] bool startSpecified, int lines, [System.Xml.Serialization.XmlIgnoreAttribute()] bool linesSpecified) {
            // The order of this array must match the parameter order of the method above, because
            // the wrapped literal binding maps entries to request elements by position. Both
            // Specified flags stay in the array so each value is paired with its flag; moving one
            // of them would break that pairing.
            object[] results = this.Invoke("BrowseDiagnosticLog", new object[] {
                        _this,
                        host,
                        key,
                        start,
                        startSpecified,
                        lines,
                        linesSpecified});
            // The returned header describes the portion of the log that was read. The header type
            // is passed through here without any checks.
            return ((DiagnosticManagerLogHeader)(results[0]));
        }
        
        /// <summary>
        /// This asynchronous form has no XmlIgnore attributes of its own. Serialization is
        /// described by BrowseDiagnosticLog, matched through the operation name passed to
        /// BeginInvoke, so the Specified flags mean the same here: a false flag omits the paired
        /// value.
        /// </summary>
        public System.IAsyncResult BeginBrowseDiagnosticLog(ManagedObjectReference _this, ManagedObjectReference host, string key, int start, bool startSpecified, int lines, bool linesSpecified, System.AsyncCallback callback, object asyncState) {
            // The seven values keep the exact order of the blocking method's parameters. Here that
            // order is not enforced by attributes, only by matching the name lookup.
            return this.BeginInvoke("BrowseDiagnosticLog", new object[] {
                        _this,
                        host,
                        key,
                        start,
                        startSpecified,
                        lines,
                        linesSpecified}, callback, asyncState);
        }
        
        /// <summary>
        /// As with the blocking form, the header comes back without checks, and any fault from the
        /// request is rethrown here rather than at Begin time.
        /// </summary>
        public DiagnosticManagerLogHeader EndBrowseDiagnosticLog(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DiagnosticManagerLogHeader)(results[0]));
        }
        
        /// <summary>
        /// Both Specified flags must still be given. Passing false for one leaves its int out of
        /// the request, whatever value the int holds.
        /// </summary>
        public void BrowseDiagnosticLogAsync(ManagedObjectReference _this, ManagedObjectReference host, string key, int start, bool startSpecified, int lines, bool linesSpecified) {
            this.BrowseDiagnosticLogAsync(_this, host, key, start, startSpecified, lines, linesSpecified, null);
        }
        
        /// <summary>
        /// Pass startSpecified or linesSpecified as false to leave the server's own default in
        /// force. The int argument is still required by the signature but is not sent.
        /// </summary>
        public void BrowseDiagnosticLogAsync(ManagedObjectReference _this, ManagedObjectReference host, string key, int start, bool startSpecified, int lines, bool linesSpecified, object userState) {
            // The delegate is bound to this instance, so BrowseDiagnosticLogCompleted is raised on
            // the proxy that started the request, even when several proxies run calls at once.
            if ((this.BrowseDiagnosticLogOperationCompleted == null)) {
                this.BrowseDiagnosticLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnBrowseDiagnosticLogOperationCompleted);
            }
            // The argument array is built the same way as in the blocking call. The flags then
            // travel to the serializer and are stripped from the wire as shown there.
            this.InvokeAsync("BrowseDiagnosticLog", new object[] {
                        _this,
                        host,
                        key,
                        start,
                        startSpecified,
                        lines,
                        linesSpecified}, this.BrowseDiagnosticLogOperationCompleted, userState);
        }
        
        /// <summary>
        /// If no handler is attached when the response arrives, the header and any error are
        /// discarded here. Attaching a handler afterwards does not replay them.
        /// </summary>
        private void OnBrowseDiagnosticLogOperationCompleted(object arg) {
            if ((this.BrowseDiagnosticLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.BrowseDiagnosticLogCompleted(this, new BrowseDiagnosticLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// host and supportOptions carry XmlElement, so each array entry becomes its own sibling
        /// element named host or supportOptions, with no wrapping container. A null or empty array
        /// sends no such elements. Example: two host references produce two host elements written
        /// after includeDefault.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference GenerateLogBundles_Task(ManagedObjectReference _this, bool includeDefault, [System.Xml.Serialization.XmlElementAttribute("host")] ManagedObjectReference[] host, [System.Xml.Serialization.XmlElementAttribute("supportOptions")] KeyValue[] supportOptions) {
            // includeDefault is a plain bool with no Specified flag, so it is always sent, even
            // when false.
            object[] results = this.Invoke("GenerateLogBundles_Task", new object[] {
                        _this,
                        includeDefault,
                        host,
                        supportOptions});
            // The returned task reference is the handle for the bundle generation running on the
            // server. Bundles are not ready when this call returns.
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// The arrays are sent as given. Changing them before EndGenerateLogBundles_Task returns
        /// may race with serialization, so treat them as read-only until then.
        /// </summary>
        public System.IAsyncResult BeginGenerateLogBundles_Task(ManagedObjectReference _this, bool includeDefault, ManagedObjectReference[] host, KeyValue[] supportOptions, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GenerateLogBundles_Task", new object[] {
                        _this,
                        includeDefault,
                        host,
                        supportOptions}, callback, asyncState);
        }
        
        /// <summary>
        /// The reference is read exactly as in the blocking form. Faults from the request surface
        /// here as exceptions.
        /// </summary>
        public ManagedObjectReference EndGenerateLogBundles_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void GenerateLogBundles_TaskAsync(ManagedObjectReference _this, bool includeDefault, ManagedObjectReference[] host, KeyValue[] supportOptions) {
            // userState is null for calls started through this overload.
            this.GenerateLogBundles_TaskAsync(_this, includeDefault, host, supportOptions, null);
        }
        
        public void GenerateLogBundles_TaskAsync(ManagedObjectReference _this, bool includeDefault, ManagedObjectReference[] host, KeyValue[] supportOptions, object userState) {
            // Same lazy set-up as the other operations. This field serves only
            // GenerateLogBundles_Task completions.
            if ((this.GenerateLogBundles_TaskOperationCompleted == null)) {
                this.GenerateLogBundles_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGenerateLogBundles_TaskOperationCompleted);
            }
            // includeDefault is boxed into the argument array. The false case is still written
            // because the parameter has no Specified partner.
            this.InvokeAsync("GenerateLogBundles_Task", new object[] {
                        _this,
                        includeDefault,
                        host,
                        supportOptions}, this.GenerateLogBundles_TaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// GenerateLogBundles_TaskCompletedEventArgs exposes the reference through Result, which
        /// throws if Error is set or the call was cancelled.
        /// </summary>
        private void OnGenerateLogBundles_TaskOperationCompleted(object arg) {
            if ((this.GenerateLogBundles_TaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GenerateLogBundles_TaskCompleted(this, new GenerateLogBundles_TaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// criteria is written as one complex element after _this. A null criteria is left out of
        /// the request rather than sent empty.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public string[] FetchDVPortKeys(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria) {
            object[] results = this.Invoke("FetchDVPortKeys", new object[] {
                        _this,
                        criteria});
            // Keys come back as strings in the order the server sends them. No sorting or
            // de-duplication is done on the client.
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Same request shape as the blocking FetchDVPortKeys. Only the waiting model differs.
        /// </summary>
        public System.IAsyncResult BeginFetchDVPortKeys(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FetchDVPortKeys", new object[] {
                        _this,
                        criteria}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the key strings from results[0]; a fault from the server is rethrown here.
        /// </summary>
        public string[] EndFetchDVPortKeys(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        public void FetchDVPortKeysAsync(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria) {
            this.FetchDVPortKeysAsync(_this, criteria, null);
        }
        
        /// <summary>
        /// userState travels with this request only. Completions of overlapping FetchDVPortKeys
        /// calls can be matched to their requests by comparing it.
        /// </summary>
        public void FetchDVPortKeysAsync(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria, object userState) {
            if ((this.FetchDVPortKeysOperationCompleted == null)) {
                this.FetchDVPortKeysOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFetchDVPortKeysOperationCompleted);
            }
            this.InvokeAsync("FetchDVPortKeys", new object[] {
                        _this,
                        criteria}, this.FetchDVPortKeysOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handlers receive FetchDVPortKeysCompletedEventArgs, whose Result casts the first result
        /// entry to string[].
        /// </summary>
        private void OnFetchDVPortKeysOperationCompleted(object arg) {
            if ((this.FetchDVPortKeysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FetchDVPortKeysCompleted(this, new FetchDVPortKeysCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same request as FetchDVPortKeys, with the same criteria element. The response is
        /// DistributedVirtualPort objects instead of key strings, so it is larger for the same
        /// criteria.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public DistributedVirtualPort[] FetchDVPorts(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria) {
            object[] results = this.Invoke("FetchDVPorts", new object[] {
                        _this,
                        criteria});
            return ((DistributedVirtualPort[])(results[0]));
        }
        
        /// <summary>
        /// Begin form of FetchDVPorts. The argument order _this, criteria must match the blocking
        /// signature.
        /// </summary>
        public System.IAsyncResult BeginFetchDVPorts(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FetchDVPorts", new object[] {
                        _this,
                        criteria}, callback, asyncState);
        }
        
        /// <summary>
        /// Casts the first result entry to DistributedVirtualPort[], as the blocking form does.
        /// </summary>
        public DistributedVirtualPort[] EndFetchDVPorts(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DistributedVirtualPort[])(results[0]));
        }
        
        public void FetchDVPortsAsync(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria) {
            this.FetchDVPortsAsync(_this, criteria, null);
        }
        
        /// <summary>
        /// Completion goes through FetchDVPortsOperationCompleted. Calls started before a handler
        /// is attached to FetchDVPortsCompleted report nothing.
        /// </summary>
        public void FetchDVPortsAsync(ManagedObjectReference _this, DistributedVirtualSwitchPortCriteria criteria, object userState) {
            if ((this.FetchDVPortsOperationCompleted == null)) {
                this.FetchDVPortsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFetchDVPortsOperationCompleted);
            }
            this.InvokeAsync("FetchDVPorts", new object[] {
                        _this,
                        criteria}, this.FetchDVPortsOperationCompleted, userState);
        }
        
        /// <summary>
        /// The typed arguments keep the raw results array. The port array is only cast when Result
        /// is read.
        /// </summary>
        private void OnFetchDVPortsOperationCompleted(object arg) {
            if ((this.FetchDVPortsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FetchDVPortsCompleted(this, new FetchDVPortsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes only _this. Each returnval element in the response becomes one int, in the order
        /// the elements appear; three values 10, 20, 30 come back as {10, 20, 30}.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public int[] QueryUsedVlanIdInDvs(ManagedObjectReference _this) {
            object[] results = this.Invoke("QueryUsedVlanIdInDvs", new object[] {
                        _this});
            return ((int[])(results[0]));
        }
        
        /// <summary>
        /// Begin form with a single argument. The callback and asyncState behave as in the other
        /// Begin methods.
        /// </summary>
        public System.IAsyncResult BeginQueryUsedVlanIdInDvs(ManagedObjectReference _this, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryUsedVlanIdInDvs", new object[] {
                        _this}, callback, asyncState);
        }
        
        /// <summary>
        /// The first result entry is cast to int[]. The element values are not checked or
        /// range-limited here.
        /// </summary>
        public int[] EndQueryUsedVlanIdInDvs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int[])(results[0]));
        }
        
        public void QueryUsedVlanIdInDvsAsync(ManagedObjectReference _this) {
            this.QueryUsedVlanIdInDvsAsync(_this, null);
        }
        
        /// <summary>
        /// Null and non-null userState are both accepted. The value is only handed back in the
        /// completion arguments.
        /// </summary>
        public void QueryUsedVlanIdInDvsAsync(ManagedObjectReference _this, object userState) {
            if ((this.QueryUsedVlanIdInDvsOperationCompleted == null)) {
                this.QueryUsedVlanIdInDvsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryUsedVlanIdInDvsOperationCompleted);
            }
            this.InvokeAsync("QueryUsedVlanIdInDvs", new object[] {
                        _this}, this.QueryUsedVlanIdInDvsOperationCompleted, userState);
        }
        
        /// <summary>
        /// QueryUsedVlanIdInDvsCompletedEventArgs.Result yields the int array once
        /// RaiseExceptionIfNecessary has passed.
        /// </summary>
        private void OnQueryUsedVlanIdInDvsOperationCompleted(object arg) {
            if ((this.QueryUsedVlanIdInDvsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryUsedVlanIdInDvsCompleted(this, new QueryUsedVlanIdInDvsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// spec is written as one DVSConfigSpec element after _this. Nothing here checks spec
        /// before sending, so any rejection arrives as a fault from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference ReconfigureDvs_Task(ManagedObjectReference _this, DVSConfigSpec spec) {
            object[] results = this.Invoke("ReconfigureDvs_Task", new object[] {
                        _this,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// The spec object is serialized when the request is sent. Keep it unchanged until the
        /// request has gone out.
        /// </summary>
        public System.IAsyncResult BeginReconfigureDvs_Task(ManagedObjectReference _this, DVSConfigSpec spec, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReconfigureDvs_Task", new object[] {
                        _this,
                        spec}, callback, asyncState);
        }
        
        /// <summary>
        /// Reads the returned reference from results[0], the same as the blocking form.
        /// </summary>
        public ManagedObjectReference EndReconfigureDvs_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void ReconfigureDvs_TaskAsync(ManagedObjectReference _this, DVSConfigSpec spec) {
            this.ReconfigureDvs_TaskAsync(_this, spec, null);
        }
        
        /// <summary>
        /// Same callback field pattern. ReconfigureDvs_TaskOperationCompleted is set once per proxy
        /// and reused.
        /// </summary>
        public void ReconfigureDvs_TaskAsync(ManagedObjectReference _this, DVSConfigSpec spec, object userState) {
            if ((this.ReconfigureDvs_TaskOperationCompleted == null)) {
                this.ReconfigureDvs_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReconfigureDvs_TaskOperationCompleted);
            }
            this.InvokeAsync("ReconfigureDvs_Task", new object[] {
                        _this,
                        spec}, this.ReconfigureDvs_TaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ReconfigureDvs_TaskCompleted only when a handler is attached. Error and Cancelled
        /// pass through unchanged.
        /// </summary>
        private void OnReconfigureDvs_TaskOperationCompleted(object arg) {
            if ((this.ReconfigureDvs_TaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReconfigureDvs_TaskCompleted(this, new ReconfigureDvs_TaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// operation is sent as a plain string element and is not checked here. A null operation or
        /// productSpec is omitted from the request by the serializer rather than sent as an empty
        /// element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference PerformDvsProductSpecOperation_Task(ManagedObjectReference _this, string operation, DistributedVirtualSwitchProductSpec productSpec) {
            object[] results = this.Invoke("PerformDvsProductSpecOperation_Task", new object[] {
                        _this,
                        operation,
                        productSpec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// The argument order _this, operation, productSpec must stay aligned with the blocking
        /// signature above.
        /// </summary>
        public System.IAsyncResult BeginPerformDvsProductSpecOperation_Task(ManagedObjectReference _this, string operation, DistributedVirtualSwitchProductSpec productSpec, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PerformDvsProductSpecOperation_Task", new object[] {
                        _this,
                        operation,
                        productSpec}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the reference from the first result entry, or rethrows the request's fault.
        /// </summary>
        public ManagedObjectReference EndPerformDvsProductSpecOperation_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void PerformDvsProductSpecOperation_TaskAsync(ManagedObjectReference _this, string operation, DistributedVirtualSwitchProductSpec productSpec) {
            this.PerformDvsProductSpecOperation_TaskAsync(_this, operation, productSpec, null);
        }
        
        /// <summary>
        /// The lazy callback set-up and InvokeAsync call follow the same order as every other Async
        /// method: field first, then the request.
        /// </summary>
        public void PerformDvsProductSpecOperation_TaskAsync(ManagedObjectReference _this, string operation, DistributedVirtualSwitchProductSpec productSpec, object userState) {
            if ((this.PerformDvsProductSpecOperation_TaskOperationCompleted == null)) {
                this.PerformDvsProductSpecOperation_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPerformDvsProductSpecOperation_TaskOperationCompleted);
            }
            this.InvokeAsync("PerformDvsProductSpecOperation_Task", new object[] {
                        _this,
                        operation,
                        productSpec}, this.PerformDvsProductSpecOperation_TaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// PerformDvsProductSpecOperation_TaskCompletedEventArgs.Result throws on failure or
        /// cancellation instead of returning null.
        /// </summary>
        private void OnPerformDvsProductSpecOperation_TaskOperationCompleted(object arg) {
            if ((this.PerformDvsProductSpecOperation_TaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PerformDvsProductSpecOperation_TaskCompleted(this, new PerformDvsProductSpecOperation_TaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// _this and dvs are both ManagedObjectReference values sent as separate elements. Swapping
        /// the arguments would still compile, so their order matters.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference MergeDvs_Task(ManagedObjectReference _this, ManagedObjectReference dvs) {
            object[] results = this.Invoke("MergeDvs_Task", new object[] {
                        _this,
                        dvs});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Begin form with the same two references, in the same order.
        /// </summary>
        public System.IAsyncResult BeginMergeDvs_Task(ManagedObjectReference _this, ManagedObjectReference dvs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("MergeDvs_Task", new object[] {
                        _this,
                        dvs}, callback, asyncState);
        }
        
        /// <summary>
        /// The first result entry is cast to ManagedObjectReference, as in MergeDvs_Task.
        /// </summary>
        public ManagedObjectReference EndMergeDvs_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        public void MergeDvs_TaskAsync(ManagedObjectReference _this, ManagedObjectReference dvs) {
            this.MergeDvs_TaskAsync(_this, dvs, null);
        }
        
        /// <summary>
        /// As with the other Async methods, the shared callback field is filled once. Overlapping
        /// calls all finish through the same delegate, each with its own userState.
        /// </summary>
        public void MergeDvs_TaskAsync(ManagedObjectReference _this, ManagedObjectReference dvs, object userState) {
            if ((this.MergeDvs_TaskOperationCompleted == null)) {
                this.MergeDvs_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMergeDvs_TaskOperationCompleted);
            }
            this.InvokeAsync("MergeDvs_Task", new object[] {
                        _this,
                        dvs}, this.MergeDvs_TaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// MergeDvs_TaskCompleted receives the userState given to MergeDvs_TaskAsync. A call made
        /// through the shorter overload carries null.
        /// </summary>
        private void OnMergeDvs_TaskOperationCompleted(object arg) {
            if ((this.MergeDvs_TaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MergeDvs_TaskCompleted(this, new MergeDvs_TaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// spec is an array flattened into repeated spec elements. Two DVPortgroupConfigSpec
        /// entries produce two spec elements in that order, and a null array sends none.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference AddDVPortgroup_Task(ManagedObjectReference _this, [System.Xml.Serialization.XmlElementAttribute("spec")] DVPortgroupConfigSpec[] spec) {
            object[] results = this.Invoke("AddDVPortgroup_Task", new object[] {
                        _this,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Same flattening as the blocking form, since serialization is taken from
        /// AddDVPortgroup_Task by name.
        /// </summary>
        public System.IAsyncResult BeginAddDVPortgroup_Task(ManagedObjectReference _this, DVPortgroupConfigSpec[] spec, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddDVPortgroup_Task", new object[] {
                        _this,
                        spec}, callback, asyncState);
        }
        
        /// <summary>
        /// The reference returned is a task. The new port groups exist only once that task has
        /// finished on the server.
        /// </summary>
        public ManagedObjectReference EndAddDVPortgroup_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState. Use the longer overload when several AddDVPortgroup_Task
        /// calls may be pending at once.
        /// </summary>
        public void AddDVPortgroup_TaskAsync(ManagedObjectReference _this, DVPortgroupConfigSpec[] spec) {
            this.AddDVPortgroup_TaskAsync(_this, spec, null);
        }
        
        /// <summary>
        /// Completion reaches AddDVPortgroup_TaskCompleted through the field set up here and the
        /// handler below.
        /// </summary>
        public void AddDVPortgroup_TaskAsync(ManagedObjectReference _this, DVPortgroupConfigSpec[] spec, object userState) {
            if ((this.AddDVPortgroup_TaskOperationCompleted == null)) {
                this.AddDVPortgroup_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDVPortgroup_TaskOperationCompleted);
            }
            this.InvokeAsync("AddDVPortgroup_Task", new object[] {
                        _this,
                        spec}, this.AddDVPortgroup_TaskOperationCompleted, userState);
        }
        
        /// <summary>
        /// AddDVPortgroup_TaskCompletedEventArgs wraps the raw results. Read Error before Result to
        /// avoid the exception Result raises on failure.
        /// </summary>
        private void OnAddDVPortgroup_TaskOperationCompleted(object arg) {
            if ((this.AddDVPortgroup_TaskCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDVPortgroup_TaskCompleted(this, new AddDVPortgroup_TaskCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// portKey repeats as one element per key, while destinationPortgroupKey is a single string
        /// element. Keys {"1", "2"} produce two portKey elements followed by one
        /// destinationPortgroupKey element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:internalvim25/dev2", RequestNamespace="urn:internalvim25", ResponseNamespace="urn:internalvim25", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("returnval")]
        public ManagedObjectReference MoveDVPort_Task(ManagedObjectReference _this, [System.Xml.Serialization.XmlElementAttribute("portKey")] string[] portKey, string destinationPortgroupKey) {
            object[] results = this.Invoke("MoveDVPort_Task", new object[] {
                        _this,
                        portKey,
                        destinationPortgroupKey});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Begin form. The portKey array keeps its order in the request, the same as in the
        /// blocking call.
        /// </summary>
        public System.IAsyncResult BeginMoveDVPort_Task(ManagedObjectReference _this, string[] portKey, string destinationPortgroupKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("MoveDVPort_Task", new object[] {
                        _this,
                        portKey,
                        destinationPortgroupKey}, callback, asyncState);
        }
        
        /// <summary>
        /// The result is a task reference, read like the other _Task End methods.
        /// </summary>
        public ManagedObjectReference EndMoveDVPort_Task(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState to the overload below.
        /// </summary>
        public void MoveDVPort_TaskAsync(ManagedObjectReference _this, string[] portKey, string destinationPortgroupKey) {
            this.MoveDVPort_TaskAsync(_this, portKey, destinationPortgroupKey, null);
        }
        
        /// <summary>
        /// This call uses the same lazily created callback field pattern as the other Async
        /// methods.
        /// </summary>
        public void MoveDVPort_TaskAsync(ManagedObjectReference _this, string[] portKey, string destinationPortgroupKey, object userState) {
            // The handler OnMoveDVPort_TaskOperationCompleted is declared with the callback fields
            // and events, and it raises MoveDVPort_TaskCompleted only when a handler is attached.
            if ((this.MoveDVPort_TaskOperationCompleted == null)) {
                this.MoveDVPort_TaskOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveDVPort_TaskOperationCompleted);
            }
            // The request carries _this, the portKey array and destinationPortgroupKey in
            // signature order. Completion is posted through the field set just above.
            this.InvokeAsync("MoveDVPort_Task", new object[] {
                        _this,
                        portKey,
                        destinationPortgroupKey}, this.MoveDVPort_TaskOperationCompleted, userState);
        }
    }
}
