/*
 * Holds one access setting, a subject Reference plus an access-level string, and converts it to
 * and from the schema AccessSettingType. The internal constructor copies a server object in
 * through PopulateFromSchemaObject. GetSchemaObject builds a new schema object from the current
 * properties, so values set through the public setters are what gets written back.
 */
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
   public class AccessSetting : VCloudExtensible {

      
      private Reference _subject;

      private string    _accessLevel;

      internal AccessSetting(EvteTo.VimAutomation.Cloud.Schema.AccessSettingType schemaObject, CloudClient client)
         : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Runs the base population first and casts afterwards; passing anything other than an
      /// AccessSettingType makes the cast throw InvalidCastException.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.AccessSettingType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.AccessSettingType)schemaObjectData;
         this._subject = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Subject, client);
         this._accessLevel = schemaObject.AccessLevel;
         AfterUpdateFromServer();
      }


      /// <summary>
      /// Leaves Subject and AccessLevel null until they are set.
      /// </summary>
      public AccessSetting() {
      }

      public Reference Subject {
         get { return this._subject;  }
         set { this._subject = value; }
      }
      
      public string AccessLevel {
         get { return this._accessLevel;  }
         set { this._accessLevel = value; }
      }

      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.AccessSettingType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.AccessSettingType();
         schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null) {
             schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
             for (int vCloudExtensionCount = 0; vCloudExtensionCount < this.VCloudExtension.Length; vCloudExtensionCount++) {
                schemaObject.VCloudExtension[vCloudExtensionCount] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[vCloudExtensionCount].GetSchemaObject();
             }
         }
         // A null Subject leaves the schema Subject unset rather than writing an empty reference,
         // while AccessLevel is copied as is, null included.
         if (this.Subject != null) {
            schemaObject.Subject = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.Subject.GetSchemaObject();
         }
         schemaObject.AccessLevel = this.AccessLevel;
         return schemaObject;
      }
   }
}
