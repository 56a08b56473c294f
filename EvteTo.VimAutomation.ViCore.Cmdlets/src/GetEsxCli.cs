/*
 * Implements Get-EsxCli. It maps the VMHost argument to host interop objects, chooses which
 * connections to use, and through the ParallelConnectionExecutor members creates one
 * GetEsxCliWorker per connection. Each worker asks DynamicTypeManagerService for an EsxCli object
 * per host. It turns that object into a PSObject tree, where dotted element paths become nested
 * properties and element methods are attached as extension methods. Worker output reaches the
 * pipeline through the cmdlet's WriteOutput; the cmdlet's own DoWork only throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using ObjectCustomizationUtil = EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization.ObjectCustomizationUtil;
using ObnArgumentTransformationAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute;
using ViParameterAttribute = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute;
using ParallelConnectionExecutor = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsCommon.Get, "EsxCli", 
      ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
   public class GetEsxCli : BaseCmdlet, ParallelConnectionExecutor
   {
      #region fields

      /// <summary>
      /// Starts as the DefaultVmHostValue sentinel; GetEsxConnectionList skips it through
      /// ParameterBinder.IsDefaultValue.
      /// </summary>
      private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

      /// <summary>
      /// Stays null when Server is not bound, which makes ConnectionListFromParameter fall back to
      /// the default connections.
      /// </summary>
      private VIServer[] _server;

      #endregion

      #region properties
      
      /// <summary>
      /// VMHost object where esxcli should be executed
      /// </summary>
      [VmHostContextParameter]
      [Parameter(ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VMHost), Critical=true)]
      [ViParameter(Mandatory = true)]
      [ProviderContext(SearchUp = true)]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }
      
      /// <summary>
      /// VIServer objects corresponding to the connections on which the cmdlet runs.
      /// </summary>
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [Parameter(ValueFromPipeline = true, Position = 0)]
      public VIServer[] Server 
      { 
			get 
			{ 
				return _server; 
			} 
			set 
			{ 
				_server = value; 
			} 
		}
      #endregion

      protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
          // The hosts become the managed objects that are split across connections and handed to
          // the workers.
          moList = MoHelper.ConvertToVersion<VMHostInterop>(_vmHost).ToArray();
          parameterName = "VMHost";
          isServerParameterObnOnly = false;
      }
      

      /// <summary>
      /// Null: the cmdlet declares no affected object types.
      /// </summary>
      protected override Type[] AffectedObjectTypes
      {
          get { return null; }
      }

      /// <summary>
      /// Overrides ParallelConnectionExecutor.ConnectionListFromParameter so that
      /// the default connections are used when no server is specified.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            if (_server == null) {
               return GetEsxConnectionList();
            }
            // An explicit Server argument keeps the base class connection selection.
            return base.ConnectionListFromParameter;
         }
      }

      /// <summary>
      /// Unsupported. See GetEsxCliWorker implementation.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetEsxCliWorker class");
      }

      /// <summary>
      /// Return connection list composed of the default connections of the matching API type.
      /// </summary>
      /// <returns>A list with the matching connections, or null if there are none.</returns>
      private List<VIConnection> GetEsxConnectionList()
      {
         VIServerInterop[] connections = SessionStateManager.GetDefaultVISeversFromPSVariable(this.SessionState);
         List<VIConnection> retVal = new List<VIConnection>();

         if (connections != null)
         {
            foreach (VIServerInterop viServerInterop in connections)
            {
               // A host object given from another default connection keeps its own connection.
               if (viServerInterop.Client.ConnectivityService.GetApiInfo().ApiType == ApiType.VirtualCenter ||
                   _vmHost != null && _vmHost.Any(host => !ParameterBinder.IsDefaultValue(host) && !(host is Sdk.Interop.V1.StringWrapper) &&
                      EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.GetConnectionDn(host.Uid) == viServerInterop.Id))
               {
                  retVal.Add(viServerInterop);
               }
            }
         }

         // Returns null rather than an empty list when no default connection matches.
         return retVal.Count > 0 ? retVal : null;
      }

      #region ParallelConnectionExecutor Members

      public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         // One worker is created per connection id, with the host list downcast to the ViCore
         // interop type the worker iterates over.
         return new GetEsxCliWorker(
            outputSink, 
            connectionId, 
            CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList));
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
      
      #endregion
   }


   public class GetEsxCliWorker : CmdletWorker
   {
      public GetEsxCliWorker(ThreadSafeList outputSink,
                             string connectionId,
                             List<VIObjectCoreInterop> moList) : 
         base(outputSink, connectionId, moList)
      { }
      

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // The service is resolved for this worker's own Client, so each host is queried through
         // the connection it belongs to.
         DynamicTypeManagerService dtmService =
            (DynamicTypeManagerService)ViCoreServiceFactory.ViCoreService.GetClientService(
               Client, typeof (DynamicTypeManagerService));

         // The cast expects every item to be a VMHostInterop, as produced by
         // GetMoListFromCmdletParameter.
         foreach (VMHostInterop vmHost in moList)
         {
            EsxCli esxCli = dtmService.GetEsxCli(vmHost);
            WriteOutput(WrapObject(esxCli, Client));
         }
         // We don't return task list, because the base class does not know how to handle
         // cmdlets that write a single object for multiple incoming moList items.
         return null;
      }

      #region local helpers

      /// <summary>
      /// Recursive: each child element is wrapped first, then attached as a property under its
      /// path. The method returns a PSObject when properties or methods were added, otherwise the
      /// unchanged input object.
      /// </summary>
      private static object WrapObject(object obj, VIAutomation client)
      {
         PSObject psObj = null;
         DynamicTypeManagerService dtmService =
            (DynamicTypeManagerService)ViCoreServiceFactory.ViCoreService.GetClientService(
               client, typeof(DynamicTypeManagerService));

         Dictionary<string, EsxCliElement> childElements = dtmService.GetEsxCliElements(obj);
         if (childElements != null && childElements.Count > 0)
         {
            Dictionary<string, object> cliExtensionProps = new Dictionary<string, object>();
            foreach (string path in childElements.Keys)
            {
               // For the path "a.b.c", firstElement is "a" and "b.c" goes to WrapComplexElement
               // together with the wrapped child. The existing "a" object is passed in if there is
               // one, so a later "a.d" shares it. A leading dot (index 0) or no dot (-1) both take
               // the else branch.
               int firstElementTerminatorIndex = path.IndexOf('.');
               if (firstElementTerminatorIndex > 0)
               {
                  string firstElement = path.Substring(0, firstElementTerminatorIndex);
                  cliExtensionProps[firstElement] = WrapComplexElement(
                     path.Substring(firstElementTerminatorIndex + 1), WrapObject(childElements[path], client),
                     cliExtensionProps.ContainsKey(firstElement) ? (PSObject)cliExtensionProps[firstElement] : null, obj as EsxCliElement, firstElement);
               }
               else
               {
                  // Dictionary.Add throws ArgumentException if the same name is already present,
                  // for instance set earlier by a dotted path with this first segment.
                  cliExtensionProps.Add(path, WrapObject(childElements[path], client));   
               }
            }
            psObj = ObjectCustomizationUtil.ExtendObject(obj, cliExtensionProps);
         }

         List<Sdk.Util10Ps.ObjectCustomization.MethodInfo> methInfo;
         // Only EsxCliElement inputs can get methods; each method info becomes an
         // EsxCliExtensionMethod bound to that element.
         if (obj is EsxCliElement &&
             (methInfo = dtmService.GetEsxCliElementMethodInfo((EsxCliElement) obj)) != null &&
             methInfo.Count > 0)
         {
            if (psObj == null)
            {
               // A plain wrapper is created when no properties were added, so methods can still be
               // attached.
               psObj = new PSObject(obj);
            }

            foreach (Sdk.Util10Ps.ObjectCustomization.MethodInfo methodInfo in methInfo)
            {
               psObj.Methods.Add(new EsxCliExtensionMethod((VIObjectCoreInterop) obj, methodInfo));
            }
         }

         return psObj ?? obj;
      }

      // Creates an intermediary ESX CLI element that holds the nested elements under the given path
      // and exposes a help method for them.
      private static object WrapComplexElement(string elementName, object value, PSObject parent, EsxCliElement parentElement, string firstElement)
      {
         // At a new level the path has no element of its own, so a placeholder typed
         // "DummyEsxCliElement" stands in. It exposes only a help method, and only when the top
         // object is an EsxCliElement.
         if (parent == null)
         {
            parent = new PSObject(new object());
            parent.TypeNames.Insert(0, "DummyEsxCliElement");
            // Only the help method of intermediary elements is exposed.
            if (parentElement != null)
            {
               parent.Methods.Add(CreateProxyHelpMethod(parentElement, firstElement));
            }
         }

         int complexElementTerminatorIndex = elementName.IndexOf('.');

         object returnValue;
         if (complexElementTerminatorIndex > 0)
         {
            string firstName = elementName.Substring(0, complexElementTerminatorIndex);
            string restPath = elementName.Substring(complexElementTerminatorIndex + 1);
            // An existing child is reused so sibling paths share one intermediary instead of
            // overwriting each other.
            if (parent.Properties.Match(firstName).Count > 0)
            {
               // firstElement grows by one segment per level, "a" then "a.b", and that prefix is
               // what the help filter matches on.
               WrapComplexElement(restPath, value, (PSObject) parent.Properties[firstName].Value, parentElement,
                                  string.Format("{0}.{1}", firstElement, firstName));
               returnValue = parent;
            }
            else
            {
               Dictionary<string, object> cliExtensionProps = new Dictionary<string, object>();
               cliExtensionProps[firstName] = WrapComplexElement(restPath, value, null, parentElement,
                                                                 string.Format("{0}.{1}", firstElement, firstName));
               returnValue = ObjectCustomizationUtil.ExtendObject(parent, cliExtensionProps);
            }
         }
         else
         {
            Dictionary<string, object> cliExtensionProps = new Dictionary<string, object>();
            // The last segment carries the already wrapped element as its property value.
            cliExtensionProps[elementName] = value;
            returnValue = ObjectCustomizationUtil.ExtendObject(parent, cliExtensionProps);
         }

         return returnValue;
      }

      /// <summary>
      /// The help method asks the real element for help, then trims the result to what belongs
      /// under the intermediary path.
      /// </summary>
      private static Sdk.Util10Ps.ObjectCustomization.ExtensionMethod CreateProxyHelpMethod(EsxCliElement element, string childElement)
      {
         Sdk.Util10Ps.ObjectCustomization.MethodInfo helpMethodInfo =
            new Sdk.Util10Ps.ObjectCustomization.SimpleMethodInfo(
               "help", null, null, delegate(object o, object[] parameters)
                                      {
                                         EsxCliHelp elemHelp = element.help();
                                         // Remove the Method list, since it's not applicable for this element.
                                         if (elemHelp.Method != null)
                                         {
                                            // The intermediary has no methods of its own, so the
                                            // method list from the element's help is emptied.
                                            elemHelp.Method.Clear();
                                         }
                                         // Remove Child-Element help that doesn't belong to this element
                                         if (elemHelp.ChildElement != null)
                                         {
                                            // With element FullName "x" and childElement "a.b",
                                            // only child help entries whose FullDisplayName starts
                                            // with "x.a.b" are kept.
                                            string parentName = string.Format("{0}.{1}", element.FullName, childElement);
                                            elemHelp.ChildElement.RemoveAll(delegate(EsxCliHelp obj)
                                                                               {
                                                                                  return !obj.FullDisplayName.StartsWith(parentName);
                                                                               });
                                         }
                                         return elemHelp;
                                      });
         return new Sdk.Util10Ps.ObjectCustomization.ExtensionMethod(element, helpMethodInfo);
      }

      #endregion
   }
}
