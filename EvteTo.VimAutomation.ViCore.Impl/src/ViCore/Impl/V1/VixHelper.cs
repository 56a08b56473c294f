using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;
using VixCOM;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using Vim25Api = EvteTo.Vim;
using ViSdkInterop = EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Provides helpful methods for performing VIX operations
   /// </summary>
   public class VixHelper
   {
      /// <summary>
      /// The registry key providing the path to the VIX API directory.
      /// </summary>
      private const string VIX_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\EvteTo, Inc.\EvteTo VIX";

      /// <summary>
      /// The registry value providing the path to the VIX API directory.
      /// </summary>
      private const string VIX_REGISTRY_VALUE = "InstallPath";

      /// <summary>
      /// The VIX dll name.
      /// </summary>
      private const string VIX_DLL_NAME = "VixCOM.dll";

      /// <summary>
      /// The recommended(supported) version of VIX.
      /// </summary>
      private static readonly string RECOMMENDED_VIX_VERSION = "1.10.0";

      /// <summary>
      /// The virtual machine.
      /// </summary>
      private readonly ViSdkInterop.Inventory.VirtualMachineInterop _vm;

      /// <summary>
      /// VM host administratoe pass
      /// </summary>
      private readonly SecureString _hostPassword;

      /// <summary>
      /// VM host administrative user name
      /// </summary>
      private readonly string _hostUserName;

      /// <summary>
      /// The vix lib
      /// </summary>
      private readonly VixLibClass _vixLib;

      /// <summary>
      /// Gets the vix lib object
      /// </summary>
      public VixLibClass VixLib
      {
         get { return _vixLib; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="VixHelper"/> class.
      /// </summary>
      private VixHelper()
      {
         try
         {
            // Creating the COM object fails with COMException when the VIX API isn't registered.
            // That failure becomes an integration error.
            _vixLib = new VixLibClass();
         }
         catch (COMException comEx)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VixHelper_Ctr_VixMissing",
               VimException.ErrorCategory.IntegrationException,
               null,
               comEx,
               typeof(VimException.ViError),
               ResourceHelper.ResourceService,
               null,
               new object[0]);
         }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="VixHelper"/> class.
      /// </summary>
      public VixHelper(
         ViSdkInterop.Inventory.VirtualMachineInterop vm,
         string hostUserName, SecureString hostPassword)
         : this()
      {
         _vm = vm;
         _hostUserName = hostUserName;
         _hostPassword = hostPassword;
         // A version mismatch only reports an error through the error service and then carries on.
         // It does not stop construction.
         TryValidateVixVersion();
      }

      /// <summary>
      /// Logins the on host.
      /// </summary>
      public IHost LoginOnHost()
      {
         string hostUserName;
         string hostPassword;
         string hostUrl;

         // With no user name, logs on through the current server session: the session ticket
         // stands in as the password and the user is null. This needs host and API version 4.0.
         // Explicit credentials need only host 3.5.
         if (String.IsNullOrEmpty(_hostUserName))
         {
            // Use the vCenter connection to the host
            ((VimClient)_vm.Client).ComputeResourceService.TryValidateVMHostVersionSupported(
               _vm.Host.Id, 4, 0);
            ((VimClient)_vm.Client).ConnectivityService.TryValidateApiVersionSupported(4, 0);

            hostUserName = null;
            hostPassword = ((VimClient)_vm.Client).ConnectivityService.GetSessionTicket();

            // On a direct host session the host name is the target; through a central server the
            // server address is used instead.
            hostUrl = CommonUtil.BuildServerUrl(((VimClient)_vm.Client).ConnectivityService.IsEsxSession() ?
                                                   _vm.Host.Name :
                                                   _vm.Client.ConnectivityService.ServerAddress) + "/sdk";
         }
         else
         {
            ((VimClient)_vm.Client).ComputeResourceService.TryValidateVMHostVersionSupported(
               _vm.Host.Id, 3, 5);
            hostUserName = _hostUserName;
            hostPassword = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.ConvertSecureStringToString(_hostPassword);
            hostUrl = CommonUtil.BuildServerUrl(_vm.Host.Name) + "/sdk";
         }

         // Log in on the host
         var hostLoginJob = VixLib.Connect(-1, 1,
                                           hostUrl, 902,
                                           hostUserName, hostPassword,
                                           0, null, null);

         string connectingToHostJobTitle = string.Format(Strings.Client20_VmGuestServiceImpl_VixLoginOnHost_ActionTitleConnectToHost,
                                                         hostUrl, 902);

         // 3010 is the result property read from the job and cast to the host handle.
         var vixHost = (IHost)WaitForJob(hostLoginJob, connectingToHostJobTitle,
                                         3010);
         return vixHost;
      }

      /// <summary>
      /// Opens the vm.
      /// </summary>
      /// <param name="vixHost">The vix host.</param>
      public IVM OpenVm(IHost vixHost)
      {
         var vmMoObjectContents =
            ((VimClient)_vm.Client).MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(_vm.Id), VirtualMachineImpl.ClassInfo.TypeName, new[] { "config.files.vmPathName" });

         // Takes the first property of the first object. An empty result throws here rather than
         // returning null.
         var vmDataStorePath = (string)vmMoObjectContents[0].PropSet[0].Val;

         string openingVmJobTitle = string.Format(Strings.Client20_VmGuestServiceImpl_VixOpenVm_ActionTitleOpenVm,
                                                  vmDataStorePath);

         var openVmJob = vixHost.OpenVM(vmDataStorePath, null);

         // Reads result property 3010 again and casts it, this time, to the VM handle.
         return (IVM)WaitForJob(openVmJob, openingVmJobTitle, 3010);
      }

      /// <summary>
      /// Wait for tools.
      /// </summary>
      /// <param name="vixVm">The VM handle.</param>
      /// <param name="toolsWaitSeconds">Number of seconds to wait.</param>
      public void WaitForTools(IVM vixVm, int toolsWaitSeconds)
      {
         string waitingForToolsJobTitle = string.Format(Strings.Client20_VmGuestServiceImpl_VixWaitForTools_ActionTitleWaitForTools,
                                                        _vm.Name);

         var waitForToolsJob = vixVm.WaitForToolsInGuest(toolsWaitSeconds, null);
         WaitForJob(waitForToolsJob, waitingForToolsJobTitle);
      }

      /// <summary>
      /// Waits the job without results.
      /// </summary>
      /// <param name="job">The job.</param>
      /// <param name="jobTitle">The job title.</param>
      public void WaitForJob(IJob job, string jobTitle)
      {
         ulong error = job.WaitWithoutResults();
         TryCheckVixErrorCode(error, jobTitle);
      }

      /// <summary>
      /// Waits for job with one VixCOM Property result.
      /// </summary>
      /// <param name="job">The job to wait for.</param>
      /// <param name="jobTitle">The job title.</param>
      /// <param name="resultProperty">The result property.</param>
      /// <returns>The job result.</returns>
      public object WaitForJob(IJob job, string jobTitle, int resultProperty)
      {
         // Pre-sized to one slot for the single requested property. Wait replaces it by reference
         // with the unpacked values.
         object unpackedResults = new object[1];

         ulong error = job.Wait(new object[]{resultProperty},
                                ref unpackedResults);
         // The error is checked before results are read, so a failed job throws instead of
         // returning an empty slot.
         TryCheckVixErrorCode(error, jobTitle);
         var results = (object[])unpackedResults;
         return results[0];
      }

      /// <summary>
      /// Tries the check vix error code.
      /// </summary>
      /// <param name="error">The error.</param>
      /// <param name="jobTitle">The job title.</param>
      public void TryCheckVixErrorCode(ulong error, string jobTitle)
      {
         if (!VixLib.ErrorIndicatesSuccess(error))
         {
            var errorText = VixLib.GetErrorText(error, CultureInfo.CurrentCulture.Name);

            VimException.ErrorCategory errorCategory;
            // Codes 3000 and 30028 are reported as resource-in-use. Every other failure is
            // reported as a guest operation error.
            switch (error)
            {
               case 3000:
               case 30028:
                  errorCategory = VimException.ErrorCategory.ResourceInUse;
                  break;
               default:
                  errorCategory = VimException.ErrorCategory.GuestOperation;
                  break;
            }

            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmGuestServiceImpl_VixWaitForJob_VixError",
               errorCategory,
               null,
               null,
               typeof(VimException.VimException),
               ResourceHelper.ResourceService,
               _vm.Client.ConnectionId,
               new object[] { jobTitle, errorText });
         }
      }

      /// <summary>
      /// Tries to validate the version of PowerCLI/Snapins
      /// against the installed version of VIX.
      /// </summary>
      private void TryValidateVixVersion()
      {
         var vixVersion = GetVixVersion();

         // Only an exact match of major.minor.build counts. A missing registry path gives null,
         // which never matches, so the warning is also raised when VIX isn't found.
         if (RECOMMENDED_VIX_VERSION != vixVersion)
         {
            // Error for the version being different then the recommended (1.10.0).
            // Until qa makes sure everything works good from lower versions - we just warn.
            var warnMessage = string.Format(Strings.Client20_VixHelper_TryValidateVixVersion_OldVersion, RECOMMENDED_VIX_VERSION);
            CoreServiceFactory.CoreService.ErrorService.ProcessError(
               new VimException.VimException(
                  null,
                  VimException.ErrorCategory.NotSpecified,
                  warnMessage,
                  VimException.VimExceptionSeverity.Error,
                  null,
                  null,
                  null,
                  null));
         }
      }

      /// <summary>
      /// Gets the version of the installed VIX api.
      /// </summary>
      private string GetVixVersion()
      {
         // Get the VixCom.dll version without instantiating VixLibClass
         // Off Windows there is no registry: VIX is where its library was loaded from.
         string VIXpath = OperatingSystem.IsWindows()
            ? Convert.ToString(Registry.GetValue(VIX_REGISTRY_KEY, VIX_REGISTRY_VALUE, null))
            : Path.GetDirectoryName(typeof(VixLibClass).Assembly.Location);
         string installedVIXVersion = null;

         if (!string.IsNullOrEmpty(VIXpath))
         {
            // Adds a separator only when the install path lacks a trailing one. For example
            // "C:\Vix" and "C:\Vix\" both give "C:\Vix\VixCOM.dll".
            FileVersionInfo vixDllVersionInfo = FileVersionInfo.GetVersionInfo(string.Format("{0}{1}{2}",
                                                                               VIXpath,
                                                                               VIXpath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? "" : Path.DirectorySeparatorChar.ToString(),
                                                                               VIX_DLL_NAME));
            // The revision part is dropped, so for example 1.10.0.x compares equal to the
            // recommended version.
            installedVIXVersion = string.Format("{0}.{1}.{2}", vixDllVersionInfo.FileMajorPart,
                                                               vixDllVersionInfo.FileMinorPart, vixDllVersionInfo.FileBuildPart);
         }
         return installedVIXVersion;
      }
   }
}
