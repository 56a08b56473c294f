/*
 * Wraps a vApp resource as an editable view that moves data between the server schema type
 * VAppType and plain properties, on top of the shared AbstractVApp members.
 * PopulateFromSchemaObject copies the server data in and then calls AfterUpdateFromServer.
 * GetSchemaObject builds a new VAppType from the current properties. UpdateServerData_Task sends
 * that object back with an HTTP PUT to Href and wraps the returned TaskType in a Task.
 * UpdateServerData does the same and then waits on that Task.
 */
using System;
using System.Xml;
using Spring.Http;
using Spring.Rest.Client.Support;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views {
    public partial class VApp : AbstractVApp {
        /// <summary>
        /// Null means the server left the value out, or it has never been set.
        /// </summary>
        private bool? _ovfDescriptorUploaded;
        private Owner _owner;
        private bool? _inMaintenanceMode;
        private VAppChildren _children;

        /// <summary>
        /// Fills in a missing owner link from this vApp's own link, using the "owner" path segment.
        /// Nothing changes when there is no Owner, when the owner already has an Href, or when this
        /// vApp has no Href of its own.
        /// </summary>
        internal void AfterUpdateFromServer() {
            if (Owner != null && String.IsNullOrEmpty(Owner.Href) && !String.IsNullOrEmpty(Href)) {
                Owner.Href = CommonUtils.BuildUrl(Href, "owner");
            }
        }

        /// <summary>
        /// Builds the view from server data, so every field is set by PopulateFromSchemaObject
        /// rather than left at its default.
        /// </summary>
        internal VApp(VAppType schemaObject, CloudClient client) : base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Runs the base copy first so the shared members are set. It then casts to VAppType, so
        /// passing any other type throws InvalidCastException.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            var schemaObject = (VAppType)schemaObjectData;
            // The value is copied only when its Specified flag is set; otherwise the field keeps
            // its current value, which is null on a new object.
            if (schemaObject.ovfDescriptorUploadedSpecified) {
                _ovfDescriptorUploaded = schemaObject.ovfDescriptorUploaded;
            }
            // Owner and Children are always overwritten with the converted result, whatever the
            // input.
            _owner = SchemaConvertable.ConvertFromSchemaObject<Owner>(schemaObject.Owner, client);
            if (schemaObject.InMaintenanceModeSpecified) {
                _inMaintenanceMode = schemaObject.InMaintenanceMode;
            }
            _children = SchemaConvertable.ConvertFromSchemaObject<VAppChildren>(schemaObject.Children, client);
            // Runs last so it sees the Owner and Href just copied in.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Makes a view that knows only its link; the schema-backed fields stay null until data is
        /// loaded.
        /// </summary>
        public VApp(string href, CloudClient client) : base(href, client) {
        }

        public VApp() {
        }

        public bool? OvfDescriptorUploaded {
            get { return _ovfDescriptorUploaded; }
            set { _ovfDescriptorUploaded = value; }
        }

        public Owner Owner {
            get { return _owner; }
            set { _owner = value; }
        }

        public bool? InMaintenanceMode {
            get { return _inMaintenanceMode; }
            set { _inMaintenanceMode = value; }
        }

        public VAppChildren Children {
            get { return _children; }
            set { _children = value; }
        }

        /// <summary>
        /// Builds a new VAppType on every call, so changing the result does not change this view.
        /// </summary>
        internal override object GetSchemaObject() {
            var schemaObject = new VAppType();
            schemaObject.id = Id;
            // Each nullable value maps to a value plus a Specified flag, which is the
            // XmlSerializer pattern for leaving optional values out. For example, Status null
            // gives statusSpecified false, so no status is written.
            if (Status.HasValue) {
                schemaObject.status = Status.Value;
                schemaObject.statusSpecified = true;
            } else {
                schemaObject.statusSpecified = false;
            }
            schemaObject.name = Name;
            if (Deployed.HasValue) {
                schemaObject.deployed = Deployed.Value;
                schemaObject.deployedSpecified = true;
            } else {
                schemaObject.deployedSpecified = false;
            }
            if (OvfDescriptorUploaded.HasValue) {
                schemaObject.ovfDescriptorUploaded = OvfDescriptorUploaded.Value;
                schemaObject.ovfDescriptorUploadedSpecified = true;
            } else {
                schemaObject.ovfDescriptorUploadedSpecified = false;
            }
            schemaObject.type = Type;
            schemaObject.href = Href;
            schemaObject.AnyAttr = (XmlAttribute[])AnyAttr;
            // A null array leaves the schema field unset. Otherwise a same-length array is filled
            // by converting each element in order.
            if (VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (var index = 0; index < VCloudExtension.Length; index++) {
                    schemaObject.VCloudExtension[index] = (VCloudExtensionType)VCloudExtension[index].GetSchemaObject();
                }
            }
            if (Link != null) {
                schemaObject.Link = new LinkType[Link.Length];
                for (var index = 0; index < Link.Length; index++) {
                    schemaObject.Link[index] = (LinkType)Link[index].GetSchemaObject();
                }
            }
            schemaObject.Description = Description;
            if (Tasks != null) {
                schemaObject.Tasks = (TasksInProgressType)Tasks.GetSchemaObject();
            }
            if (Files != null) {
                schemaObject.Files = (FilesListType)Files.GetSchemaObject();
            }
            if (VAppParent != null) {
                schemaObject.VAppParent = (ReferenceType)VAppParent.GetSchemaObject();
            }
            // Sections are stored in the schema's Items array.
            if (Section != null) {
                schemaObject.Items = new Section_Type[Section.Length];
                for (var index = 0; index < Section.Length; index++) {
                    schemaObject.Items[index] = (Section_Type)Section[index].GetSchemaObject();
                }
            }
            if (Owner != null) {
                schemaObject.Owner = (OwnerType)Owner.GetSchemaObject();
            }
            if (InMaintenanceMode.HasValue) {
                schemaObject.InMaintenanceMode = InMaintenanceMode.Value;
                schemaObject.InMaintenanceModeSpecified = true;
            } else {
                schemaObject.InMaintenanceModeSpecified = false;
            }
            if (Children != null) {
                schemaObject.Children = (VAppChildrenType)Children.GetSchemaObject();
            }
            return schemaObject;
        }

        /// <summary>
        /// Serializes the current state as VAppType and PUTs it to Href. The server answers with a
        /// TaskType, which is wrapped for the caller.
        /// </summary>
        public Task UpdateServerData_Task() {
            var schemaObject = (VAppType)GetSchemaObject();
            // Runs after the schema object is built and before it is serialized, so anything it
            // changes is part of the request body.
            BeforeUpdateServerData(schemaObject);
            var requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(VAppType), Client.RestClient.MessageConverters);
            var responseExtractor = new MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType taskData;
            try {
                taskData = Client.RestClient.Execute<TaskType>(Href, HttpMethod.PUT, requestCallback, responseExtractor);
            } catch (Exception ex) {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            return new Task(taskData, Client);
        }

        /// <summary>
        /// Synchronous form: it calls Wait on the Task returned by UpdateServerData_Task before
        /// returning.
        /// </summary>
        public void UpdateServerData() {
            var task = UpdateServerData_Task();
            task.Wait();
        }
    }
}
