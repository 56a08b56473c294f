using System;
using System.Linq;

using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Representation of a vCloud CI-View Datastore object.
    /// </summary>
    public class Datastore : Entity, ViewBaseMirroredObject
    {
        /// <summary>
        /// Holds the vim object refernce of this datastore.
        /// </summary>
        private VimObjectRef _vimObjectRef;

        /// <summary>
        /// Holds the enabled flag of this datastore.
        /// </summary>
        private Nullable<bool> _enabled;

        /// <summary>
        /// Holds the busy flag of this datastore.
        /// </summary>
        private Nullable<bool> _busy;

        /// <summary>
        /// Holds the threshold yellow percentage of this datastore.
        /// </summary>
        private int _thresholdYellowGb;

        /// <summary>
        /// Holds the treshold red percentage of this datastore.
        /// </summary>
        private int _thresholdRedGb;

        /// <summary>
        /// Holds the system message of this datastore.
        /// </summary>
        private string _systemMessages;

        /// <summary>
        /// Holds the datastore file system type.
        /// </summary>
        private string _datastoreFsType;

        /// <summary>
        /// Holds the VC display name of the datastore.
        /// </summary>
        private string _vcDisplayName;

        /// <summary>
        /// Holds the mount host name.
        /// </summary>
        private string _mountHost;

        /// <summary>
        /// Holds the mount directory path.
        /// </summary>
        private string _mountDirectory;

        /// <summary>
        /// Holds the total capacity in MBytes of this datastore.
        /// </summary>
        private Nullable<double> _totalCapacityMb;

        /// <summary>
        /// Holds the total capacity in GBytes of this datastore.
        /// </summary>
        private Nullable<double> _totalCapacityGb;

        /// <summary>
        /// Holds the used capacity in MBytes of this datastore.
        /// </summary>
        private Nullable<double> _usedCapacityMb;

        /// <summary>
        /// Holds the used capacity in GBytes of this datastore.
        /// </summary>
        private Nullable<double> _usedCapacityGb;

        /// <summary>
        /// Holds the used capacity in precentage of this datastore.
        /// </summary>
        private Nullable<double> _usedCapacityPercent;

        /// <summary>
        /// Holds the provisioned space in MBytes of this datastore.
        /// </summary>
        private Nullable<double> _provisionedSpaceMb;

        /// <summary>
        /// Holds the provisioned space in GBytes of this datastore.
        /// </summary>
        private Nullable<double> _provisionedSpaceGb;

        /// <summary>
        /// Holds the requested storage in MBytes of this datastore.
        /// </summary>
        private Nullable<double> _requestedStorageMb;

        /// <summary>
        /// Holds the requested storage in GBytes of this datastore.
        /// </summary>
        private Nullable<double> _requestedStorageGb;
        
        /// <summary>
        /// Holds the Url to the VIM property page of this datatore.
        /// </summary>
        private string _vimPropertyPageUrl;


        /// <summary>
        /// Gets the vSphere (VIM) object that is mirrored by the <c>ViewBaseObject</c>.
        /// Since the <c>ViewBaseObject</c> mirrors a server-side object, we use this method to get the underlaying .NET VIM object.
        /// </summary>
        /// <returns>
        /// An object with type depending on the type of mirrored object, or null when
        /// no vim object reference is present.
        /// </returns>
        /// <exception cref="CloudException">
        /// Unexpected error.
        /// </exception>
        object ViewBaseMirroredObject.GetVIView(string[] properties)
        {
            // Stays null when no vim object reference is set, so callers must handle a null result
            // rather than expect a fetched view.
            Object viObject = null;

            if (VimObjectRef != null)
            {
                // The lookup goes through the client this datastore was bound to, so a datastore
                // built with the parameterless constructor has no client to resolve the reference
                // with.
                viObject = EvteTo.VimAutomation.Cloud.Views.Util.InteropUtil.GetViewByRef(VimObjectRef, Client, properties);
            }

            return viObject;
        }

        internal Datastore(DatastoreType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // The base constructor is given the schema object first, and this call then fills the
            // datastore-specific fields; both run, so AfterUpdateFromServer fires once per level
            // of the hierarchy.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <see cref="EvteTo.VimAutomation.Cloud.Views.Entity.PopulateFromSchemaObject"/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base fields (id, name, href, links) must be filled before the datastore fields,
            // because AfterUpdateFromServer at the end of this method sees the whole object.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException if anything other than a DatastoreType is
            // passed in; callers must supply the matching schema type.
            DatastoreType schemaObject = ((DatastoreType)(schemaObjectData));
            
            _vimObjectRef = SchemaConvertable.ConvertFromSchemaObject<VimObjectRef>(schemaObject.VimObjectRef, client);


            // When the server omits Enabled, the previous value is kept rather than reset to null,
            // so a refresh never clears a flag it did not receive.
            if (schemaObject.EnabledSpecified)
            {
                _enabled = new Nullable<bool>(schemaObject.Enabled);
            }

            if (schemaObject.BusySpecified)
            {
                _busy = new Nullable<bool>(schemaObject.Busy);
            }
            // The thresholds are plain ints with no Specified flag, so an absent value comes
            // through as zero and overwrites whatever was held before.
            _thresholdYellowGb = schemaObject.ThresholdYellowGb;
            _thresholdRedGb = schemaObject.ThresholdRedGb;
            _systemMessages = schemaObject.SystemMessages;
            _datastoreFsType = schemaObject.DatastoreFsType;
            _vcDisplayName = schemaObject.VcDisplayName;
            _mountHost = schemaObject.MountHost;
            _mountDirectory = schemaObject.MountDirectory;


            // Each capacity value is copied only when its Specified flag is set; otherwise the old
            // value stays, which can leave MB and GB figures from different refreshes side by
            // side.
            if (schemaObject.TotalCapacityMbSpecified)
            {
                _totalCapacityMb = new Nullable<double>(schemaObject.TotalCapacityMb);
            }

            if (schemaObject.TotalCapacityGbSpecified)
            {
                _totalCapacityGb = new Nullable<double>(schemaObject.TotalCapacityGb);
            }

            if (schemaObject.UsedCapacityMbSpecified)
            {
                _usedCapacityMb = new Nullable<double>(schemaObject.UsedCapacityMb);
            }

            if (schemaObject.UsedCapacityGbSpecified)
            {
                _usedCapacityGb = new Nullable<double>(schemaObject.UsedCapacityGb);
            }

            if (schemaObject.UsedCapacityPercentSpecified)
            {
                _usedCapacityPercent = new Nullable<double>(schemaObject.UsedCapacityPercent);
            }

            if (schemaObject.ProvisionedSpaceMbSpecified)
            {
                _provisionedSpaceMb = new Nullable<double>(schemaObject.ProvisionedSpaceMb);
            }

            if (schemaObject.ProvisionedSpaceGbSpecified)
            {
                _provisionedSpaceGb = new Nullable<double>(schemaObject.ProvisionedSpaceGb);
            }

            if (schemaObject.RequestedStorageMbSpecified)
            {
                _requestedStorageMb = new Nullable<double>(schemaObject.RequestedStorageMb);
            }

            if (schemaObject.RequestedStorageGbSpecified)
            {
                _requestedStorageGb = new Nullable<double>(schemaObject.RequestedStorageGb);
            }

            _vimPropertyPageUrl = schemaObject.vimPropertyPageUrl;

            // Always call AfterUpdateFromServer() when providing an implementation for PopulateFromSchemaObject.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates a Datastore object that will represent a server-side object.
        /// When using this constructor only the HREF of the object is initialized,
        /// all other properties are null.
        /// </summary>
        /// <param name="href">The HREF of the object, represented by this object.</param>
        /// <param name="client">The client used to download and set all object properties.</param>
        /// <exception cref="CloudException">Unexpected error.</exception>
        public Datastore(string href, CloudClient client)
            : base(href, client)
        {
        }

        /// <summary>
        /// Creates an Datastore object that will be converted to schema object and posted to the server.
        /// </summary>
        public Datastore()
        {
        }

        /// <summary>
        /// Gets or sets the object reference inctance.
        /// </summary>
        public VimObjectRef VimObjectRef
        {
            get { return this._vimObjectRef; }
            set { this._vimObjectRef = value; }
        }

        /// <summary>
        /// Gets or sets the enabled flag of this datastore.
        /// <remarks>
        /// If value is set to false, no VMs can be deployed using this datastore.
        /// </remarks>
        /// </summary>
        public Nullable<bool> Enabled
        {
            get { return this._enabled; }
            set { this._enabled = value; }
        }

        /// <summary>
        /// Gets or sets the busy flag of this datastore.
        /// <remarks>
        /// Busy is true while the service is re-computing datastore properties.
        /// </remarks>
        /// </summary>
        public Nullable<bool> Busy
        {
            get { return this._busy; }
            set { this._busy = value; }
        }

        /// <summary>
        /// Gets or sets the treshold percentage for this datastore. (in GBytes)
        /// <remarks>
        /// We treat the datastore as alerting when the used space exceeds its ThresholdYellowGb.
        /// At this point no no more VMs can be deployed on the datastore.
        /// </remarks>
        /// </summary>
        public int ThresholdYellowGb
        {
            get { return this._thresholdYellowGb; }
            set { this._thresholdYellowGb = value; }
        }

        /// <summary>
        /// Gets or sets the treshold percentage for this datastore. (in GBytes)
        /// <remarks>
        /// We treat the datastore as critical when the used space exceeds its ThresholdRed.
        /// At this point no no more VMs can be deployed or grown on the datastore.
        /// </remarks>
        /// </summary>
        public int ThresholdRedGb
        {
            get { return this._thresholdRedGb; }
            set { this._thresholdRedGb = value; }
        }

        /// <summary>
        /// Gets or sets the system message, displayed on the UI.
        /// <remarks>
        /// Used to inform the user in case of errors.
        /// </remarks>
        /// </summary>
        public string SystemMessages
        {
            get { return this._systemMessages; }
            set { this._systemMessages = value; }
        }

        /// <summary>
        /// Gets or sets the datastore type.
        /// <remarks>
        /// Used to avoid mixing different storage pools.
        /// </remarks>
        /// </summary>
        public string DatastoreFsType
        {
            get { return this._datastoreFsType; }
            set { this._datastoreFsType = value; }
        }

        /// <summary>
        /// Gets or sets the VC display name.
        /// <remarks>
        /// Used to identify the datastore, in case of duplicate dummy names.
        /// This property is retrieved from vSphere, it is visible to the System Administrator only.
        /// For the ORG Administrator a dummy name is assigned (i.e. DS-1, DS-2, ...).
        /// </remarks>
        /// </summary>
        public string VcDisplayName
        {
            get { return this._vcDisplayName; }
            set { this._vcDisplayName = value; }
        }

        /// <summary>
        /// Gets or sets the mount host.
        /// <remarks>
        /// Used along with MountDirectory to identify NFS-based datastores.
        /// </remarks>
        /// </summary>
        public string MountHost
        {
            get { return this._mountHost; }
            set { this._mountHost = value; }
        }

        /// <summary>
        /// Gets or sets the mount directory.
        /// <remarks>
        /// Used along with MountHost to identify NFS-based datastores.
        /// </remarks>
        /// </summary>
        public string MountDirectory
        {
            get { return this._mountDirectory; }
            set { this._mountDirectory = value; }
        }

        /// <summary>
        /// Gets or sets the datastore capacity in MBytes.
        /// </summary>
        public Nullable<double> TotalCapacityMb
        {
            get { return this._totalCapacityMb; }
            set { this._totalCapacityMb = value; }
        }

        /// <summary>
        /// Gets or sets the datastore capacity in GBytes.
        /// </summary>
        public Nullable<double> TotalCapacityGb
        {
            get { return this._totalCapacityGb; }
            set { this._totalCapacityGb = value; }
        }

        /// <summary>
        /// Gets or sets the used capacity of the datastore in MBytes.
        /// </summary>
        public Nullable<double> UsedCapacityMb
        {
            get { return this._usedCapacityMb; }
            set { this._usedCapacityMb = value; }
        }

        /// <summary>
        /// Gets or sets the used capacity of the datastore in GBytes.
        /// </summary>
        public Nullable<double> UsedCapacityGb
        {
            get { return this._usedCapacityGb; }
            set { this._usedCapacityGb = value; }
        }

        /// <summary>
        /// Gets or sets the used capacity of the datastore in percentage.
        /// </summary>
        public Nullable<double> UsedCapacityPercent
        {
            get { return this._usedCapacityPercent; }
            set { this._usedCapacityPercent = value; }
        }

        /// <summary>
        /// Gets or sets the provisioned space of the datastore in MBytes.
        /// <remarks>
        /// This is the amount of space that storage administrator had allocated initially for this datastore.
        /// </remarks>
        /// </summary>
        public Nullable<double> ProvisionedSpaceMb
        {
            get { return this._provisionedSpaceMb; }
            set { this._provisionedSpaceMb = value; }
        }

        /// <summary>
        /// Gets or sets the provisioned space of the datastore in GBytes.
        /// <remarks>
        /// This is the amount of space that storage administrator had allocated initially for this datastore.
        /// </remarks>
        /// </summary>
        public Nullable<double> ProvisionedSpaceGb
        {
            get { return this._provisionedSpaceGb; }
            set { this._provisionedSpaceGb = value; }
        }

        /// <summary>
        /// Gets or sets the requested storage size of the datastore in MBytes.
        /// <remarks>
        /// This is the total reserved storage on the datastore, which represents the sum from all reservation policies.
        /// </remarks>
        /// </summary>
        public Nullable<double> RequestedStorageMb
        {
            get { return this._requestedStorageMb; }
            set { this._requestedStorageMb = value; }
        }

        /// <summary>
        /// Gets or sets the requested storage size of the datastore in GBytes.
        /// <remarks>
        /// This is the total reserved storage on the datastore, which represents the sum from all reservation policies.
        /// </remarks>
        /// </summary>
        public Nullable<double> RequestedStorageGb
        {
            get { return this._requestedStorageGb; }
            set { this._requestedStorageGb = value; }
        }

        /// <summary>
        /// Gets or sets the property page of this datastore.
        /// </summary>
        public string VimPropertyPageUrl
        {
            get { return this._vimPropertyPageUrl; }
            set { this._vimPropertyPageUrl = value; }
        }

        /// <summary>
        /// Converts the CI-View <c>Datastore</c> to schema
        /// object that will be posted to the server. If changing an existing object this method
        /// should use the HREF and Type of this instance of <c>Datastore</c>.
        /// </summary>
        /// <returns>Schema object representing this <c>Datastore</c>.
        /// It can be cast to <c>DatastoreType</c>.</returns>
        internal override object GetSchemaObject()
        {
            DatastoreType resultObj = new DatastoreType();

            // Id, Href and Type are carried over so that a PUT built from this object targets the
            // same server-side datastore.
            resultObj.id = this.Id;
            resultObj.name = this.Name;
            resultObj.type = Type;
            resultObj.href = Href;
            resultObj.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                // A fresh array is built and each element converted, so the schema object holds
                // converted copies rather than the view objects themselves.
                resultObj.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; ++i)
                {
                    resultObj.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }

            if (this.Link != null)
            {
                resultObj.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; ++i )
                {
                    resultObj.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }

            resultObj.Description = this.Description;
            if (Tasks != null)
            {
                resultObj.Tasks = (TasksInProgressType)this.Tasks.GetSchemaObject();
            }

            if (this.VimObjectRef != null)
            {
                resultObj.VimObjectRef = (VimObjectRefType)this.VimObjectRef.GetSchemaObject();
            }

            // The Specified flag must match HasValue, otherwise the XML serializer emits a default
            // false for a value that was never set.
            if (this.Enabled.HasValue)
            {
                resultObj.Enabled = this.Enabled.Value;
                resultObj.EnabledSpecified = true;
            }
            else
            {
                resultObj.EnabledSpecified = false;
            }

            if (this.Busy.HasValue)
            {
                resultObj.Busy = this.Busy.Value;
                resultObj.BusySpecified = true;
            }
            else
            {
                resultObj.BusySpecified = false;
            }

            // The thresholds are sent on every update, including zero when they were never read
            // from the server.
            resultObj.ThresholdYellowGb = this.ThresholdYellowGb;
            resultObj.ThresholdRedGb = this.ThresholdRedGb;
            resultObj.SystemMessages = this.SystemMessages;
            resultObj.DatastoreFsType = this.DatastoreFsType;
            resultObj.VcDisplayName = this.VcDisplayName;
            resultObj.MountHost = this.MountHost;
            resultObj.MountDirectory = this.MountDirectory;

            // The MB and GB values are sent independently; nothing here keeps them consistent (for
            // example 2048 MB against 2 GB), so whichever the caller changed must agree with the
            // other.
            if (this.TotalCapacityMb.HasValue)
            {
                resultObj.TotalCapacityMb = this.TotalCapacityMb.Value;
                resultObj.TotalCapacityMbSpecified = true;
            }
            else
            {
                resultObj.TotalCapacityMbSpecified = false;
            }

            if (this.TotalCapacityGb.HasValue)
            {
                resultObj.TotalCapacityGb = this.TotalCapacityGb.Value;
                resultObj.TotalCapacityGbSpecified = true;
            }
            else
            {
                resultObj.TotalCapacityGbSpecified = false;
            }

            if (this.UsedCapacityMb.HasValue)
            {
                resultObj.UsedCapacityMb = this.UsedCapacityMb.Value;
                resultObj.UsedCapacityMbSpecified = true;
            }
            else
            {
                resultObj.UsedCapacityMbSpecified = false;
            }

            if (this.UsedCapacityGb.HasValue)
            {
                resultObj.UsedCapacityGb = this.UsedCapacityGb.Value;
                resultObj.UsedCapacityGbSpecified = true;
            }
            else
            {
                resultObj.UsedCapacityGbSpecified = false;
            }

            if (this.UsedCapacityPercent.HasValue)
            {
                resultObj.UsedCapacityPercent = this.UsedCapacityPercent.Value;
                resultObj.UsedCapacityPercentSpecified = true;
            }
            else
            {
                resultObj.UsedCapacityPercentSpecified = false;
            }

            if (this.ProvisionedSpaceMb.HasValue)
            {
                resultObj.ProvisionedSpaceMb = this.ProvisionedSpaceMb.Value;
                resultObj.ProvisionedSpaceMbSpecified = true;
            }
            else
            {
                resultObj.ProvisionedSpaceMbSpecified = false;
            }

            if (this.ProvisionedSpaceGb.HasValue)
            {
                resultObj.ProvisionedSpaceGb = this.ProvisionedSpaceGb.Value;
                resultObj.ProvisionedSpaceGbSpecified = true;
            }
            else
            {
                resultObj.ProvisionedSpaceGbSpecified = false;
            }

            if (this.RequestedStorageMb.HasValue)
            {
                resultObj.RequestedStorageMb = this.RequestedStorageMb.Value;
                resultObj.RequestedStorageMbSpecified = true;
            }
            else
            {
                resultObj.RequestedStorageMbSpecified = false;
            }

            if (this.RequestedStorageGb.HasValue)
            {
                resultObj.RequestedStorageGb = this.RequestedStorageGb.Value;
                resultObj.RequestedStorageGbSpecified = true;
            }
            else
            {
                resultObj.RequestedStorageGbSpecified = false;
            }

            resultObj.vimPropertyPageUrl = this.VimPropertyPageUrl;

            return resultObj;
        }

        /// <see cref="EvteTo.VimAutomation.Cloud.Views.Entity.UpdateViewData"/>
        public override void UpdateViewData()
        {
            DatastoreType schemaObject;
            try
            {
                // Fetches a fresh copy from GetHref(); any transport or server error is turned
                // into a CloudException before it leaves this method.
                schemaObject = Client.RestClient.GetForObject<DatastoreType>(GetHref());
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // Repopulates this same instance in place, so existing references to it see the new
            // values.
            PopulateFromSchemaObject(schemaObject, Client);
        }

        /// <summary>
        /// HTTP DELETE this object. Results in vCloud removing the datastore from vCloud
        /// Exceptions:
        /// EvteTo.VimAutomation.Cloud.Views.Exceptions.CloudException
        /// </summary>
        public void Delete()
        {
            try
            {
                // Any failure, including a missing object, surfaces as the converted
                // CloudException; on success this instance still holds its old data.
                Client.RestClient.Delete(Href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// HTTP PUT this object to the server and returns the updated datastore.
        /// </summary>
        public Datastore UpdateServerData()
        {
            // The body is built from the current property values, so unset Nullable fields are
            // sent without their Specified flag.
            DatastoreType creationParameters = (DatastoreType)GetSchemaObject();

            // Always call BeforeUpdateServerData() when providing an UpdateServerData implementation. 
            BeforeUpdateServerData(creationParameters);

            // Constructing request parameters.
            Spring.Rest.Client.Support.HttpEntityRequestCallback callback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(
                creationParameters,
                typeof(DatastoreType),
                Client.RestClient.MessageConverters);

            // The response is parsed with the same message converters as the request, so the reply
            // must deserialize as a DatastoreType.
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<DatastoreType> responseExtractor =
                new Spring.Rest.Client.Support.MessageConverterResponseExtractor<DatastoreType>(Client.RestClient.MessageConverters);

            DatastoreType result;
            try
            {
                result = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.DatastoreType>(
                    Href,
                    Spring.Http.HttpMethod.PUT,
                    callback,
                    responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

            // Returns a new Datastore built from the server reply; this instance is not refreshed
            // and stays stale.
            Datastore taskObject = new Datastore(result, Client);
            return taskObject;
        }

        /// <summary>
        /// Sets the datastore to enabled
        /// </summary>
        public virtual void Enable()
        {
            // The enable action carries no body; a null request content is posted.
            object requestContent = null;
            // The {id} placeholder is filled from this object's Href relative to the client's base
            // address, so Href must be set before calling.
            string operationHref =
                Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/datastore/{id}/action/enable");
            try
            {
                Client.RestClient.PostForMessage(operationHref, requestContent);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Sets the datastore to disabled
        /// </summary>
        public virtual void Disable()
        {
            // The disable action, like enable, posts no body.
            object requestContent = null;
            // Same operation-path composition as Enable, with the disable action suffix.
            string operationHref =
                Views.Util.CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/datastore/{id}/action/disable");
            try
            {
                Client.RestClient.PostForMessage(operationHref, requestContent);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
    }
}
