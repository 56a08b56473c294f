/*
 * Holds one firewall rule as an editable view and converts it both ways with the schema type
 * FirewallRuleType. The internal constructor wraps a schema object from the server and fills every
 * field through PopulateFromSchemaObject, which calls AfterUpdateFromServer last. The public
 * parameterless constructor leaves all fields at their defaults so a rule can be built locally.
 * GetSchemaObject goes the other way and produces a new schema object, and the nested protocols
 * are converted through their own view in each direction.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views {
   public  class FirewallRule : VCloudExtensible {
      /// <summary>
      /// Null means the server sent no IsEnabled value; see the IsEnabledSpecified check in
      /// PopulateFromSchemaObject.
      /// </summary>
      private System.Nullable<bool> _isEnabled;
      private string _description;
      private string _policy;
      private FirewallRuleTypeProtocols _protocols;
      /// <summary>
      /// A plain int, so a missing port cannot be told apart from 0, and GetSchemaObject always
      /// writes it back.
      /// </summary>
      private int _port;
      private string _destinationIp;
      private int _sourcePort;
      private string _sourceIp;
      private string _direction;
      private System.Nullable<bool> _enableLogging;
      internal FirewallRule(EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType data = (EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType)schemaObjectData;
         // A value is copied only when it is specified. When the flag is false the field keeps
         // what it held before, which is null on a newly built rule.
         if (data.IsEnabledSpecified) {
            this._isEnabled = new System.Nullable<bool>(data.IsEnabled);
         }
         this._description = data.Description;
         this._policy = data.Policy;
         // The nested protocols become their view type with the same client, so
         // Protocols.GetSchemaObject can later turn them back.
         this._protocols = SchemaConvertable.ConvertFromSchemaObject<FirewallRuleTypeProtocols>(data.Protocols, client);
         this._port = data.Port;
         this._destinationIp = data.DestinationIp;
         this._sourcePort = data.SourcePort;
         this._sourceIp = data.SourceIp;
         this._direction = data.Direction;
         if (data.EnableLoggingSpecified) {
            this._enableLogging = new System.Nullable<bool>(data.EnableLogging);
         }
         // Runs after every field is assigned, so it sees the fully populated rule.
         AfterUpdateFromServer();
      }
      public FirewallRule() {
      }
      public System.Nullable<bool> IsEnabled {
         get { return _isEnabled; }
         set { this._isEnabled = value; }
      }
      public string Description {
         get { return _description; }
         set { this._description = value; }
      }
      public string Policy {
         get { return _policy; }
         set { this._policy = value; }
      }
      public FirewallRuleTypeProtocols Protocols {
         get { return _protocols; }
         set { this._protocols = value; }
      }
      public int Port {
         get { return _port; }
         set { this._port = value; }
      }
      public string DestinationIp {
         get { return _destinationIp; }
         set { this._destinationIp = value; }
      }
      public int SourcePort {
         get { return _sourcePort; }
         set { this._sourcePort = value; }
      }
      public string SourceIp {
         get { return _sourceIp; }
         set { this._sourceIp = value; }
      }
      public string Direction {
         get { return _direction; }
         set { this._direction = value; }
      }
      public System.Nullable<bool> EnableLogging {
         get { return _enableLogging; }
         set { this._enableLogging = value; }
      }
      internal override object GetSchemaObject() {
         EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType obj = new EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType();
         // Extra XML attributes and extensions from the base class are carried into the new schema
         // object, and each extension is converted by its own GetSchemaObject.
         obj.AnyAttr=(XmlAttribute[])AnyAttr;
         if (VCloudExtension != null) {
            obj.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
            for (int i=0; i < VCloudExtension.Length; i++) {
               obj.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
        // The Specified flag follows the nullable. For example, IsEnabled = true gives IsEnabled
        // true and IsEnabledSpecified true, while null sets only IsEnabledSpecified to false and
        // leaves the value at its default.
        if (this.IsEnabled != null) {
            obj.IsEnabled = this.IsEnabled.Value;
            obj.IsEnabledSpecified = true;
         }
         else {
            obj.IsEnabledSpecified = false;
        }
         obj.Description=Description;
         obj.Policy=Policy;
         // A null Protocols leaves obj.Protocols at the default of the new schema object.
         if (Protocols != null) {
            obj.Protocols = (EvteTo.VimAutomation.Cloud.Schema.FirewallRuleTypeProtocols)Protocols.GetSchemaObject();
         }
         obj.Port=Port;
         obj.DestinationIp=DestinationIp;
         obj.SourcePort=SourcePort;
         obj.SourceIp=SourceIp;
         obj.Direction=Direction;
        if (this.EnableLogging != null) {
            obj.EnableLogging = this.EnableLogging.Value;
            obj.EnableLoggingSpecified = true;
         }
         else {
            obj.EnableLoggingSpecified = false;
        }
    return obj;
}
   }
}
