/*
 * Fetches VM configuration data from the server through an EnvironmentBrowser tied to a compute
 * resource or host, and converts cluster HA isolation responses and VM swapfile policies between
 * the module's enum types and the API's string or nullable-bool forms. The query methods build a
 * fresh EnvironmentBrowser on each call from the client's shared ViNetClient. The two Try methods
 * that check the result throw a ResourceUnavailable client-side ViError when the server returns
 * nothing. The converters are static and stateless, and each falls back to a default for unmatched
 * input, so not every value survives a round trip unchanged.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using System;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using ViCoreTypes = EvteTo.VimAutomation.ViCore.Types;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class ComputeResourceServiceImpl : ComputeResourceService
   {
      /// <summary>
      /// Queries the ConfigTarget for the compute resource, scoped to targetVMHost when one is
      /// given and passing a null host reference otherwise. Despite the Try prefix it never returns
      /// null: a missing browser reference or a null server answer both throw.
      /// </summary>
      internal ConfigTarget TryGetConfigTarget(ComputeResourceImpl targetComputeResource, VMHostInterop targetVMHost)
      {
         // Checked first, so the error names the resource before any server call is made.
         if (targetComputeResource.EnvironmentBrowserMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ComputeResourceServiceImpl_TryGetConfigTarget_EnvironmentBrowserNotFound",
               ErrorCategory.ResourceUnavailable,
               targetComputeResource, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId,
               targetComputeResource.Name);
         }

         // A new browser proxy is created per call; nothing is cached between calls.
         EnvironmentBrowser env = new EnvironmentBrowser(_client.ConnectivityService.ViNetClient, targetComputeResource.EnvironmentBrowserMoRef);

         // Here the host is identified by its Uid, converted to a managed object reference.
         var configTarget = env.QueryConfigTarget(
            targetVMHost == null ? null : InteropHelper.ConvertUidToMoRef(targetVMHost.Uid));

         if (configTarget == null)
         {
            // Raise an error if the server didn't return a ConfigTarget.
            throw ExceptionHelper.CreateClientSideException(
               "ViCore_VmServiceImpl_GetConfigTarget_ConfigTargetUnavailable",
               ErrorCategory.ResourceUnavailable,
               targetComputeResource.Id, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId,
               targetComputeResource.Name);
         }

         return configTarget;
      }

      /// <summary>
      /// Follows the pattern of TryGetConfigTarget but queries the VirtualMachineConfigOption,
      /// passing null as the first query argument and locating the host from its Id rather than its
      /// Uid; a null result throws.
      /// </summary>
      internal VirtualMachineConfigOption TryGetVirtualMachineConfigOption(ComputeResourceImpl targetComputeResource, VMHostInterop targetVMHost)
      {
         EnvironmentBrowser env = new EnvironmentBrowser(_client.ConnectivityService.ViNetClient, targetComputeResource.EnvironmentBrowserMoRef);

         var configOption = env.QueryConfigOption(
               null,
               targetVMHost == null ? null : (ManagedObjectReference) InteropHelper.ConvertToMoRef(targetVMHost.Id));

         if (configOption == null)
         {
            // Raise an error if the server didn't return a VirtualMachineConfigOption.
            throw ExceptionHelper.CreateClientSideException(
               "ViCore_VmServiceImpl_TryGetVirtualMachineConfigOption_VirtualMachineConfigOptionUnavailable",
               ErrorCategory.ResourceUnavailable,
               targetComputeResource.Id, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId,
               targetComputeResource.Name);
         }

         return configOption;
      }

      /// <summary>
      /// Resolves the host's own environment browser through TryGetHostEnvironmentBrowser, then
      /// queries the config option for that same host id and returns the query result directly.
      /// </summary>
      internal VirtualMachineConfigOption TryGetHostConfigOption(string hostId)
      {
         var env = TryGetHostEnvironmentBrowser(hostId);
         return env.QueryConfigOption(null, InteropHelper.ConvertToMoRef(hostId));
      }

      #region convert between api and interop types
      /// <summary>
      /// Maps the enum to the API's isolation response string, e.g. PowerOff gives "powerOff"; an
      /// enum value with no case returns null.
      /// </summary>
      internal static string HAIsolationResponseToApiType(ViCoreTypes.V1.Cluster.HAIsolationResponse response)
      {
         string retVal = null;
         switch (response)
         {
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.AsSpecifiedByCluster:
               retVal = "clusterIsolationResponse";
               break;
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.DoNothing:
               retVal = "none";
               break;
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.PowerOff:
               retVal = "powerOff";
               break;
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.Shutdown:
               retVal = "shutdown";
               break;
         }

         return retVal;
      }

      /// <summary>
      /// Boolean form of the same mapping: DoNothing gives false, PowerOff true and
      /// AsSpecifiedByCluster null; Shutdown has no case and so also yields null.
      /// </summary>
      internal static bool? HAIsolationResponseToApiType20(ViCoreTypes.V1.Cluster.HAIsolationResponse response)
      {
         bool? retVal = null;
         switch (response)
         {
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.AsSpecifiedByCluster:
               retVal = null;
               break;
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.DoNothing:
               retVal = false;
               break;
            case ViCoreTypes.V1.Cluster.HAIsolationResponse.PowerOff:
               retVal = true;
               break;
         }

         return retVal;
      }

      /// <summary>
      /// Inverse of HAIsolationResponseToApiType; a null or unrecognised string falls back to
      /// DoNothing, the same result as "none".
      /// </summary>
      internal static ViCoreTypes.V1.Cluster.HAIsolationResponse HAIsolationResponseFromApiType(String response)
      {
         ViCoreTypes.V1.Cluster.HAIsolationResponse retVal = ViCoreTypes.V1.Cluster.HAIsolationResponse.DoNothing;
         if (response == "clusterIsolationResponse")
         {
            retVal = ViCoreTypes.V1.Cluster.HAIsolationResponse.AsSpecifiedByCluster;
         }
         else if (response == "none")
         {
            retVal = ViCoreTypes.V1.Cluster.HAIsolationResponse.DoNothing;
         }
         else if (response == "powerOff")
         {
            retVal = ViCoreTypes.V1.Cluster.HAIsolationResponse.PowerOff;
         }
         else if (response == "shutdown")
         {
            retVal = ViCoreTypes.V1.Cluster.HAIsolationResponse.Shutdown;
         }
         return retVal;
      }

      /// <summary>
      /// Inverse of the boolean form: null gives AsSpecifiedByCluster, true PowerOff, false
      /// DoNothing. A Shutdown passed through HAIsolationResponseToApiType20 comes back as
      /// AsSpecifiedByCluster, since both travel as null.
      /// </summary>
      internal static ViCoreTypes.V1.Cluster.HAIsolationResponse HAIsolationResponseFromApiType20(bool? response)
      {
         ViCoreTypes.V1.Cluster.HAIsolationResponse retVal = ViCoreTypes.V1.Cluster.HAIsolationResponse.AsSpecifiedByCluster;
         if (response.HasValue)
         {
            retVal = ((bool)response) ? ViCoreTypes.V1.Cluster.HAIsolationResponse.PowerOff : ViCoreTypes.V1.Cluster.HAIsolationResponse.DoNothing;
         }
         return retVal;
      }

      /// <summary>
      /// A null or unrecognised policy string falls back to WithVM, the same result as
      /// "vmDirectory".
      /// </summary>
      internal static ViCoreTypes.V1.VMSwapfilePolicy VMSwapfilePolicyFromApiType(string swapPolicy)
      {
         ViCoreTypes.V1.VMSwapfilePolicy policy = ViCoreTypes.V1.VMSwapfilePolicy.WithVM;
         switch (swapPolicy)
         {
            case "vmDirectory":
               policy = ViCoreTypes.V1.VMSwapfilePolicy.WithVM;
               break;

            case "hostLocal":
               policy = ViCoreTypes.V1.VMSwapfilePolicy.InHostDatastore;
               break;

            case "inherit":
               policy = ViCoreTypes.V1.VMSwapfilePolicy.Inherit;
               break;
         }

         return policy;
      }

      /// <summary>
      /// Reverse of VMSwapfilePolicyFromApiType; an enum value outside the three cases returns
      /// null.
      /// </summary>
      public static string VMSwapfilePolicyToApiType(ViCoreTypes.V1.VMSwapfilePolicy swapPolicy)
      {
         string swapPolicyStr = null;
         switch (swapPolicy)
         {
            case ViCoreTypes.V1.VMSwapfilePolicy.InHostDatastore:
               swapPolicyStr = "hostLocal";
               break;

            case ViCoreTypes.V1.VMSwapfilePolicy.WithVM:
               swapPolicyStr = "vmDirectory";
               break;

            case ViCoreTypes.V1.VMSwapfilePolicy.Inherit:
               swapPolicyStr = "inherit";
               break;
         }

         return swapPolicyStr;
      }
      #endregion
   }
}
