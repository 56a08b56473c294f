/*
 * Registers this assembly's cmdlets, providers and format file with PowerShell as a snap-in by
 * reflecting over its own types. Reading Cmdlets first runs a one-time initialization that
 * announces the snap-in to the core service and registers the string-wrapper types found next to
 * StringWrapperImpl. Providers and Formats do not trigger that initialization. Every cmdlet and
 * provider entry points to the same help file.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Management.Automation;
using System.Management.Automation.Provider;
using System.Management.Automation.Runspaces;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.StringWrapper;

namespace EvteTo.VimAutomation.Cloud.Commands
{
   /// <summary>
   ///   vCloud Director PowerShell snapin that holds the PowerCLI cmdlets.
   /// </summary>
   [RunInstaller(true)]
   public class CISnapIn : CustomPSSnapIn
   {
      /// <summary>
      /// Shared by every cmdlet and provider entry built below.
      /// </summary>
      private const string s_CmdletsHelpFile = "EvteTo.VimAutomation.Cloud.Commands.dll-Help.xml";
      private const string s_ObjectsFormatFile = "EvteTo.VimAutomation.Cloud.Format.ps1xml";

      /// <summary>
      /// Set by OnInitialize once both core registration steps have returned, so repeated reads of
      /// Cmdlets do not repeat them.
      /// </summary>
      private bool _initialized;

      public override string Name
      {
         get { return "EvteTo.VimAutomation.Cloud"; }
      }

      public override string Vendor
      {
         get { return "EvteTo Inc."; }
      }

      public override string Description
      {
         get { return "This Windows Powershell snap-in contains cmdlets used to manage EvteTo vCloud Director."; }
      }

      public override Collection<CmdletConfigurationEntry> Cmdlets
      {
         get
         {
            // Runs before the scan so that the core service and wrapper types are registered by
            // the time PowerShell receives the cmdlet list.
            OnInitialize();
            var configEntries = new Collection<CmdletConfigurationEntry>();

            foreach (Type t in GetType().Assembly.GetTypes())
            {
               // Only attributes declared on the type itself are checked. Array.Find returns the
               // first CmdletAttribute or null, so types without one, such as the abstract vApp
               // and VM operation base classes, are skipped.
               object[] attributes = t.GetCustomAttributes(false);
               var cmdletAttribute = (CmdletAttribute)Array.Find(attributes, attribute => attribute is CmdletAttribute);
               if (cmdletAttribute != null)
               {
                  // For example, VerbsCommon.Remove with the noun CIAccessControlRule gives
                  // Remove-CIAccessControlRule.
                  string cmdletName = cmdletAttribute.VerbName + "-" + cmdletAttribute.NounName;
                  var config = new CmdletConfigurationEntry(cmdletName, t, s_CmdletsHelpFile);
                  configEntries.Add(config);
               }
            }
            
            return configEntries;
         }
      }

      public override Collection<ProviderConfigurationEntry> Providers
      {
         get
         {
            var configEntries = new Collection<ProviderConfigurationEntry>();

            foreach (Type providerType in GetType().Assembly.GetTypes())
            {
               object[] attributes = providerType.GetCustomAttributes(false);
               // Same scan as Cmdlets but for CmdletProviderAttribute; each provider is registered
               // under the name given in its attribute.
               var providerAttribute = (CmdletProviderAttribute)Array.Find(attributes, attribute => attribute is CmdletProviderAttribute);
               if (providerAttribute != null)
               {
                  var providerConfigEntry = new ProviderConfigurationEntry(providerAttribute.ProviderName, providerType, s_CmdletsHelpFile);                                                   
                  configEntries.Add(providerConfigEntry);
               }
            }

            return configEntries;
         }
      }

      public override Collection<FormatConfigurationEntry> Formats
      {
         get
         {
            var configEntries = new Collection<FormatConfigurationEntry>();
            var formatFile = new FormatConfigurationEntry(s_ObjectsFormatFile);
            configEntries.Add(formatFile);
            return configEntries;
         }
      }
      
      /// <summary>
      /// Initializes the CISnapIn class.
      /// </summary>
      private void OnInitialize()
      {
         // If OnAddSnapin or RegisterObnWrappers throws, the flag stays false and the next read of
         // Cmdlets tries again.
         if (!_initialized)
         {
            CoreServiceFactory.CoreService.OnAddSnapin("EvteTo.VimAutomation.Cloud.Commands");
            RegisterObnWrappers();
            _initialized = true;
         }
      }

      /// <summary>
      /// Registers the wrapper interfaces with the core framework.
      /// </summary>
      [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Review Later")]
      private static void RegisterObnWrappers()
      {
         Type stringWrapperType = typeof(StringWrapperImpl);            
         Assembly wrapperAssembly = Assembly.GetAssembly(stringWrapperType);
         // Reflect over the assembly and find wrapper implementations
         foreach (Type t in wrapperAssembly.GetTypes())
         {
            // Keeps only types in StringWrapperImpl's namespace whose name starts with
            // StringWrapper, and excludes StringWrapperImpl itself.
            if (t.Namespace != stringWrapperType.Namespace ||
                !t.Name.StartsWith("StringWrapper") ||
                t == stringWrapperType)
            {
               continue;
            }

            // Strips the StringWrapper type name to get an interface name. For example, a type
            // StringWrapperFoo yields Foo, which GetInterface then looks up among the interfaces
            // that type implements.
            string wrapperName = t.Name.Replace(typeof(StringWrapper).Name, "");
            //Get the interface associated with this wrapper
            Type wrapperInterfaceType = t.GetInterface(wrapperName);
            CoreServiceFactory.CoreService.RegisterWrapperType(wrapperInterfaceType, t);
         }
      }
   }
}
