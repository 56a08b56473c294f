/*
 * Declares a hardware summary contract covering disk sizes and paths, memory, CPU count, devices,
 * guest and networks, with every property read-only except CD.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.VM
{
    using EvteTo.VimAutomation.Sdk.Types.V1;

    public interface VmVirtualHardware : VIObject, VIObjectCore, NamedObject
    {
        /// <summary>
        /// Nothing in this contract ties the lengths or order of DiskMBs to DiskPaths.
        /// </summary>
        long[] DiskMBs { get; }
        string[] DiskPaths { get; }
        long MemoryMB { get; }
        int NumCpu { get; }
        bool Floppy { get; }
        /// <summary>
        /// The only member with a setter, so every implementer must accept writes here.
        /// </summary>
        bool CD { get; set; }
        string GuestId { get; }
        string[] Networks { get; }
    }
}
