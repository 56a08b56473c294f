/*
 * Holds the sharing settings of a resource: whether it is shared with everyone, the access level
 * that applies to everyone, and a nested AccessSettings view. PopulateFromSchemaObject copies
 * these out of a schema object received from the server. GetSchemaObject builds a new schema
 * object from the current values, converting AccessSettings and every extension through their own
 * GetSchemaObject.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class ControlAccessParams : VCloudExtensible { 
      private bool _isSharedToEveryone;
      private string _everyoneAccessLevel;
      private AccessSettings _accessSettings;

      internal ControlAccessParams(EvteTo.VimAutomation.Cloud.Schema.ControlAccessParamsType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }


      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ControlAccessParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ControlAccessParamsType) schemaObjectData;

         // IsSharedToEveryone is a plain bool with no Specified flag, so it is always copied. The
         // access level string is taken as is, null included.
         _isSharedToEveryone = schemaObject.IsSharedToEveryone;
         _everyoneAccessLevel = schemaObject.EveryoneAccessLevel;
         _accessSettings = ConvertFromSchemaObject<AccessSettings>(schemaObject.AccessSettings, client);
         AfterUpdateFromServer();
      }

      public ControlAccessParams() {
      }


      // IsSharedToEveryone
      public bool IsSharedToEveryone {
         get {
            return this._isSharedToEveryone;
         }
         set {
            this._isSharedToEveryone = value;
         }
      }


      // EveryoneAccessLevel
      public string EveryoneAccessLevel {
         get {
            return this._everyoneAccessLevel;
         }
         set {
            this._everyoneAccessLevel = value;
         }
      }


      // AccessSettings
      public AccessSettings AccessSettings {
         get {
            return this._accessSettings;
         }
         set {
            this._accessSettings = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.ControlAccessParamsType();
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         if (this.VCloudExtension != null) {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; i++) {
                result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         // Both sharing fields are written unconditionally, so a view built with the parameterless
         // constructor sends false and a null level unless they are set first.
         result.IsSharedToEveryone = IsSharedToEveryone;
         result.EveryoneAccessLevel = EveryoneAccessLevel;

         // AccessSettings is converted only when present; a null one leaves the schema member
         // unset.
         if (this.AccessSettings != null) {
            result.AccessSettings = (EvteTo.VimAutomation.Cloud.Schema.AccessSettingsType) this.AccessSettings.GetSchemaObject();
         }

         return result;
      }
    }
}
