using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using V1Exceptions = EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval
{
   /** \cond internal */
   /// <summary>
   /// Looks up CI entity IDs>
   /// </summary>
   /// <typeparam name="TRecord">Strategy query record.</typeparam>
   /// <typeparam name="TView">Strategy query view.</typeparam>
   internal class QueryServiceRetrievalStrategy<TRecord, TView> :
      RecordsRetrievalStrategy<TRecord, TView>
      where TRecord : EvteTo.VimAutomation.Cloud.Views.QueryResultRecord
      where TView : EvteTo.VimAutomation.Cloud.Views.Entity
   {
      private readonly IEnumerable<string> _serverSideFilters;
      /// <summary>
      /// Null means view links are not resolved and stay null in the results.
      /// </summary>
      private readonly LinkResolverDelegate _resolverDelegate;
      private readonly Predicate<TRecord> _recordFilter;

      private readonly CIClientImpl _client;

      /// <summary>
      /// Initializes a new instance with the specified <paramref name="serverSideFilters"/>,
      /// <paramref name="recordFilter"/> and <paramref name="client"/>. If the record resolves to 
      /// a view, then the view link will be resolved by using Query Service.
      /// </summary>
      /// <param name="serverSideFilters">
      /// Server-side filters that the strategy will use with FIQL to find record IDs.
      /// </param>
      /// <param name="recordFilter">
      /// The predicate used to filter the query results.
      /// </param>
      /// <param name="client">The client to make queries against.</param>
      public QueryServiceRetrievalStrategy(
         IEnumerable<string> serverSideFilters,
         Predicate<TRecord> recordFilter,
         CIClientImpl client) :
         this(
            serverSideFilters,
            client.QueryService.ResolveLinkById,
            recordFilter,
            client)
      {  }

      /// <summary>
      /// Initializes a new instance with the specified <paramref name="serverSideFilters"/>,
      /// <paramref name="recordFilter"/>, <paramref name="client"/> and 
      /// <paramref name="resolverDelegate"/>.
      /// </summary>
      /// <param name="serverSideFilters">
      /// Server-side filters that the strategy will use with FIQL to find record IDs.
      /// </param>
      /// <param name="resolverDelegate">
      /// Function used to transform record ID into a view link. If <paramref name="resolverDelegate"/>
      /// is null, then the <see cref="V1.CIObjectData.ViewLink"/> will not be resolved.
      /// </param>
      /// <param name="recordFilter">
      /// The predicate used to filter the query results.
      /// </param>
      /// <param name="client">The client to make queries against.</param>
      public QueryServiceRetrievalStrategy(
         IEnumerable<string> serverSideFilters,
         LinkResolverDelegate resolverDelegate,
         Predicate<TRecord> recordFilter,
         CIClientImpl client)
      {
         _serverSideFilters = serverSideFilters;
         _resolverDelegate = resolverDelegate;
         _recordFilter = recordFilter;
         _client = client;
      }

      /// <summary>
      /// Retrieves query records by using client-side and server-side filters. Duplicate
      /// query records are discarded. Client-side filtering is done by using the 
      /// <paramref name="_recordFilter"/>.
      /// </summary>
      /// <returns>Query instances that match the strategy filters.</returns>
      public IEnumerable<CIObjectData<TRecord, TView>> GetEntites()
      {
         // Created per enumeration, so each pass runs every query again. Keyed by record Id across
         // all filters: if two filters both return Id X, X is yielded at most once, from the first
         // filter that returned it.
         Dictionary<string, TRecord> recordsCache = 
            new Dictionary<string, TRecord>();
         // Each filter is a separate query; an empty filter list yields nothing.
         foreach (string serverSideFilter in _serverSideFilters)
         {
            IEnumerable<TRecord> records = _client
               .QueryService
               .GetIdRecords<TRecord>(serverSideFilter);
            foreach (TRecord record in records)
            {
               if (!recordsCache.ContainsKey(record.Id))
               {
                  // The Id is cached before the client-side filter and the link lookup, so a
                  // record that is filtered out or fails to resolve is not tried again for a later
                  // filter.
                  recordsCache.Add(record.Id, record);
                  if (_recordFilter == null || _recordFilter(record))
                  {
                     EvteTo.VimAutomation.Cloud.Views.Link viewLink = null;
                     if (_resolverDelegate != null)
                     {
                        try
                        {
                           viewLink = _resolverDelegate(record.Id);
                        }
                        catch (V1Exceptions.CIEntityNotFoundException) 
                        {
                           // An entity missing at resolve time is skipped without reporting an
                           // error.
                           continue;
                        }
                        catch (Exception ex)
                        {
                           // Non-CI exceptions are converted first, because the access-violation
                           // check takes a CIException and the as cast would otherwise pass null.
                           if (!(ex is EvteTo.VimAutomation.Cloud.Types.V1.CIException))
                           {
                              ex = ExceptionUtil.ConvertException(
                                 ex, 
                                 "CloudImpl_RetrievalByIdStrategy_GetEntites_Resolve", 
                                 _client.ConnectionId);
                           }

                           // Access-violation errors drop the record silently; all other errors
                           // are reported through the shared handler before skipping.
                           if (!ExceptionUtil.IsAccessViolationException(ex as EvteTo.VimAutomation.Cloud.Types.V1.CIException))
                           {
                              ExceptionUtil.ProcessCloudError(
                                 ex, 
                                 "CloudImpl_RetrievalByIdStrategy_GetEntites", 
                                 _client.ConnectionId);
                           }
                           continue;
                        }
                     }
                     // The view object is left null; the full retrieval wrapper fetches it from
                     // the view link.
                     var result = new CIObjectData<TRecord, TView>(
                        record,
                        viewLink,
                        null);
                     yield return result;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Converts the current instance to a <see cref="V1.FullRetrievalStrategy"/> instance.
      /// </summary>
      public FullRetrievalStrategy<TRecord, TView> ToFullRetrievalStrategy()
      {
         // Wrapping adds a view fetch per record on top of this query.
         return new FullRetrievalStrategyWrapper<TRecord, TView>(
            this,
            _client);
      }

      /// <summary>
      /// Indicates whether the current object is a 
      /// <seealso cref="V1.FullRetrievalStrategy"/> instance.
      /// </summary>
      public bool IsFullRetrievalStrategy
      {
         get { return false; }
      }
   }
   /** \endcond */
}
