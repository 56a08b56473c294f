/*
 * Carries the optional parameters of a vApp deploy request: whether to power on, a deployment
 * lease in seconds, and whether to force guest customization. Every one of these is nullable, so
 * an unset value stays distinct from false or 0. PopulateFromSchemaObject and GetSchemaObject pair
 * each value with the schema object's Specified flag.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class DeployVAppParams : VCloudExtensible { 
      private System.Nullable<bool> _powerOn;
      private System.Nullable<int> _deploymentLeaseSeconds;
      private System.Nullable<bool> _forceCustomization;

      internal DeployVAppParams(EvteTo.VimAutomation.Cloud.Schema.DeployVAppParamsType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }


      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.DeployVAppParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.DeployVAppParamsType) schemaObjectData;

         // Each value is copied only when the schema object marks it as specified. Otherwise the
         // field keeps its previous value, which is null on a new view.
         if (schemaObject.powerOnSpecified) {
            _powerOn = schemaObject.powerOn;
         }

         if (schemaObject.deploymentLeaseSecondsSpecified) {
            _deploymentLeaseSeconds = schemaObject.deploymentLeaseSeconds;
         }

         if (schemaObject.forceCustomizationSpecified) {
            _forceCustomization = schemaObject.forceCustomization;
         }

         AfterUpdateFromServer();
      }

      /// <summary>
      /// Starts with all three parameters null, which makes GetSchemaObject mark every one as not
      /// specified.
      /// </summary>
      public DeployVAppParams() {
      }


      // PowerOn
      public System.Nullable<bool> PowerOn {
         get {
            return this._powerOn;
         }
         set {
            this._powerOn = value;
         }
      }


      // DeploymentLeaseSeconds
      public System.Nullable<int> DeploymentLeaseSeconds {
         get {
            return this._deploymentLeaseSeconds;
         }
         set {
            this._deploymentLeaseSeconds = value;
         }
      }


      // ForceCustomization
      public System.Nullable<bool> ForceCustomization {
         get {
            return this._forceCustomization;
         }
         set {
            this._forceCustomization = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.DeployVAppParamsType();
         if (PowerOn.HasValue) {
            result.powerOn = (bool) PowerOn;
            result.powerOnSpecified = true;
         } else {
            result.powerOnSpecified = false;
         }

         if (ForceCustomization.HasValue) {
            result.forceCustomization = (bool) ForceCustomization;
            result.forceCustomizationSpecified = true;
         } else {
            result.forceCustomizationSpecified = false;
         }

         // DeploymentLeaseSeconds = 3600 becomes deploymentLeaseSeconds = 3600 with
         // deploymentLeaseSecondsSpecified = true. A null value clears only the flag, so the
         // schema's int stays 0 but is marked absent.
         if (DeploymentLeaseSeconds.HasValue) {
            result.deploymentLeaseSeconds = (int) DeploymentLeaseSeconds;
            result.deploymentLeaseSecondsSpecified = true;
         } else {
            result.deploymentLeaseSecondsSpecified = false;
         }

         // Inherited attributes and extensions are written after the three parameters. Each
         // extension is converted into a new array of equal length, and a null extension list
         // leaves the schema member unset.
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         if (this.VCloudExtension != null) {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; i++) {
                result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         return result;
      }
    }
}
