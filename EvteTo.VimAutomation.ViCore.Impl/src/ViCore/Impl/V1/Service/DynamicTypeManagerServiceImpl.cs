/*
 * Lists esxcli namespaces, method metadata and help text for a host's dynamic type manager, and
 * runs its operations. Managed object instances and type info come from a DtmCacheImpl that is
 * shared by every call on the service. GetEsxCli picks a dtm id after checking API versions, and
 * later calls get that id back from the distinguished names in the element Uids. InvokeOperation
 * resolves the object's type and method and puts the caller's parameters in declared order. It
 * then sends the call either as a hand-built SOAP envelope over HTTP or through an internal method
 * executer, and turns the XML reply into nested dictionaries, arrays and strings, guided by the
 * cached data types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;
using System.Xml;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;
using EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Util10;
using InternalVimApi = InternalVimApi_51;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Every lookup goes through _dtmCache, keyed by the dtm id that GetDtmId produces, so the ids
   /// passed to the public methods must come from that scheme.
   /// </summary>
   public class DynamicTypeManagerServiceImpl: DynamicTypeManagerService
   {
      #region Constants and Fields

      /// <summary>
      /// Id of the dynamic managed object whose CLI info operation Help calls to fetch the help
      /// dictionary for a type name.
      /// </summary>
      private const string DTM_CLI_INFO_ID = "ha-dynamic-type-manager-local-cli-cliinfo";
      /// <summary>
      /// Name of the operation that Help invokes on the CLI info object, with a single "typeName"
      /// argument.
      /// </summary>
      private const string DTM_CLI_INFO_GET_HELP_METHOD = "VimCLIInfoFetchCLIInfo";
      /// <summary>
      /// Used by CreateNodeParametersValue to wrap a nested value in its element name; for example,
      /// name "a" and value "1" give "&lt;a&gt;1&lt;/a&gt;".
      /// </summary>
      private const string XML_ELEMENT_FORMAT = "<{0}>{1}</{0}>";

      private readonly VimClient _client;
      /// <summary>
      /// Built once per service with the same client, so instance and type lookups for every dtm id
      /// share one cache.
      /// </summary>
      private readonly DtmCacheImpl _dtmCache;

      #endregion


      public DynamicTypeManagerServiceImpl(VimClient client)
      {
         _client = client;
         _dtmCache = new DtmCacheImpl(client);
      }


      /// <summary>
      /// The dtm id from GetDtmId goes to both the DynamicTypeManagerImpl and the EsxCliImpl, and
      /// the host Uid is passed along too; the EsxCli's Uid later leads GetEsxCliElements back to
      /// the same id.
      /// </summary>
      public EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli GetEsxCli(VMHostInterop host)
      {
         var dtmId = GetDtmId(host);
         var dtm = new DynamicTypeManagerImpl(dtmId, _client.ConnectionId);
         var esxCli = new EsxCliImpl(dtmId, _client.ConnectionId, host.Uid, dtm);
         return esxCli;
      }

      /// <summary>
      /// Picks the cache key for the host. For a session opened on the host itself, it checks the
      /// server's API version against 4.0 and uses the null-host id, so host.Uid is not used.
      /// Otherwise the host's own API version must pass the 5.0 check, or an invalid-argument
      /// exception naming the host is thrown.
      /// </summary>
      private string GetDtmId(VMHostInterop host)
      {
         string dtmId;
         if (_client.ConnectivityService.IsEsxSession())
         {
            // For direct ESX sessions the host is "this host" and 
            // the host API version is also the ESX API version.
            ConnectivityServiceImpl.TryValidateApiVersionSupported(
               4,
               0,
               null,
               _client.ConnectivityService.ViNetClient.ServiceContent.About.Version);
            // A null host gives one shared id for the directly connected host, whatever VMHost
            // object was passed in.
            dtmId = DtmCacheImpl.GetDtmId(null);
         }
         else
         {
            // Only a host that fails the 5.0 check gets here. If it still passes the 4.0 check,
            // the message key asks for a direct ESX connection; if it fails both, the key says
            // esxcli is unsupported.
            if (!ConnectivityServiceImpl.IsApiVersionSupported(
               5,
               0,
               null,
               host.ApiVersion))
            {
               var esxcliSupported = ConnectivityServiceImpl.IsApiVersionSupported(
                  4,
                  0,
                  null,
                  host.ApiVersion);
               throw ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                  esxcliSupported
                     ? "Client20_DynamicTypeManagerServiceImpl_GetEsxCli_RequiredDirectEsxConnection"
                     : "Client20_DynamicTypeManagerServiceImpl_GetEsxCli_EsxcliNotSupported",
                  "VMHost",
                  new string[] { host.Name });
            }

            dtmId = DtmCacheImpl.GetDtmId(host.Uid);
         }

         return dtmId;
      }

      /// <summary>
      /// The root EsxCli object yields its top-level namespaces, keyed on the RDN value of its Uid.
      /// Any other parent must be an EsxCliElement, or the casts throw InvalidCastException; its
      /// children are found by its FullName under the "EsxCli" RDN of its Uid.
      /// </summary>
      public Dictionary<string, EsxCliElement> GetEsxCliElements(
         object parentElement)
      {
         Dictionary<string, EsxCliElement> result;
         if (parentElement is EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli)
         {
            result = GetRootEsxCliNamespaces(
               DistinguishedName.GetRdnValue(((EvteTo.VimAutomation.ViCore.Types.V1.EsxCli.EsxCli)parentElement).Uid));
         }
         else
         {
            result = GetEsxCliChildElements(
               DistinguishedName.GetRdnValue(((EsxCliElement)parentElement).Uid, "EsxCli"),
               ((EsxCliElement)parentElement).FullName);
         }
         return result;
      }

      /// <summary>
      /// Builds method descriptors for one esxcli element from the cached managed type info of the
      /// element's instance. It returns null, not an empty list, when the element id is not among
      /// the instances or the type declares no methods.
      /// </summary>
      public List<Sdk.Util10Ps.ObjectCustomization.MethodInfo> GetEsxCliElementMethodInfo(
         EsxCliElement esxCliElement)
      {
         var dtmId = DistinguishedName.GetRdnValue(esxCliElement.Uid, "EsxCli");
         List<Sdk.Util10Ps.ObjectCustomization.MethodInfo> methodInfo;
         var mos = _dtmCache.GetEsxCliMoInstances(dtmId);
         // The element's Id is the key into the instance map; a missing key gives the null result
         // below, not an exception.
         if (!mos.ContainsKey(esxCliElement.Id))
         {
               // not found
            methodInfo = null;
         }
         else
         {
            // find the type
            var typeInfo = (InternalVimApi.DynamicTypeMgrManagedTypeInfo)_dtmCache.GetEsxCliTypeInfo(dtmId, mos[esxCliElement.Id].Type);
            if (typeInfo.method != null)
            {
               methodInfo = new List<Sdk.Util10Ps.ObjectCustomization.MethodInfo>();
               foreach (var method in typeInfo.method)
               {
                  var parameterInfos = new List<ElementInfo>();
                  ElementInfo returnTypeInfo = null;

                  if (method.paramTypeInfo != null)
                  {
                     foreach (var paramTypeInfo in method.paramTypeInfo)
                     {
                        var optional = false;
                        // A parameter counts as optional only if one of its annotations is named
                        // exactly "optional"; with no annotations it is required.
                        if (paramTypeInfo.annotation != null)
                        {
                           foreach (var annotation in paramTypeInfo.annotation)
                           {
                              if (annotation.name == "optional")
                              {
                                 optional = true;
                                 break;
                              }
                           }
                        }
                        var parameterInfo = new ElementInfoImpl(paramTypeInfo.type, paramTypeInfo.name, optional);
                        parameterInfos.Add(parameterInfo);
                     }
                  }

                  if (method.returnTypeInfo != null)
                  {
                     // The return type is never marked optional; when a method has no
                     // returnTypeInfo, the descriptor gets a null return type.
                     returnTypeInfo = new ElementInfoImpl(method.returnTypeInfo.type, method.returnTypeInfo.name, false);
                  }
                  // A method with no parameters gets null, not an empty array, so consumers must
                  // check for null.
                  var methodInf = new EsxCliMethodInfoImpl(method.name, returnTypeInfo, parameterInfos.Count>0 ? parameterInfos.ToArray() : null);
                  methodInfo.Add(methodInf);
               }
            }
            else
            {
               methodInfo = null;
            }
         }
         return methodInfo;
      }

      /// <summary>
      /// A null or empty id returns every cached instance for the dtm. Any other id returns a
      /// one-element array, or throws an invalid-argument exception when the id is unknown.
      /// </summary>
      public MoInstanceDescriptorImpl[] QueryMoInstances(string dtmId, string id)
      {
         var mos = _dtmCache.GetDtmMoInstances(dtmId);
         var result = new List<MoInstanceDescriptorImpl>();
         if (!string.IsNullOrEmpty(id))
         {
            if (!mos.ContainsKey(id))
            {
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                  "Client20_DynamicTypeManagerServiceImpl_QueryMoInstances_IdNotFound", 
                  ErrorCategory.InvalidArgument, 
                  null,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService, 
                  _client.ConnectionId, 
                  new object[] { id });
            }
            result.Add(mos[id]);
         }
         else
         {
            result.AddRange(mos.Values);
         }
         return result.ToArray();
      }

      /// <summary>
      /// The typeSubstring is passed to the cache as a filter. A null result stays null; otherwise
      /// the type info object is flattened into nested dictionaries by reflection through
      /// ExtractProperties.
      /// </summary>
      public IDictionary<string, object> QueryTypeInfo(string dtmId, string typeSubstring)
      {
         InternalVimApi.DynamicTypeMgrAllTypeInfo allTypeInfo = _dtmCache.GetDtmAllTypeInfo(dtmId, typeSubstring);
         Dictionary<string, object> vimCliInfo = null;
         if (allTypeInfo != null)
         {
            vimCliInfo = ExtractProperties(allTypeInfo);
         }
         return vimCliInfo;
      }

      /// <summary>
      /// Looks up the object's managed type, turns the caller's method name into the declared name
      /// to find its metadata, and orders the parameters. It then sends the call by one of two
      /// paths depending on whether the cache holds a method executer reference for this dtm id. It
      /// returns null for void methods and when no reply comes back.
      /// </summary>
      public object InvokeOperation(string dtmId, string id, string name, IDictionary parameters)
      {
         InternalVimApi.DynamicTypeMgrManagedTypeInfo typeInfo = (InternalVimApi.DynamicTypeMgrManagedTypeInfo)GetMoTypeInfo(dtmId, id);
         // Callers may pass the method name with or without the type's wsdlName in front; the
         // declared name drops it and the invoking name puts it back.
         var methodNameAsDefined = GetMethodNameAsDefined(typeInfo.wsdlName, name);
         InternalVimApi.DynamicTypeMgrMethodTypeInfo methodInfo = GetMethodInfo(typeInfo, methodNameAsDefined);

         object result = null;
         // The executer reference comes from the cache per dtm id; the null check below chooses
         // between the two paths.
         var esxCliMmeMoRef = _dtmCache.GetMmeMoRef(dtmId);
         // A null executor reference means a host reached directly (GetDtmId(null) records none), so
         // the request is posted as raw SOAP to the session's /sdk endpoint; otherwise (through
         // vCenter) the host's internal method executer runs it.
         if (esxCliMmeMoRef == null)
         {
            // VC: resort to direct invocation with SOAP
            string response = InvokeSoap(
               id,
               typeInfo.wsdlName,
               GetMethodNameForInvoking(typeInfo.wsdlName, name),
               SortParameters(parameters, methodInfo));
            // On this path the reply is read from the "returnval" element, with the return type
            // taken from the method metadata.
            result = ParseXmlResponse(dtmId, response, methodInfo.returnTypeInfo.type, "returnval");
         }
         else
         {
            // ESX
            InternalVimApi.ReflectManagedMethodExecuterSoapResult response = InvokeOperation(
               esxCliMmeMoRef,
               id,
               string.Format("{0}.{1}", typeInfo.name, methodInfo.name),
               SortParameters(parameters, methodInfo));
            // A null result from the executer leaves the return value null without raising an
            // error.
            if (response != null)
            {
               if (!string.IsNullOrEmpty(response.response))
               {
                  // Array return types are read from "DataObject" elements and scalar ones from
                  // "obj", which matches what the executer puts in its response text.
                  result = ParseXmlResponse(dtmId, response.response, methodInfo.returnTypeInfo.type,
                                            methodInfo.returnTypeInfo.type.EndsWith("[]") ? "DataObject" : "obj");
               }

               // The fault is checked after any response text is parsed, so a fault still throws
               // even when a response was also present.
               if (response.fault != null)
               {
                  SoapException vimFault = ParseVimFault(response.fault, id);
                  throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_InvokeOperation_ViError", vimFault);
               }
            }
         }

         return result;
      }

      public Interop.V1.EsxCli.EsxCliObjectInterop CreateEmptyEsxCliObject()
      {
         return new EsxCliObjectImpl();
      }

      /// <summary>
      /// Calls the CLI info operation with the type name, throws object-not-found if nothing comes
      /// back, and parses the help dictionary. It then recursively adds help for cached instance
      /// types whose names extend fullName.
      /// </summary>
      public EsxCliHelp Help(string esxCliId, string fullName)
      {
         Dictionary<string, object> procedureArgs = new Dictionary<string, object>();
         procedureArgs["typeName"] = fullName;

         DynamicManagedObject dtmHelp = new DynamicManagedObjectImpl(DTM_CLI_INFO_ID, _client.ConnectionId, esxCliId);
         var help = dtmHelp.InvokeOperation(DTM_CLI_INFO_GET_HELP_METHOD, procedureArgs);

         if (help == null)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_DynamicTypeManagerServiceImpl_Help_MissingHelp", 
               ErrorCategory.ObjectNotFound,
               fullName,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService, 
               _client.ConnectionId, 
               new object[] { fullName });
         }
         // The operation's result is assumed to be the string-keyed dictionary form that
         // ParseVimCliInfo reads.
         var vimCliInfo = (Dictionary<string, object>)help;
         var computedResult = ParseVimCliInfo(fullName, vimCliInfo);

         var mos = _dtmCache.GetEsxCliMoInstances(esxCliId);
         var childTypes = new List<EsxCliHelp>();
         // StartsWith is a plain prefix test, so all deeper types match, not just direct children.
         // For "a.b", both "a.b.c" and "a.b.c.d" get their own Help call, and "a.b.c.d" also
         // appears again under "a.b.c". A sibling like "a.bx" matches too.
         foreach (var mo in mos.Values)
         {
            if (mo.Type.StartsWith(fullName) &&
                mo.Type != fullName)
            {
               childTypes.Add(Help(esxCliId, mo.Type));
            }
         }

         // ChildElement is set only when at least one descendant type was found, so leaves keep
         // whatever value EsxCliHelpImpl starts with.
         if (childTypes.Count > 0)
         {
            ((EsxCliHelpImpl)computedResult).ChildElement = childTypes;
         }
         return computedResult;
      }

      /// <summary>
      /// Builds the full help for the type, including the recursive child help, then returns the
      /// first method whose Name equals methodName exactly. Both a type without methods and a
      /// missing name throw the same object-not-found error.
      /// </summary>
      public EsxCliMethodHelp Help(string esxCliId, string fullName, string methodName)
      {
         EsxCliMethodHelp methodHelp = null;

         var esxCliHelp = Help(esxCliId, fullName);

         if (esxCliHelp.Method == null)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_DynamicTypeManagerServiceImpl_Help_Method_MissingHelp",
               ErrorCategory.ObjectNotFound,
               fullName,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService, 
               _client.ConnectionId, 
               new object[] { methodName });
         }

         foreach (var method in esxCliHelp.Method)
         {
            if (method.Name == methodName)
            {
               methodHelp = method;
               break;
            }
         }

         if(methodHelp == null)
         {
            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_DynamicTypeManagerServiceImpl_Help_Method_MissingHelp",
               ErrorCategory.ObjectNotFound,
               fullName,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService, 
               _client.ConnectionId, 
               new object[] { methodName });
         }
      
         return methodHelp;
      }

      #region vim.esxcli.CLIInfo helpers

      /// <summary>
      /// Turns the CLI info dictionary into help objects. It indexes the keys "method",
      /// "displayName", "name" and "help" directly and treats a null value as absent, so the
      /// dictionary must contain those keys. Each method entry is read the same way for "param",
      /// "hints", "ret", "displayName", "name" and "help".
      /// </summary>
      private static EsxCliHelpImpl ParseVimCliInfo(
         string moType,
         Dictionary<string, object> vimCliInfo)
      {
         List<EsxCliMethodHelp> methods = null;
         if (vimCliInfo["method"] != null)
         {
            methods = new List<EsxCliMethodHelp>();
            foreach (Dictionary<string, object> vimMethodInfoEntry in (IEnumerable<Object>)vimCliInfo["method"])
            {
               // The full display name joins the type and the method's displayName; for example,
               // type "a.b" and method "list" give "a.b.list". Each parameter and the return value
               // carry it as their parent name.
               string methodFullDisplayName = String.Format("{0}.{1}", moType, vimMethodInfoEntry["displayName"]);

               List<EsxCliParameterHelp> methodParams = null;
               if (vimMethodInfoEntry["param"] != null)
               {
                  methodParams = new List<EsxCliParameterHelp>();
                  foreach (Dictionary<string, object> vimParamInfo in (IEnumerable<Object>)vimMethodInfoEntry["param"])
                  {
                     methodParams.Add(
                        ParseParameterInfo(
                           methodFullDisplayName,
                           vimParamInfo));
                  }
               }

               Dictionary<string, string> methodHints = null;
               if (vimMethodInfoEntry["hints"] != null)
               {
                  methodHints = new Dictionary<string, string>();
                  foreach (Dictionary<string, object> vimHintEntry in (IEnumerable<Object>)vimMethodInfoEntry["hints"])
                  {
                     // Each hint entry is a key/value pair. Dictionary.Add throws if a method
                     // lists the same hint key twice.
                     methodHints.Add((string)vimHintEntry["key"], (string)vimHintEntry["value"]);
                  }
               }

               EsxCliParameterHelpImpl methodReturn = null;
               // The return value is described in the same shape as a parameter, so the same
               // parser builds it.
               if (vimMethodInfoEntry["ret"] != null)
               {
                  methodReturn = ParseParameterInfo(
                     methodFullDisplayName,
                     (Dictionary<string, object>)vimMethodInfoEntry["ret"]);
               }

               var methodHelp = new EsxCliMethodHelpImpl(
                     (string)vimMethodInfoEntry["displayName"],
                     methodFullDisplayName,
                     (string)vimMethodInfoEntry["name"],
                     (string)vimMethodInfoEntry["help"],
                     methodReturn,
                     (methodParams != null) ? methodParams.ToArray() : null,
                     methodHints);

               methods.Add(methodHelp);
            }
         }

         return new EsxCliHelpImpl(
            (string)vimCliInfo["displayName"],
            moType,
            (string)vimCliInfo["name"],
            (string)vimCliInfo["help"],
            methods);
      }

      /// <summary>
      /// Builds help for one parameter or return value. Constraints and aliases are copied into
      /// string arrays, or null when the entry is null, and every item must be a string or the cast
      /// throws. "default" is taken as a string too.
      /// </summary>
      private static EsxCliParameterHelpImpl ParseParameterInfo(
         String methodFullDisplayName,
         Dictionary<string, object> parameterInfo)
      {
         List<string> constraints = null;
         if (parameterInfo["constraint"] != null)
         {
            constraints = new List<string>();
            foreach (object c in (IEnumerable<Object>)parameterInfo["constraint"])
            {
               constraints.Add((string)c);
            }
         }

         List<string> aliases = null;
         if (parameterInfo["aliases"] != null)
         {
            aliases = new List<string>();
            foreach (object c in (IEnumerable<Object>)parameterInfo["aliases"])
            {
               aliases.Add((string)c);
            }
         }

         return new EsxCliParameterHelpImpl(
            (string)parameterInfo["displayName"],
            methodFullDisplayName,
            (string)parameterInfo["name"],
            (string)parameterInfo["help"],
            constraints != null ? constraints.ToArray() : null,
            (string)parameterInfo["default"],
            aliases != null ? aliases.ToArray() : null);
      }

      #endregion

      #region EsxCli helpers

      /// <summary>
      /// Collects the top-level namespaces: instance types starting with "vim.esxcli."
      /// (case-insensitive) are cut to their first three dotted parts. For each namespace, the
      /// first instance met decides its id. The result is keyed by the last part; for example,
      /// "vim.EsxCLI.network.nic" gives the namespace "vim.EsxCLI.network" under the key "network".
      /// </summary>
      private Dictionary<string, EsxCliElement> GetRootEsxCliNamespaces(string esxCliId)
      {
         var result = new Dictionary<string, EsxCliElement>();
         var mos = _dtmCache.GetEsxCliMoInstances(esxCliId);
            // get unique rootNamespace and their ids
         var rootNamespaces = new Dictionary<string, string>();
         foreach (var mo in mos.Values)
         {
            // The test ignores case, but the split keeps the original casing, so the namespace
            // type and the name reuse the instance's own casing.
            if (mo.Type.ToLower().StartsWith("vim.esxcli."))
            {
               var nsSplit = mo.Type.Split('.');
               var ns = String.Format("{0}.{1}.{2}", nsSplit[0], nsSplit[1], nsSplit[2]);
               if (!rootNamespaces.ContainsKey(ns))
               {
                  string nsId;
                  // When the instance id contains the namespace part, the id is cut just after it;
                  // for example, "x-network-nic" with part "network" gives "x-network".
                  if (mo.Id.Contains(nsSplit[2]))
                  {
                     nsId = mo.Id.Substring(0, mo.Id.IndexOf(nsSplit[2]) + nsSplit[2].Length);
                  }
                  else
                  {
                          // morId contains "-" or other character before the ns => remove everything after it
                     nsId = mo.Id.Substring(0, mo.Id.IndexOf(nsSplit[3]));
                     nsId = String.Format("{0}{1}", nsId, nsSplit[2]);
                  }
                  rootNamespaces[ns] = nsId;
               }               
            }
         }

         foreach (var rootNamespaceType in rootNamespaces.Keys)
         {
            string[] splitNs = rootNamespaceType.Split('.');
            string name = splitNs[splitNs.Length - 1];

            var entry = new EsxCliElementImpl(rootNamespaces[rootNamespaceType], name, rootNamespaceType, _client.ConnectionId, 
                                              DistinguishedName.AppendRdn(_client.ConnectionId, "EsxCli", esxCliId));
            // Add throws if two namespaces end in the same last part, for instance ones that
            // differ only in the casing of their first two parts.
            result.Add(name, entry);            
         }
         return result;
      }

      /// <summary>
      /// Maps each instance type to its id, where a later instance with the same type overwrites an
      /// earlier one. If parentType is itself an instance type, the parent is a leaf command set
      /// and null is returned. Otherwise every type starting with parentType becomes a child, named
      /// by the text after the parent and its dot.
      /// </summary>
      private Dictionary<string, EsxCliElement> GetEsxCliChildElements(string esxCliId, string parentType)
      {
         var mos = _dtmCache.GetEsxCliMoInstances(esxCliId);
         var consoleInstances = new Dictionary<string, string>();
         foreach (var mo in mos.Values)
         {
            consoleInstances[mo.Type] = mo.Id;
         }
         Dictionary<string, EsxCliElement> result;
         if (consoleInstances.ContainsKey(parentType))
         {
            result = null;
         }
         else
         {
            result = new Dictionary<string, EsxCliElement>();
            foreach (var type in consoleInstances.Keys)
            {
               if (type.StartsWith(parentType))
               {
                  // For example, parent "vim.EsxCLI.network" and type
                  // "vim.EsxCLI.network.nic.list" give the name "nic.list". The parent's length
                  // plus one skips the separating dot.
                  var name = type.Substring(parentType.Length + 1);
                  var entry = new EsxCliElementImpl(consoleInstances[type], name, type, _client.ConnectionId, 
                                                    DistinguishedName.AppendRdn(_client.ConnectionId, "EsxCli", esxCliId));
                  result.Add(name, entry);
               }
            }
         }
         return result;
      }

      #endregion

      #region SOAP

      /// <summary>
      /// Posts a hand-built SOAP envelope to the session's service URL, reusing its cookie
      /// container so the request runs under the existing login. It returns the whole response body
      /// as text. Transport and server errors are converted through the client's error service
      /// before they are rethrown.
      /// </summary>
      private string InvokeSoap(
         string moId,
         string wsdlName,
         string methodNameForInvoking,
         List<KeyValuePair<string, string>> parameters)
      {
         // The URL the session talks to, as for the internal API (ServerUri is "port@host", no address).
         var serverUrl = _client.ConnectivityService.ViNetClient.VimService.Url;
         var serverObject = (HttpWebRequest)WebRequest.Create(serverUrl);
         serverObject.ContentType = "text/xml; charset=utf-8";
         serverObject.Method = "POST";
         serverObject.Accept = "text/xml";
         serverObject.CookieContainer = _client.ConnectivityService.ViNetClient.VimService.CookieContainer;

         // The same configured timeout covers connecting and reading or writing, and the internal
         // executer path uses it too.
         var webRequestTimeout = SettingsManager.WebOperationTimeoutMs;

         serverObject.ReadWriteTimeout = webRequestTimeout;
         serverObject.Timeout = webRequestTimeout;

         // The quoted action names the same "vim25/5.0" version string that the executer path
         // passes to ExecuteSoap.
         serverObject.Headers.Add("SOAPAction", "\"urn:vim25/5.0\"");

         var requestMessageBody = FormatMethodInvokeSoapMessage(
            moId,
            wsdlName,
            methodNameForInvoking,
            parameters);

         var requestSoapbody = serverObject.GetRequestStream();
         // Saving writes the XML declaration and the envelope to the request stream; the stream is
         // closed before GetResponse is called.
         requestMessageBody.Save(requestSoapbody);
         requestSoapbody.Close();

         WebResponse serverObjectResponse;
         try
         {
            serverObjectResponse = serverObject.GetResponse();
         }
         catch (WebException ex)
         {
            // A WebException carries the server's fault body, so it is decoded first. The fault
            // types are looked up under the null-host dtm id, whichever dtm the call was for.
            Exception convertedEx = ConvertEsxCliFault(ex, DtmCacheImpl.GetDtmId(null));
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_InvokeSoap_ViError_WebException", convertedEx);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_InvokeSoap_ViError", ex);
         }

         var responseStream = serverObjectResponse.GetResponseStream();
         var reader = new StreamReader(responseStream);

         var result = reader.ReadToEnd();

         responseStream.Close();
         responseStream.Dispose();

         return result;
      }

      /// <summary>
      /// Builds the most informative exception for a failed SOAP call, always running the raw
      /// WebException through the error service. With no response it returns the original
      /// exception; with an empty stream it does the same. Otherwise it reads the body and looks
      /// for the esxcli fault detail.
      /// </summary>
      private Exception ConvertEsxCliFault(WebException ex, string dtmId)
      {
         Exception completeException = null;
         Exception webServiceEx = _client.ErrorService.ConvertRawServerException(
            "Client20_DynamicTypeManagerServiceImpl_ConvertEsxCliFault_WebException",
            ex);
         if (ex.Response == null)
         {
            return ex;
         }
         using (Stream stream = ex.Response.GetResponseStream())
         {
            if (stream != null)
            {
               StreamReader reader = new StreamReader(stream);
               string xmlMessage = reader.ReadToEnd();
               // Because the type name has no "[]", only the first "detail" element in the reply
               // is converted.
               object faultDetailObj = ParseXmlResponse(dtmId, xmlMessage, "VimEsxCLICLIFaultFault", "detail");
               if (faultDetailObj != null &&
                  faultDetailObj is Dictionary<string, object>)
               {
                  var faultElement = (Dictionary<string, object>)faultDetailObj;
                  if (faultElement.ContainsKey("VimEsxCLICLIFaultFault") &&
                     faultElement["VimEsxCLICLIFaultFault"] is Dictionary<string, object>)
                  {
                     var faultDetails = (Dictionary<string, object>)faultElement["VimEsxCLICLIFaultFault"];
                     if (faultDetails.ContainsKey("errMsg"))
                     {
                        var errorMsgs = new List<string>();
                        // errMsg comes back as an object array when the fault repeats it and as a
                        // single string otherwise. Either way the lines are joined with "\n", so
                        // ["a","b"] becomes "a\nb".
                        if (faultDetails["errMsg"] is Object[])
                        {
                           foreach (string s in (Object[])faultDetails["errMsg"])
                           {
                              errorMsgs.Add(s);
                           }
                        }
                        else
                        {
                           errorMsgs.Add((string)faultDetails["errMsg"]);
                        }
                        
                        var msg = String.Join("\n", errorMsgs.ToArray());

                        // The chain is kept as parsed message, then the raw fault XML, then the
                        // converted WebException, so each layer can still be reached through
                        // InnerException.
                        Exception rawEx = new Exception(xmlMessage, webServiceEx);
                        completeException = new Exception(msg, rawEx);
                     }
                  }
               }
               // Fallback when any check above fails: the exception's own message, a newline and
               // the raw reply text, wrapped around the converted exception.
               if (completeException == null)
               {
                  var completeMsg = String.Format(
                     "{0}:\n{1}",
                     ex.Message,
                     xmlMessage);
                  completeException = new Exception(completeMsg, webServiceEx);
               }
            }   
            else
            {
               completeException = ex;
            }
         }
         return completeException;
      }

      /// <summary>
      /// Converts one XML node recursively. A node with no child elements becomes its trimmed text,
      /// and a null node gives null. Any other node becomes a dictionary, shaped by the cached data
      /// type info for returnType when there is one, or else by grouping its child elements by
      /// name.
      /// </summary>
      private object ExtractPropertiesFromXmlNode(
         string dtmId,
         XmlNode node,
         string returnType)
      {
         object result = null;

         if (node != null)
         {
            // The first test catches plain text and empty elements (an empty "<x/>" gives ""). The
            // second catches a single text child whose escaped markup differs from its text, such
            // as "&amp;", which the first test misses.
            if (node.InnerText == node.InnerXml ||
               (node.ChildNodes != null &&
               node.ChildNodes.Count == 1 &&
               node.ChildNodes[0].Name == "#text"))
            {
               result = node.InnerText.Trim();
            }
            else
            {
               result = new Dictionary<string, object>();

               // Array brackets are stripped before the lookup, so "Foo[]" is looked up as "Foo".
               InternalVimApi.DynamicData typeInfo = _dtmCache.GetDtmTypeInfo(dtmId, returnType.Trim('[', ']'));
               if (typeInfo != null)
               {
                  if (((InternalVimApi.DynamicTypeMgrDataTypeInfo) typeInfo).property != null)
                  {
                     foreach (InternalVimApi.DynamicTypeMgrPropertyTypeInfo propertyInfo in
                        ((InternalVimApi.DynamicTypeMgrDataTypeInfo) typeInfo).property)
                     {
                        // Declared array properties gather every child element of that name, or
                        // null when there are none. Scalar properties take the first match or
                        // null. Every declared property gets an entry in the dictionary even when
                        // the XML lacks it.
                        if (propertyInfo.type.EndsWith("[]"))
                        {
                           var childrenNodes = GetChildNodes(node, propertyInfo.name);

                           if (childrenNodes != null)
                           {
                              var itemList = new List<object>(childrenNodes.Count);
                              foreach (XmlNode childNode in childrenNodes)
                              {
                                 itemList.Add(
                                    ExtractPropertiesFromXmlNode(dtmId, childNode, propertyInfo.type.Trim('[', ']')));
                              }

                              ((Dictionary<string, object>)result).Add(propertyInfo.name, itemList.ToArray());
                           }
                           else
                           {
                              ((Dictionary<string, object>)result).Add(propertyInfo.name, null);
                           }
                        }
                        else
                        {
                           var childNode = GetSingleChildNode(
                              node,
                              propertyInfo.name);
                           object value = null;
                           if (childNode != null)
                           {
                              value = ExtractPropertiesFromXmlNode(dtmId, childNode, propertyInfo.type);
                           }

                           ((Dictionary<string, object>)result).Add(propertyInfo.name, value);
                        }
                     }
                  }
               }
               else if(node.ChildNodes != null)
               {
                  // Without type info, the shape comes from the XML. Children that repeat become
                  // object arrays and single children become one value; each child's element name
                  // is used as the type name for the next lookup. For example,
                  // "<x><a>1</a><a>2</a><b>3</b></x>" gives a = ["1","2"] and b = "3".
                  var childGroups = new Dictionary<string, List<XmlNode>>();
                  foreach (XmlNode childNode in node.ChildNodes)
                  {
                     if(!childGroups.ContainsKey(childNode.Name))
                     {
                        childGroups[childNode.Name] = new List<XmlNode>();
                     }
                     childGroups[childNode.Name].Add(childNode);
                  }

                  foreach (string childName in childGroups.Keys)
                  {
                     if(childGroups[childName].Count > 1)
                     {
                        var itemList = new List<object>(childGroups[childName].Count);
                        foreach (XmlNode childNode in childGroups[childName])
                        {
                           itemList.Add(
                              ExtractPropertiesFromXmlNode(dtmId, childNode, childName));
                        }

                        ((Dictionary<string, object>)result).Add(childName, itemList.ToArray());
                     }
                     else
                     {
                        ((Dictionary<string, object>)result)[childName] = ExtractPropertiesFromXmlNode(
                           dtmId,
                           childGroups[childName][0],
                           childName);
                     }
                  }
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Builds the request document: an Envelope in the SOAP envelope namespace with soapenc, xsi
      /// and xsd declarations, and a Body holding the method element in "urn:vim25". Inside that
      /// come a "_this" element with the object id and a type attribute equal to the wsdlName, and
      /// then one element per parameter in the order given.
      /// </summary>
      private static XmlDocument FormatMethodInvokeSoapMessage(string moId,
                                                               string wsdlName,
                                                               string methodName,
                                                               List<KeyValuePair<string, string>> parameters)
      {
         XmlDocument requestMessageBody = new XmlDocument();

         XmlNode envelopeNode = requestMessageBody.CreateElement("soapenv:Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
         XmlAttribute soapencAttr = requestMessageBody.CreateAttribute("xmlns:soapenc");
         soapencAttr.Value = "http://schemas.xmlsoap.org/soap/envelope/encoding/";
         envelopeNode.Attributes.Append(soapencAttr);

         XmlAttribute xsiAttr = requestMessageBody.CreateAttribute("xmlns:xsi");
         xsiAttr.Value = "http://www.w3.org/2001/XMLSchema-instance";
         envelopeNode.Attributes.Append(xsiAttr);

         XmlAttribute xsdAttr = requestMessageBody.CreateAttribute("xmlns:xsd");
         xsdAttr.Value = "http://www.w3.org/2001/XMLSchema";
         envelopeNode.Attributes.Append(xsdAttr);

         XmlNode soapBodyNode = requestMessageBody.CreateElement("soapenv:Body", envelopeNode.NamespaceURI);
         envelopeNode.AppendChild(soapBodyNode);

         XmlNode methodNode = requestMessageBody.CreateElement(methodName, "urn:vim25");
         XmlNode thisNode = requestMessageBody.CreateElement("_this", methodNode.NamespaceURI);
         XmlAttribute thisTypeAttr = requestMessageBody.CreateAttribute("type");
         thisTypeAttr.Value = wsdlName;
         thisNode.Attributes.Append(thisTypeAttr);
         thisNode.InnerText = moId;
         methodNode.AppendChild(thisNode);

         if (parameters != null)
         {
            foreach (KeyValuePair<string, string> arg in parameters)
            {
               // Repeated keys become repeated sibling elements. A null value leaves the element
               // empty, and InnerText stores values as text, so any markup characters are escaped.
               XmlNode paramNode = requestMessageBody.CreateElement(arg.Key, methodNode.NamespaceURI);
               if (arg.Value != null)
               {
                  paramNode.InnerText = arg.Value;
               }
               methodNode.AppendChild(paramNode);
            }
         }

         soapBodyNode.AppendChild(methodNode);

         // The declaration is appended before the envelope because XmlDocument only accepts a
         // declaration as its first node.
         var declarationNode = requestMessageBody.CreateXmlDeclaration("1.0", "utf-8", null);
         requestMessageBody.AppendChild(declarationNode);
         requestMessageBody.AppendChild(envelopeNode);

         return requestMessageBody;
      }

      /// <summary>
      /// A "void" return type gives null without parsing. Otherwise each element named
      /// expectedElementName, at any depth, is converted with the element type. Array return types
      /// give an object array, possibly empty; scalar ones give the first converted element or
      /// null.
      /// </summary>
      private object ParseXmlResponse(
         string dtmId, 
         string soapResponse, 
         string returnType, 
         string expectedElementName)
      {
         object procedureResult = null;
         if (returnType != "void")
         {
            // With XmlResolver set to null, no external entities or DTDs are fetched while the
            // reply is parsed.
            var xmlNode = new XmlDocument {XmlResolver = null, InnerXml = soapResponse};

            var nodes = xmlNode.GetElementsByTagName(expectedElementName);
            var isArray = returnType.EndsWith("[]");
            if (nodes != null)
            {
               var itemList = new List<object>();
               foreach (XmlNode childNode in nodes)
               {
                  itemList.Add(
                     ExtractPropertiesFromXmlNode(
                        dtmId,
                        childNode,
                        returnType.Trim('[', ']')));
               }
               if(isArray)
               {
                  procedureResult = itemList.ToArray();
               }
               else
               {
                  procedureResult = itemList.Count > 0 ? itemList[0] : null;
               }               
            }
         }

         return procedureResult;
      }

      /// <summary>
      /// Builds a SoapException from an executer fault, using the object id as the actor. When the
      /// detail XML has a wrapping element, the first attribute whose name ends in "type" supplies
      /// the sub-code and the wrapper's first child supplies the message. For example, a wrapper
      /// typed "F" with a first child whose text is "m" gives sub-code F and message m.
      /// </summary>
      private static SoapException ParseVimFault(InternalVimApi.ReflectManagedMethodExecuterSoapFault fault,
                                                 string actor)
      {
         var faultMessage = fault.faultMsg;
         XmlQualifiedName subCode = null;

         XmlNode detail = null;
         if (!string.IsNullOrEmpty(fault.faultDetail))
         {
            var faultDetail = new XmlDocument {XmlResolver = null};
            // Without detail text, the executer's own faultMsg is kept, and the sub-code and
            // detail stay null.
            faultDetail.LoadXml(fault.faultDetail);
            detail = faultDetail.DocumentElement;
            if (detail != null)
            {
               var vimFaultWrappingElement   = detail.FirstChild;
               if (vimFaultWrappingElement != null)
               {
                  //extracting the fault type
                  foreach(XmlAttribute attribute in vimFaultWrappingElement.Attributes)
                  {
                     if (attribute.Name.EndsWith("type"))
                     {
                        subCode = new XmlQualifiedName(attribute.Value);
                        break;
                     }
                  }

                  //extracting the actual fault message
                  var faultMessageNode = vimFaultWrappingElement.FirstChild;
                  if (faultMessageNode != null)
                  {
                     faultMessage = faultMessageNode.InnerText;
                  }
               }
            }
         }

         var soapFault = new SoapException(faultMessage, subCode, actor, detail);
         return soapFault;
      }

      #endregion

      #region helpers

      /// <summary>
      /// Flattens an object into a dictionary of its public properties by reflection. Generic
      /// types, strings, and arrays of those are copied as they are. Other arrays become arrays of
      /// dictionaries, one per item, and any other property is flattened recursively. A null object
      /// gives null, which also ends the recursion.
      /// </summary>
      private static Dictionary<string, object> ExtractProperties(object obj)
      {
         Dictionary<string, object> result = null;
         if (obj != null)
         {
            result = new Dictionary<string, object>();
            foreach (PropertyInfo field in obj.GetType().GetProperties())
            {
               object childProperty;
               if (field.PropertyType.IsGenericType ||
                  field.PropertyType == typeof(string) ||
                  (field.PropertyType.IsArray && 
                   (field.PropertyType.GetElementType().IsGenericType || field.PropertyType.GetElementType() == typeof(string))))
               {
                  childProperty = field.GetValue(obj, null);
               }
               else if(field.PropertyType.IsArray)
               {
                  var arrayItemList = new List<Dictionary<string, object>>();
                  var propertyChildObj = field.GetValue(obj, null);
                  if (propertyChildObj != null)
                  {
                     foreach (var childArrayItem in (IEnumerable)propertyChildObj)
                     {
                        arrayItemList.Add(ExtractProperties(childArrayItem));
                     }
                     childProperty = arrayItemList.ToArray();
                  }
                  else
                  {
                     childProperty = null;
                  }
               }
               else
               {
                  childProperty = ExtractProperties(field.GetValue(obj, null));
               }
               result.Add(field.Name, childProperty);
            }
         }
         return result;
      }

      /// <summary>
      /// Unknown object ids throw DynamicManagedObjectNotFoundException with the resource message
      /// formatted with the id. Known ids return the cached type info for the instance's Type.
      /// </summary>
      private InternalVimApi.DynamicData GetMoTypeInfo(string dtmId, string moId)
      {
         var mos = _dtmCache.GetDtmMoInstances(dtmId);
         MoInstanceDescriptorImpl moInstance;
         if (!mos.TryGetValue(moId, out moInstance))
         {
            throw new DynamicManagedObjectNotFoundException(
               moId,
               "Client20_DynamicTypeManagerServiceImpl_GetMoTypeInfo_ObjectNotFound",
               string.Format(Resources.Strings.Client20_DynamicTypeManagerServiceImpl_GetMoTypeInfo_ObjectNotFound, moId),
               ErrorCategory.ObjectNotFound,
               VimExceptionSeverity.Error,
               null,
               null,
               null,
               null);
         }
         return _dtmCache.GetDtmTypeInfo(dtmId, moInstance.Type);
      }

      /// <summary>
      /// Drops the wsdlName when the name starts with it; for example, wsdlName "Foo" and name
      /// "FooGet" give "Get", and "Get" stays "Get". Replace removes every occurrence, not only the
      /// leading one.
      /// </summary>
      private static string GetMethodNameAsDefined(string moWsdlName, string methodName)
      {
         var result = methodName;
         if (methodName.StartsWith(moWsdlName))
         {
            result = methodName.Replace(moWsdlName, "");
         }
         return result;
      }
      
      /// <summary>
      /// The reverse of the method above: "Get" becomes "FooGet" for wsdlName "Foo", while "FooGet"
      /// is left as is.
      /// </summary>
      private static string GetMethodNameForInvoking(string moWsdlName, string methodName)
      {
         var result = methodName;
         if (!methodName.StartsWith(moWsdlName))
         {
            result = moWsdlName + methodName;
         }
         return result;
      }

      /// <summary>
      /// Returns the first method whose declared name matches exactly, or null when the type is
      /// null, has no methods, or has no match.
      /// </summary>
      private static InternalVimApi.DynamicTypeMgrMethodTypeInfo GetMethodInfo(
         InternalVimApi.DynamicTypeMgrManagedTypeInfo typeInfo,
         string methodNameAsDefined)
      {
         InternalVimApi.DynamicTypeMgrMethodTypeInfo result = null;
         if (typeInfo != null && typeInfo.method != null)
         {
            foreach (var method in typeInfo.method)
            {
               if (method.name == methodNameAsDefined)
               {
                  result = method;
                  break;
               }
            }
         }
         return result;
      }

      /// <summary>
      /// Checks only direct children and returns the first whose qualified name matches, or null.
      /// </summary>
      private static XmlNode GetSingleChildNode(XmlNode parent, string nodeName)
      {
         XmlNode result = null;
         foreach (XmlNode child in parent.ChildNodes)
         {
            if (child.Name == nodeName)
            {
               result = child;
               break;
            }
         }
         return result;
      }

      /// <summary>
      /// Returns null rather than an empty list when nothing matches; ExtractPropertiesFromXmlNode
      /// relies on that to record a null array property.
      /// </summary>
      private static List<XmlNode> GetChildNodes(XmlNode parent, string nodeName)
      {
         var resultList = new List<XmlNode>();
         foreach (XmlNode child in parent.ChildNodes)
         {
            if (child.Name == nodeName)
            {
               resultList.Add(child);
            }
         }
         if (resultList.Count <= 0)
         {
            return null;
         }
         return resultList;
      }

      /// <summary>
      /// Puts the caller's arguments in the order of the method's declared parameters and
      /// serializes each one. Any argument whose name is not declared causes an invalid-argument
      /// exception that lists the leftover names joined by ", ", for example "x, y". When the
      /// method declares no parameters, any argument passed counts as leftover.
      /// </summary>
      private List<KeyValuePair<string, string>> SortParameters(
         IDictionary parameters,
         InternalVimApi.DynamicTypeMgrMethodTypeInfo methodInfo)
      {
         var sortedParams = new List<KeyValuePair<string, string>>();

         // add the params in the correct order, as types
         if (methodInfo.paramTypeInfo != null && parameters != null)
         {
            foreach (InternalVimApi.DynamicTypeMgrParamTypeInfo paramInfo in methodInfo.paramTypeInfo)
            {
               if (parameters.Contains(paramInfo.name))
               {
                  AddParameterToOrderedList(
                     parameters[paramInfo.name],
                     paramInfo.name,
                     sortedParams);
                  // Matched entries are removed from the caller's dictionary so that only unknown
                  // names remain for the check below; the dictionary passed in is changed by this
                  // call.
                  parameters.Remove(paramInfo.name);
               }
            }
         }

         if(parameters != null && parameters.Count > 0)
         {
            var extraParams = new List<string>();
            foreach (var param in parameters.Keys)
            {
               extraParams.Add((string)param);
            }

            throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
               "Client20_DynamicTypeManagerServiceImpl_SortParameters_UnexpectedParameters",
               ErrorCategory.InvalidArgument,
               parameters,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService, 
               _client.ConnectionId, 
               new object[] {String.Join(", ", extraParams.ToArray())});            
         }

         return sortedParams;
      }

      /// <summary>
      /// Arrays are expanded into one entry per item under the same name; for example, "ip" with
      /// {1,2} gives ("ip","1") and ("ip","2"). Nested arrays are expanded recursively. An XmlNode
      /// contributes its children as separate entries, and any other value becomes one entry.
      /// </summary>
      private static void AddParameterToOrderedList(
         object parameter,
         string name,
         ICollection<KeyValuePair<string, string>> orderedParameters)
      {
         if (parameter is Array)
         {
            AddParameterToOrderedList((Array)parameter, name, orderedParameters);
         }
         else if (parameter is XmlNode)
         {
            AddParameterToOrderedList((XmlNode)parameter, orderedParameters);
         }
         else
         {
            orderedParameters.Add(CreateParameter(parameter, name));
         }
      }

      private static void AddParameterToOrderedList(
         Array parameters,
         string name,
         ICollection<KeyValuePair<string, string>> orderedParameters)
      {
         foreach (var parameter in parameters)
         {
            AddParameterToOrderedList(parameter, name, orderedParameters);
         }
      }

      /// <summary>
      /// The parameter's own name is not used here: each child node becomes an entry named after
      /// that child.
      /// </summary>
      private static void AddParameterToOrderedList(
         XmlNode xmlDocument,
         ICollection<KeyValuePair<string, string>> orderedParameters)
      {
         foreach (XmlNode node in xmlDocument.ChildNodes)
         {
            orderedParameters.Add(CreateParameter(node));
         }
      }

      private static KeyValuePair<string, string> CreateParameter(XmlNode node)
      {
         var nodeValue = CreateNodeParametersValue(node);

         var result = new KeyValuePair<string, string>(node.Name, nodeValue);
         return result;
      }

      /// <summary>
      /// With several children, it concatenates each child wrapped in its own element, recursively,
      /// so "&lt;p&gt;&lt;a&gt;1&lt;/a&gt;&lt;b&gt;2&lt;/b&gt;&lt;/p&gt;" gives
      /// "&lt;a&gt;1&lt;/a&gt;&lt;b&gt;2&lt;/b&gt;". With one child it uses that child's Value,
      /// which is the text for a text node, and with none it uses the node's own Value.
      /// </summary>
      private static string CreateNodeParametersValue(XmlNode xmlRoot)
      {
         var paramValueBuilder = new StringBuilder();

         if (xmlRoot.ChildNodes.Count > 1)
         {
            foreach (XmlNode innerNode in xmlRoot.ChildNodes)
            {
               var innerNodeValue = CreateNodeParametersValue(innerNode);
               paramValueBuilder.AppendFormat(XML_ELEMENT_FORMAT, innerNode.Name, innerNodeValue);
            }
         }
         else if (xmlRoot.ChildNodes.Count > 0)
         {
               paramValueBuilder.Append(xmlRoot.ChildNodes[0].Value); 
         }
         else
         {
            paramValueBuilder.Append(xmlRoot.Value);
         }

         return paramValueBuilder.ToString();
      }


      private static KeyValuePair<string, string> CreateParameter(object parameter, string name)
      {
         var paramValue = SerializeParameter(parameter);
         return new KeyValuePair<string, string>(name, paramValue);
      }

      /// <summary>
      /// A null argument is sent as an empty string; everything else uses its ToString result.
      /// </summary>
      private static string SerializeParameter(object parameter)
      {
         var paramValue = "";
         if (parameter != null) 
         {
            paramValue = parameter.ToString();
         }
         return paramValue;
      }

      /// <summary>
      /// Invokes operation via the internal API
      /// </summary>
      private InternalVimApi.ReflectManagedMethodExecuterSoapResult InvokeOperation(
         InternalVimApi.ManagedObjectReference mmeMoRef,
         string objectId,
         string methodNameForInvoking,
         List<KeyValuePair<string, string>> parameters)
      {
         // The internal service and its content are fetched from the connectivity service on each
         // call, and the configured web timeout is applied before the request is sent.
         InternalVimApi.InternalvimService intService;
         InternalVimApi.InternalServiceInstanceContent intSiContent;
         _client.ConnectivityService.GetInternalVimService50(
            out intService,
            out intSiContent);

         var webRequestTimeout = SettingsManager.WebOperationTimeoutMs;
         intService.Timeout = webRequestTimeout;

         List<InternalVimApi.ReflectManagedMethodExecuterSoapArgument> methodParams = null;
         if (parameters != null)
         {
            methodParams = new List<InternalVimApi.ReflectManagedMethodExecuterSoapArgument>();
            // Entries with the same key are merged into one argument whose val holds each value as
            // its own "urn:vim25" element. For example, ("ip","1") and ("ip","2") give one
            // argument containing two ip elements. The values are inserted into that markup
            // exactly as they are.
            foreach (var parameter in parameters)
            {
               var methodParam = methodParams.Find(
                  delegate(InternalVimApi.ReflectManagedMethodExecuterSoapArgument soapArgument)
                     {
                        return soapArgument.name == parameter.Key;
                     });
               if (methodParam == null)
               {
                  methodParam = new InternalVimApi.ReflectManagedMethodExecuterSoapArgument
                                   {
                                      name = parameter.Key,
                                      val =
                                         String.Format(
                                            "<{0} xmlns=\"urn:vim25\">{1}</{0}>", parameter.Key, parameter.Value)
                                   };
                  methodParams.Add(methodParam);
               }
               else
               {
                  methodParam.val += String.Format(
                     "<{0} xmlns=\"urn:vim25\">{1}</{0}>",
                     parameter.Key,
                     parameter.Value);
               }
            }
         }

         InternalVimApi.ReflectManagedMethodExecuterSoapResult resultSoap;
         try
         {
            // The "vim25/5.0" version string matches the SOAPAction of the direct path. Any
            // exception from the call is converted by the error service before it is rethrown.
            resultSoap = intService.ExecuteSoap(
               mmeMoRef,
               objectId,
               "vim25/5.0",
               methodNameForInvoking,
               methodParams != null ? methodParams.ToArray() : null);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_DynamicTypeManagerServiceImpl_InvokeOperation_VC_ViError", ex);
         }

         return resultSoap;
      }

      #endregion
   }
}
