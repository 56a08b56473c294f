using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval
{
   /** \cond internal */
   /// <summary>
   /// Looks up CI entities by their URLs/hrefs.
   /// </summary>
   /// <typeparam name="TRecord">Strategy query record.</typeparam>
   /// <typeparam name="TView">Strategy query view.</typeparam>
   internal class RetrievalByHrefStrategy<TRecord, TView> :
      ViewRetrievalStrategy<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : EvteTo.VimAutomation.Cloud.Views.Entity
   {
      private readonly IEnumerable<string> _hrefs;
      private readonly Predicate<TView> _viewFilter;

      private readonly CIClientImpl _client;

      /// <summary>
      /// Initializes a new instance with the specified <paramref name="hrefs"/>.
      /// </summary>
      /// <param name="hrefs">The hrefs to look up.</param>
      /// <param name="client">The client to use for the look up.</param>
      public RetrievalByHrefStrategy(
         IEnumerable<string> hrefs,
         CIClientImpl client) : 
         this(hrefs, null, client) {}


      /// <summary>
      /// Initializes a new instance with the specified <paramref name="hrefs"/>
      /// and <paramref name="viewFilter"/>.</summary>
      /// <param name="hrefs">The hrefs to look up.</param>
      /// <param name="viewFilter">The view filter to use.</param>
      /// <param name="client">The client to use for the look up.</param>
      public RetrievalByHrefStrategy(
         IEnumerable<string> hrefs, 
         Predicate<TView> viewFilter,
         CIClientImpl client)
      {
         _hrefs = hrefs;
         _viewFilter = viewFilter;
         _client = client;
      }

      /// <summary>
      /// Retrieves remote CI entities by listed URL/href. Duplicate query views are discarded. 
      /// Client-side filtering is done by using the view filter.
      /// </summary>
      /// <returns>Query instances that match the strategy filters.</returns>
      public IEnumerable<CIObjectData<TRecord, TView>> GetEntites()
      {
         // Hrefs are fetched in the given order, one request each, and the sequence is lazy, so
         // requests happen as the caller enumerates.
         foreach (string href in _hrefs)
         {
            TView viewObject;
            Link viewLink;
            try
            {
               viewObject = _client.ConnectivityService.ViewClient.GetView<TView>(href);
               // The self link is built from the requested href and the fetched view's media type,
               // so no extra request is needed.
               viewLink = new Link
               {
                  Type = viewObject.Type,
                  Rel = "self",
                  Href = href
               };
            }
            catch (Exception ex)
            {
               // Doing this type of processing only to avoid call stack counter
               // increasing for Get-CIObject and Search-Cloud with ByHref parameter
               // set.
               if (!(ex is EvteTo.VimAutomation.Cloud.Types.V1.CIException))
               {
                  // Conversion comes first so that the access-violation check below receives a
                  // CIException rather than null from the as cast.
                  ex = ExceptionUtil.ConvertException(
                     ex, 
                     "CloudImpl_RetrievalByHrefStrategy_GetEntites", 
                     _client.ConnectionId);
               }
               // Access-violation errors skip the href silently; others are reported, and in both
               // cases enumeration continues.
               if (!ExceptionUtil.IsAccessViolationException(ex as EvteTo.VimAutomation.Cloud.Types.V1.CIException))
               {
                  ExceptionUtil.ProcessCloudError(
                     ex, 
                     "CloudImpl_RetrievalByHrefStrategy_GetEntites", 
                     _client.ConnectionId);
               }
               continue;
            }

            // The filter runs after the fetch, so a rejected view still costs a request.
            if (_viewFilter == null || _viewFilter(viewObject))
            {
               // The record is left null; the full retrieval wrapper looks it up by the view's Id.
               yield return new CIObjectData<TRecord, TView>(
                  null,
                  viewLink,
                  viewObject);
            }
         }
      }

      /// <summary>
      /// Converts the current instance to a <see cref="V1.FullRetrievalStrategy"/> instance.
      /// </summary>
      public FullRetrievalStrategy<TRecord, TView> ToFullRetrievalStrategy()
      {
         // Wrapping adds a record lookup per view.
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
