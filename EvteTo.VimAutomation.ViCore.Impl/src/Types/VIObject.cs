namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Id is unique within one server. Use Uid for uniqueness across servers.
   /// </summary>
   public interface VIObject : VIObjectCore,
                               NamedObject
   {
      // Ids should be treated as opaque values and compares for equality only.
      string Id { get; }

      // User-friendly name of the VIObject
      string Name { get; }
   }
}
