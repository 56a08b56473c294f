/*
 * Abstraction that yields a sequence of objects of type T, taking no parameters.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval
{
    internal interface Getter<T>
    {
        IEnumerable<T> GetObjects();
    }
}
