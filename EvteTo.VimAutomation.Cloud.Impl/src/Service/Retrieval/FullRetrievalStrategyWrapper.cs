using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service.Retrieval
{
   /** \cond internal */
   /// <summary>
   /// Decorates the other strategies to return in case of
   /// retrieve all convenience methods.
   /// </summary>
   /// <typeparam name="TRecord">Strategy query record.</typeparam>
   /// <typeparam name="TView">Strategy query view.</typeparam>
   internal class FullRetrievalStrategyWrapper<TRecord, TView> :
      FullRetrievalStrategy<TRecord, TView>
      where TRecord : QueryResultRecord
      where TView : EvteTo.VimAutomation.Cloud.Views.Entity
   {
      /// <summary>
      /// Exactly one of the two source strategies is set, depending on which constructor ran; the
      /// other stays null.
      /// </summary>
      private readonly RecordsRetrievalStrategy<TRecord, TView>
         _recordsRetrievalStrategy;

      private readonly ViewRetrievalStrategy<TRecord, TView>
         _viewRetrievalStrategy;

      private readonly CIClientImpl _client;

      public FullRetrievalStrategyWrapper(
         RecordsRetrievalStrategy<TRecord, TView> recordsRetrievalStrategy,
         CIClientImpl client)
      {
         _recordsRetrievalStrategy = recordsRetrievalStrategy;
         _client = client;
      }

      public FullRetrievalStrategyWrapper(
         ViewRetrievalStrategy<TRecord, TView> viewRetrievalStrategy,
         CIClientImpl client)
      {
         _viewRetrievalStrategy = viewRetrievalStrategy;
         _client = client;
      }

      public IEnumerable<CIObjectData<TRecord, TView>> GetEntites()
      {
         // A null records strategy means the view constructor ran, so the missing half is the
         // record; otherwise the missing half is the view.
         return  _recordsRetrievalStrategy == null ?
            RetrieveViews() : RetrieveRecords();
      } 
      

      /// <summary>
      /// Converts the current instance to a <see cref="V1.FullRetrievalStrategy"/> instance.
      /// </summary>
      public FullRetrievalStrategy<TRecord, TView> ToFullRetrievalStrategy()
      {
         // Already a full strategy, so it returns itself instead of wrapping again.
         return this;
      }

      /// <summary>
      /// Indicates whether the current object is a 
      /// <seealso cref="V1.FullRetrievalStrategy"/> instance.
      /// </summary>
      public bool IsFullRetrievalStrategy 
      {
         get { return true; }
      }

      /// <summary>
      /// Retrieves record ID mapping for each view in the source 
      /// result set and yields the result.
      /// </summary>
      /// <returns>
      /// View only query result set.
      /// </returns>
      private IEnumerable<CIObjectData<TRecord, TView>> RetrieveViews()
      {
         foreach (CIObjectData<TRecord, TView> data in _viewRetrievalStrategy.GetEntites())
         {
            TRecord record;
            // C# does not allow yield return inside a try block that has a catch, so the lookup
            // result is kept in a local and yielded after the block.
            try
            {
               record = _client.QueryService.GetIdRecordByView<TRecord>(
                  data.ViewObject.Id,
                  QueryServiceImpl.GetRecordNameByView(data.ViewObject));

               // A null record becomes a not-found error, so it takes the same reporting path and
               // the view is skipped.
               if (record == null)
               {
                  throw new CIEntityNotFoundException(data.ViewObject.Id);
               }
            }
            catch (Exception ex)
            {
               ExceptionUtil.ProcessCloudError(
                  ex, 
                  "CloudImpl_FullRetrievalStrategyWrapper_RetrieveViews", 
                  _client.ConnectionId);
               // A failed lookup is reported and only that item is dropped; the enumeration goes
               // on.
               continue;
            }
            yield return new CIObjectData<TRecord, TView>(
               record,
               data.ViewLink,
               data.ViewObject);
         }
      }

      /// <summary>
      /// Retrieves view object for each view link in the source 
      /// result set and yields the result.
      /// </summary>
      /// <returns>
      /// Record and view query result set.
      /// </returns>
      private IEnumerable<CIObjectData<TRecord, TView>> RetrieveRecords()
      {
         foreach (CIObjectData<TRecord, TView> data in _recordsRetrievalStrategy.GetEntites())
         {
            TView viewObject;
            try
            {
               // One view request per record, made lazily as the caller enumerates.
               viewObject = _client
                  .ConnectivityService
                  .ViewClient
                  .GetView<TView>(data.ViewLink.Href);
            }
            catch (Exception ex)
            {
               ExceptionUtil.ProcessCloudError(
                  ex, 
                  "CloudImpl_FullRetrievalStrategyWrapper_RetrieveRecords", 
                  _client.ConnectionId);
               continue;
            }
            yield return new CIObjectData<TRecord, TView>(
               data.Record,
               data.ViewLink,
               viewObject);
         }
      }
   }
   /** \endcond */
}
