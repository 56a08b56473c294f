/*
 * Wraps an array of AccessSetting views and maps it to and from the schema AccessSettingsType.
 * Population converts each schema entry into an AccessSetting with SchemaConvertable.
 * GetSchemaObject converts each view back by calling that view's own GetSchemaObject. The two
 * directions therefore mirror each other element by element and keep the same order.
 */
using System.Xml;
using System.Xml.Serialization;

namespace EvteTo.VimAutomation.Cloud.Views {
   public class AccessSettings : VCloudExtensible {
      
      /// <summary>
      /// Stays null when the server object carried no entries, so readers must handle null as well
      /// as an empty array.
      /// </summary>
      private AccessSetting[] _accessSetting;


      internal AccessSettings(EvteTo.VimAutomation.Cloud.Schema.AccessSettingsType schemaObject, CloudClient client)
         : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.AccessSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.AccessSettingsType)schemaObjectData;
         // A null schema array leaves the field untouched, so repopulating from data with no
         // entries keeps any array from an earlier population.
         if (schemaObject.AccessSetting != null) {
            this._accessSetting = new AccessSetting[schemaObject.AccessSetting.Length];
            for (int accessSettingCount = 0; accessSettingCount < schemaObject.AccessSetting.Length; accessSettingCount++) {
               this._accessSetting[accessSettingCount] = SchemaConvertable.ConvertFromSchemaObject<AccessSetting>(schemaObject.AccessSetting[accessSettingCount], client);
            }
         }
         AfterUpdateFromServer();
      }

      public AccessSettings() {
      }
      public AccessSetting[] AccessSetting {
         get { return this._accessSetting;  }
         set { this._accessSetting = value; }
      }

      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.AccessSettingsType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.AccessSettingsType();
         schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null) {
             schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
             for (int vCloudExtensionCount = 0; vCloudExtensionCount < this.VCloudExtension.Length; vCloudExtensionCount++) {
                schemaObject.VCloudExtension[vCloudExtensionCount] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[vCloudExtensionCount].GetSchemaObject();
             }
         }
         // Every element must be non-null because GetSchemaObject is called on each one; a null
         // array leaves the schema array unset.
         if (this.AccessSetting != null) {
            schemaObject.AccessSetting = new EvteTo.VimAutomation.Cloud.Schema.AccessSettingType[this.AccessSetting.Length];
            for (int accessSettingCount = 0; accessSettingCount < this.AccessSetting.Length; accessSettingCount++) {
               schemaObject.AccessSetting[accessSettingCount] = (EvteTo.VimAutomation.Cloud.Schema.AccessSettingType)this.AccessSetting[accessSettingCount].GetSchemaObject();
            }
         }
         return schemaObject;
      }
   }
}
