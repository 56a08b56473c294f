/*
 * Wraps a network service's on/off switch as a view. IsEnabled is nullable and maps to the
 * schema's IsEnabled and IsEnabledSpecified pair in both directions, so an unset switch stays
 * distinct from a disabled one.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class NetworkService : VCloudExtensible { 
      private System.Nullable<bool> _isEnabled;

      internal NetworkService(EvteTo.VimAutomation.Cloud.Schema.NetworkServiceType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }


      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.NetworkServiceType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworkServiceType) schemaObjectData;

         // The switch is copied only when the schema object marks it as specified. Otherwise the
         // field keeps its prior value, which is null on a new view.
         if (schemaObject.IsEnabledSpecified) {
            _isEnabled = schemaObject.IsEnabled;
         }

         AfterUpdateFromServer();
      }

      public NetworkService() {
      }


      // IsEnabled
      public System.Nullable<bool> IsEnabled {
         get {
            return this._isEnabled;
         }
         set {
            this._isEnabled = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.NetworkServiceType();
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         // Extensions are converted one by one into a new array of the same length.
         if (this.VCloudExtension != null) {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; i++) {
                result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         // IsEnabled = false sends IsEnabled = false with IsEnabledSpecified = true. A null
         // IsEnabled sets only IsEnabledSpecified = false.
         if (IsEnabled.HasValue) {
            result.IsEnabled = (bool) IsEnabled;
            result.IsEnabledSpecified = true;
         } else {
            result.IsEnabledSpecified = false;
         }

         return result;
      }
    }
}
