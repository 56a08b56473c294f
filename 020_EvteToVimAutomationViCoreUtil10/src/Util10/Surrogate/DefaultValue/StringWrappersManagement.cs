namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Alarm;
   using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1.Stat;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   /// <summary>
   /// The name of a statistics interval given for a StatInterval parameter; only the name is known.
   /// </summary>
   public class StringWrapperStatInterval : StringWrapperImpl, StatInterval
   {
      public StringWrapperStatInterval(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public string ServerId { get { return null; } }
      public VIServer Server { get { return null; } }
      public int SamplingPeriodSecs { get { return 0; } }
      public int StorageTimeSecs { get { return 0; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of an alarm definition given for an AlarmDefinition parameter; only the name is known.
   /// </summary>
   public class StringWrapperAlarmDefinition : StringWrapperImpl, AlarmDefinition
   {
      public StringWrapperAlarmDefinition(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Id { get { return null; } }
      public string Uid { get { return null; } }
      public VIObject Entity { get { return null; } }
      public string Description { get { return null; } }
      public bool Enabled { get { return false; } }
      public int ActionRepeatMinutes { get { return 0; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a custom attribute given for a CustomAttribute parameter; only the name is known.
   /// </summary>
   public class StringWrapperCustomAttribute : StringWrapperImpl, CustomAttribute
   {
      public StringWrapperCustomAttribute(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public string ServerId { get { return null; } }
      public VIServer Server { get { return null; } }
      public CustomAttributeTargetType? TargetType { get { return null; } }
   }

   /// <summary>
   /// The name of a role given for a Role parameter; only the name is known.
   /// </summary>
   public class StringWrapperRole : StringWrapperImpl, Role
   {
      public StringWrapperRole(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public int Id { get { return 0; } }
      public string Description { get { return null; } }
      public bool IsSystem { get { return false; } }
      public string[] PrivilegeList { get { return null; } }
      public string ServerId { get { return null; } }
      public VIServer Server { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }

   /// <summary>
   /// The name of a privilege given for a Privilege parameter; only the name is known.
   /// </summary>
   public class StringWrapperPrivilege : StringWrapperImpl, Privilege
   {
      public StringWrapperPrivilege(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public string Id { get { return null; } }
      public string Description { get { return null; } }
      public string ServerId { get { return null; } }
      public VIServer Server { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}

namespace EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue
{
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

   /// <summary>
   /// The name of a user or group given for a VIAccount parameter; only the name is known.
   /// </summary>
   public class StringWrapperVIAccount : StringWrapperImpl, VIAccount
   {
      public StringWrapperVIAccount(string name)
         : base(name)
      {
      }

      public string Name { get { return String; } }
      public string Uid { get { return null; } }
      public string Id { get { return String; } }
      public VIServer Server { get { return null; } }
      public string Domain { get { return null; } }
      public string Description { get { return null; } }
      public object ExtensionData { get { return null; } }
      public void LockUpdates() { }
      public void UnlockUpdates() { }
   }
}
