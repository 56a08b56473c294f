/*
 * Pairs a managed object instance id with its type string.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
    public interface MoInstanceDescriptor
    {
        string Id { get;}
		string Type { get;}
    }
}
