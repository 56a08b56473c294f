// Stand-in for the EvteTo.Vim client library's data objects: written from its callers in this project.
namespace EvteTo.Vim
{
   /// <summary>
   /// Declares alarm, action and event data shapes as DynamicData subclasses that hold only get/set
   /// auto-properties, with no constructors, checks or logic. Nesting comes from inheritance, such
   /// as AlarmInfo extending AlarmSpec, SendEmailAction extending Action, and
   /// HostIpAddressFamilyMismatch extending ConfigIssue and Event. It also comes from properties
   /// typed with other classes here, such as AlarmTriggeringAction.Action and GroupAlarmAction's
   /// AlarmAction array.
   /// </summary>
   public class Action : DynamicData { }
   public class AlarmAction : DynamicData { }
   public class AlarmInfo : AlarmSpec
   {
      public ManagedObjectReference Alarm { get; set; }
      public System.DateTime CreationTime { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public string Key { get; set; }
      public System.DateTime LastModifiedTime { get; set; }
   }
   public class AlarmSpec : DynamicData
   {
      public AlarmAction Action { get; set; }
      public int? ActionFrequency { get; set; }
      public string Description { get; set; }
      public bool Enabled { get; set; }
      public string Name { get; set; }
   }
   public class AlarmState : DynamicData
   {
      public bool? Acknowledged { get; set; }
      public ManagedObjectReference Alarm { get; set; }
      public ManagedObjectReference Entity { get; set; }
      public string Key { get; set; }
      public ManagedEntityStatus OverallStatus { get; set; }
   }
   public class AlarmTriggeringAction : AlarmAction
   {
      public Action Action { get; set; }
      public bool Green2yellow { get; set; }
      public bool Red2yellow { get; set; }
      public AlarmTriggeringActionTransitionSpec[] TransitionSpecs { get; set; }
      public bool Yellow2green { get; set; }
      public bool Yellow2red { get; set; }
   }
   public class AlarmTriggeringActionTransitionSpec : DynamicData
   {
      public ManagedEntityStatus FinalState { get; set; }
      public bool Repeats { get; set; }
      public ManagedEntityStatus StartState { get; set; }
   }
   public class ConfigIssue : Event { }
   public class Event : DynamicData
   {
      public int ChainId { get; set; }
      public System.DateTime CreatedTime { get; set; }
      public string FullFormattedMessage { get; set; }
      public int Key { get; set; }
      public string UserName { get; set; }
   }
   public class EventFilterSpec : DynamicData
   {
      public string[] Category { get; set; }
      public EventFilterSpecByEntity Entity { get; set; }
      public EventFilterSpecByTime Time { get; set; }
      public EventFilterSpecByUsername UserName { get; set; }
   }
   public class EventFilterSpecByEntity : DynamicData
   {
      public ManagedObjectReference Entity { get; set; }
      public EventFilterSpecRecursionOption Recursion { get; set; }
   }
   public class EventFilterSpecByTime : DynamicData
   {
      public System.DateTime BeginTime { get; set; }
      public System.DateTime EndTime { get; set; }
   }
   public class EventFilterSpecByUsername : DynamicData
   {
      public string[] UserList { get; set; }
   }
   public class GroupAlarmAction : AlarmAction
   {
      public AlarmAction[] Action { get; set; }
   }
   public class HostIpAddressFamilyMismatch : ConfigIssue
   {
      public ManagedObjectReference HostParent { get; set; }
      public string HostParentName { get; set; }
   }
   public class RunScriptAction : Action
   {
      public string Script { get; set; }
   }
   public class SendEmailAction : Action
   {
      public string Body { get; set; }
      public string CcList { get; set; }
      public string Subject { get; set; }
      public string ToList { get; set; }
   }
   public class SendSNMPAction : Action { }
   public class VmIpAddressFamilyMismatch : ConfigIssue
   {
      public string HostParentName { get; set; }
   }
}
