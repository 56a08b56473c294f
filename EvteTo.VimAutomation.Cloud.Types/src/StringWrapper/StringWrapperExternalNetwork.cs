/*
 * Lets a raw string stand in as an ExternalNetwork, kept unparsed by StringWrapperImpl.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.RelatedObject;
using Types = EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper
{
    public partial class StringWrapperExternalNetwork : StringWrapperImpl, ExternalNetwork
    {
        public StringWrapperExternalNetwork(string str) : base(str) {}
    }
}
