/*
 * Immutable label and summary pair. ToString joins the two with a colon, so label "Disk" and
 * summary "Hard disk" give "Disk:Hard disk".
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
    using EvteTo.VimAutomation.ViCore.Util10;
    using EvteTo.VimAutomation.ViCore.Interop.V1;
    
    public class DescriptionImpl : VersionedObjectImpl, DescriptionInterop
    {
        private readonly string _label;
        private readonly string _summary;
        
        #region DescriptionInterop Members

        public string Label 
        {
            get { return _label; }
        }

        public string Summary 
        {
            get { return _summary; }
        }
        
        #endregion

        #region ctr

        /// <summary>
        /// Either value may be null; ToString then prints an empty string in its place.
        /// </summary>
        internal DescriptionImpl(string label, string summary)
        {
            _label = label;
            _summary = summary;
        }

        #endregion
                
        public override string ToString()
        {
            return string.Format("{0}:{1}", Label, Summary);
        }
    }
}
