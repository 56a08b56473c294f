/*
 * Tests host profile compliance either per host or per profile, selected through two parameter
 * sets. GetMoListFromCmdletParameter hands whichever array was bound to the base cmdlet, and
 * ConnectionListFromParameter takes its connections from -Server. DoWork checks the runtime type
 * of each object and calls the same service method with the object in the matching argument and
 * null in the other. It then streams every incompliance entry. Failures on one object are written
 * as non-terminating errors and the loop moves on.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
   using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
   using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

   [Cmdlet(VerbsDiagnostic.Test, "VMHostProfileCompliance")]
   public class TestVMHostProfileCompliance : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet
   {
      /// <summary>
      /// Parameter-set names: VMHost and Profile each belong to only one of these sets, so a single
      /// call binds one or the other, never both.
      /// </summary>
      private const string VMHostCompliance = "VMHostCompliance";
      private const string ProfileCompliance = "ProfileCompliance";

      private VMHost[] _vmHost;
      private VMHostProfile[] _profile;
      /// <summary>
      /// Passed unchanged to the service on every compliance call.
      /// </summary>
      private bool _useCache;
      private VIServer[] _server;

      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = VMHostCompliance)]
      [ValidateNotNullOrEmpty]
      [Alias("Host")]
      [VmHostContextParameter]
      [ProviderContext]
      [ObnArgumentTransformation(typeof(VMHost))]
      public VMHost[] VMHost
      {
         get { return _vmHost; }
         set { _vmHost = value; }
      }

      [ViParameter(Mandatory = true)]
      [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = ProfileCompliance)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VMHostProfile))]
      public VMHostProfile[] Profile
      {
         get { return _profile; }
         set { _profile = value; }
      }

      [Parameter]
      public SwitchParameter UseCache
      {
         get { return _useCache; }
         set { _useCache = value; }
      }

      [Parameter(Position = 1)]
      [ValidateNotNullOrEmpty]
      [ObnArgumentTransformation(typeof(VIServer), Critical=true)]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      protected override Type[] AffectedObjectTypes
      {
         get { return null; }
      }

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(_server);
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
      {
          // Relies on the parameter sets: when VMHost is not bound, Profile is taken as the bound
          // array.
          if (_vmHost != null)
          {
              parameterName = "VMHost";
              moList = _vmHost.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>();
          }
          else
          {
              parameterName = "Profile";
              moList = _profile.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>();
          }
          // True in both branches, so -Server is used only as object-by-name context.
          isServerParameterObnOnly = true;
      }

      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
          VMHostProfileIncomplianceInterop[] result;
          foreach (VIObjectCore vmObject in moList)
          {
              try
              {
                  // Reset on every pass because result is declared outside the loop; without it,
                  // an object of neither type would write the previous object's results again.
                  result = null;
                  if (vmObject is VMHostInterop)
                  {
                      result = client.SystemManagementService.TestVMHostProfileCompliance((VMHostInterop)vmObject, null, _useCache);
                  }
                  else if (vmObject is VMHostProfileInterop)
                  {
                      result = client.SystemManagementService.TestVMHostProfileCompliance(null, (VMHostProfileInterop)vmObject, _useCache);
                  }
                  // The true flag enumerates the array, so each incompliance entry reaches the
                  // pipeline as a separate object.
                  WriteObject(result, true);
              }
              catch (VimException vimException)
              {
                  // VimException is caught before the general Exception; C# requires the more
                  // specific catch to come first.
                  _messageHelper.WriteNonTerminatingError(vimException);
              }
              catch (Exception exception)
              {
                  // Other failures are tagged with the client's connection id so the error names
                  // the server it came from.
                  MessageHelper.WriteNonTerminatingError(exception, client.ConnectionId);
              }

          }
          // All output was written directly, so an empty task list is returned.
          return new List<TaskInterop>();
      }
   }
}
