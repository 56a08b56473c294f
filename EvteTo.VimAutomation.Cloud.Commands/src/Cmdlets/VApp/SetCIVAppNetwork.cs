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
   /// Set-CIVAppNetwork: changes basic settings, renames, or changes uplink settings, depending on
   /// the parameter set. The rename set also goes through the basic-settings path.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "CIVAppNetwork", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Medium,
      DefaultParameterSetName = BASIC_PARAM_SET)]
   public class SetCiVAppNetwork : CIBaseCmdlet
   {
      #region Cmdlet Parameters

      private const string BASIC_PARAM_SET = "NetworkConfiguration";
      private const string RENAME_PARAM_SET = "ReplaceNetworkWithNewNetworkWithChangedName";
      private const string UPLINK_PARAM_SET = "UplinkConfiguration";

      /// <summary>
      /// Gets or sets the CIVAppNetwork instance.
      /// </summary>
      [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true)]
      [ViParameter(Mandatory = true)]
      [ObnArgumentTransformation(typeof(CIVAppNetwork))]
      public CIVAppNetwork[] VAppNetwork { get; set; }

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
      /// Gets or sets the description for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = BASIC_PARAM_SET)]
      public string Description { get; set; }

      /// <summary>
      /// Gets or sets the DNS suffix for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = BASIC_PARAM_SET)]
      public string DnsSuffix { get; set; }

      /// <summary>
      /// Gets or sets the name for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = RENAME_PARAM_SET, Mandatory = true)]
      [ValidateNotNullOrEmpty]
      public string ReplaceNetworkWithNewNetworkWithChangedName { get; set; }

      /// <summary>
      /// Gets or sets the primary DNS IP address.
      /// </summary>
      [Parameter(ParameterSetName = BASIC_PARAM_SET)]
      public IPAddress PrimaryDns { get; set; }

      /// <summary>
      /// Gets or sets the secondary DNS IP address.
      /// </summary>
      [Parameter(ParameterSetName = BASIC_PARAM_SET)]
      public IPAddress SecondaryDns { get; set; }

      /// <summary>
      /// Gets or sets the optional ip pool for vApp network.
      /// </summary>
      [Parameter(ParameterSetName = BASIC_PARAM_SET)]
      public IPRangeList StaticIPPool { get; set; }

      /// <summary>
      /// Gets or sets a value indicating whether the network is fenced.
      /// </summary>
      /// <value><c>true</c> if the network is fenced; otherwise, <c>false</c>.</value>
      [Parameter(ParameterSetName = UPLINK_PARAM_SET)]
      public bool Fenced
      {
         // Reads false when the parameter was not set, but DoWork passes the nullable field, so an
         // omitted value reaches the service as null and not as false.
         get
         {
            return _fenced.HasValue ? _fenced.Value : default(bool);
         }
         set
         {
            _fenced = value;
         }
      }
      private bool? _fenced = null;

      /// <summary>
      /// Gets or sets a value indicating whether to enable firewall.
      /// </summary>
      [Parameter(ParameterSetName = UPLINK_PARAM_SET)]
      public bool FirewallEnabled
      {
         get
         {
            // The getter reports true when the parameter is unset, while the service receives null
            // through _firewallEnabled.
            return _firewallEnabled.HasValue ? _firewallEnabled.Value : true;
         }

         set
         {
            _firewallEnabled = value;
         }
      }
      private bool? _firewallEnabled = null;


      /// <summary>
      /// Gets or sets a value indicating whether to enable nat.
      /// </summary>
      [Parameter(ParameterSetName = UPLINK_PARAM_SET)]
      public bool NatEnabled
      {
         get
         {
            // Same rule as FirewallEnabled: the getter defaults to true, while null is what
            // reaches the service when NatEnabled is omitted.
            return _natEnabled.HasValue ? _natEnabled.Value : true;
         }

         set
         {
            _natEnabled = value;
         }
      }
      private bool? _natEnabled = null;

      /// <summary>
      /// Gets or sets the organization network.
      /// </summary>
      [Parameter(ParameterSetName = UPLINK_PARAM_SET)]
      [ObnArgumentTransformation(typeof(OrgNetwork), ContextPrincipalName = "VAppNetwork", ContextRelationName = "VAppNetworkInSameOrg",
         Critical = true)]
      public OrgNetwork ParentOrgNetwork { get; set; }

      // Just to address some issues with automatic init of MV properties.
      public SetCiVAppNetwork()
      {
         // The constructor presets these defaults so that unbound parameters hold IPAddress.None
         // and the OrgNetworkNull value rather than null.
         this.PrimaryDns = IPAddress.None;
         this.SecondaryDns = IPAddress.None;
         // OrgNetworkNull stands in for "not specified" in the uplink update whenever
         // ParentOrgNetwork is not bound.
         this.ParentOrgNetwork = CIServiceFactory.CICoreService.NullValues.OrgNetworkNull;
      }
      #endregion

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName,
         out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(this.VAppNetwork);
         parameterName = "VAppNetwork";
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
         List<CIVAppNetworkInterop> ciVAppNetworks = new List<CIVAppNetworkInterop>();
         // Every network is confirmed first. Only the confirmed ones go into a single batch
         // update, so declining all of them sends an empty list.
         foreach (CIVAppNetwork network in moList)
         {
            if (ShouldProcess(string.Format(Strings.Cloud_CiVAppNetwork_OperationTarget, network.Name),
               Strings.Cloud_SetCiVAppNetwork_ActionMessage))
            {
               ciVAppNetworks.Add(MoHelper.ConvertToVersion<CIVAppNetworkInterop>(network));
            }
         }
         // The rename set passes its new name through the basic update; in the basic set, newName
         // is null and the other unbound values keep their defaults.
         if (ParameterSetName == BASIC_PARAM_SET || ParameterSetName == RENAME_PARAM_SET)
         {
            result.AddRange(client.VAppNetworkService.UpdateVAppNetworkBasicSettings(
               vAppNetworks: ciVAppNetworks,
               description: Description,
               dnsSuffix: DnsSuffix,
               newName: ReplaceNetworkWithNewNetworkWithChangedName,
               primaryDns: PrimaryDns,
               secondaryDns: SecondaryDns,
               staticIPPool: StaticIPPool));
         }

         else
         {
            // The nullable fields are passed rather than the properties, so only the uplink values
            // the caller bound are sent; the rest go as null.
            result.AddRange(client.VAppNetworkService.UpdateVAppNetworkUplinkSettings(
               vAppNetworks: ciVAppNetworks,
               fenced: _fenced,
               firewallEnabled: _firewallEnabled,
               natEnabled: _natEnabled,
               parentOrgNetwork: MoHelper.ConvertToVersion<OrgNetworkInterop>(ParentOrgNetwork)));
         }
         return result;
      }
   }
}
