/*
 * Registers the core snap-in with PowerShell and, on its first initialization in the AppDomain,
 * starts usage reporting, registers string-wrapper types with the core service and loads
 * configuration settings. OnInitialize drives this once, guarded by a static flag. It reports
 * session start with machine details read from WMI and the registry. It hooks console control
 * events, process exit, domain unload and unhandled exceptions, and all four end in OnProcessExit.
 * It also subscribes to component-load events, which are queued for reporting. The fields are
 * static, so this state is shared by every instance of the snap-in, and the reporting and WMI or
 * registry helpers catch their own exceptions and fall back to default values.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseSnapin;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Reflection;
using EvteTo.Vim;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets
{
   /// <summary>
   ///    Defines the Vim4PowerShell snap-in.
   /// </summary>
   [RunInstaller(true)]
   public class Vim4PSSnapIn : BaseSnapin
   {
      #region Nested type: CtrlTypes

      /// <summary>
      /// Values are the event codes Windows passes to a console control handler; only the codes
      /// listed here have names.
      /// </summary>
      public enum CtrlTypes
      {
         CTRL_C_EVENT = 0,
         CTRL_BREAK_EVENT = 1,
         CTRL_CLOSE_EVENT = 2,
         CTRL_LOGOFF_EVENT = 5,
         CTRL_SHUTDOWN_EVENT = 6,
      }

      #endregion

      /// <summary>
      /// Win32 call that adds the handler when add is true and removes it when false; the return
      /// value is ignored by every caller here.
      /// </summary>
      [DllImport("Kernel32")]
      public static extern bool SetConsoleCtrlHandler(HandlerRoutine handler, bool add);

      // Delegate type to be used as the Handler Routine for SCCH.
      public delegate bool HandlerRoutine(CtrlTypes ctrlType);

      /// <summary>
      /// Static, so repeated OnInitialize calls, even from separate snap-in instances, run the
      /// setup only once per AppDomain.
      /// </summary>
      private static bool _initialized;

      /// <summary>
      /// Holds the delegate handed to native code; without this reference the garbage collector
      /// could reclaim the delegate while Windows still calls it on a console event.
      /// </summary>
      private static HandlerRoutine _endSessionCallbackReference;
      /// <summary>
      /// Makes OnProcessExit act once even though four separate exit notifications are wired to it.
      /// </summary>
      private static bool _exitHandled;

      #region Public properties

      public override string Name
      {
         get { return "EvteTo.VimAutomation.Core"; }
      }

      public override string Description
      {
         get { return Strings.Core_Vim4PSSnapIn_Description_Get; }
      }

      protected override string CmdletsHelpFile
      {
         get { return "EvteTo.VimAutomation.ViCore.Cmdlets.dll-Help.xml"; }
      }

      protected override Dictionary<string, string> ObjectFormatFiles
      {
         get
         {
            // A new single-entry dictionary is built on every get.
            return new Dictionary<string, string>(1)
                        {
                           {"Main format file", "EvteTo.VimAutomation.Format.ps1xml"}
                        };
         }
      }

      #endregion

      protected override void OnInitialize()
      {
         if (!_initialized)
         {
            SetupUsageReporting();

            // Load ManagedObjectReference assembly forcibly as it contains wrapper declarations used in other snapins.
            var mor = new ManagedObjectReference();
            // Hook up to CoreService events
            CoreServiceFactory.CoreService.OnComponentLoaded += CoreService_OnComponentLoaded;
            // Subscribing before OnAddSnapin means any OnComponentLoaded raised during that call
            // already reaches the handler.
            CoreServiceFactory.CoreService.OnAddSnapin("EvteTo.VimAutomation.ViCore.Cmdlets");

            RegisterObnWrappers();

            LoadPowerCliSettings();

            // Set only after every step completes; if one throws, the flag stays false, and the
            // next OnInitialize repeats all steps, including subscribing the component-loaded
            // handler again.
            _initialized = true;
         }
      }

      private static void LoadPowerCliSettings()
      {
         // Refresh default settings (load new values from PowerCLI Configuration XML)
         ViCoreServiceFactory.ViCoreService.SetVIToolkitConfiguration(SettingsManager.WebRequestDefaultProxyPolicy);
      }

      /// <summary>
      /// Scans PowerCLI dlls (automatically registered in Core) and
      /// registered all possible used ObnWrappers in BootstrapACE.
      /// </summary>
      private static void RegisterObnWrappers()
      {
         // Get available string wrapper namespace
         var defaultWrapper = typeof(EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue.StringWrapperImpl);
         // Type scanning uses the assembly that defines the default wrapper, so only wrappers in
         // that assembly are found.
         Assembly viCoreUtilAssembly = Assembly.GetAssembly(defaultWrapper);

         foreach (Type t in viCoreUtilAssembly.GetTypes())
         {
            // Ignore all non-string wrappers implementations
            if ((t.Namespace == defaultWrapper.Namespace) && t.Name.StartsWith("StringWrapper") && (t != defaultWrapper))
            {
               // The interface name is the class name with "StringWrapper" removed, so a class
               // StringWrapperFoo is registered against its implemented interface named Foo.
               Type strWrapperType = t.GetInterface(t.Name.Replace(typeof(StringWrapper).Name, ""));
               CoreServiceFactory.CoreService.RegisterWrapperType(strWrapperType, t);
            }
         }
      }

      /// <summary>
      /// The exception handler covers only the hook wiring, because ReportUsageStatistics catches
      /// its own failures; if one hook fails, the hooks after it are not attached.
      /// </summary>
      private static void SetupUsageReporting()
      {
         try
         {
            ReportUsageStatistics(null);
            // Report session end in case of PowerCLI shutdown by closing the console windows (or any CTRL event)
            _endSessionCallbackReference = ProcessExitHandler;
            // The handler delegate is stored in the static field first, so the registered delegate
            // stays reachable.
            SetConsoleCtrlHandler(_endSessionCallbackReference, true);
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            AppDomain.CurrentDomain.DomainUnload += OnProcessExit;
            // The lambda discards the event's sender and arguments and runs the same exit
            // reporting as a normal shutdown.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => OnProcessExit(null, null);
         }
         catch (Exception)
         {
         }
      }

      private static void CoreService_OnComponentLoaded(ComponentInterop component)
      {
         // Queue the task to report component load only
         UsageStatisticsManager.QueueUsageReportingTask(ReportComponentLoadedTask, component);
      }

      /// <summary>
      /// State arrives as object from the queue; a null or non-component state is ignored,
      /// otherwise the component's full type name is reported.
      /// </summary>
      private static void ReportComponentLoadedTask(object state)
      {
         var component = state as ComponentInterop;

         if (component != null)
         {
            UsageStatisticsManager.ReportComponentLoaded(component.GetType().FullName);
         }
      }

      /// <summary>
      /// Returning false tells Windows the event was not handled, so the next handler in the chain,
      /// normally the default one that ends the process, still runs after the report is sent.
      /// </summary>
      private static bool ProcessExitHandler(CtrlTypes ctrlType)
      {
         OnProcessExit(null, null);
         return false;
      }

      /// <summary>
      /// Runs on whichever thread raised the exit notification; the session end is reported
      /// directly rather than queued, and each step runs in order on that thread.
      /// </summary>
      private static void OnProcessExit(object sender, EventArgs e)
      {
         if (!_exitHandled)
         {
            // DO NOT Queue the task !!!
            UsageStatisticsManager.ReportPowerCliSessionEnd(DateTime.Now);
            // Blocks the exiting thread 100 ms after the session-end report and 600 ms after the
            // stop request before the console handler is removed.
            Thread.Sleep(100);

            // Request to stop UsageStatisticsManger
            UsageStatisticsManager.RequestStopReporting();
            Thread.Sleep(600);

            // The handler is removed and the flag set only after reporting, so an exception in the
            // reporting calls leaves _exitHandled false and a later exit notification tries again.
            SetConsoleCtrlHandler(_endSessionCallbackReference, false);
            _exitHandled = true;
         }
      }

      /// <summary>
      /// Registers the instance, then reports the environment, then the session start; one catch
      /// covers all three, so a failure in an earlier step skips the later ones. The state
      /// parameter is unused.
      /// </summary>
      private static void ReportUsageStatistics(object state)
      {
         try
         {
            UsageStatisticsManager.RegisterPowerCliInstance();

            int cpuCount;
            int cpuSpeedMhz;
            string cpuFamily;
            GetProcessorInfo(out cpuCount, out cpuSpeedMhz, out cpuFamily);

            // The version string is fixed in code; the OS and CLR versions come from Environment,
            // and a CPU or memory lookup that failed still reports its default values.
            UsageStatisticsManager.ReportPowerCliEnvironment(
               "5.1.0.5000",
               Environment.OSVersion.VersionString,
               GetPsVersion(),
               Environment.Version.ToString(),
               cpuCount,
               cpuSpeedMhz,
               cpuFamily,
               GetTotalMemory()
               );

            // The user is sent as a hash of the account name, or 0 if that failed, together with
            // the current process name and local time.
            UsageStatisticsManager.ReportPowerCliSessionStart(GetUserHash(), System.Diagnostics.Process.GetCurrentProcess().ProcessName, DateTime.Now);
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Returns 0 if the current Windows identity cannot be read or hashed.
      /// </summary>
      private static int GetUserHash()
      {
         int userHash = 0;
         try
         {
            userHash = GetUserHash(WindowsIdentity.GetCurrent());
         }
         catch (Exception)
         {
         }
         return userHash;
      }

      private static int GetUserHash(IIdentity identity)
      {
         // GetHashCode for a string in .NET less than 3.5 restarts for rebooted machine.
         return CommonUtil.GetHashForUsageReporting(identity.Name);
      }

      /// <summary>
      /// Sums the Capacity of each Win32_PhysicalMemory entry and converts bytes to megabytes; for
      /// example, two modules of 4294967296 bytes give 8589934592 / 1048576 = 8192.
      /// </summary>
      private static int GetTotalMemory()
      {
         ulong totalBytes = 0;
         try
         {
            var query = new SelectQuery("select * from Win32_PhysicalMemory");
            var searcher = new ManagementObjectSearcher(query);
            foreach (ManagementObject obj in searcher.Get())
            {
               // Capacity is unboxed as ulong; a failure partway through keeps the total of the
               // modules already added, and a failure before any module gives 0.
               totalBytes += (ulong)obj["Capacity"];
            }
         }
         catch (Exception)
         {
         }
         return (int)(totalBytes / (1024 * 1024));
      }

      /// <summary>
      /// Defaults are count 0, speed -1 and family "?", and stay in place for any value the WMI
      /// query does not reach.
      /// </summary>
      private static void GetProcessorInfo(out int count, out int speedMhz, out string family)
      {
         count = 0;
         speedMhz = -1;
         family = "?";
         try
         {
            var query = new SelectQuery("select * from Win32_Processor");
            var searcher = new ManagementObjectSearcher(query);
            foreach (ManagementObject obj in searcher.Get())
            {
               var type = (ushort)obj["ProcessorType"];
               // Only Win32_Processor entries with ProcessorType 3 are counted; each match
               // overwrites speed and family, so these describe the last matching entry.
               if (type == 3)
               {
                  count++;
                  // The WMI value arrives boxed as uint, so it must be unboxed to uint before
                  // converting to int.
                  speedMhz = (int)(uint)obj["CurrentClockSpeed"];
                  family = GetCpuFamily(obj);
               }
            }
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Maps the numeric Family property to a display name through the fixed table below.
      /// </summary>
      private static string GetCpuFamily(ManagementBaseObject cpu)
      {
         string family = "?";
         try
         {
            // A missing property or a value that is not a boxed ushort throws, is caught, and
            // leaves the result as "?".
            var cpufamily = ((ushort)cpu["Family"]);
            switch (cpufamily)
            {
               case 1: family = "Other"; break;
               case 2: family = "Unknown"; break;
               case 3: family = "8086"; break;
               case 4: family = "80286"; break;
               case 5: family = "Intel386 Processor"; break;
               case 6: family = "Intel486 Processor"; break;
               case 7: family = "8087"; break;
               case 8: family = "80287"; break;
               case 9: family = "80387"; break;
               case 10: family = "80487"; break;
               case 11: family = "Pentium Brand"; break;
               case 12: family = "Pentium Pro"; break;
               case 13: family = "Pentium II"; break;
               case 14: family = "Pentium Processor with MMX Technology"; break;
               case 15: family = "Celeron"; break;
               case 16: family = "Pentium II Xeon"; break;
               case 17: family = "Pentium III"; break;
               case 18: family = "M1 Family"; break;
               case 19: family = "M2 Family"; break;
               case 24: family = "AMD Duron Processor Family"; break;
               case 25: family = "K5 Family"; break;
               case 26: family = "K6 Family"; break;
               case 27: family = "K6-2"; break;
               case 28: family = "K6-3"; break;
               case 29: family = "AMD Athlon Processor Family"; break;
               case 30: family = "AMD2900 Family"; break;
               case 31: family = "K6-2+"; break;
               case 32: family = "Power PC Family"; break;
               case 33: family = "Power PC 601"; break;
               case 34: family = "Power PC 603"; break;
               case 35: family = "Power PC 603+"; break;
               case 36: family = "Power PC 604"; break;
               case 37: family = "Power PC 620"; break;
               case 38: family = "Power PC X704"; break;
               case 39: family = "Power PC 750"; break;
               case 48: family = "Alpha Family"; break;
               case 49: family = "Alpha 21064"; break;
               case 50: family = "Alpha 21066"; break;
               case 51: family = "Alpha 21164"; break;
               case 52: family = "Alpha 21164PC"; break;
               case 53: family = "Alpha 21164a"; break;
               case 54: family = "Alpha 21264"; break;
               case 55: family = "Alpha 21364"; break;
               case 64: family = "MIPS Family"; break;
               case 65: family = "MIPS R4000"; break;
               case 66: family = "MIPS R4200"; break;
               case 67: family = "MIPS R4400"; break;
               case 68: family = "MIPS R4600"; break;
               case 69: family = "MIPS R10000"; break;
               case 80: family = "SPARC Family"; break;
               case 81: family = "SuperSPARC"; break;
               case 82: family = "microSPARC II"; break;
               case 83: family = "microSPARC IIep"; break;
               case 84: family = "UltraSPARC"; break;
               case 85: family = "UltraSPARC II"; break;
               case 86: family = "UltraSPARC IIi"; break;
               case 87: family = "UltraSPARC III"; break;
               case 88: family = "UltraSPARC IIIi"; break;
               case 96: family = "68040"; break;
               case 97: family = "68xxx Family"; break;
               case 98: family = "68000"; break;
               case 99: family = "68010"; break;
               case 100: family = "68020"; break;
               case 101: family = "68030"; break;
               case 112: family = "Hobbit Family"; break;
               case 120: family = "Crusoe TM5000 Family"; break;
               case 121: family = "Crusoe TM3000 Family"; break;
               case 122: family = "Efficeon TM8000 Family"; break;
               case 128: family = "Weitek"; break;
               case 130: family = "Itanium Processor"; break;
               case 131: family = "AMD Athlon 64 Processor Famiily"; break;
               case 132: family = "AMD Opteron Processor Family"; break;
               case 144: family = "PA-RISC Family"; break;
               case 145: family = "PA-RISC 8500"; break;
               case 146: family = "PA-RISC 8000"; break;
               case 147: family = "PA-RISC 7300LC"; break;
               case 148: family = "PA-RISC 7200"; break;
               case 149: family = "PA-RISC 7100LC"; break;
               case 150: family = "PA-RISC 7100"; break;
               case 160: family = "V30 Family"; break;
               case 176: family = "Pentium III Xeon Processor"; break;
               case 177: family = "Pentium III Processor with Intel SpeedStep Technology"; break;
               case 178: family = "Pentium 4"; break;
               case 179: family = "Intel Xeon"; break;
               case 180: family = "AS400 Family"; break;
               case 181: family = "Intel Xeon Processor MP"; break;
               case 182: family = "AMD Athlon XP Family"; break;
               case 183: family = "AMD Athlon MP Family"; break;
               case 184: family = "Intel Itanium 2"; break;
               case 185: family = "Intel Pentium M Processor"; break;
               case 190: family = "K7"; break;
               case 200: family = "IBM390 Family"; break;
               case 201: family = "G4"; break;
               case 202: family = "G5"; break;
               case 203: family = "G6"; break;
               case 204: family = "z/Architecture Base"; break;
               case 250: family = "i860"; break;
               case 251: family = "i960"; break;
               case 260: family = "SH-3"; break;
               case 261: family = "SH-4"; break;
               case 280: family = "ARM"; break;
               case 281: family = "StrongARM"; break;
               case 300: family = "6x86"; break;
               case 301: family = "MediaGX"; break;
               case 302: family = "MII"; break;
               case 320: family = "WinChip"; break;
               case 350: family = "DSP"; break;
               case 500: family = "Video Processor"; break;
               // Values with no case still get a result, carrying the raw number in the text, so
               // new families are reported rather than lost.
               default: family = "Unknown family id: " + cpu["Family"]; break;
            }
         }
         catch (Exception)
         {
         }
         return family;
      }

      /// <summary>
      /// Returns "?" when the registry cannot be read.
      /// </summary>
      private static string GetPsVersion()
      {
         string psver = "?";
         try
         {
            // Each path segment is opened in turn below HKEY_LOCAL_MACHINE.
            var subKeys = new[] { "SOFTWARE", "Microsoft", "PowerShell", "1", "PowerShellEngine" };
            RegistryKey key = Registry.LocalMachine;
            for (int i = 0; i < subKeys.Length; i++)
            {
               if (key != null)
               {
                  // Once a segment is missing, key becomes null and the remaining segments are
                  // skipped, so the method returns "?".
                  key = key.OpenSubKey(subKeys[i]);
               }
            }
            if (key != null)
            {
               // If the key exists but the PowerShellVersion value does not, GetValue returns the
               // given default null, so the result is null rather than "?".
               psver = (string)key.GetValue("PowerShellVersion", null);
            }
         }
         catch (Exception)
         {
         }
         return psver;
      }
   }
}
