/*
 * Carries one row of a cell query, three strings plus two optional ints and an optional build
 * date, and converts it to and from the matching schema type. The internal constructor hands the
 * schema object to the base constructor and then to PopulateFromSchemaObject. That method lets the
 * base read it first, copies the fields and calls AfterUpdateFromServer last. GetSchemaObject
 * builds a new schema object from the public properties and writes a false Specified flag for each
 * null optional value.
 */
using System;
using System.Xml;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Views {
   /// <summary>
   /// Query result row for a server cell. IsActive and IsEvteToVc are kept as nullable ints, as
   /// the schema gives them, not as bools.
   /// </summary>
   public class QueryResultCellRecord : QueryResultRecord {
      internal QueryResultCellRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultCellRecordType schemaObject, CloudClient client) : 
         base(schemaObject, client) {
                // Runs after the base constructor returns, with the same schema object.
                this.PopulateFromSchemaObject(schemaObject, client);
      }
      
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // Any other schema type makes this cast throw InvalidCastException.
         EvteTo.VimAutomation.Cloud.Schema.QueryResultCellRecordType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.QueryResultCellRecordType)(schemaObjectData));
                this._primaryIp = schemaObject.primaryIp;
                this._name = schemaObject.name;
                // The int is copied as it stands, with no mapping to true or false, so a value
                // such as 2 comes through as 2. A false flag leaves the field as it was, null on a
                // new record.
                if ((schemaObject.isActiveSpecified == true)) {
                    this._isActive = new System.Nullable<int>(schemaObject.isActive);
                }
                if ((schemaObject.isEvteToVcSpecified == true)) {
                    this._isEvteToVc = new System.Nullable<int>(schemaObject.isEvteToVc);
                }
                // buildDate counts only when buildDateSpecified is true, which keeps a missing
                // date apart from DateTime.MinValue.
                if ((schemaObject.buildDateSpecified == true)) {
                    this._buildDate = new System.Nullable<System.DateTime>(schemaObject.buildDate);
                }
                this._version = schemaObject.version;
                AfterUpdateFromServer();
      }
      /// <summary>
      /// Gives an empty record with all six fields null.
      /// </summary>
      public QueryResultCellRecord() : 
              base() {
      }

            private string _primaryIp;

            private string _name;

            private System.Nullable<int> _isActive;

            private System.Nullable<int> _isEvteToVc;

            private System.Nullable<System.DateTime> _buildDate;

            private string _version;


        public string PrimaryIp {
         get {
                        return this._primaryIp;
         }
         set {
                        this._primaryIp = value;
         }
      }


        public string Name {
         get {
                        return this._name;
         }
         set {
                        this._name = value;
         }
      }


        /// <summary>
        /// Null here makes GetSchemaObject write isActiveSpecified false; any int, not only 0 or 1,
        /// is written back unchanged.
        /// </summary>
        public System.Nullable<int> IsActive {
         get {
                        return this._isActive;
         }
         set {
                        this._isActive = value;
         }
      }


        public System.Nullable<int> IsEvteToVc {
         get {
                        return this._isEvteToVc;
         }
         set {
                        this._isEvteToVc = value;
         }
      }


        public System.Nullable<System.DateTime> BuildDate {
         get {
                        return this._buildDate;
         }
         set {
                        this._buildDate = value;
         }
      }


        public string Version {
         get {
                        return this._version;
         }
         set {
                        this._version = value;
         }
      }

      /// <summary>
      /// Reads through the public properties, so setter changes made after population are the
      /// values written out.
      /// </summary>
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.QueryResultCellRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultCellRecordType();
                   // Example: IsActive 1 gives isActive 1 with the flag true. IsActive null gives
                   // only the flag false and leaves isActive as the new object has it. IsEvteToVc
                   // and BuildDate follow the same mapping.
                   if ((this.IsActive != null)) {
                       schemaObject.isActive = this.IsActive.Value;
                       schemaObject.isActiveSpecified = true;
                   }
                   else {
                       schemaObject.isActiveSpecified = false;
                   }
                      schemaObject.id = this.Id;
                      if ((this.IsEvteToVc != null)) {
                          schemaObject.isEvteToVc = this.IsEvteToVc.Value;
                          schemaObject.isEvteToVcSpecified = true;
                      }
                      else {
                          schemaObject.isEvteToVcSpecified = false;
                      }
                      schemaObject.primaryIp = this.PrimaryIp;
                      schemaObject.name = this.Name;
                      if ((this.BuildDate != null)) {
                          schemaObject.buildDate = this.BuildDate.Value;
                          schemaObject.buildDateSpecified = true;
                      }
                      else {
                          schemaObject.buildDateSpecified = false;
                      }
                      schemaObject.type = this.Type;
                      schemaObject.href = this.Href;
                      schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
                      schemaObject.version = this.Version;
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
