/*
 * Holds the parameters for instantiating a vApp template, adding an optional EULA acceptance flag
 * to inherited instantiation fields such as Source, LinkedClone and IsSourceDelete.
 * PopulateFromSchemaObject lets InstantiateVAppParams fill those fields, then reads the EULA flag.
 * GetSchemaObject writes every inherited and own field into a new
 * InstantiateVAppTemplateParamsType. Each nullable flag becomes a value plus a Specified flag, so
 * a null is sent as absent.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class InstantiateVAppTemplateParams : InstantiateVAppParams {
        private bool? _allEULAsAccepted;

        internal InstantiateVAppTemplateParams(InstantiateVAppTemplateParamsType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            InstantiateVAppTemplateParamsType schemaObject = (InstantiateVAppTemplateParamsType)schemaObjectData;
            // Only a specified value is copied. Otherwise the field is left untouched, so a new
            // object keeps null.
            if (schemaObject.AllEULAsAcceptedSpecified) {
                _allEULAsAccepted = schemaObject.AllEULAsAccepted;
            }
            AfterUpdateFromServer();
        }

        public InstantiateVAppTemplateParams() {
        }

        public bool? AllEULAsAccepted {
            get {
                return _allEULAsAccepted;
            }
            set {
                _allEULAsAccepted = value;
            }
        }

        /// <summary>
        /// The inherited fields are written here directly, and no base conversion is called. Any
        /// inherited field not set in this method is therefore absent from the schema object.
        /// </summary>
        internal override object GetSchemaObject() {
            InstantiateVAppTemplateParamsType schemaObject = new InstantiateVAppTemplateParamsType();
            uint i;
            if (this.PowerOn.HasValue) {
                schemaObject.powerOn = this.PowerOn.Value;
                schemaObject.powerOnSpecified = true;
            } else {
                schemaObject.powerOnSpecified = false;
            }
            // LinkedClone, IsSourceDelete, PowerOn and Deploy all follow the same rule. A value of
            // false is still sent as false with its Specified flag true, and only null is left
            // out.
            if (this.LinkedClone.HasValue) {
                schemaObject.linkedClone = this.LinkedClone.Value;
                schemaObject.linkedCloneSpecified = true;
            } else {
                schemaObject.linkedCloneSpecified = false;
            }
            schemaObject.name = this.Name;
            if (this.Deploy.HasValue) {
                schemaObject.deploy = this.Deploy.Value;
                schemaObject.deploySpecified = true;
            } else {
                schemaObject.deploySpecified = false;
            }
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.Description = this.Description;
            if (this.VAppParent != null) {
                schemaObject.VAppParent = (ReferenceType)this.VAppParent.GetSchemaObject();
            }

            if (this.InstantiationParams != null) {
                schemaObject.InstantiationParams = (InstantiationParamsType)((InstantiationParams)this.InstantiationParams).GetSchemaObject();
            }

            // A null Source is left null in the schema object instead of being converted.
            if (this.Source != null) {
                schemaObject.Source = (ReferenceType)this.Source.GetSchemaObject();
            }

            if (this.IsSourceDelete.HasValue) {
                schemaObject.IsSourceDelete = this.IsSourceDelete.Value;
                schemaObject.IsSourceDeleteSpecified = true;
            } else {
                schemaObject.IsSourceDeleteSpecified = false;
            }

            if (this.AllEULAsAccepted.HasValue) {
                schemaObject.AllEULAsAccepted = this.AllEULAsAccepted.Value;
                schemaObject.AllEULAsAcceptedSpecified = true;
            } else {
                schemaObject.AllEULAsAcceptedSpecified = false;
            }

            return schemaObject;
        }
    }
}
