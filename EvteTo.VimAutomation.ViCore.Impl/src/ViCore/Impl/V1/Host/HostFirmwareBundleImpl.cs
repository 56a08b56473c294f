/*
 * Pairs a firmware bundle file with the host it belongs to and an upload URL; all three are fixed
 * at construction and only read afterwards.
 */
using System.IO;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using vimTypes = EvteTo.Vim;

   public class HostFirmwareBundleImpl :
      HostFirmwareBundleInterop
   {
      #region properties
      private readonly FileInfo _data;
      private readonly VMHost _host;
      private readonly string _url;

      public string Url 
      {
         get { return _url; }
      }

      public FileInfo Data
      {
         get { return _data; }
      }

      public VMHost Host
      {
         get { return _host; }
      }
      #endregion properties

      #region constructors
      internal HostFirmwareBundleImpl(FileInfo data, VMHost host, string url)
      {
         _data = data;
         _host = host;
         _url = url;
      }
      #endregion constructors

      #region Override methods

      public override string ToString()
      {
         // Both Host.Name and Data.Name are dereferenced, so a null host or file throws here; host
         // "esx01" with file "bundle.tgz" gives "esx01:bundle.tgz".
         return string.Format("{0}:{1}", this.Host.Name, this.Data.Name);
      }
      #endregion Override methods
   }
}
