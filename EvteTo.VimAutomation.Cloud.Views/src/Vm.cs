/*
 * Wraps a VM resource as an editable view that moves data between the server schema type VmType
 * and plain properties, on top of the shared AbstractVApp members. It also implements
 * ViewBaseMirroredObject, which looks up the matching VI view through a VmVimInfo element inside
 * the VCloudExtension data. Loading, building the schema object and sending it back with a PUT
 * work as follows: PopulateFromSchemaObject copies the data in and then calls
 * AfterUpdateFromServer, GetSchemaObject builds a new VmType, and UpdateServerData_Task or
 * UpdateServerData sends it to Href.
 */
using System;
using System.Xml;
using Spring.Http;
using Spring.Rest.Client.Support;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Views {
    public partial class Vm : AbstractVApp, ViewBaseMirroredObject {
        /// <summary>
        /// Null means the server left the flag out, or it has never been set.
        /// </summary>
        private bool? _needsCustomization;
        private string _vAppScopedLocalId;
        private OvfEnvironment _environment;

        /// <summary>
        /// An explicit interface member, so it can be called only through ViewBaseMirroredObject.
        /// It scans every extension element. Each element whose local name equals the VmVimInfo
        /// type name is deserialized as VmVimInfoType from its outer XML. When that data carries an
        /// object reference, the view is fetched for the requested properties. A later match
        /// replaces an earlier one.
        /// </summary>
        object ViewBaseMirroredObject.GetVIView(string[] properties) {
            // Stays null when there are no extensions, no matching element, or no object
            // reference.
            object view = null;
            if (VCloudExtension != null) {
                foreach (var vcloudExtension in VCloudExtension) {
                    foreach (var xmlElement in vcloudExtension.Any) {
                        if (xmlElement.LocalName == typeof(VmVimInfo).Name) {
                            // The element's OuterXml is read back through a new XmlReader so the
                            // client's XML converter can deserialize it on its own.
                            var reader = XmlReader.Create(new System.IO.StringReader(xmlElement.OuterXml));
                            var data = this.Client.XmlSerializableHttpMessageConverter.ConvertFromXml<VmVimInfoType>(reader);
                            if (data != null) {
                                var vmVimInfo = new VmVimInfo(data, this.Client);
                                if (vmVimInfo.VmVimObjectRef != null) {
                                    view = InteropUtil.GetViewByRef(vmVimInfo.VmVimObjectRef, this.Client, properties);
                                }
                            }
                        }
                    }
                }
            }
            return view;
        }

        /// <summary>
        /// Builds the view from server data through PopulateFromSchemaObject.
        /// </summary>
        internal Vm(VmType schemaObject, CloudClient client) : base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Calls the base copy first, then casts to VmType, so any other input type throws
        /// InvalidCastException.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            var schemaObject = (VmType)schemaObjectData;
            // When the flag is not specified, the field keeps its current value, which is null on
            // a new object.
            if (schemaObject.needsCustomizationSpecified) {
                _needsCustomization = schemaObject.needsCustomization;
            }
            // VAppScopedLocalId and Environment are always overwritten, even with null.
            _vAppScopedLocalId = schemaObject.VAppScopedLocalId;
            _environment = SchemaConvertable.ConvertFromSchemaObject<OvfEnvironment>(schemaObject.Environment, client);
            // Called after all fields are copied, so it works on the loaded state.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Makes a view that knows only its link; other data stays unset until loaded.
        /// </summary>
        public Vm(string href, CloudClient client) : base(href, client) {
        }

        public Vm() {
        }

        public bool? NeedsCustomization {
            get { return _needsCustomization; }
            set { _needsCustomization = value; }
        }

        public string VAppScopedLocalId {
            get { return _vAppScopedLocalId; }
            set { _vAppScopedLocalId = value; }
        }

        public OvfEnvironment Environment {
            get { return _environment; }
            set { _environment = value; }
        }

        /// <summary>
        /// Builds a new VmType on every call from the properties listed here.
        /// </summary>
        internal override object GetSchemaObject() {
            var schemaObject = new VmType();
            schemaObject.id = Id;
            // Each nullable value maps to a value plus a Specified flag; HasValue false sets the
            // flag false, so the XML serializer leaves the value out.
            if (NeedsCustomization.HasValue) {
                schemaObject.needsCustomization = NeedsCustomization.Value;
                schemaObject.needsCustomizationSpecified = true;
            } else {
                schemaObject.needsCustomizationSpecified = false;
            }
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
            schemaObject.type = Type;
            schemaObject.href = Href;
            schemaObject.AnyAttr = (XmlAttribute[])AnyAttr;
            // A null array leaves the schema field unset. Otherwise each element is converted in
            // the same order into a new array.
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
            schemaObject.VAppScopedLocalId = VAppScopedLocalId;
            if (Environment != null) {
                schemaObject.Environment = (Environment_Type)Environment.GetSchemaObject();
            }
            return schemaObject;
        }

        /// <summary>
        /// Serializes the current state as VmType and PUTs it to Href. The reply is read as a
        /// TaskType and wrapped as a Task.
        /// </summary>
        public Task UpdateServerData_Task() {
            var schemaObject = (VmType)GetSchemaObject();
            // Called after the schema object is built and before it is serialized, so its changes
            // go into the request.
            BeforeUpdateServerData(schemaObject);
            var requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(VmType), Client.RestClient.MessageConverters);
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
        /// Blocking form: it calls Wait on the Task returned by UpdateServerData_Task before
        /// returning.
        /// </summary>
        public void UpdateServerData() {
            var task = UpdateServerData_Task();
            task.Wait();
        }
    }
}
