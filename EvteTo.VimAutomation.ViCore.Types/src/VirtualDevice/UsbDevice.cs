namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a virtual USB device connected to a virtual machine.
    /// </summary>
    public interface UsbDevice : VirtualDevice
    {
    }
}
