/*
 * Resolves each view passed to the cmdlet to an object on a matching server connection and hands
 * the results to a per-connection worker. For every view, the session user of the view's own
 * client is looked up. Host, port and that user name pick a connection id, which is cached per
 * VimClient for the call. If no client exists for that id, a new client of the view's API version
 * is built and connected with the SOAP session cookie taken from the view's client. Each resolved
 * view becomes an identifier string under the connection id. CreateWorker passes these identifiers
 * and any MORef values on to GetVIObjectByVIViewCommandWorker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Reflection;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using UserSession = EvteTo.Vim.UserSession;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.DotNetInterop
{
   /// <summary>
   /// The view parameter set is the default, so Server can only be bound together with MORef.
   /// </summary>
   [Cmdlet(VerbsCommon.Get, "VIObjectByVIView", DefaultParameterSetName = GET_BY_VIVIEW_PARAM_SET)]
   public class GetVIObjectByVIViewCommand : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
   {
      #region Constants

      private const string GET_BY_MOREF_PARAM_SET = "GetByMoRef";
      private const string GET_BY_VIVIEW_PARAM_SET = "GetByVIVIew";

      #endregion

      #region Cmdlet Parameters and Properties

      [Parameter(ParameterSetName = GET_BY_MOREF_PARAM_SET)]
      [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
      public VIServer[] Server { get; set; }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get { return GetConnectionListFromParameter(Server); }
      }

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ParameterSetName = GET_BY_MOREF_PARAM_SET)]
      [ValidateNotNullOrEmpty]
      [MoRefTransformation]
      public ManagedObjectReference[] MORef
      {
         get { return _moRef; }
         set { _moRef = value; }
      }

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ParameterSetName = GET_BY_VIVIEW_PARAM_SET)]
      [ValidateNotNullOrEmpty]
      public ViewBase[] VIView
      {
         get { return _viView; }
         set { _viView = value; }
      }

      private ManagedObjectReference[] _moRef;
      private ViewBase[] _viView;

      #endregion

      protected override Type[] AffectedObjectTypes
      { 
         get { return null; }
      }

      private const string SESSION_COOKIE_NAME = "evteto_soap_session";
      /// <summary>
      /// Only the VIView set fills the list here. With MORef bound, moList comes back null and the
      /// references reach the worker through CreateWorker instead. Views whose client cannot be
      /// resolved are skipped; the helper methods have already written their errors.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
         var objectList = new List<VIObjectCoreInterop>();
         parameterName = "";
         if (VIView!=null)
         {
            parameterName = "VIView";
            // Caches one connection id per VimClient, so the session lookup runs once per client
            // for the whole view array.
            var viewConnectionIDList = new Dictionary<VimClient, String>();
            foreach (ViewBase v in VIView)
            {
               var targetClient = GetClientByVIView(v,viewConnectionIDList);
               if (targetClient != null)
               {
                  // Example: MoRef Type "VirtualMachine" and Value "vm-42" give
                  // "VirtualMachine-vm-42", which is appended as the OID component under the
                  // client's connection id.
                  string objId = v.MoRef.Type + "-" + v.MoRef.Value;
                  string obn = DistinguishedName.AppendRdn(targetClient.ConnectionId, MiscConstants.NamingAttributes.OID, objId);
                  objectList.Add(new ViCore.Util10.DispatchableUidWrapper(obn));
               }
            }
         }
         
         // An empty result is reported as null rather than an empty array.
         if (objectList.Count!=0)
         { 
            moList = objectList.ToArray();
         }
         else
         { 
            moList = null;
         }
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Always throws, so any call into it fails; the per-connection work is done by the worker
      /// that CreateWorker returns.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         throw new NotImplementedException("The cmdlet logic is implemented in GetVIObjectByVIViewCommandWorker class");
      }

      #region private methods
      /// <summary>
      /// Reads the cookies stored for the client's service URL and returns the value of the first
      /// one whose name matches SESSION_COOKIE_NAME exactly (case-sensitive). Returns null when no
      /// such cookie exists.
      /// </summary>
      private static string GetSoapSessionKey(ViewBase view)
      {
         CookieCollection cookies = view.Client.VimService.CookieContainer.GetCookies(new Uri(view.Client.ServiceUrl));
         String sessionKey = null;
         if (cookies != null)
         { 
            foreach (Cookie c in cookies)
            {
               if (c.Name.Equals(SESSION_COOKIE_NAME))
               { 
                  sessionKey = c.Value;
                  break;
               }
            }
         }
         return sessionKey;
      }

      /// <summary>
      /// Picks the client class registered for the parsed API version and falls back to the least
      /// client type when none matches. The chosen type must have a public parameterless
      /// constructor, because it is created through reflection with no arguments.
      /// </summary>
      private static VIAutomation CreateClient(String apiVersion)
      {
         ApiInfo apiInfo = new ApiInfo();
         apiInfo.ApiVersion = CommonUtil.ParseViApiVersion(apiVersion);
         // Determine the client class type.
         var type = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientType(apiInfo.ApiVersion);
         if (type == null)
         {
            type = ViCoreServiceFactory.ViCoreService.ClientManager.GetLeastClientType();
         }
         // Create a new IViAutomation instance.
         ConstructorInfo ctor = type.GetConstructor(new Type[] { });
         return (VIAutomation)ctor.Invoke(new object[] { });
      }

      /// <summary>
      /// The order is: cached connection id, otherwise the session lookup, then an existing client
      /// by id, otherwise a newly created one. Returns null when no connection id could be found.
      /// </summary>
      private VIAutomation GetClientByVIView(ViewBase view, IDictionary<VimClient, String> viewConnectionIdList)
      {
         VIAutomation targetClient = null;
         string targetConnectionId = null;
         var serverUri = new Uri(view.Client.ServiceUrl);
         
         if (viewConnectionIdList.ContainsKey(view.Client))
         {
            targetConnectionId = viewConnectionIdList[view.Client];
         }
         else
         { 
            // A connection id is cached only when a session is found. A later view on the same
            // client therefore repeats the lookup and writes its error again.
            var sessionSource = GetUserSessionByVIView(view);
            if (sessionSource != null)
            {
               targetConnectionId = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientConnectionId(serverUri.Host, serverUri.Port, sessionSource.UserName);
               // Cannot collide, because the ContainsKey check above ruled out an existing entry.
               viewConnectionIdList.Add(view.Client, targetConnectionId);
            }
         }

         if (!String.IsNullOrEmpty(targetConnectionId))
         {
            targetClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(targetConnectionId);
            if (targetClient == null)
            { 
               targetClient = CreateClientFromView(view, serverUri);
            }
         }
         
         return targetClient;
      }

      /// <summary>
      /// The new client is returned in both branches. The connect and the addition to the default
      /// servers variable happen only when a session cookie is found; otherwise only an
      /// authentication error is written.
      /// </summary>
      private VIAutomation CreateClientFromView(ViewBase view, Uri serverUri)
      {
         VIAutomation newClient = null;
         newClient = CreateClient(view.Client.ServiceContent.About.ApiVersion);
         var sessionKey = GetSoapSessionKey(view);
         if (String.IsNullOrEmpty(sessionKey))
         {
            _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_GetViObjectByViView_GetSoapSessionKey_NoSession", ErrorCategory.AuthenticationError, null, null, typeof(ViError), ResourceHelper.ResourceService, null, view.MoRef.ToString()));
         }
         else
         {
            // Scheme, host and port come from the view's service URL, and the cookie value is
            // passed as the session key.
            VIServerInterop newServer = ViCoreServiceFactory.ViCoreService.ClientManager.ConnectViServer(serverUri.Scheme, serverUri.Host, serverUri.Port, sessionKey, newClient, null);
            SessionStateManager.AddServerToDefaultVIServersPSVariables(newServer.CreateSingleElementList<VIServerInterop>(), base.SessionState, base.Host);
         }
         return newClient;
      }
      
      /// <summary>
      /// Retrieves the SessionManager view with only its CurrentSession property. A null session
      /// writes a non-terminating authentication error and returns null.
      /// </summary>
      private UserSession GetUserSessionByVIView(ViewBase view)
      {
         UserSession sessionSource = null;
         SessionManager sessionManagerView = (SessionManager)view.Client.GetView(view.Client.ServiceContent.SessionManager, new[] { "CurrentSession" });
         if (sessionManagerView.CurrentSession == null)
         { 
            _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_GetViObjectByViView_GetMoListFromCmdletParameter_NoSession", ErrorCategory.AuthenticationError, null, null, typeof(ViError), ResourceHelper.ResourceService, null, view.MoRef.ToString()));
         }
         else
         {
            sessionSource = sessionManagerView.CurrentSession;
         }
         return sessionSource;
      }
      
      #endregion
      
      /// <summary>
      /// Downcasts the list to the ViCore interop type and also passes _moRef, so values bound
      /// through the MORef set reach the worker.
      /// </summary>
      public EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
      {
         return new GetVIObjectByVIViewCommandWorker(outputSink, connectionId, moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(), _moRef);
      }

      public void WriteOutput(object obj)
      {
         WriteObject(obj);
      }
   }
}
