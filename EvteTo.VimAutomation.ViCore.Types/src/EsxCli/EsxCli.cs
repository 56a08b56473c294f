/*
 * Core object exposing a host and a dynamic type manager, both read-only.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
    public interface EsxCli : EvteTo.VimAutomation.Sdk.Types.V1.VIObjectCore
    {
        VMHost VMHost { get; }
	    DynamicTypeManager TypeManager { get; }
    }
}
