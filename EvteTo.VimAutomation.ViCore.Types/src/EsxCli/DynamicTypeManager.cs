/*
 * Dynamic managed object that also queries instance descriptors and type info, and creates dynamic
 * objects by id.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxCli
{
    public interface DynamicTypeManager : DynamicManagedObject
    {
        MoInstanceDescriptor[] QueryMoInstances(string id);
        IDictionary<string, object> QueryTypeInfo(string typeSubstring);
        DynamicManagedObject CreateDynamicManagedObject(string id);
    }
}
