/*
 * Lets a raw string stand in as an Org.
 */
namespace EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper
{
    public partial class StringWrapperOrg : StringWrapperImpl, Org
    {
        public StringWrapperOrg(string str) : base(str) {}
    }
}
