using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval
{
   /// <summary>
   /// A strategy whose entities carry both the query record and the view object.
   /// </summary>
   internal interface FullRetrievalStrategy<TRecord, TView> : RetrievalStrategy<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : Entity
   {
   }

   /// <summary>
   /// A strategy whose entities carry the query record and the view link, but no view object.
   /// </summary>
   internal interface RecordsRetrievalStrategy<TRecord, TView> : RetrievalStrategy<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : Entity
   {
   }

   /// <summary>
   /// A strategy whose entities carry the view object and its link, but no query record.
   /// </summary>
   internal interface ViewRetrievalStrategy<TRecord, TView> : RetrievalStrategy<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : Entity
   {
   }

   /// <summary>
   /// One entity found by a strategy: its query record, the link to its view and the view object;
   /// any of them may be null, depending on the strategy.
   /// </summary>
   internal class CIObjectData<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : Entity
   {
      private readonly TRecord _record;
      private readonly Link _viewLink;
      private readonly TView _viewObject;

      public CIObjectData(TRecord record, Link viewLink, TView viewObject)
      {
         _record = record;
         _viewLink = viewLink;
         _viewObject = viewObject;
      }

      public TRecord Record { get { return _record; } }

      public Link ViewLink { get { return _viewLink; } }

      public TView ViewObject { get { return _viewObject; } }
   }

   /// <summary>
   /// Yields the results built from the entities of a strategy that pass the client-side filter.
   /// </summary>
   internal abstract class BaseCIGetter<TResult, TRecord, TView> : Getter<TResult>
      where TRecord : QueryResultRecord
      where TView : Entity
   {
      private readonly RetrievalStrategy<TRecord, TView> _retrievalStrategy;
      private readonly CIClientImpl _client;

      protected BaseCIGetter(RetrievalStrategy<TRecord, TView> retrievalStrategy, CIClientImpl client)
      {
         _retrievalStrategy = retrievalStrategy;
         _client = client;
      }

      protected CIClientImpl Client
      {
         get { return _client; }
      }

      public IEnumerable<TResult> GetObjects()
      {
         foreach (CIObjectData<TRecord, TView> data in _retrievalStrategy.GetEntites())
         {
            if (CheckClientSideFilter(data))
            {
               yield return ConstructResult(data);
            }
         }
      }

      protected abstract bool CheckClientSideFilter(CIObjectData<TRecord, TView> data);

      protected abstract TResult ConstructResult(CIObjectData<TRecord, TView> data);
   }

   /// <summary>
   /// Looks up CI entities by their ids: each id is resolved to its view link, whose view is
   /// read. Errors are reported per id and the id is skipped.
   /// </summary>
   internal class RetrievalByIdStrategy<TRecord, TView> : ViewRetrievalStrategy<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : Entity
   {
      private readonly IEnumerable<string> _ids;
      private readonly LinkResolverDelegate _resolverDelegate;
      private readonly Predicate<TView> _viewFilter;
      private readonly CIClientImpl _client;

      public RetrievalByIdStrategy(IEnumerable<string> ids, CIClientImpl client, Predicate<TView> viewFilter)
         : this(ids, client.QueryService.ResolveLinkById, client, viewFilter)
      {
      }

      public RetrievalByIdStrategy(
         IEnumerable<string> ids,
         LinkResolverDelegate resolverDelegate,
         CIClientImpl client,
         Predicate<TView> viewFilter)
      {
         _ids = ids;
         _resolverDelegate = resolverDelegate;
         _client = client;
         _viewFilter = viewFilter;
      }

      public IEnumerable<CIObjectData<TRecord, TView>> GetEntites()
      {
         foreach (string id in _ids)
         {
            Link viewLink;
            TView viewObject;
            try
            {
               viewLink = _resolverDelegate(id);
               viewObject = _client.ConnectivityService.ViewClient.GetView<TView>(viewLink.Href);
            }
            catch (Exception ex)
            {
               if (!(ex is EvteTo.VimAutomation.Cloud.Types.V1.CIException))
               {
                  ex = ExceptionUtil.ConvertException(
                     ex,
                     "CloudImpl_RetrievalByIdStrategy_GetEntites_Resolve",
                     _client.ConnectionId);
               }
               if (!ExceptionUtil.IsAccessViolationException(ex as EvteTo.VimAutomation.Cloud.Types.V1.CIException))
               {
                  ExceptionUtil.ProcessCloudError(
                     ex,
                     "CloudImpl_RetrievalByIdStrategy_GetEntites",
                     _client.ConnectionId);
               }
               continue;
            }

            if (_viewFilter == null || _viewFilter(viewObject))
            {
               yield return new CIObjectData<TRecord, TView>(null, viewLink, viewObject);
            }
         }
      }

      public FullRetrievalStrategy<TRecord, TView> ToFullRetrievalStrategy()
      {
         // Wrapping adds a record lookup per view.
         return new FullRetrievalStrategyWrapper<TRecord, TView>(this, _client);
      }

      public bool IsFullRetrievalStrategy
      {
         get { return false; }
      }
   }
}
