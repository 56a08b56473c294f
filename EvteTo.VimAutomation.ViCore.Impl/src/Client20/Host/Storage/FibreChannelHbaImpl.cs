/*
 * Fibre Channel adapter view that adds the world wide names, port type and speed to the common
 * adapter members of HbaImpl.
 */
namespace EvteTo.VimAutomation.Client20.Host.Storage
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;

   public interface FibreChannelHbaImpl : EvteTo.VimAutomation.Types.Host.Storage.FibreChannelHba, HbaImpl
   {
      /// <summary>
      /// Both world wide names are held as long numbers, not as formatted strings.
      /// </summary>
      [Description("Fibre Channel node world wide name.")]
      long NodeWorldWideName { get; }

      [Description("Fibre Channel port type.")]
      FibreChannelPortType PortType { get; }

      [Description("Fibre Channel port world wide name.")]
      long PortWorldWideName { get; }

      [Description("Fibre Channel speed.")]
      long Speed { get; }
   }
}
