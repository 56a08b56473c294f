/*
 * Fibre Channel adapter: an HBA with node and port world wide names as longs, a port topology type
 * and speed.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    public enum FibreChannelPortType
    {
        Fabric,
        Loop,
        PointToPoint,
        Unknown
    }

    public interface FibreChannelHba : Hba
    {
        long NodeWorldWideName { get;}

        FibreChannelPortType PortType { get;}

        long PortWorldWideName { get;}

        long Speed { get;}
    }
}
