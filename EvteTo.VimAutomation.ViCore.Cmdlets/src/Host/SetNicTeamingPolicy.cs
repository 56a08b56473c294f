/*
 * Implements a PowerShell cmdlet that changes NIC teaming settings on either virtual switch
 * policies or port group policies, chosen by parameter set. Optional settings are held in nullable
 * fields, so the validators and the virtual network service receive null for a setting the user
 * did not give, while the public getters show a default. The overrides supply the policy list,
 * check the parameter combination and apply the update. Before each update,
 * SelectPhysicalNicsByName, UpdateNicArray and GetPhysicalNics turn text NIC names into adapters
 * of that policy's host.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   /// <summary>
   /// SupportsShouldProcess lets DoWork ask for confirmation through ShouldProcess. The parameter
   /// sets split on whether VirtualSwitchPolicy or VirtualPortGroupPolicy is bound; BeaconInterval
   /// belongs only to the switch set and the Inherit* flags only to the port group set.
   /// </summary>
   [Cmdlet(VerbsCommon.Set, "NicTeamingPolicy", SupportsShouldProcess = true,
      ConfirmImpact = ConfirmImpact.Medium)]
   public class SetNicTeamingPolicy : BaseCmdlet
   {
      #region Parameter Sets

      /// <summary>
      /// Every override compares ParameterSetName with this constant, and anything other than the
      /// switch set is handled as the port group set.
      /// </summary>
      private const string SwitchParameterSet = "switch";
      private const string PortGroupParameterSet = "pg";

      #endregion

      #region Params

      /// <summary>
      /// Each of these two arrays is the mandatory positional parameter of its own set, so a single
      /// invocation binds only one of them.
      /// </summary>
      private NicTeamingVirtualSwitchPolicy[] _switchPolicies;
      private NicTeamingVirtualPortGroupPolicy[] _pgPolicies;
      /// <summary>
      /// Null means the parameter was not given. These raw fields, not the property getters, go to
      /// the validators and the service, so an omitted setting travels as null instead of the
      /// getter's default.
      /// </summary>
      private LoadBalancingPolicy? _loadBalancingPolicy;
      private NetworkFailoverDetectionPolicy? _networkFailoverDetectionPolicy;
      private bool? _notifySwitches;
      private bool? _failbackEnabled;
      /// <summary>
      /// SelectPhysicalNicsByName replaces these lists for every policy with adapters resolved on
      /// that policy's host.
      /// </summary>
      private PhysicalNic[] _nicToMakeActive;
      private PhysicalNic[] _nicToMakeStandby;
      private PhysicalNic[] _nicToMakeUnused;
      private bool? _inheritLoadBalancingPolicy;
      private bool? _inheritNetworkFailoverDetectionPolicy;
      private bool? _inheritNotifySwitches;
      private bool? _inheritFailback;
      private bool? _inheritFailoverOrder;
      private int? _beaconInterval;
      /// <summary>
      /// Becomes true on the first resolution; from then on the _given* arrays keep the MakeNic*
      /// values exactly as bound.
      /// </summary>
      private bool _givenNicsSaved;
      private PhysicalNic[] _givenNicToMakeActive;
      private PhysicalNic[] _givenNicToMakeStandby;
      private PhysicalNic[] _givenNicToMakeUnused;

      /// <summary>
      /// Gives the inherited helper's skip list the ten scalar setting parameters; the policy
      /// arrays and MakeNic* parameters are not in it.
      /// </summary>
      public SetNicTeamingPolicy()
      {
         _parameterBackupHelper.SetPropertySkipList(new[]
            {
               "BeaconInterval",
               "InheritLoadBalancingPolicy",
               "InheritNetworkFailoverDetectionPolicy",
               "InheritNotifySwitches",
               "InheritFailback",
               "InheritFailoverOrder",
               "LoadBalancingPolicy",
               "NetworkFailoverDetectionPolicy",
               "NotifySwitches",
               "FailbackEnabled"
            });
      }

      /// <summary>
      /// Returns the distinct host ids of the bound policies in first-seen order, taken from the
      /// switch policies when bound and otherwise from the port group policies, or an empty array
      /// if neither is bound. The MakeNic* transformation attributes name this property through
      /// ContextPrincipalName. Example: switch policies on hosts h1, h2, h1 give [h1, h2].
      /// </summary>
      public string[] VMHostId
      {
         get
         {
            var hostIds = new List<string>();

            if (VirtualSwitchPolicy != null)
            {
               foreach (var policy in VirtualSwitchPolicy)
               {
                  if (!hostIds.Contains(policy.VmHostId))
                  {
                     hostIds.Add(policy.VmHostId);
                  }
               }
            }
            else if (VirtualPortGroupPolicy != null)
            {
               foreach (var policy in VirtualPortGroupPolicy)
               {
                  if (!hostIds.Contains(policy.VmHostId))
                  {
                     hostIds.Add(policy.VmHostId);
                  }
               }
            }

            return hostIds.ToArray();
         }
      }

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ParameterSetName = SwitchParameterSet)]
      [ValidateNotNull]
      public NicTeamingVirtualSwitchPolicy[] VirtualSwitchPolicy
      {
         get { return _switchPolicies; }
         set { _switchPolicies = value; }
      }

      /// <summary>
      /// ValidateRange rejects zero and negative intervals at binding time.
      /// </summary>
      [ValidateNotNull]
      [Parameter(ParameterSetName = SwitchParameterSet)]
      [ValidateRange(1, Int32.MaxValue)]
      public int BeaconInterval
      {
         // -1 only marks an unset value when the property is read; DoWork passes _beaconInterval,
         // so the service gets null rather than -1.
         get { return _beaconInterval.HasValue ? _beaconInterval.Value : -1; }
         set { _beaconInterval = value; }
      }

      [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ParameterSetName = PortGroupParameterSet)]
      [ValidateNotNull]
      public NicTeamingVirtualPortGroupPolicy[] VirtualPortGroupPolicy
      {
         get { return _pgPolicies; }
         set { _pgPolicies = value; }
      }

      /// <summary>
      /// The getter reports false when unset, but the field stays null, so the validator and the
      /// service can tell an omitted flag from an explicit false.
      /// </summary>
      [ValidateNotNull]
      [Parameter(ParameterSetName = PortGroupParameterSet)]
      public bool InheritLoadBalancingPolicy
      {
         get { return _inheritLoadBalancingPolicy.HasValue ? _inheritLoadBalancingPolicy.Value : false; }
         set { _inheritLoadBalancingPolicy = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = PortGroupParameterSet)]
      public bool InheritNetworkFailoverDetectionPolicy
      {
         get { return _inheritNetworkFailoverDetectionPolicy.HasValue ? _inheritNetworkFailoverDetectionPolicy.Value : false; }
         set { _inheritNetworkFailoverDetectionPolicy = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = PortGroupParameterSet)]
      public bool InheritNotifySwitches
      {
         get { return _inheritNotifySwitches.HasValue ? _inheritNotifySwitches.Value : false; }
         set { _inheritNotifySwitches = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = PortGroupParameterSet)]
      public bool InheritFailback
      {
         get { return _inheritFailback.HasValue ? _inheritFailback.Value : false; }
         set { _inheritFailback = value; }
      }

      [ValidateNotNull]
      [Parameter(ParameterSetName = PortGroupParameterSet)]
      public bool InheritFailoverOrder
      {
         get { return _inheritFailoverOrder.HasValue ? _inheritFailoverOrder.Value : false; }
         set { _inheritFailoverOrder = value; }
      }

      [ValidateNotNull]
      [Parameter]
      public LoadBalancingPolicy LoadBalancingPolicy
      {
         // LoadBalanceSrcId is only what reading the property shows when unset; the value passed
         // onward is then null.
         get { return _loadBalancingPolicy.HasValue ? _loadBalancingPolicy.Value : LoadBalancingPolicy.LoadBalanceSrcId; }
         set { _loadBalancingPolicy = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public NetworkFailoverDetectionPolicy NetworkFailoverDetectionPolicy
      {
         get { return _networkFailoverDetectionPolicy.HasValue ? _networkFailoverDetectionPolicy.Value : NetworkFailoverDetectionPolicy.LinkStatus; }
         set { _networkFailoverDetectionPolicy = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public bool NotifySwitches
      {
         get { return _notifySwitches.HasValue ? _notifySwitches.Value : false; }
         set { _notifySwitches = value; }
      }

      [Parameter]
      [ValidateNotNull]
      public bool FailbackEnabled
      {
         get { return _failbackEnabled.HasValue ? _failbackEnabled.Value : false; }
         set { _failbackEnabled = value; }
      }
      
      /// <summary>
      /// Entries are either adapter objects or StringWrapperPhysicalNic text wrappers, and
      /// UpdateNicArray resolves the wrappers by name on each policy's host. ValidateNotNullOrEmpty
      /// rejects an empty array at binding.
      /// </summary>
      [PhysicalNicTransformation]
      [ObnArgumentTransformation(new Type[] { typeof(PhysicalNic) }, ContextPrincipalName = "VMHostId")]
      [Parameter]
      [ValidateNotNullOrEmpty]
      public PhysicalNic[] MakeNicActive
      {
         get { return _nicToMakeActive; }
         set { _nicToMakeActive = value; }
      }

      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(new Type[] { typeof(PhysicalNic) }, ContextPrincipalName = "VMHostId")]
      [PhysicalNicTransformation]
      [Parameter]
      public PhysicalNic[] MakeNicStandby
      {
         get { return _nicToMakeStandby; }
         set { _nicToMakeStandby = value; }
      }

      [PhysicalNicTransformation]
      [ObnArgumentTransformation(new Type[] { typeof(PhysicalNic) }, ContextPrincipalName = "VMHostId")]
      [ValidateNotNullOrEmpty]
      [Parameter]
      public PhysicalNic[] MakeNicUnused
      {
         get { return _nicToMakeUnused; }
         set { _nicToMakeUnused = value; }
      }

      #endregion

      /// <summary>
      /// This cmdlet declares no affected object types.
      /// </summary>
      protected override Type[] AffectedObjectTypes { get { return new Type[0]; } }

      /// <summary>
      /// Hands the policies of the active set to the base class, converted with
      /// MoHelper.ConvertToVersion, together with the parameter name to report them under;
      /// isServerParameterObnOnly is always false here.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         if (ParameterSetName == SwitchParameterSet)
         {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_switchPolicies);
            parameterName = "VirtualSwitchPolicy";
         }
         else
         {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_pgPolicies);
            parameterName = "VirtualPortGroupPolicy";
         }
         isServerParameterObnOnly = false;
      }

      /// <summary>
      /// Passes the raw nullable fields so the shared validators see which settings were actually
      /// given. The switch check also receives BeaconInterval, and the port group check receives
      /// the five Inherit* flags.
      /// </summary>
      protected override void TryValidateParameterList_OnBeginProcessing()
      {
         if (ParameterSetName == SwitchParameterSet)
         {
            SharedParameterHelper.ValidateSetSwitchNicTeamingPolicy(
                  _loadBalancingPolicy,
                  _networkFailoverDetectionPolicy,
                  _beaconInterval,
                  _notifySwitches,
                  _failbackEnabled,
                  _nicToMakeActive,
                  _nicToMakeStandby,
                  _nicToMakeUnused);
         }
         else
         {
            SharedParameterHelper.ValidateSetPortGroupNicTeamingPolicy(
                  _loadBalancingPolicy,
                  _networkFailoverDetectionPolicy,
                  _notifySwitches,
                  _failbackEnabled,
                  _nicToMakeActive,
                  _nicToMakeStandby,
                  _nicToMakeUnused,
                  _inheritFailback,
                  _inheritFailoverOrder,
                  _inheritLoadBalancingPolicy,
                  _inheritNetworkFailoverDetectionPolicy,
                  _inheritNotifySwitches);
         }
      }

      /// <summary>
      /// Applies the settings to each policy in moList and writes every object the service returns.
      /// The sets differ in how confirmation and errors are scoped. Switch policies are confirmed
      /// and caught one at a time, so a VimException on one is reported and the next still runs.
      /// Port group policies share one ShouldProcess call and one try block, so after the first
      /// VimException the remaining port group policies are not processed.
      /// </summary>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         // The same text serves as description, warning and caption for ShouldProcess.
         var actionMsg = String.Format(Resources.Strings.Core_SetNicTeamingPolicy_DoWork_ActionMessage);

         if (ParameterSetName == SwitchParameterSet)
         {
            foreach (var policy in moList)
            {
               // NIC resolution runs before confirmation, so a name that matches nothing on this
               // host is reported even if the user then declines.
               SelectPhysicalNicsByName((NicTeamingVirtualSwitchPolicyInterop)policy);
               if (ShouldProcess(actionMsg, actionMsg, actionMsg))
               {
                  try
                  {
                     var mo = client.VirtualNetworkService.SetNicTeamingVirtualSwitchPolicy((NicTeamingVirtualSwitchPolicyInterop)policy,
                                                                                            _loadBalancingPolicy,
                                                                                            _networkFailoverDetectionPolicy,
                                                                                            _beaconInterval,
                                                                                            _notifySwitches,
                                                                                            _failbackEnabled,
                                                                                            MoHelper.ConvertToVersion<PhysicalNicInterop>(_nicToMakeActive),
                                                                                            MoHelper.ConvertToVersion<PhysicalNicInterop>(_nicToMakeStandby),
                                                                                            MoHelper.ConvertToVersion<PhysicalNicInterop>(_nicToMakeUnused));
                     WriteObject(mo);
                  }
                  catch (VimException vimException)
                  {
                     // Reported as non-terminating so the loop continues with the next switch
                     // policy.
                     _messageHelper.WriteNonTerminatingError(vimException);
                  }
               }
            }
         }
         else
         {
            // One confirmation covers every port group policy; declining skips the whole batch,
            // including NIC resolution.
            if (ShouldProcess(actionMsg, actionMsg, actionMsg))
            {
               try
               {
                  foreach (var policy in moList)
                  {
                     // Must run before the call, because this is where the MakeNic* fields become
                     // this host's adapters.
                     SelectPhysicalNicsByName((NicTeamingVirtualPortGroupPolicyInterop)policy);
                     var mo = client.VirtualNetworkService.SetNicTeamingVirtualPortGroupPolicy((NicTeamingVirtualPortGroupPolicyInterop)policy,
                                                                                               _loadBalancingPolicy,
                                                                                               _networkFailoverDetectionPolicy,
                                                                                               _notifySwitches,
                                                                                               _failbackEnabled,
                                                                                               MoHelper.ConvertToVersion<PhysicalNicInterop>(_nicToMakeActive),
                                                                                               MoHelper.ConvertToVersion<PhysicalNicInterop>(_nicToMakeStandby),
                                                                                               MoHelper.ConvertToVersion<PhysicalNicInterop>(_nicToMakeUnused),
                                                                                               _inheritFailback,
                                                                                               _inheritFailoverOrder,
                                                                                               _inheritLoadBalancingPolicy,
                                                                                               _inheritNetworkFailoverDetectionPolicy,
                                                                                               _inheritNotifySwitches);
                     WriteObject(mo);
                  }
               }
               catch (VimException vimException)
               {
                  // Because the try block encloses the loop, policies after the failing one are
                  // not updated.
                  _messageHelper.WriteNonTerminatingError(vimException);
               }
            }
         }

         // API call is synchronous, no need to add tasks
         return new List<TaskInterop>();
      }

      // Aliases must match the actual physical nic name.
      private void SelectPhysicalNicsByName(NicTeamingPolicyInterop policy)
      {
         // Queries the server for this policy's host and its adapters on every call, so once per
         // policy.
         var physicalNics = GetPhysicalNics(policy);

         // Each MakeNic* array is first restored to the entries as given and then replaced, so
         // name patterns given as text become concrete adapters of this host; DoWork then passes
         // the resolved arrays.
         if (!_givenNicsSaved)
         {
            _givenNicToMakeActive = _nicToMakeActive;
            _givenNicToMakeStandby = _nicToMakeStandby;
            _givenNicToMakeUnused = _nicToMakeUnused;
            _givenNicsSaved = true;
         }
         // Restores on every call, where the first call changes nothing. Without this, a second
         // policy would start from adapters already resolved for the first host, and its text
         // entries would be gone.
         _nicToMakeActive = _givenNicToMakeActive;
         _nicToMakeStandby = _givenNicToMakeStandby;
         _nicToMakeUnused = _givenNicToMakeUnused;
         // Each list is resolved independently, so a name matched in two lists puts the same
         // adapter into both.
         UpdateNicArray(ref _nicToMakeActive, physicalNics);
         UpdateNicArray(ref _nicToMakeStandby, physicalNics);
         UpdateNicArray(ref _nicToMakeUnused, physicalNics);
      }

      /// <summary>
      /// Rebuilds the array in order. A StringWrapperPhysicalNic entry becomes every host adapter
      /// whose Name its matcher accepts, other entries stay as they are, and a null array stays
      /// null. Example: with host adapters vmnic0 and vmnic1, and a matcher for the text vmnic1
      /// that accepts only vmnic1, the entries [text vmnic1, adapterX] become [vmnic1, adapterX].
      /// </summary>
      private void UpdateNicArray(ref PhysicalNic[] nicsToUpdate, IEnumerable<PhysicalNicInterop> physicalNics)
      {
         if (nicsToUpdate != null)
         {
            // The capacity is only a starting size; a text entry can add several adapters or none,
            // so the result length can differ from the input.
            var helper = new List<PhysicalNic>(nicsToUpdate.Length);

            for (int i = 0; i < nicsToUpdate.Length; i++)
            {
               if (nicsToUpdate[i] is StringWrapperPhysicalNic)
               {
                  var stringWrapperObject = ((StringWrapperPhysicalNic)nicsToUpdate[i]);
                  // Builds one matcher per text entry and tests it against every host adapter,
                  // adding each one it accepts in host order.
                  var matchers = CommonUtil.CreateMatcher(new[] { stringWrapperObject.String });
                  bool matchFound = false;
                  foreach (var nic in physicalNics)
                  {
                     if (CommonUtil.MatchAny(matchers, nic.Name))
                     {
                        helper.Add(nic);
                        matchFound = true;
                     }
                  }
                  // A text with no wildcard characters that matched nothing is reported as a
                  // recoverable ObjectNotFound error and dropped. A wildcard text with no match is
                  // dropped without a message. Either way the remaining entries are still
                  // processed.
                  if (!WildcardPattern.ContainsWildcardCharacters(stringWrapperObject.String) && !matchFound)
                  {
                     var error = new VimException("Core_SetNicTeamingPolicy_UpdateNicArray_NicNotFound",
                             EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                             String.Format(Resources.Strings.Core_SetNicTeamingPolicy_UpdateNicArray_NicNotFound,
                                     stringWrapperObject.String),
                             VimExceptionSeverity.Recoverable,
                             null, null, null, null);
                     _messageHelper.WriteNonTerminatingError(error);
                  }

               }
               else
               {
                  // Adapter objects are kept without checking that they belong to this host.
                  helper.Add(nicsToUpdate[i]);
               }
            }

            // Replacing the array leaves the entries as given untouched, so each policy resolves
            // text entries against its own host.
            nicsToUpdate = helper.ToArray();
         }
      }

      /// <summary>
      /// Looks up the policy's host by VmHostId and returns the physical adapters from its network
      /// info. The list is empty when the policy is of neither type tested here or when the network
      /// info or its adapter list is null, and then every non-wildcard text entry reports not
      /// found.
      /// </summary>
      private static List<PhysicalNicInterop> GetPhysicalNics(NicTeamingPolicyInterop teamingPolicy)
      {
         var physicalNics = new List<PhysicalNicInterop>();

         teamingPolicy.Client.InventoryService.GetVMHost(null, null, null, true, null, null, null, null, null);

         VMHostInterop vmHost = null;

         if (teamingPolicy is NicTeamingVirtualSwitchPolicy)
         {
            var nicTeamingSwitchPolicy = (NicTeamingVirtualSwitchPolicyInterop)teamingPolicy;

            // Relies on the lookup returning at least one host for the id; only the first one is
            // used.
            vmHost = teamingPolicy.Client.InventoryService.GetVMHost(new[] { nicTeamingSwitchPolicy.VmHostId }, null, null, true, null, null, null, null, null)[0];
         }
         else if (teamingPolicy is NicTeamingVirtualPortGroupPolicyInterop)
         {
            var nicTeamingPgPolicy = (NicTeamingVirtualPortGroupPolicyInterop)teamingPolicy;

            vmHost = teamingPolicy.Client.InventoryService.GetVMHost(new[] { nicTeamingPgPolicy.VmHostId }, null, null, true, null, null, null, null, null)[0];
         }

         if (vmHost != null)
         {
            var vmHostNetworkInfo = teamingPolicy.Client.VirtualNetworkService.GetVmHostNetwork(vmHost);
            if (vmHostNetworkInfo != null && vmHostNetworkInfo.PhysicalNic != null)
            {
               // Converts the adapters to the interop type whose Name UpdateNicArray matches
               // against.
               physicalNics.AddRange(MoHelper.ConvertToVersion<PhysicalNicInterop>(vmHostNetworkInfo.PhysicalNic));
            }
         }

         return physicalNics;
      }
   }
}
