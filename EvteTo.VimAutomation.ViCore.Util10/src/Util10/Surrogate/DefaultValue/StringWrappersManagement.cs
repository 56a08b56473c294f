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
