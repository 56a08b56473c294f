/*
 * Carries one datastore and providerVdc relation row and converts it to and from the matching
 * schema type. The row holds strings for names and references, two optional flags and four
 * optional storage figures held as floats. PopulateFromSchemaObject lets the base class read the
 * schema object first, copies each field, and calls AfterUpdateFromServer last. Every optional
 * value comes with a Specified flag and is kept here as a nullable, with null meaning not
 * reported. GetSchemaObject builds a new schema object from the public properties and maps each
 * null back to a false flag.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Views {
   public class QueryResultDatastoreProviderVdcRelationRecord : QueryResultRecord {
      internal QueryResultDatastoreProviderVdcRelationRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultDatastoreProviderVdcRelationRecordType schemaObject, CloudClient client) : 
         base(schemaObject, client) {
                // Runs after the base constructor returns, with the same schema object.
                this.PopulateFromSchemaObject(schemaObject, client);
      }
      
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // Any other schema type makes this cast throw InvalidCastException.
         EvteTo.VimAutomation.Cloud.Schema.QueryResultDatastoreProviderVdcRelationRecordType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.QueryResultDatastoreProviderVdcRelationRecordType)(schemaObjectData));
                this._name = schemaObject.name;
                this._datastoreType = schemaObject.datastoreType;
                // isEnabled counts only when its flag is set; a false flag leaves the field as it
                // was, null on a new record. Example: flag true and isEnabled false give IsEnabled
                // false.
                if ((schemaObject.isEnabledSpecified == true)) {
                    this._isEnabled = new System.Nullable<bool>(schemaObject.isEnabled);
                }
                if ((schemaObject.isDeletedSpecified == true)) {
                    this._isDeleted = new System.Nullable<bool>(schemaObject.isDeleted);
                }
                // Example: storageUsedMBSpecified true with storageUsedMB 0 gives StorageUsedMB 0,
                // a real zero, while a false flag leaves it null, meaning not reported. The other
                // three sizes follow the same rule, and each is copied on its own with no check
                // against the others.
                if ((schemaObject.storageUsedMBSpecified == true)) {
                    this._storageUsedMB = new System.Nullable<float>(schemaObject.storageUsedMB);
                }
                if ((schemaObject.storageMBSpecified == true)) {
                    this._storageMB = new System.Nullable<float>(schemaObject.storageMB);
                }
                if ((schemaObject.provisionedStorageMBSpecified == true)) {
                    this._provisionedStorageMB = new System.Nullable<float>(schemaObject.provisionedStorageMB);
                }
                if ((schemaObject.requestedStorageMBSpecified == true)) {
                    this._requestedStorageMB = new System.Nullable<float>(schemaObject.requestedStorageMB);
                }
                // The remaining strings are copied as they are, null included.
                this._vc = schemaObject.vc;
                this._vcName = schemaObject.vcName;
                this._moref = schemaObject.moref;
                this._providerVdc = schemaObject.providerVdc;
                this._datastore = schemaObject.datastore;
                // Runs after all thirteen fields have been copied.
                AfterUpdateFromServer();
      }
      /// <summary>
      /// Gives an empty record with all thirteen fields null.
      /// </summary>
      public QueryResultDatastoreProviderVdcRelationRecord() : 
              base() {
      }

            private string _name;

            private string _datastoreType;

            /// <summary>
            /// Nullable so that true, false and not reported stay distinct; _isDeleted works the
            /// same way.
            /// </summary>
            private System.Nullable<bool> _isEnabled;

            private System.Nullable<bool> _isDeleted;

            /// <summary>
            /// A float holds whole numbers exactly only up to 16,777,216. A size above that, such
            /// as 20,000,001, may be stored as a neighbouring value, and the other three sizes
            /// share this range.
            /// </summary>
            private System.Nullable<float> _storageUsedMB;

            private System.Nullable<float> _storageMB;

            private System.Nullable<float> _provisionedStorageMB;

            private System.Nullable<float> _requestedStorageMB;

            private string _vc;

            private string _vcName;

            private string _moref;

            private string _providerVdc;

            private string _datastore;


        public string Name {
         get {
                        return this._name;
         }
         set {
                        this._name = value;
         }
      }


        public string DatastoreType {
         get {
                        return this._datastoreType;
         }
         set {
                        this._datastoreType = value;
         }
      }


        public System.Nullable<bool> IsEnabled {
         get {
                        return this._isEnabled;
         }
         set {
                        this._isEnabled = value;
         }
      }


        public System.Nullable<bool> IsDeleted {
         get {
                        return this._isDeleted;
         }
         set {
                        this._isDeleted = value;
         }
      }


        /// <summary>
        /// Setting null makes GetSchemaObject mark storageUsedMB as not specified rather than
        /// writing 0.
        /// </summary>
        public System.Nullable<float> StorageUsedMB {
         get {
                        return this._storageUsedMB;
         }
         set {
                        this._storageUsedMB = value;
         }
      }


        public System.Nullable<float> StorageMB {
         get {
                        return this._storageMB;
         }
         set {
                        this._storageMB = value;
         }
      }


        public System.Nullable<float> ProvisionedStorageMB {
         get {
                        return this._provisionedStorageMB;
         }
         set {
                        this._provisionedStorageMB = value;
         }
      }


        public System.Nullable<float> RequestedStorageMB {
         get {
                        return this._requestedStorageMB;
         }
         set {
                        this._requestedStorageMB = value;
         }
      }


        public string Vc {
         get {
                        return this._vc;
         }
         set {
                        this._vc = value;
         }
      }


        public string VcName {
         get {
                        return this._vcName;
         }
         set {
                        this._vcName = value;
         }
      }


        public string Moref {
         get {
                        return this._moref;
         }
         set {
                        this._moref = value;
         }
      }


        public string ProviderVdc {
         get {
                        return this._providerVdc;
         }
         set {
                        this._providerVdc = value;
         }
      }


        public string Datastore {
         get {
                        return this._datastore;
         }
         set {
                        this._datastore = value;
         }
      }

      /// <summary>
      /// Reads through the public properties, so setter changes made after population are the
      /// values written out.
      /// </summary>
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.QueryResultDatastoreProviderVdcRelationRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultDatastoreProviderVdcRelationRecordType();
                   schemaObject.moref = this.Moref;
                   schemaObject.vcName = this.VcName;
                   // Example: ProvisionedStorageMB 512 gives provisionedStorageMB 512 with its
                   // flag true. Null gives only the flag false and leaves the value as the new
                   // object has it. IsDeleted, RequestedStorageMB, IsEnabled, StorageUsedMB and
                   // StorageMB below use the same mapping.
                   if ((this.ProvisionedStorageMB != null)) {
                       schemaObject.provisionedStorageMB = this.ProvisionedStorageMB.Value;
                       schemaObject.provisionedStorageMBSpecified = true;
                   }
                   else {
                       schemaObject.provisionedStorageMBSpecified = false;
                   }
                   schemaObject.providerVdc = this.ProviderVdc;
                   schemaObject.datastore = this.Datastore;
                   schemaObject.type = this.Type;
                   if ((this.IsDeleted != null)) {
                       schemaObject.isDeleted = this.IsDeleted.Value;
                       schemaObject.isDeletedSpecified = true;
                   }
                   else {
                       schemaObject.isDeletedSpecified = false;
                   }
                   if ((this.RequestedStorageMB != null)) {
                       schemaObject.requestedStorageMB = this.RequestedStorageMB.Value;
                       schemaObject.requestedStorageMBSpecified = true;
                   }
                   else {
                       schemaObject.requestedStorageMBSpecified = false;
                   }
                   schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
                   if ((this.IsEnabled != null)) {
                       schemaObject.isEnabled = this.IsEnabled.Value;
                       schemaObject.isEnabledSpecified = true;
                   }
                   else {
                       schemaObject.isEnabledSpecified = false;
                   }
                   if ((this.StorageUsedMB != null)) {
                       schemaObject.storageUsedMB = this.StorageUsedMB.Value;
                       schemaObject.storageUsedMBSpecified = true;
                   }
                   else {
                       schemaObject.storageUsedMBSpecified = false;
                   }
                   schemaObject.id = this.Id;
                   if ((this.StorageMB != null)) {
                       schemaObject.storageMB = this.StorageMB.Value;
                       schemaObject.storageMBSpecified = true;
                   }
                   else {
                       schemaObject.storageMBSpecified = false;
                   }
                   schemaObject.datastoreType = this.DatastoreType;
                   schemaObject.name = this.Name;
                   schemaObject.vc = this.Vc;
                   schemaObject.href = this.Href;
         // A null Link leaves the schema Link unassigned. Otherwise each entry is converted by its
         // own GetSchemaObject into an array of equal length and order, and a null entry throws
         // NullReferenceException.
         if ((this.Link != null)) {
            schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
            for (int linkIndex = 0; (linkIndex < this.Link.Length); linkIndex = (linkIndex + 1)) {
               schemaObject.Link[linkIndex] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[linkIndex].GetSchemaObject()));
            }
         }
         // A new schema object is built on every call; later changes to this record's properties
         // do not reach it.
         return schemaObject;
      }
   }
}
