/*
 * Wraps a remote vApp resource as a view object over a REST client: it holds a few fields filled
 * from an AbstractVAppType schema object and exposes one method per server operation. Reads go
 * through Client.GetView on a URL built from Href plus a fixed suffix, and each result is cast to
 * the expected view type. Actions convert their arguments to schema request objects, POST them to
 * a URI composed from the client's base address, Href and a "/vApp/{id}/..." template, and wrap
 * the returned TaskType in a Task view. Most actions come as a virtual _Task method returning that
 * Task plus a blocking wrapper that calls Wait on it. Every REST call runs inside a try whose
 * failures are rethrown as whatever ExceptionUtil.ConvertException returns.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Abstract base for vApp-like views; it adds three locally cached fields on top of
    /// ResourceEntity and a set of operations that all address the server through Href and Client,
    /// so both must be set before any operation is called.
    /// </summary>
    public abstract class AbstractVApp : ResourceEntity {



        /// <summary>
        /// Null means the server has not reported a deployed state to this object; it is filled
        /// only when the schema object marks the value as specified.
        /// </summary>
        private Nullable<bool> _deployed;

        /// <summary>
        /// View form of the schema object's VAppParent, converted on each population.
        /// </summary>
        private Reference _vAppParent;

        /// <summary>
        /// One converted entry per element of the schema object's Items array, in the same order;
        /// stays null until a population sees a non-null Items.
        /// </summary>
        private OvfEnvelopeSection[] _section;


        /// <summary>
        /// Builds the view from a schema object already in hand and fills its own fields from it,
        /// so no request is made here.
        /// </summary>
        internal AbstractVApp(AbstractVAppType schemaObject, CloudClient client) 
            : base(schemaObject, client) {
            // PopulateFromSchemaObject is virtual, so this call dispatches to the most derived
            // override, which runs before any derived constructor body has executed.
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Copies the schema object's data into this view: base fields first, then the vApp fields,
        /// then the AfterUpdateFromServer hook, which therefore sees all fields already assigned.
        /// Used both at construction and by UpdateViewData after a refetch.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException for any object that is not an AbstractVAppType;
            // by then the base class has already populated its part.
            AbstractVAppType sourceObject = (AbstractVAppType)schemaObjectData;
            // When deployedSpecified is false, _deployed is not touched: a new view keeps null,
            // and a refreshed view keeps whatever value it had before the refresh.
            if (sourceObject.deployedSpecified) {
                this._deployed = new Nullable<bool>(sourceObject.deployed);
            }
            // Assigned unconditionally, so a refresh replaces the previous parent reference with
            // whatever the conversion returns for the new schema value.
            this._vAppParent = SchemaConvertable.ConvertFromSchemaObject<Reference>(sourceObject.VAppParent, client);
            // A null Items leaves _section as it was; a non-null Items, even an empty one,
            // replaces it with a fresh array of the same length (zero items gives an empty array,
            // not null).
            if (sourceObject.Items != null) {
                // A new array is allocated on each population, so a caller holding the previous
                // Section array does not see the new entries.
                this._section = new OvfEnvelopeSection[sourceObject.Items.Length];
                for (int i = 0; i < sourceObject.Items.Length; i++) {
                    this._section[i] = SchemaConvertable.ConvertFromSchemaObject<OvfEnvelopeSection>(sourceObject.Items[i], client);
                }
            }
            // Runs after every field above is assigned, on every path through this method.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Builds a view that knows only its href and client; fields stay unset until
        /// UpdateViewData fetches the resource.
        /// </summary>
        public AbstractVApp(string href, CloudClient client) : base(href, client) { }

        /// <summary>
        /// Parameterless form leaves Href and Client to be set elsewhere; operations that use them
        /// cannot work until then.
        /// </summary>
        public AbstractVApp() { }


        /// <summary>
        /// Setting this changes only the local field; nothing is sent to the server, and the next
        /// UpdateViewData overwrites it only if the server marks deployed as specified.
        /// </summary>
        public Nullable<bool> Deployed {
            get { return _deployed; }
            set { _deployed = value; }
        }

        /// <summary>
        /// Local only; the setter sends nothing to the server and UpdateViewData always replaces
        /// the value.
        /// </summary>
        public Reference VAppParent {
            get { return _vAppParent; }
            set { _vAppParent = value; }
        }

        /// <summary>
        /// Returns and stores the array itself, so changing its elements changes what this view
        /// holds; a refresh with non-null Items replaces the array.
        /// </summary>
        public OvfEnvelopeSection[] Section {
            get { return _section; }
            set { _section = value; }
        }

        /// <summary>
        /// Refreshes this view in place: fetches the current schema object from the server at
        /// GetHref() and repopulates every field from it.
        /// </summary>
        public override void UpdateViewData() {
            AbstractVAppType sourceObject;
            try {
               // Any failure of the GET, including a response that cannot be read as
               // AbstractVAppType, is caught below and rethrown in converted form.
               sourceObject = Client.RestClient.GetForObject<AbstractVAppType>(GetHref());
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // Runs only when the fetch succeeded, so a failed refresh leaves the existing field
            // values unchanged.
            PopulateFromSchemaObject(sourceObject, Client);
        }

        /// <summary>
        /// Posts the given metadata to the vApp's metadata URI and returns a Task view of the
        /// server's reply without waiting for it.
        /// </summary>
        public virtual Task CreateMetadata_Task(Metadata metadata) {
            // The view object is turned into its MetadataType schema form before sending; the
            // conversion rule lives in CommonUtils.
            MetadataType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<MetadataType>(metadata);
            TaskType result;
            // The "{id}" placeholder in the template is resolved by ComposeOperationHref from the
            // base address and Href; every action below builds its URI the same way with its own
            // template.
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/metadata");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // The returned TaskType is wrapped with this view's Client, so the new Task can make
            // its own calls through the same client.
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocking form: starts the operation through the virtual CreateMetadata_Task, then calls
        /// Wait on the Task before returning; an override of CreateMetadata_Task therefore changes
        /// this method too. The other blocking wrappers in this class follow the same pattern.
        /// </summary>
        public void CreateMetadata(Metadata metadata) {
            Task task = CreateMetadata_Task(metadata);
            task.Wait();
        }

        /// <summary>
        /// Sends an HTTP DELETE straight to Href instead of a composed operation URI, and returns
        /// the server's TaskType as a Task view without waiting.
        /// </summary>
        public Task Delete_Task() {
            // Delete needs the lower-level Execute call, so this callback supplies the Accept
            // header from the converters able to produce TaskType, which the other actions get
            // implicitly from PostForObject.
            Spring.Rest.Client.Support.AcceptHeaderRequestCallback arRequestCallback = new Spring.Rest.Client.Support.AcceptHeaderRequestCallback(typeof(TaskType), Client.RestClient.MessageConverters);
            // Reads the response body into a TaskType with the client's configured message
            // converters.
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType result;
            try {
                result = Client.RestClient.Execute<TaskType>(Href, Spring.Http.HttpMethod.DELETE, arRequestCallback, responseExtractor);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks by calling Wait on the Task from Delete_Task; unlike that method, this one is not
        /// virtual.
        /// </summary>
        public void Delete() {
            Task task = Delete_Task();
            task.Wait();
        }

        /// <summary>
        /// Fetches the vApp's access-control settings as a view; the URL is Href with
        /// "/controlAccess" added by BuildUrl.
        /// </summary>
        public virtual ControlAccessParams GetControlAccess() {
            string uri = CommonUtils.BuildUrl(Href, "/controlAccess");
            try {
                // The cast sits inside the try, so a view of an unexpected type raises
                // InvalidCastException, which is then passed through ConvertException like a
                // network failure. Every getter below relies on the same layout.
                return (ControlAccessParams)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the guest customization section through Client.GetView and casts the result.
        /// </summary>
        public virtual GuestCustomizationSection GetGuestCustomizationSection() {
            string uri = CommonUtils.BuildUrl(Href, "/guestCustomizationSection");
            try {
                return (GuestCustomizationSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the lease settings section under Href.
        /// </summary>
        public virtual LeaseSettingsSection GetLeaseSettingsSection() {
            string uri = CommonUtils.BuildUrl(Href, "/leaseSettingsSection");
            try {
                return (LeaseSettingsSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the metadata of this vApp; the counterpart for writing is CreateMetadata_Task.
        /// </summary>
        public virtual Metadata GetMetadata() {
            string uri = CommonUtils.BuildUrl(Href, "/metadata");
            try {
                return (Metadata)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the network configuration section under Href.
        /// </summary>
        public virtual NetworkConfigSection GetNetworkConfigSection() {
            string uri = CommonUtils.BuildUrl(Href, "/networkConfigSection");
            try {
                return (NetworkConfigSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the network connection section under Href.
        /// </summary>
        public virtual NetworkConnectionSection GetNetworkConnectionSection() {
            string uri = CommonUtils.BuildUrl(Href, "/networkConnectionSection");
            try {
                return (NetworkConnectionSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the network section; note the suffix "/networkSection" while the returned type is
        /// OvfNetworkSection.
        /// </summary>
        public virtual OvfNetworkSection GetNetworkSection() {
            string uri = CommonUtils.BuildUrl(Href, "/networkSection");
            try {
                return (OvfNetworkSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the operating system section under Href.
        /// </summary>
        public virtual OvfOperatingSystemSection GetOperatingSystemSection() {
            string uri = CommonUtils.BuildUrl(Href, "/operatingSystemSection");
            try {
                return (OvfOperatingSystemSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the owner of this vApp as an Owner view.
        /// </summary>
        public virtual Owner GetOwner() {
            string uri = CommonUtils.BuildUrl(Href, "/owner");
            try {
                return (Owner)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the product sections as a single ProductSectionList view.
        /// </summary>
        public virtual ProductSectionList GetProductSections() {
            string uri = CommonUtils.BuildUrl(Href, "/productSections");
            try {
                return (ProductSectionList)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads any pending question for this vApp as a VmPendingQuestion view.
        /// </summary>
        public virtual VmPendingQuestion GetQuestion() {
            string uri = CommonUtils.BuildUrl(Href, "/question");
            try {
                return (VmPendingQuestion)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the runtime info section under Href.
        /// </summary>
        public virtual RuntimeInfoSection GetRuntimeInfoSection() {
            string uri = CommonUtils.BuildUrl(Href, "/runtimeInfoSection");
            try {
                return (RuntimeInfoSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the startup section under Href.
        /// </summary>
        public virtual OvfStartupSection GetStartupSection() {
            string uri = CommonUtils.BuildUrl(Href, "/startupSection");
            try {
                return (OvfStartupSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Reads the virtual hardware section under Href.
        /// </summary>
        public virtual OvfVirtualHardwareSection GetVirtualHardwareSection() {
            string uri = CommonUtils.BuildUrl(Href, "/virtualHardwareSection");
            try {
                return (OvfVirtualHardwareSection)Client.GetView(uri);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Requests a screen ticket with an empty POST and wraps the reply as a ScreenTicket view;
        /// no Task or wait is involved because the reply is the ticket itself.
        /// </summary>
        public virtual ScreenTicket AcquireTicket() {
            // Actions without parameters send a null body; the same holds for every other null
            // request object in this class.
            object schemaRequestObject = null;
            ScreenTicketType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/screen/action/acquireTicket");
            try {
               result = Client.RestClient.PostForObject<ScreenTicketType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            ScreenTicket newViewObject = new ScreenTicket(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Posts an empty consolidate request and returns the resulting Task without waiting.
        /// </summary>
        public virtual Task Consolidate_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/consolidate");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from Consolidate_Task.
        /// </summary>
        public void Consolidate() {
            Task task = Consolidate_Task();
            task.Wait();
        }

        /// <summary>
        /// Sets access control from three separate values and returns the settings the server sends
        /// back, not a Task, so there is no wait.
        /// </summary>
        public virtual ControlAccessParams ControlAccess(bool isSharedToEveryone, string everyoneAccessLevel, AccessSettings accessSettings) {
            ControlAccessParamsType schemaRequestObject = new ControlAccessParamsType();
            schemaRequestObject.IsSharedToEveryone = isSharedToEveryone;
            schemaRequestObject.EveryoneAccessLevel = everyoneAccessLevel;
            // Only AccessSettings needs conversion; the flag and the level string are copied
            // unchanged, with no check on the level's value.
            schemaRequestObject.AccessSettings = CommonUtils.ConvertSingleObjectToSchemaObject<AccessSettingsType>(accessSettings);
            ControlAccessParamsType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/controlAccess");
            try {
               result = Client.RestClient.PostForObject<ControlAccessParamsType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            ControlAccessParams newViewObject = new ControlAccessParams(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Same request as the three-argument overload, but the caller supplies the whole parameter
        /// view, which is converted in one step.
        /// </summary>
        public virtual ControlAccessParams ControlAccess(ControlAccessParams controlAccessParams) {
            ControlAccessParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<ControlAccessParamsType>(controlAccessParams);
            ControlAccessParamsType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/controlAccess");
            try {
               result = Client.RestClient.PostForObject<ControlAccessParamsType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            ControlAccessParams newViewObject = new ControlAccessParams(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Deploys the vApp, sending only the options the caller supplied, and returns the Task
        /// without waiting.
        /// </summary>
        public virtual Task Deploy_Task(Nullable<bool> powerOn, Nullable<bool> forceCustomization, Nullable<int> deploymentLeaseSeconds) {
            DeployVAppParamsType schemaRequestObject = new DeployVAppParamsType();
            // Each Specified flag mirrors HasValue, so a null argument is sent as absent rather
            // than as false or zero. For example powerOn = null gives powerOnSpecified = false
            // with powerOn left at its default, while powerOn = true sets both.
            schemaRequestObject.powerOnSpecified = powerOn.HasValue;
            if (powerOn.HasValue) {
                schemaRequestObject.powerOn = powerOn.Value;
            }
            schemaRequestObject.forceCustomizationSpecified = forceCustomization.HasValue;
            if (forceCustomization.HasValue) {
                schemaRequestObject.forceCustomization = forceCustomization.Value;
            }
            // Same rule for the lease: deploymentLeaseSeconds = 3600 sets the flag and the value
            // 3600; null leaves both unset. No range check is made here.
            schemaRequestObject.deploymentLeaseSecondsSpecified = deploymentLeaseSeconds.HasValue;
            if (deploymentLeaseSeconds.HasValue) {
                schemaRequestObject.deploymentLeaseSeconds = deploymentLeaseSeconds.Value;
            }
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/deploy");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocking form of the three-argument deploy; nulls keep their meaning of not specified.
        /// </summary>
        public void Deploy(Nullable<bool> powerOn, Nullable<bool> forceCustomization, Nullable<int> deploymentLeaseSeconds) {
            Task task = Deploy_Task(powerOn, forceCustomization, deploymentLeaseSeconds);
            task.Wait();
        }

        /// <summary>
        /// Deploy with a ready parameter view; this class pairs no blocking wrapper with this
        /// overload.
        /// </summary>
        public virtual Task Deploy_Task(DeployVAppParams deployVAppParams) {
            DeployVAppParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<DeployVAppParamsType>(deployVAppParams);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/deploy");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Posts an empty request to discard the suspended state and returns the Task without
        /// waiting.
        /// </summary>
        public virtual Task DiscardSuspendedState_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/discardSuspendedState");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from DiscardSuspendedState_Task.
        /// </summary>
        public void DiscardSuspendedState() {
            Task task = DiscardSuspendedState_Task();
            task.Wait();
        }

        /// <summary>
        /// Ejects the given media: the reference is converted and placed in a new
        /// MediaInsertOrEjectParamsType, then posted to the media action URI.
        /// </summary>
        public virtual Task EjectMedia_Task(Reference media) {
            MediaInsertOrEjectParamsType schemaRequestObject = new MediaInsertOrEjectParamsType();
            schemaRequestObject.Media = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(media);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/media/action/ejectMedia");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocking eject for the reference overload only.
        /// </summary>
        public void EjectMedia(Reference media) {
            Task task = EjectMedia_Task(media);
            task.Wait();
        }

        /// <summary>
        /// Eject with a full parameter view converted in one step; there is no blocking counterpart
        /// for this overload here.
        /// </summary>
        public virtual Task EjectMedia_Task(MediaInsertOrEjectParams mediaInsertOrEjectParams) {
            MediaInsertOrEjectParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<MediaInsertOrEjectParamsType>(mediaInsertOrEjectParams);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/media/action/ejectMedia");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Enters maintenance mode with an empty POST; the server's reply is not returned, so there
        /// is nothing to wait on and no blocking wrapper.
        /// </summary>
        public virtual void EnterMaintenanceMode() {
            object schemaRequestObject = null;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/enterMaintenanceMode");
            try {
                // PostForMessage is used because no response object is expected; only failures
                // reach the caller, as converted exceptions.
                Client.RestClient.PostForMessage(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Mirror of EnterMaintenanceMode with the exit template; it also returns nothing and
        /// ignores the reply body.
        /// </summary>
        public virtual void ExitMaintenanceMode() {
            object schemaRequestObject = null;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/exitMaintenanceMode");
            try {
                Client.RestClient.PostForMessage(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Inserts the given media; builds the same request type as EjectMedia_Task and differs
        /// only in the action path.
        /// </summary>
        public virtual Task InsertMedia_Task(Reference media) {
            MediaInsertOrEjectParamsType schemaRequestObject = new MediaInsertOrEjectParamsType();
            schemaRequestObject.Media = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(media);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/media/action/insertMedia");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from the reference overload of InsertMedia_Task.
        /// </summary>
        public void InsertMedia(Reference media) {
            Task task = InsertMedia_Task(media);
            task.Wait();
        }

        /// <summary>
        /// Insert with a full parameter view; no blocking counterpart is paired with this overload.
        /// </summary>
        public virtual Task InsertMedia_Task(MediaInsertOrEjectParams mediaInsertOrEjectParams) {
            MediaInsertOrEjectParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<MediaInsertOrEjectParamsType>(mediaInsertOrEjectParams);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/media/action/insertMedia");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Posts an empty request to the installEvteToTools action and returns the Task without
        /// waiting.
        /// </summary>
        public virtual Task InstallEvteToTools_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/installEvteToTools");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from InstallEvteToTools_Task.
        /// </summary>
        public void InstallEvteToTools() {
            Task task = InstallEvteToTools_Task();
            task.Wait();
        }

        /// <summary>
        /// Posts an empty request to the powerOff action under the power path and returns the Task.
        /// </summary>
        public virtual Task PowerOff_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/power/action/powerOff");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from PowerOff_Task.
        /// </summary>
        public void PowerOff() {
            Task task = PowerOff_Task();
            task.Wait();
        }

        /// <summary>
        /// Posts an empty request to the powerOn action under the power path and returns the Task.
        /// </summary>
        public virtual Task PowerOn_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/power/action/powerOn");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from PowerOn_Task.
        /// </summary>
        public void PowerOn() {
            Task task = PowerOn_Task();
            task.Wait();
        }

        /// <summary>
        /// Posts an empty request to the reboot action under the power path and returns the Task.
        /// </summary>
        public virtual Task Reboot_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/power/action/reboot");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from Reboot_Task.
        /// </summary>
        public void Reboot() {
            Task task = Reboot_Task();
            task.Wait();
        }

        /// <summary>
        /// Recomposes the vApp from separate arguments: items to delete, VMs to create, sourced
        /// items and optional settings, all packed into one RecomposeVAppParamsType and posted;
        /// returns the Task without waiting.
        /// </summary>
        public virtual Task RecomposeVApp_Task(
                Reference[] deleteItem, 
                Vm[] createItem, 
                Nullable<bool> allEULAsAccepted, 
                Nullable<bool> linkedClone,
                SourcedCompositionItemParam[] sourcedItem, 
                InstantiationParams instantiationParams, 
                Nullable<bool> powerOn, 
                Nullable<bool> deploy, 
                Reference vAppParent, 
                string name, 
                string description
            ) {
                
            RecomposeVAppParamsType schemaRequestObject = new RecomposeVAppParamsType();
            // Arrays are converted element-wise by CommonUtils; the outcome for a null array is
            // decided there.
            schemaRequestObject.DeleteItem = CommonUtils.ConvertArrayToSchemaObject<Reference, ReferenceType>(deleteItem);
            schemaRequestObject.CreateItem = CommonUtils.ConvertArrayToSchemaObject<Vm, VmType>(createItem);
            // As in Deploy_Task, each nullable flag sets its Specified field from HasValue and
            // copies the value only when present, so null means not sent.
            schemaRequestObject.AllEULAsAcceptedSpecified = allEULAsAccepted.HasValue;
            if (allEULAsAccepted.HasValue) {
                schemaRequestObject.AllEULAsAccepted = allEULAsAccepted.Value;
            }
            schemaRequestObject.linkedCloneSpecified = linkedClone.HasValue;
            if (linkedClone.HasValue) {
                schemaRequestObject.linkedClone = linkedClone.Value;
            }
            schemaRequestObject.SourcedItem = CommonUtils.ConvertArrayToSchemaObject<SourcedCompositionItemParam, SourcedCompositionItemParamType>(sourcedItem);
            schemaRequestObject.InstantiationParams = CommonUtils.ConvertSingleObjectToSchemaObject<InstantiationParamsType>(instantiationParams);
            schemaRequestObject.powerOnSpecified = powerOn.HasValue;
            if (powerOn.HasValue) {
                schemaRequestObject.powerOn = powerOn.Value;
            }
            schemaRequestObject.deploySpecified = deploy.HasValue;
            if (deploy.HasValue) {
                schemaRequestObject.deploy = deploy.Value;
            }
            // Single references and instantiation parameters are converted one object at a time.
            schemaRequestObject.VAppParent = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(vAppParent);
            // Name and description are copied as given, with no validation.
            schemaRequestObject.name = name;
            schemaRequestObject.Description = description;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/recomposeVApp");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        public void RecomposeVApp(
                Reference[] deleteItem, 
                Vm[] createItem, 
                Nullable<bool> allEULAsAccepted, 
                Nullable<bool> linkedClone, 
                SourcedCompositionItemParam[] sourcedItem, 
                InstantiationParams instantiationParams, 
                Nullable<bool> powerOn, 
                Nullable<bool> deploy, 
                Reference vAppParent, 
                string name, 
                string description) {
                
            // Passes every argument through unchanged in the same order and then blocks on the
            // resulting Task.
            Task task = RecomposeVApp_Task(deleteItem, createItem, allEULAsAccepted, linkedClone, sourcedItem, instantiationParams, powerOn, deploy, vAppParent, name, description);
            task.Wait();
        }

        /// <summary>
        /// Recompose with a ready parameter view; this class pairs no blocking wrapper with this
        /// overload.
        /// </summary>
        public virtual Task RecomposeVApp_Task(RecomposeVAppParams recomposeVAppParams) {
            RecomposeVAppParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<RecomposeVAppParamsType>(recomposeVAppParams);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/recomposeVApp");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Relocates the vApp to the given datastore by wrapping the converted reference in a new
        /// RelocateParamsType; returns the Task without waiting.
        /// </summary>
        public virtual Task Relocate_Task(Reference datastore) {
            RelocateParamsType schemaRequestObject = new RelocateParamsType();
            schemaRequestObject.Datastore = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(datastore);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/relocate");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from the datastore overload of Relocate_Task.
        /// </summary>
        public void Relocate(Reference datastore) {
            Task task = Relocate_Task(datastore);
            task.Wait();
        }

        /// <summary>
        /// Relocate with a full parameter view converted in one step; no blocking counterpart for
        /// this overload.
        /// </summary>
        public virtual Task Relocate_Task(RelocateParams relocateParams) {
            RelocateParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<RelocateParamsType>(relocateParams);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/relocate");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Posts an empty request to the reset action under the power path and returns the Task.
        /// </summary>
        public virtual Task Reset_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/power/action/reset");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from Reset_Task.
        /// </summary>
        public void Reset() {
            Task task = Reset_Task();
            task.Wait();
        }

        /// <summary>
        /// Posts an empty request to the shutdown action under the power path and returns the Task.
        /// </summary>
        public virtual Task Shutdown_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/power/action/shutdown");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from Shutdown_Task.
        /// </summary>
        public void Shutdown() {
            Task task = Shutdown_Task();
            task.Wait();
        }

        /// <summary>
        /// Posts an empty request to the suspend action under the power path and returns the Task.
        /// </summary>
        public virtual Task Suspend_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/power/action/suspend");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from Suspend_Task.
        /// </summary>
        public void Suspend() {
            Task task = Suspend_Task();
            task.Wait();
        }

        /// <summary>
        /// Undeploys the vApp with the given power action and returns the Task without waiting.
        /// </summary>
        public virtual Task Undeploy_Task(string undeployPowerAction) {
            UndeployVAppParamsType schemaRequestObject = new UndeployVAppParamsType();
            // The string is sent exactly as passed; any check on its value is left to the server.
            schemaRequestObject.UndeployPowerAction = undeployPowerAction;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/undeploy");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from the string overload of Undeploy_Task.
        /// </summary>
        public void Undeploy(string undeployPowerAction) {
            Task task = Undeploy_Task(undeployPowerAction);
            task.Wait();
        }

        /// <summary>
        /// Undeploy with a full parameter view; no blocking counterpart is paired with this
        /// overload.
        /// </summary>
        public virtual Task Undeploy_Task(UndeployVAppParams undeployVAppParams) {
            UndeployVAppParamsType schemaRequestObject = CommonUtils.ConvertSingleObjectToSchemaObject<UndeployVAppParamsType>(undeployVAppParams);
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/undeploy");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Posts an empty request to the upgradeHardwareVersion action and returns the Task without
        /// waiting.
        /// </summary>
        public virtual Task UpgradeHardwareVersion_Task() {
            object schemaRequestObject = null;
            TaskType result;
            string operationUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vApp/{id}/action/upgradeHardwareVersion");
            try {
               result = Client.RestClient.PostForObject<TaskType>(operationUri, schemaRequestObject);
            }
            catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task newViewObject = new EvteTo.VimAutomation.Cloud.Views.Task(result, Client);
            return newViewObject;
        }

        /// <summary>
        /// Blocks on the Task from UpgradeHardwareVersion_Task, the last of the wrappers that pair
        /// an action with a Wait.
        /// </summary>
        public void UpgradeHardwareVersion() {
            Task task = UpgradeHardwareVersion_Task();
            task.Wait();
        }
    }



}
