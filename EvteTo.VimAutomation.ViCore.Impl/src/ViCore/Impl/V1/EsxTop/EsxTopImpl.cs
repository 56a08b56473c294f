/*
 * Wraps a server-side stats service reached through an internal VIM API. The constructor checks
 * the connection and API version, then looks up the managed object reference that every later
 * command is sent to. Counter definitions come from a "CounterInfo" command and are cached by name
 * after the first request. Each topology or counter-value request sends a fresh "FetchStats"
 * command and parses the returned text. That text has a topology section after "==NUM-OF-OBJ=="
 * and a counter-values section after "==COUNTER-VALUE==", both as newline-separated rows of
 * pipe-separated fields. Results map an element or counter name to a list of field-name/value
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using InternalVimApi_49;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Util10Ps;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxTop
{
   public class EsxTopImpl
   {
      #region Private Members

      readonly VimClient _client;
      readonly ManagedObjectReference _moRef;

      /// <summary>
      /// Marks the start of the topology section in the FetchStats text; that section ends where
      /// the counter-values marker begins.
      /// </summary>
      const string TOPOLOGY_IDENTIFIER = "==NUM-OF-OBJ==";
      const string COUNTER_VALUES_IDENTIFIER = "==COUNTER-VALUE==";
      /// <summary>
      /// Stays null until InitializeCounterInfo succeeds; keyed by counter name.
      /// </summary>
      Dictionary<string, Counter> _counterInfo;

      /// <summary>
      /// The first read triggers a CounterInfo call to the server; ParseCounterValues reads the
      /// definitions through here so that it can map positional values to field names and types.
      /// </summary>
      Dictionary<string, Counter> CounterInfo
      {
         get 
         {
            if (_counterInfo == null)
            {
               InitializeCounterInfo();
            }
            return _counterInfo;
         }
      }
      #endregion

      #region Constructor

      public EsxTopImpl(VimClient client)
      {

         _client = client;

          // Throw exception if no connection
          client.ConnectivityService.TryValidateEsxConnection();
          // Checks the server's reported API version against 4.0 before any internal-service call
          // is made.
          ConnectivityServiceImpl.TryValidateApiVersionSupported(4, 0, null, _client.ConnectivityService.ViNetClient.ServiceContent.About.Version);
         // Runs last, so the service lookup only happens once both validations have passed.
         _moRef = GetEsxTopMoRef();
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// A null or empty list returns every cached counter; otherwise only counters whose Name
      /// matches the list are kept. Order follows the cache's enumeration order.
      /// </summary>
      public Counter[] GetCounterInfo(string[] counterList)
      {

         if (_counterInfo == null)
         {
            InitializeCounterInfo();
         }

         var returnCounters = new List<Counter>(_counterInfo.Values);
         if (counterList != null && counterList.Length > 0)
         {
            returnCounters = CommonUtil.FilterCollectionReportNotFound(returnCounters, "Name", counterList);
         }

         return  returnCounters.ToArray();
      }

      /// <summary>
      /// Every call fetches new stats from the server. A null or empty topologyList returns every
      /// element name found.
      /// </summary>
      public Dictionary<string, List<Dictionary<string, object>>> GetTopologyInfo(string[] topologyList)
      {
         string stats = GetStats();
         Dictionary<string, List<Dictionary<string, object>>> result = ParseTopologyInfo(stats);
         return FilterDictionary(result, topologyList, "Topology");
      }


      /// <summary>
      /// Filtering by counterList happens inside parsing, so rows for counters outside the list are
      /// never converted.
      /// </summary>
      public Dictionary<string, List<Dictionary<string, object>>> GetCounterValues(string[] counterList)
      {
         string stats = GetStats();
         Dictionary<string, List<Dictionary<string, object>>> result = ParseCounterValues(stats, counterList);
         return result;
      }


      public void FreeStats()
      {
         InternalVimService service;
         InternalServiceInstanceContent sic;

         _client.ConnectivityService.GetInternalVimService41(out service, out sic);

         try
         {
            service.ExecuteSimpleCommand(_moRef, new string[] { "FreeStats" });
         }
         catch (Exception ex)
         {
            // Server failures are rethrown as a converted client exception tagged with this
            // resource key; the raw exception is not rethrown.
            throw _client.ErrorService.ConvertRawServerException("Client20_EsxTopImpl_FreeStats_ViError", ex);
         }
      }
      #endregion

      #region Private Methods

      private void InitializeCounterInfo()
      {
         string counterInfo;
         InternalVimService service;
         InternalServiceInstanceContent sic;

         _client.ConnectivityService.GetInternalVimService41(out service, out sic);

         try
         {
            counterInfo = service.ExecuteSimpleCommand(_moRef, new string[] { "CounterInfo" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_EsxTopImpl_GetCounterInfo_ViError", ex);
         }

         var counterArray = ParseCounterInfo(counterInfo);
         // The cache is assigned only after parsing has succeeded. If the fetch or the parse
         // throws, _counterInfo stays null and the next access retries the server call.
         _counterInfo = new Dictionary<string, Counter>();

         foreach (var counter in counterArray)
         {
            // Assigning through the indexer means that if a name appears twice, the later row
            // replaces the earlier one instead of throwing.
            _counterInfo[counter.Name] = counter;
         }
         
      }

      private string GetStats()
      {
         InternalVimService service;
         InternalServiceInstanceContent sic;

         _client.ConnectivityService.GetInternalVimService41(out service, out sic);

         try
         {
            return service.ExecuteSimpleCommand(_moRef, new string[] { "FetchStats" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_EsxTopImpl_GetStats_ViError", ex);
         }
      }

      /// <summary>
      /// Each row has the form "|Name|a,b|a,b|": the first field is the counter name, and each
      /// later field is split at its comma into two parts. ParseCounterValues later reads those
      /// parts as Name and Type. For example, "|Ctr|x,U32|y,STR|" becomes counter "Ctr" with fields
      /// (x, U32) and (y, STR).
      /// </summary>
      private Counter[] ParseCounterInfo(string counterInfo)
      {
         var returnCounter = new List<Counter>();
         // Only leading and trailing newlines are removed, so the split does not produce empty
         // first or last rows.
         string trimmedInput = counterInfo.Trim(new char[] { '\n' });
         string[] rows = trimmedInput.Split(new char[] { '\n' });
         foreach (string row in rows)
         {
            string trimmedRow = row.Trim(new char[] { '|' });
            string[] fields = trimmedRow.Split(new char[] { '|' });

            List<CounterInfoField> counterInfoCounterInfoFields = new List<CounterInfoField>();
            for (int i = 1; i < fields.Length; i++)
            {
               string[] counterInfo1 = fields[i].Split(new char[] { ',' });
               // A field with no comma has no second part, and indexing it throws
               // IndexOutOfRangeException.
               counterInfoCounterInfoFields.Add(new CounterInfoFieldImpl(counterInfo1[0], counterInfo1[1]));
            }

            returnCounter.Add(new CounterImpl(_client.ConnectionId,
                 fields[0], 
                 counterInfoCounterInfoFields.ToArray()));
         }
         return returnCounter.ToArray();
      }

      private Dictionary<string, List<Dictionary<string, object>>> ParseTopologyInfo(string stats)
      {
         int index = stats.IndexOf(TOPOLOGY_IDENTIFIER);
         int endIndex = stats.IndexOf(COUNTER_VALUES_IDENTIFIER);
         // If either marker is missing, the stats cannot be sectioned, so the method throws an
         // InvalidData exception that carries the raw stats text.
         if (index == -1 || endIndex == -1)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_EsxTopImpl_ParseTopologyInfo_CorruptData", ErrorCategory.InvalidData,
                                                            stats, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         // Takes the text between the two markers. This assumes the topology marker appears before
         // the counter-values marker.
         string validString = stats.Substring(index + TOPOLOGY_IDENTIFIER.Length,
                                              endIndex - index - TOPOLOGY_IDENTIFIER.Length);
         string trimmedInput = validString.Trim(new char[] { '\n' });
         string[] topologyString = trimmedInput.Split(new char[] { '\n' });

         Dictionary<string, object> rootDictionary = new Dictionary<string, object>();
         // ParseTopology advances startIndex through ref past each top-level element and all of
         // its nested rows. The loop therefore ends once every row has been consumed.
         int startIndex = 0;
         while (startIndex < topologyString.Length)
         {
            var keyValuePair = ParseTopology(ref topologyString, ref startIndex, 1);
            // A top-level element name that appears twice replaces the earlier entry.
            rootDictionary[keyValuePair.Key] = keyValuePair.Value;
         }

         var returnValue = new Dictionary<string, List<Dictionary<string, object>>>();
         // Flattens the nested tree so that elements at any depth can be looked up by their
         // element name.
         ExtractComplexProperties(rootDictionary, ref returnValue);

         return returnValue;
      }

      /// <summary>
      /// Each value row has the form "|Name|v1|v2|", and its values line up by position with the
      /// counter's field list. For example, with counter "Ctr" defined as (x,U32),(y,STR), the row
      /// "|Ctr|5|abc|" adds {x: 5u, y: "abc"} to the list under "Ctr".
      /// </summary>
      private Dictionary<string, List<Dictionary<string, object>>> ParseCounterValues(string stats, string[] counterNameList)
      {

         int index = stats.IndexOf(COUNTER_VALUES_IDENTIFIER);
         if (index == -1)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_EsxTopImpl_ParseCounterValues_CorruptData", ErrorCategory.InvalidData,
                                                            stats, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId);
         }

         string validString = stats.Substring(index + COUNTER_VALUES_IDENTIFIER.Length,
                                              stats.Length - index - COUNTER_VALUES_IDENTIFIER.Length);
         string trimmedInput = validString.Trim(new char[] { '\n' });
         string[] counterValues = trimmedInput.Split(new char[] { '\n' });

         var returnResult = new Dictionary<string, List<Dictionary<string, object>>>();
         
         // Reading CounterInfo here may also trigger the one-time CounterInfo server call. If the
         // filter is empty, the cache dictionary itself is used.
         Dictionary<string, Counter> filteredCounterInfo = FilterDictionary(CounterInfo,
            counterNameList,
            "Counter");

         foreach (string counterRow in counterValues)
         {
            string trimmedRow = counterRow.Trim(new char[] { '|' });
            string[] fields = trimmedRow.Split(new char[] { '|' });

            // Rows whose counter is unknown, or excluded by the filter, are skipped silently.
            if (filteredCounterInfo.ContainsKey(fields[0]))
            {
               if (!returnResult.ContainsKey(fields[0]))
                  returnResult[fields[0]] = new List<Dictionary<string, object>>();
               Dictionary<string, object> counterRowDict = new Dictionary<string, object>();
               Counter counter = filteredCounterInfo[fields[0]];
               // A row with more values than the counter has fields throws when counter.Fields is
               // indexed past its end.
               for (int i = 1; i < fields.Length; i++)
               {
                  counterRowDict[counter.Fields[i - 1].Name] =
                     CastObjectToCorrectType(fields[i], counter.Fields[i - 1].Type);
               }

               // A counter can have many rows, for example one per instance, and each row is
               // appended to that counter's list.
               returnResult[fields[0]].Add(counterRowDict);
            }            
         }

         return returnResult;

      }


      /// <summary>
      /// Reads expectedCount consecutive records starting at startIndex and takes their name from
      /// the first record. Each record's nested child rows are consumed in between, so the next
      /// sibling is found after them. Returns the name paired with the list of parsed records.
      /// </summary>
      private KeyValuePair<string, object> ParseTopology(ref string[] topologyString, ref int startIndex, int expectedCount)
      {
        
         List<Dictionary<string, object>> topologies=
            new List<Dictionary<string, object>>(expectedCount);

         string topName = GetElementName(topologyString[startIndex]);

         for (int counter = 0; counter < expectedCount; counter++)
         {
            topologies.Add( ParseSingleTopology(ref topologyString, ref startIndex));           
         }

         KeyValuePair<string, object> returnValue = new KeyValuePair<string, object>(topName, topologies);
         return returnValue;
      }

      /// <summary>
      /// Recurses into each nested list before adding that list under its key, so child elements
      /// appear in result before their parent. For example, root {"A": [a1]} with a1 = {"n":"2",
      /// "B":[b1,b2]} yields {"B":[b1,b2], "A":[a1]}; a1 still holds its own B list.
      /// </summary>
      private static void ExtractComplexProperties(Dictionary<string, object> properties, ref Dictionary<string, List<Dictionary<string, object>>> result)
      {
         foreach (KeyValuePair<string, object> kvp in properties)
         {
            if (kvp.Value is Dictionary<string, object>)
            {
               if (!result.ContainsKey(kvp.Key))
                  result[kvp.Key] = new List<Dictionary<string, object>>();

               result[kvp.Key].Add((Dictionary<string, object>) kvp.Value);
               ExtractComplexProperties((Dictionary<string, object>) kvp.Value, ref result);
            }
            else if (kvp.Value is IEnumerable<Dictionary<string, object>>)
            {
               foreach (var v in (IEnumerable<Dictionary<string, object>>) kvp.Value)
               {
                  ExtractComplexProperties( v, ref result);
               }
               if (!result.ContainsKey(kvp.Key))
               {
                  result[kvp.Key] = new List<Dictionary<string, object>>();
               }
               result[kvp.Key].AddRange((IEnumerable<Dictionary<string, object>>) kvp.Value);               
            }
         }
      }

      /// <summary>
      /// Parses one row of the form "|Name|key,value|key,value|" into key/value strings; the row's
      /// own name is not stored. If the next unread row's name equals a key, that key's value is
      /// read as a child count, and that many child records replace the string. For example, rows
      /// "|Host|Cpu,2|", "|Cpu|id,0|", "|Cpu|id,1|" give {"Cpu": [{id:"0"}, {id:"1"}]}.
      /// </summary>
      private Dictionary<string, object> ParseSingleTopology(ref string[] topologyString, ref int startIndex)
      {
         Dictionary<string, object> topology = new Dictionary<string, object>();


         string trimmedRow = topologyString[startIndex].Trim(new char[] { '|' });
         string[] counterInfo = trimmedRow.Split(new char[] {'|'});
         // The index moves past this row before any child check, so GetElementName below looks at
         // the row that follows.
         startIndex = startIndex + 1;

         for (int fields = 1; fields < counterInfo.Length; fields++)
         {             
            string[] field = counterInfo[fields].Split(new char[] {','});
            topology[field[0]] = field[1];

            if (startIndex < topologyString.Length)
            {
               string nestedElementName = GetElementName(topologyString[startIndex]);
               if (field[0] == nestedElementName)
               {                
                  int count;
                  // A non-numeric count becomes 0. The key then maps to an empty list and no rows
                  // are consumed.
                  int.TryParse(field[1], out count);
                  var keyValuePair = ParseTopology(ref topologyString,
                     ref startIndex,
                     count);
                  topology[field[0]] = keyValuePair.Value;
               }
            }
         }

         return topology;
      }

      /// <summary>
      /// Returns the first pipe-separated field of a row, which is the element or counter name.
      /// </summary>
      private static string GetElementName(string element)
      {
         string trimmedElement = element.Trim(new char[] { '|' });
         string[] counterInfo = trimmedElement.Split(new char[] { '|' });
         return counterInfo[0];
      }

     
      /// <summary>
      /// Retrieves the service content from the "ServiceInstance" object. It then reads the
      /// "service" property of the service manager through the property collector and uses the
      /// first listed service's reference.
      /// </summary>
      private ManagedObjectReference GetEsxTopMoRef()
      {
         InternalVimService service;
         InternalServiceInstanceContent sic;

         _client.ConnectivityService.GetInternalVimService41(out service, out sic);

         ManagedObjectReference moRefServiceInstanceContent = new ManagedObjectReference();
         moRefServiceInstanceContent.type = "ServiceInstance";
         moRefServiceInstanceContent.Value = "ServiceInstance";
         ServiceContent serviceContent = service.RetrieveServiceContent(moRefServiceInstanceContent);

         PropertyFilterSpec spec = new PropertyFilterSpec();
         spec.objectSet = new ObjectSpec[1];
         spec.propSet = new PropertySpec[1];
         spec.objectSet[0] = new ObjectSpec();
         spec.propSet[0] = new PropertySpec();
         spec.objectSet[0].obj = sic.serviceManager;
         spec.propSet[0].type = sic.serviceManager.type;
         spec.propSet[0].pathSet = new string[1] { "service" };

         ObjectContent[] objContent;
         try
         {
            objContent = service.RetrieveProperties(serviceContent.propertyCollector, new PropertyFilterSpec[] { spec });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_EsxTopImpl_GetMoRef_ViError", ex);
         }
         ManagedObjectReference esxTopMoRef;
         try
         {
            // If there is no object, no property or an empty service list, the resulting
            // NullReferenceException or IndexOutOfRangeException becomes an InvalidOperation
            // exception that includes the server URI. Other exception types, such as a failed
            // cast, propagate unchanged.
            ServiceManagerServiceInfo[] services =
               (ServiceManagerServiceInfo[]) objContent[0].propSet[0].val;
            esxTopMoRef = services[0].service;
         }
         catch (Exception ex) when (ex is NullReferenceException || ex is IndexOutOfRangeException)
         {
            throw ExceptionHelper.CreateClientSideException("Client20_EsxTopImpl_GetEsxTopMoRef_EsxTopMissing", ErrorCategory.InvalidOperation,
                                                            null, null, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, _client.ServerUri);
         }
         return esxTopMoRef;
      }

      /// <summary>
      /// A null or empty filterList returns the passed dictionary instance itself. Otherwise a new
      /// dictionary is built from the entries CommonUtil.FilterStream selects by key. The lambda
      /// builds a message from typeName and a filter value for FilterStream to use.
      /// </summary>
      static private Dictionary<string, TFilterDictionaryType> FilterDictionary<TFilterDictionaryType>(Dictionary<string, TFilterDictionaryType> dictionary,
           string[] filterList,
           string typeName)
      {
         var result = dictionary;
         if (filterList != null && filterList.Length > 0)
         {
            var filtered = CommonUtil.FilterStream(dictionary,
                                    item => item.Key,
                                      filterList,
                                      (filter) => string.Format(Strings.Client20_EsxTopImpl_FilterDictionary_ElementNotFound, typeName, filter));
            result = new Dictionary<string, TFilterDictionaryType>();
            foreach (var item in filtered)
            {
               result.Add(item.Key, item.Value);
            }
         }
         return result;
      }

      /// <summary>
      /// Converts a raw value string using the type code from the counter's field definition. For
      /// example, ("42", "U32") gives 42u. The numeric cases throw on malformed or out-of-range
      /// text; "B" is true only for exactly "1", and unrecognised codes leave the string unchanged.
      /// </summary>
      static object CastObjectToCorrectType(string obj, string type)
      {
         object result;
         switch (type)
         {
            case "U64":
               result = UInt64.Parse(obj);
               break;
            case "U32":
               result = UInt32.Parse(obj);
               break;
            case "S64":
               result = Int64.Parse(obj);
               break;
            case "S32":
               result = Int32.Parse(obj);
               break;
            case "CSTR":
            case "STR":
               result = obj;
               break;
            case "B":
               result = obj == "1" ? true : false;
               break;
            default:
               result = obj;
               break;
         }
         return result;
      }

      #endregion

   }

   public class TopologyInfoImpl : TopologyInfoInterop, TopologyInfo
   {
      private readonly string _connectionId;
      private readonly string _topology;
      private readonly string _uid;

      internal TopologyInfoImpl(string connectionId, string topology)
      {
         _connectionId = connectionId;
         _topology = topology;
         // The Uid appends a "TopologyInfo" RDN carrying the topology name to the connection id,
         // so the same name under different connections yields different Uids.
         _uid = DistinguishedName.AppendRdn(connectionId, "TopologyInfo", _topology);
      }

      public VIServer Server
      {
         // The server is looked up through the client manager on every read; it is not stored.
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(_connectionId); }
      }

      public string Topology
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _topology; }
      }

      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      public override string ToString()
      {
         return _topology;
      }
   }

}
