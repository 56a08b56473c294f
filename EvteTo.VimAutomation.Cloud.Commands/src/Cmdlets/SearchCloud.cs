/*
 * Runs a typed query against each cloud connection and writes one search result per returned
 * record. The cmdlet's own DoWork always throws. CreateWorker instead builds a SearchCloudWorker
 * for a connection, giving it the query type, filter, names and properties as copies of the
 * parameter values at that moment. The worker adds the name condition to the filter and pages
 * through the records from the query service. For each record it builds a dictionary from property
 * names to values and extends a new search result with it. Property lookups are cached per worker
 * by requested name.
 */
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Reflection;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [OutputType(typeof(CISearchResult))]
   [Cmdlet(VerbsCommon.Search, "Cloud", ConfirmImpact = ConfirmImpact.None)]
   public class SearchCloud : CIBaseCmdlet, ParallelConnectionExecutor
   {
      private string[] _name;
      private string _filter;
      private QueryType _queryType;
      private string[] _property;
      private CIServer[] _server;

      #region parameters

      /// <summary>
      /// Optional parameter that filters results by name. 
      /// If not specified, the returned objects aren't filtered.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter]
      public string[] Name
      {
         get { return _name; }
         set { _name = value; }
      }

      /// <summary>
      /// Optional parameter that allows to search by FIQL query.
      /// If not specified, the returned objects aren't filtered.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Position = 1)]
      public string Filter
      {
         get { return _filter; }
         set { _filter = value; }
      }

      /// <summary>
      /// Parameter that allows to specify entity type for searching.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter(Mandatory=true, Position=0)]
      public QueryType QueryType
      {
         get { return _queryType; }
         set { _queryType = value; }
      }

      /// <summary>
      /// Specify optional return properties. 
      /// </summary>
      [ValidateNotNullOrEmpty]
      [Parameter]
      public string[] Property
      {
         get { return _property; }
         set { _property = value; }
      }

      /// <summary>
      /// Parameter for vCloud server.
      /// </summary>
      [ValidateNotNullOrEmpty]  
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]   
      [Parameter]
      public CIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      #endregion

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         // This method throws NotImplementedException whenever it is reached, because every search
         // runs through CreateWorker.
         throw new NotImplementedException("The cmdlet logic is implemented in SearchCloudWorker class");
      }

      public CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
      {
          // The worker receives the field values, not the cmdlet itself, so the query does not
          // depend on the cmdlet's later state. moList is downcast to CIObjectCoreInterop for the
          // worker's base class.
          return new SearchCloudWorker(outputSink, connectionId,
                                       CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList),
                                       _queryType, _filter, _name, _property);
      }

      public void WriteOutput(object obj)
      {
         // Writes the object to the pipeline through WriteObject.
         WriteObject(obj);
      }

      #region Nested Classes

      public class SearchCloudWorker : CICmdletWorker
      {
         private readonly string[] _name;
         private readonly string _filter;
         private readonly QueryType _type;
         private readonly string[] _properties;

         /// <summary>
         /// Maps each requested name to its PropertyInfo, and a name with no match maps to null.
         /// For example, "name" and "Name" are separate keys that resolve to the same property.
         /// </summary>
         private readonly Dictionary<string, PropertyInfo> _propertyDictionary = new Dictionary<string, PropertyInfo>();
         /// <summary>
         /// Filled on first use by GetAllProperties and kept for the worker's lifetime. This works
         /// because _type never changes.
         /// </summary>
         private PropertyInfo[] _propertyList;

         public SearchCloudWorker(ThreadSafeList outputSink, string connectionId, IList<CIObjectCoreInterop> moList, QueryType type, string filter, string[] name, string[] properties) :
            base(outputSink, connectionId, moList)
         {
            _type = type;
            _filter = filter;
            _name = name;
            _properties = properties;
         }

         protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
         {
            string query = _filter;
            // The name condition is appended to any FIQL filter given with -Filter, so with both
            // parameters the records must meet both conditions.
            query = QueryUtil.AppendQueryFilter(query, "name", _name);

            IEnumerable<QueryResultRecord> pags = Client.QueryService.GetRecords(_type, query, _properties);
            foreach (var record in pags)
            {
               var result = Client.RuntimeDataService.CreateCloudSearchResult();
               var dic = new Dictionary<string, object>();

               // With -Property, only the requested properties are copied. Without it, every
               // public instance property of the record type is copied.
               if (_properties != null)
               {
                  foreach (var pName in _properties)
                  {
                     var pInfo = GetPropertyInfo(pName);
                     // A requested name with no matching property is skipped without error. Keys
                     // use the property's declared name, so "NAME" and "name" fill a single entry.
                     if (pInfo != null)
                        dic[pInfo.Name] = pInfo.GetValue(record, null);
                  }
               }
               else
               {
                  var propertyList = GetAllProperties();
                  foreach (var pInfo in propertyList)
                  {
                     dic[pInfo.Name] = pInfo.GetValue(record, null);
                  }
               }

               ((CISearchResultInterop)(object)result).PropertyList = dic;
               // The same dictionary is stored on the result and used to extend the output object.
               var outputObj = ObjectCustomizationUtil.ExtendObject(result, dic);
               // Each result is written as soon as it is built, while the records are still being
               // enumerated.
               WriteOutput(outputObj);
            }
            // The worker returns null, so the search reports no tasks.
            return null;
         }

         private PropertyInfo GetPropertyInfo(string propertyName)
         {
            // The lookup is cached even when it finds nothing, so a misspelled property is
            // resolved only once per worker.
            if (!_propertyDictionary.ContainsKey(propertyName))
            {
               Type type = StaticDataHelper.QueryTypeToQueryResultRecordMap[_type];
               // The lookup ignores case and considers only public instance properties of the
               // record type mapped from the query type.
               _propertyDictionary[propertyName] = type.GetProperty(propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            }

            return _propertyDictionary[propertyName];
         }

         private PropertyInfo[] GetAllProperties()
         {
            if (_propertyList == null)
            {
               Type type = StaticDataHelper.QueryTypeToQueryResultRecordMap[_type];
               // This unfiltered list is what the worker copies when no -Property was given.
               _propertyList = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            }

            return _propertyList;
         }
      }

      #endregion
   }
}
