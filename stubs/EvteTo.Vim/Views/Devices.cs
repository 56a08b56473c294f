// Stand-in for the EvteTo.Vim client library: the view of a host's PCI passthrough system, written from its callers in this project.
namespace EvteTo.Vim
{
   public partial class HostPciPassthruSystem : ViewBase
   {
      public HostPciPassthruSystem() { }
      public HostPciPassthruSystem(VimClient client, ManagedObjectReference moRef) : base(client, moRef) { }

      public HostPciPassthruInfo[] PciPassthruInfo { get; set; }
   }
}
