/*
 * Represents a firewall network service with a default action, a logging flag for that action and
 * a list of firewall rules, and converts it to and from FirewallServiceType.
 * PopulateFromSchemaObject builds one FirewallRule view per schema rule. GetSchemaObject turns
 * each view back through FirewallRule.GetSchemaObject, so the rule list keeps its order in both
 * directions. IsEnabled is inherited, but it is written here alongside this class's own fields.
 */
using System;
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views
{
   public class FirewallService : NetworkService
   {
      private string _defaultAction;
      private System.Nullable<bool> _logDefaultAction;
      private FirewallRule[] _firewallRule;
      internal FirewallService(EvteTo.VimAutomation.Cloud.Schema.FirewallServiceType schemaObject, CloudClient client)
            : 
            base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) 
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.FirewallServiceType data = (EvteTo.VimAutomation.Cloud.Schema.FirewallServiceType)schemaObjectData;
         this._defaultAction = data.DefaultAction;
         if (data.LogDefaultActionSpecified)
         {
            this._logDefaultAction = new System.Nullable<bool>(data.LogDefaultAction);
         }
         // When the server sends no rule array, the existing _firewallRule is kept. An empty array
         // yields an empty view array, not null.
         if (data.FirewallRule != null)
         {
            this._firewallRule = new FirewallRule[data.FirewallRule.Length];
             for (int i = 0; i < data.FirewallRule.Length; i++)
             {
                     // Each rule is converted with the same client, index for index, so rule i
                     // here is rule i in the server data.
                     _firewallRule[i] = SchemaConvertable.ConvertFromSchemaObject<FirewallRule>(data.FirewallRule[i], client);
             }
         }
         AfterUpdateFromServer();
      }
      public FirewallService() { }
      public string DefaultAction
      {
         get { return _defaultAction; }
         set { this._defaultAction = value; }
      }
      public System.Nullable<bool> LogDefaultAction
      {
         get { return _logDefaultAction; }
         set { this._logDefaultAction = value; }
      }
      public FirewallRule[] FirewallRule
      {
         get { return _firewallRule; }
         set { this._firewallRule = value; }
      }
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.FirewallServiceType obj = new EvteTo.VimAutomation.Cloud.Schema.FirewallServiceType();
         obj.AnyAttr=(XmlAttribute[])AnyAttr;
         if (VCloudExtension != null) {
            obj.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
            for (int i=0; i < VCloudExtension.Length; i++) {
               obj.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
        // IsEnabled is inherited. As with LogDefaultAction below, its Specified flag is set from
        // whether the value is null.
        if (this.IsEnabled != null) {
            obj.IsEnabled = this.IsEnabled.Value;
            obj.IsEnabledSpecified = true;
         }
         else {
            obj.IsEnabledSpecified = false;
        }
         obj.DefaultAction=DefaultAction;
        if (this.LogDefaultAction != null) {
            obj.LogDefaultAction = this.LogDefaultAction.Value;
            obj.LogDefaultActionSpecified = true;
         }
         else {
            obj.LogDefaultActionSpecified = false;
        }
         // A null rule list leaves obj.FirewallRule unset, while a zero-length list produces a
         // zero-length schema array.
         if (this.FirewallRule!=null) {
            obj.FirewallRule = new EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType[this.FirewallRule.Length];
            for (int i =0; i < FirewallRule.Length; i++) {
               obj.FirewallRule[i] = (EvteTo.VimAutomation.Cloud.Schema.FirewallRuleType)FirewallRule[i].GetSchemaObject();
            }
         }
         return obj;
      }
   }
}
