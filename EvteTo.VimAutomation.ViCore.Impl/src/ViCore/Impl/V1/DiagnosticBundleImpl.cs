/*
 * Immutable result of a diagnostic bundle request: the local file holding the data, the host it
 * came from, and a url, all set once by the constructor.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    using System;
    using System.IO;
    using Types = EvteTo.VimAutomation.ViCore.Types.V1;
    
    internal class DiagnosticBundleImpl : Interop.V1.DiagnosticBundleInterop
    {
        private readonly FileInfo _data;
        private readonly Types.Inventory.VMHost _host;
        private readonly string _url;

        #region DiagnosticBundleInterop Members
        public string Url
        {
            get { return _url; }
        }

        public Types.Inventory.VMHost Host
        {
            get { return _host; }
        }

        public FileInfo Data
        {
            get { return _data; }
        }

        #endregion

        #region ctr
        internal DiagnosticBundleImpl(FileInfo data, Types.Inventory.VMHost host, string url)
        {
            _data = data;
            _host = host;
            _url = url;
        }

        #endregion

        public override string ToString()
        {
            // Requires Data to be non-null; the text is the file's full local path.
            return String.Format("{0}", Data.FullName);
        }

    }
}
