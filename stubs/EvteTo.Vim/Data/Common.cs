// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   public class AboutInfo : DynamicData
   {
      public string ApiType { get; set; }
      public string ApiVersion { get; set; }
      public string Build { get; set; }
      public string FullName { get; set; }
      public string InstanceUuid { get; set; }
      public string LicenseProductName { get; set; }
      public string LicenseProductVersion { get; set; }
      public string LocaleBuild { get; set; }
      public string LocaleVersion { get; set; }
      public string Name { get; set; }
      public string OsType { get; set; }
      public string ProductLineId { get; set; }
      public string Vendor { get; set; }
      public string Version { get; set; }
   }
   public class BoolOption : OptionType { }
   public class CertificateErrorEventArg : System.EventArgs
   {
      public System.Security.Cryptography.X509Certificates.X509Certificate Certificate { get; set; }
      public System.Security.Cryptography.X509Certificates.X509Chain Chain { get; set; }
      public bool IgnoreError { get; set; }
      public object Sender { get; set; }
      public System.Net.Security.SslPolicyErrors SslPolicyErrors { get; set; }
   }
   public class ChoiceOption : OptionType
   {
      public ElementDescription[] ChoiceInfo { get; set; }
      public int? DefaultIndex { get; set; }
   }
   public class CustomFieldDef : DynamicData
   {
      public int Key { get; set; }
      public string ManagedObjectType { get; set; }
      public string Name { get; set; }
      public string Type { get; set; }
   }
   public class CustomFieldStringValue : CustomFieldValue
   {
      public string Value { get; set; }
   }
   public class CustomFieldValue : DynamicData
   {
      public int Key { get; set; }
   }
   public class DVPortgroupConfigInfo : DynamicData
   {
      public string Description { get; set; }
      public ManagedObjectReference DistributedVirtualSwitch { get; set; }
      public string Name { get; set; }
      public int NumPorts { get; set; }
      public string Type { get; set; }
   }
   public class Description : DynamicData
   {
      public string Label { get; set; }
      public string Summary { get; set; }
   }
   public class DynamicData { }
   public class DynamicProperty : DynamicData
   {
      public DynamicProperty() { }
      public DynamicProperty(string name, object val) { Name = name; Val = val; }
      public string Name { get; set; }
      public object Val { get; set; }
   }
   public class ElementDescription : Description
   {
      public string Key { get; set; }
   }
   public class Extension : DynamicData
   {
      public ExtensionServerInfo[] Server { get; set; }
      public string Version { get; set; }
   }
   public class ExtensionServerInfo : DynamicData
   {
      public string[] AdminEmail { get; set; }
      public string Company { get; set; }
      public Description Description { get; set; }
      public string Type { get; set; }
      public string Url { get; set; }
   }
   public class FaultToleranceConfigInfo : DynamicData { }
   public class FloatOption : OptionType { }
   public class IntOption : OptionType { }
   public class KeyAnyValue : DynamicData
   {
      public string Key { get; set; }
      public object Value { get; set; }
   }
   public class KeyValue : DynamicData
   {
      public string Key { get; set; }
      public string Value { get; set; }
   }
   public class LocalizableMessage : DynamicData
   {
      public KeyAnyValue[] Arg { get; set; }
      public string Key { get; set; }
      public string Message { get; set; }
   }
   public class LongOption : OptionType { }
   public class MissingObject : DynamicData
   {
      public LocalizedMethodFault Fault { get; set; }
      public ManagedObjectReference Obj { get; set; }
   }
   public class MissingProperty : DynamicData
   {
      public LocalizedMethodFault Fault { get; set; }
      public string Path { get; set; }
   }
   public class ObjectContent : DynamicData
   {
      public ObjectContent() { }
      public ObjectContent(MissingProperty[] missingSet, DynamicProperty[] propSet, ManagedObjectReference obj) { MissingSet = missingSet; PropSet = propSet; Obj = obj; }
      public MissingProperty[] MissingSet { get; set; }
      public ManagedObjectReference Obj { get; set; }
      public DynamicProperty[] PropSet { get; set; }
   }
   public class ObjectSpec : DynamicData
   {
      public ManagedObjectReference Obj { get; set; }
      public SelectionSpec[] SelectSet { get; set; }
      public bool Skip { get; set; }
   }
   public class ObjectUpdate : DynamicData
   {
      public PropertyChange[] ChangeSet { get; set; }
      public ManagedObjectReference Obj { get; set; }
   }
   public class OptionDef : DynamicData
   {
      public string Key { get; set; }
      public string Label { get; set; }
      public OptionType OptionType { get; set; }
   }
   public class OptionType : DynamicData
   {
      public bool? ValueIsReadonly { get; set; }
   }
   public class OptionValue : DynamicData
   {
      public string Key { get; set; }
      public object Value { get; set; }
   }
   public class ParaVirtualSCSIController : VirtualSCSIController { }
   public class PropertyChange : DynamicData
   {
      public string Name { get; set; }
      public object Val { get; set; }
   }
   public class PropertyFilterSpec : DynamicData
   {
      public ObjectSpec[] ObjectSet { get; set; }
      public PropertySpec[] PropSet { get; set; }
      public bool ReportMissingObjectsInResults { get; set; }
   }
   public class PropertyFilterUpdate : DynamicData
   {
      public ManagedObjectReference Filter { get; set; }
      public MissingObject[] MissingSet { get; set; }
      public ObjectUpdate[] ObjectSet { get; set; }
   }
   public class PropertySpec : DynamicData
   {
      public bool All { get; set; }
      public string[] PathSet { get; set; }
      public string Type { get; set; }
   }
   public class RetrieveOptions : DynamicData
   {
      public int MaxObjects { get; set; }
   }
   public class RetrieveResult : DynamicData
   {
      public ObjectContent[] Objects { get; set; }
      public string Token { get; set; }
   }
   public class SelectionSpec : DynamicData
   {
      public string Name { get; set; }
   }
   public class ServiceContent : DynamicData
   {
      public AboutInfo About { get; set; }
      public ManagedObjectReference AccountManager { get; set; }
      public ManagedObjectReference AlarmManager { get; set; }
      public ManagedObjectReference AuthorizationManager { get; set; }
      public ManagedObjectReference ComplianceManager { get; set; }
      public ManagedObjectReference CustomFieldsManager { get; set; }
      public ManagedObjectReference CustomizationSpecManager { get; set; }
      public ManagedObjectReference DiagnosticManager { get; set; }
      public ManagedObjectReference DvSwitchManager { get; set; }
      public ManagedObjectReference EventManager { get; set; }
      public ManagedObjectReference ExtensionManager { get; set; }
      public ManagedObjectReference FileManager { get; set; }
      public ManagedObjectReference GuestOperationsManager { get; set; }
      public ManagedObjectReference HostProfileManager { get; set; }
      public ManagedObjectReference OvfManager { get; set; }
      public ManagedObjectReference PerfManager { get; set; }
      public ManagedObjectReference PropertyCollector { get; set; }
      public ManagedObjectReference RootFolder { get; set; }
      public ManagedObjectReference SearchIndex { get; set; }
      public ManagedObjectReference SessionManager { get; set; }
      public ManagedObjectReference Setting { get; set; }
      public ManagedObjectReference StorageResourceManager { get; set; }
      public ManagedObjectReference TaskManager { get; set; }
      public ManagedObjectReference UserDirectory { get; set; }
      public ManagedObjectReference VirtualDiskManager { get; set; }
   }
   public class StringOption : OptionType { }
   public class TaskDescription : DynamicData
   {
      public ElementDescription[] MethodInfo { get; set; }
   }
   public class TaskInfo : DynamicData
   {
      public bool Cancelable { get; set; }
      public bool Cancelled { get; set; }
      public System.DateTime? CompleteTime { get; set; }
      public string DescriptionId { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public string EntityName { get; set; }
      public LocalizedMethodFault Error { get; set; }
      public string Key { get; set; }
      public string Name { get; set; }
      public int? Progress { get; set; }
      public System.DateTime QueueTime { get; set; }
      public object Result { get; set; }
      public System.DateTime? StartTime { get; set; }
      public TaskInfoState State { get; set; }
      public ManagedObjectReference Task { get; set; }
   }
   public class TraversalSpec : SelectionSpec
   {
      public string Path { get; set; }
      public SelectionSpec[] SelectSet { get; set; }
      public bool Skip { get; set; }
      public string Type { get; set; }
   }
   public class UpdateSet : DynamicData
   {
      public PropertyFilterUpdate[] FilterSet { get; set; }
      public string Version { get; set; }
   }
   public class UserSession : DynamicData
   {
      public string FullName { get; set; }
      public string Key { get; set; }
      public System.DateTime LastActiveTime { get; set; }
      public string Locale { get; set; }
      public System.DateTime LoginTime { get; set; }
      public string MessageLocale { get; set; }
      public string UserName { get; set; }
   }
}
