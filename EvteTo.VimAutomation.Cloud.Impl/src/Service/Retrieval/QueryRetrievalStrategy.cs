/*
 * Declares a delegate that turns an id string into a Link, and the contract for strategies that
 * yield record-and-view pairs and can report or produce their full-retrieval form.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval
{
    using System.Collections.Generic;
    using Views;

    internal delegate Link LinkResolverDelegate(string id);

    internal interface RetrievalStrategy<TRecord,TView>
        where TRecord : QueryResultRecord
        where TView : Entity
    {
        IEnumerable<CIObjectData<TRecord,TView>> GetEntites();
        FullRetrievalStrategy<TRecord, TView> ToFullRetrievalStrategy();
        bool IsFullRetrievalStrategy { get; }
    }
}
