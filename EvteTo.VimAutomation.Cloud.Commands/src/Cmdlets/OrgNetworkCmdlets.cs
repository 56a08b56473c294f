/*
 * Creates and removes organization networks. NewOrgNetwork uses its parameter set to choose a
 * direct, internal or routed network. For each org it asks for confirmation, converts the external
 * network and network pool, checks that they belong to the same connection as the org, and then
 * calls the matching service method. RemoveOrgNetwork confirms and deletes each network it is
 * given; a cloud error on one network is reported and the remaining networks are still processed.
 * Both cmdlets return the service tasks, and RunAsync feeds ShouldRunAsync.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management.Automation;
using System.Net;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   [Cmdlet(VerbsCommon.New, "OrgNetwork", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Low)]
   [OutputType(typeof(OrgNetwork))]
   public class NewOrgNetwork : CIBaseCmdlet
   {
      /// <summary>
      /// These names are used both in the parameter attributes and in the switch in DoWork, so they
      /// must stay identical or a set will reach no case.
      /// </summary>
      private const string DirectParamSet = "Direct";
      private const string RoutedParamSet = "Routed";
      private const string InternalParamSet = "Internal";
      #region parameters

      [Parameter(Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }
      [Parameter]
      public string Description { get; set; }

      /// <summary>
      /// Each of the three mandatory switches belongs to exactly one set, which is how the user's
      /// choice of Direct, Internal or Routed selects the parameter set.
      /// </summary>
      [Parameter(ParameterSetName=DirectParamSet, Mandatory=true)]
      [ValidateNotNullOrEmpty]
      public SwitchParameter Direct { get; set; }
      [Parameter(ParameterSetName=InternalParamSet, Mandatory=true)]
      [ValidateNotNullOrEmpty]
      public SwitchParameter Internal { get; set; }
      [Parameter(ParameterSetName=RoutedParamSet, Mandatory=true)]
      [ValidateNotNullOrEmpty]
      public SwitchParameter Routed { get; set; }

      [Parameter(ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new Type[] { typeof(Org) })]
      public Org Org { get; set; }
      
      /// <summary>
      /// ExternalNetwork is bound only in the Direct and Routed sets, and an internal network never
      /// reads it.
      /// </summary>
      [Parameter(ValueFromPipeline = true, ParameterSetName=DirectParamSet)]
      [Parameter(ValueFromPipeline = true, ParameterSetName=RoutedParamSet)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new Type[] { typeof(ExternalNetwork) })]
      public ExternalNetwork ExternalNetwork { get; set; }
      /// <summary>
      /// NetworkPool is bound only in the Internal and Routed sets, and a direct network never
      /// reads it.
      /// </summary>
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(new Type[] { typeof(NetworkPool) })]
      [Parameter(ValueFromPipeline = true, ParameterSetName=InternalParamSet)]
      [Parameter(ValueFromPipeline = true, ParameterSetName=RoutedParamSet)]
      public NetworkPool NetworkPool { get; set; }
      
      /// <summary>
      /// Gateway and Netmask are required for internal and routed networks. The DNS settings and
      /// StaticIPPool below are optional and are passed to the service as they are, possibly null.
      /// </summary>
      [Parameter(ParameterSetName=InternalParamSet, Mandatory=true)]
      [Parameter(ParameterSetName=RoutedParamSet, Mandatory=true)]
      public IPAddress Gateway { get; set; }
      [Parameter(ParameterSetName=InternalParamSet, Mandatory=true)]
      [Parameter(ParameterSetName=RoutedParamSet, Mandatory=true)]
      public IPAddress Netmask { get; set; }
      
      [Parameter(ParameterSetName=InternalParamSet)]
      [Parameter(ParameterSetName=RoutedParamSet)]
      public string DnsSuffix { get; set; }
      [Parameter(ParameterSetName=InternalParamSet)]
      [Parameter(ParameterSetName=RoutedParamSet)]
      public IPAddress PrimaryDns { get; set; }
      [Parameter(ParameterSetName=InternalParamSet)]
      [Parameter(ParameterSetName=RoutedParamSet)]
      public IPAddress SecondaryDns { get; set; }
      [Parameter(ParameterSetName=InternalParamSet)]
      [Parameter(ParameterSetName=RoutedParamSet)]
      public IPRangeList StaticIPPool { get; set; }
      
      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] {typeof(CIServer)},
         Critical = true)]
      public CIServer[] Server { get; set; }
      [Parameter]
      public SwitchParameter RunAsync { get; set; }

      #endregion // parameters

      protected override bool ShouldRunAsync
      {
         [DebuggerStepThrough]
         get { return RunAsync; }
      }
      /// <summary>
      /// The work list holds just the single Org, so DoWork's loop sees one org per connection it
      /// is dispatched to.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, 
         out string parameterName, out bool isServerParameterObnOnly)
      {
         isServerParameterObnOnly = true;
         moList = new List<VIObjectCoreInterop>();
         moList.Add(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
         parameterName = "Org";
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var ret = new List<TaskInterop>();
         foreach (var mo in moList)
         {
            var org = (OrgInterop)mo;
            // The confirmation target is the org name, and the action message names the new
            // network. When the user declines, that org adds no task.
            if (ShouldProcess(org.Name, string.Format(
               Strings.Cloud_NewOrgNetwork_DoWork_ActionMessage, Name)))
            {
               // No default case exists, so a parameter set name matching none of the constants
               // adds no task.
               switch (ParameterSetName)
               {
                  case DirectParamSet:
                     var directExtNet = MoHelper.ConvertToVersion<ExternalNetworkInterop>(ExternalNetwork);
                     // Validation runs before the create call. A mismatch throws out of DoWork, so
                     // orgs later in the list are not processed and the tasks collected so far are
                     // not returned.
                     TryValidateClient(client, directExtNet, "ExternalNetwork");
                     ret.Add(client.OrganizationNetworkService.NewDirectOrgNetwork(
                        Name, Description, org, directExtNet));
                     break;
                  case InternalParamSet:
                     var pool = MoHelper.ConvertToVersion<NetworkPoolInterop>(NetworkPool);
                     TryValidateClient(client, pool, "NetworkPool");
                     ret.Add(client.OrganizationNetworkService.NewInternalOrgNetwork(
                        Name, Description, DnsSuffix, Gateway, Netmask, PrimaryDns, 
                        SecondaryDns, StaticIPPool, pool, org));
                     break;
                  case RoutedParamSet:
                     var routedPool = MoHelper.ConvertToVersion<NetworkPoolInterop>(NetworkPool);
                     // A routed network needs both objects, so it checks the pool first and then
                     // the external network, each against this connection.
                     TryValidateClient(client, routedPool, "NetworkPool");
                     var routedExtNet = MoHelper.ConvertToVersion<ExternalNetworkInterop>(ExternalNetwork);
                     TryValidateClient(client, routedExtNet, "ExternalNetwork");
                     ret.Add(client.OrganizationNetworkService.NewRoutedOrgNetwork(
                        Name, Description, DnsSuffix, Gateway, Netmask, PrimaryDns, 
                        SecondaryDns, StaticIPPool, routedPool, routedExtNet, org));
                     break;
               }
            }
         }
         return ret;
      }

      /// <summary>
      /// A null object passes unchecked. Otherwise the object's client must equal the client this
      /// DoWork runs for. For example, a network pool fetched over one connection while the org
      /// belongs to another throws InvalidArgument, naming the parameter and the connection id.
      /// </summary>
      private void TryValidateClient(CIClient client, CIObjectInterop obj, string parameterName)
      {
         if (obj != null && !obj.Client.Equals(client))
         {
            // This parameter is not ConnectionAware thus we need to do the validation ourselves
            throw new InvalidArgument("Cloud_NewOrgNetwork_TryValidateClient_Error", Strings.Cloud_NewOrgNetwork_TryValidateClient_Error, parameterName, client.ConnectionId);
         }
      }
   }

   [Cmdlet(VerbsCommon.Remove, "OrgNetwork", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.High)]
   public class RemoveOrgNetwork : CIBaseCmdlet
   {
      [Parameter(ValueFromPipeline = true, Mandatory = true, Position = 0)]
      [ObnArgumentTransformation(new Type[] {typeof (OrgNetwork)})]
      [ViParameter(Mandatory = true)]
      public OrgNetwork[] OrgNetwork { get; set; }

      [Parameter]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] {typeof (CIServer)},
         Critical = true)]
      public CIServer[] Server { get; set; }

      [Parameter]
      public SwitchParameter RunAsync { get; set; }

      protected override bool ShouldRunAsync
      {
         [DebuggerStepThrough]
         get { return RunAsync; }
      }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, 
         out string parameterName, out bool isServerParameterObnOnly)
      {
         // Converts the whole pipeline array at once and names OrgNetwork as the source parameter.
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgNetwork);
         parameterName = "OrgNetwork";
         isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         var ret = new List<TaskInterop>();

         foreach (var mo in moList)
         {
            var orgNetwork = (OrgNetworkInterop)mo;
            var task = string.Format(Strings.Cloud_RemoveOrgNetwork_DoWork_ActionMessage, orgNetwork.Name);
            // Casting back to the public OrgNetwork type gives access to the parent Org, whose
            // name is the confirmation target; the action message names the network itself.
            if (ShouldProcess(((OrgNetwork)orgNetwork).Org.Name,task))
            {
               // A CIException from one delete is reported without stopping the loop, so the other
               // networks are still deleted. Exceptions of other types leave DoWork.
               try
               {
                  ret.Add(client.OrganizationNetworkService.DeleteOrgNetwork(orgNetwork));
               }
               catch (CIException ex)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }
         }
         return ret;
      }
   }
}
