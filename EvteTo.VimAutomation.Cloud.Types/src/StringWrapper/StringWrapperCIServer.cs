/*
 * Lets a raw string stand in as a CIServer, storing it through StringWrapperImpl.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
using V1 = EvteTo.VimAutomation.Cloud.Types.V1;
using Types = EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper
{
    public partial class StringWrapperCIServer : StringWrapperImpl, V1.CIServer
    {
        /// <summary>
        /// Stores str without parsing it.
        /// </summary>
        public StringWrapperCIServer(string str) : base(str) {}
    }
}
