using System.Collections.Generic;
using System.Management.Automation;
using System.Net;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{
   /// <summary>
   /// New-CIVAppNetwork: creates either a direct network bound to an organization network or a
   /// routed network with its own gateway and netmask; the two parameter sets are exclusive.
   /// </summary>
   [Cmdlet(VerbsCommon.New, "CIVAppNetwork", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
   public class NewCiVAppNetwork : CIBaseCmdlet
   {
      #region Cmdlet Parameters
      private const string DIRECT_PARAM_SET = "Direct";
      private const string ROUTED_PARAM_SET = "Routed";

      /// <summary>
      /// Create a Direct network
      /// </summary>
      [Parameter(ParameterSetName = DIRECT_PARAM_SET, Mandatory = true)]
      public SwitchParameter Direct { get; set; }

      /// <summary>
      /// Disable firewall on the vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET)]
      public SwitchParameter DisableFirewall { get; set; }

      /// <summary>
      /// Organization network to attach the vApp network to.
      /// </summary>
      [Parameter]
      [ViParameter(Mandatory = true, ParameterSetName = DIRECT_PARAM_SET)]
      [ObnArgumentTransformation(typeof(OrgNetwork),
         ContextPrincipalName = "VApp", ContextRelationName = "VAppInSameOrg", Critical = true )]
      public OrgNetwork ParentOrgNetwork { get; set; }
      
      /// <summary>
      /// vApp to create vAppNetwork in.
      /// </summary>
      [Parameter(Mandatory = true, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ValidateNotNullOrEmpty()]
      [ObnArgumentTransformation(typeof(CIVApp))]
       public CIVApp VApp { get; set; }

      /// <summary>
      /// Execute cmdlet asynchronously
      /// </summary>
      [Parameter]
      public SwitchParameter RunAsync { get; set; }

      /// <summary>
      /// CIServer to run the cmdlet against.
      /// </summary>
      [Parameter]
      [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
      public CIServer[] Server { get; set; }

      /// <summary>
      /// This switch only selects the Routed parameter set; DoWork branches on Direct, so whatever
      /// is not Direct is treated as routed.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET, Mandatory = true)]
      public SwitchParameter Routed { get; set; }

      /// <summary>
      /// Gets or sets the description for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET)]
      public string Description { get; set; }

      /// <summary>
      /// Gets or sets the DNS suffix for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET)]
      public string DnsSuffix { get; set; }

      /// <summary>
      /// Gets or sets the gateway for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET, Mandatory = true)]
      public IPAddress Gateway { get; set; }

      /// <summary>
      /// Gets or sets the name for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string Name { get; set; }

      /// <summary>
      /// Gets or sets the netmask for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET, Mandatory = true)]
      public IPAddress Netmask { get; set; }

      /// <summary>
      /// Gets or sets the primary DNS IP address.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET)]
      public IPAddress PrimaryDns { get; set; }

      /// <summary>
      /// Gets or sets the secondary DNS IP address.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET)]
      public IPAddress SecondaryDns { get; set; }

      /// <summary>
      /// Gets or sets the optional ip pool for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = ROUTED_PARAM_SET)]
      public IPRangeList StaticIPPool { get; set; }

      #endregion

      /// <summary>
      /// Server is cleared, so the target server always comes from the VApp, never from the -Server
      /// argument.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         // Extract the CIServer from the provided VApp.
         Server = null;
         // The single VApp is wrapped in an array, since the base class works on a list of
         // objects.
         moList = new[] { MoHelper.ConvertToVersion<CIVAppInterop>(VApp) };
         parameterName = "VApp";
         isServerParameterObnOnly = true;
      }

      /// <summary>
      /// Executes the cmdlet asynchronously?
      /// </summary>
      protected override bool ShouldRunAsync { get { return RunAsync; } }

      /// <summary>
      /// Perform the actual task.
      /// </summary>
      /// <param name="client">CloudCLient instance.</param>
      /// <param name="moList">The mo list for the current Server.</param>
      /// <returns>The result from the cmdlet.</returns>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         List<TaskInterop> result = new List<TaskInterop>();
         string actionMessage = Strings.Cloud_NewCiVAppNetwork_ActionMessage;
         string targetMessage = string.Format(Strings.Cloud_NewCiVAppNetwork_Target, VApp.Name);
         // There is one confirmation for the whole call, keyed on the vApp name rather than on the
         // network.
         if (ShouldProcess(targetMessage, actionMessage))
         {
            if (Direct)
            {
               result.Add(client.VAppNetworkService.CreateDirectCiVAppNetwork(
                          vApp: MoHelper.ConvertToVersion<CIVAppInterop>(VApp),
                          parentOrgNetwork: MoHelper.ConvertToVersion<OrgNetworkInterop>(ParentOrgNetwork)
                          ));
            }
            else
            {
               // fenceMode is true unless -DisableFirewall is given. ParentOrgNetwork is optional
               // here, and the DNS settings and pool pass through as null when omitted.
               result.Add(client.VAppNetworkService.CreateRoutedCiVAppNetwork(
                          description: Description,
                          fenceMode: DisableFirewall ? false : true,
                          dnsSuffix: DnsSuffix,
                          gateway: Gateway,
                          name: Name,
                          netmask: Netmask,
                          parentOrgNetwork: MoHelper.ConvertToVersion<OrgNetworkInterop>(ParentOrgNetwork),
                          primaryDns: PrimaryDns,
                          secondaryDns: SecondaryDns,
                          staticIPPool: StaticIPPool,
                          vApp: MoHelper.ConvertToVersion<CIVAppInterop>(VApp)
                          ));
            }
         }
         return result;
      }
   }
}
