/*
 * Builds a snap-in's lists by reflection over the assembly of the concrete subclass. The
 * constructor calls the virtual OnInitialize before the subclass constructor body runs, so an
 * override cannot use values that body sets. Cmdlets and providers come from types carrying
 * CmdletAttribute or CmdletProviderAttribute. Format files come from ObjectFormatFiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Provider;
using EvteTo.VimAutomation.Sdk.Interop.V1;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseSnapin
{
   /// <summary>
   /// Base of the product's snap-ins: creating one starts it (OnInitialize, where the snap-in wires
   /// its components); the cmdlets and providers are the attributed types of its assembly and the
   /// format files those ObjectFormatFiles names.
   /// </summary>
   public abstract class BaseSnapin : CustomPSSnapIn
   {
      protected BaseSnapin()
      {
         OnInitialize();
      }

      protected virtual string CmdletsHelpFile
      {
         // Built from the assembly's simple name: an assembly named Foo.Cmdlets gives
         // "Foo.Cmdlets.dll-Help.xml".
         get { return GetType().Assembly.GetName().Name + ".dll-Help.xml"; }
      }

      /// <summary>
      /// Format files by description.
      /// </summary>
      protected virtual Dictionary<string, string> ObjectFormatFiles
      {
         // Each key becomes the format entry's name and each value its file name.
         get { return new Dictionary<string, string>(); }
      }

      protected virtual void OnInitialize()
      {
      }

      public override Collection<CmdletConfigurationEntry> Cmdlets
      {
         get
         {
            Collection<CmdletConfigurationEntry> entries = new Collection<CmdletConfigurationEntry>();
            // Every access scans all types again; with inherit set to false, only an attribute on
            // the type itself counts, not one on a base class.
            foreach (Type type in GetType().Assembly.GetTypes())
            {
               CmdletAttribute attribute = (CmdletAttribute)Attribute.GetCustomAttribute(type, typeof(CmdletAttribute), false);
               if (attribute != null)
               {
                  // Named verb, dash, noun: Get with VM gives "Get-VM"; every cmdlet shares the
                  // one help file.
                  entries.Add(new CmdletConfigurationEntry(attribute.VerbName + "-" + attribute.NounName, type, CmdletsHelpFile));
               }
            }
            return entries;
         }
      }

      public override Collection<ProviderConfigurationEntry> Providers
      {
         get
         {
            Collection<ProviderConfigurationEntry> entries = new Collection<ProviderConfigurationEntry>();
            foreach (Type type in GetType().Assembly.GetTypes())
            {
               CmdletProviderAttribute attribute = (CmdletProviderAttribute)Attribute.GetCustomAttribute(type, typeof(CmdletProviderAttribute), false);
               if (attribute != null)
               {
                  // Providers use the name from their attribute and the same help file as the
                  // cmdlets.
                  entries.Add(new ProviderConfigurationEntry(attribute.ProviderName, type, CmdletsHelpFile));
               }
            }
            return entries;
         }
      }

      public override Collection<FormatConfigurationEntry> Formats
      {
         get
         {
            Collection<FormatConfigurationEntry> entries = new Collection<FormatConfigurationEntry>();
            // Entries follow the dictionary's enumeration order.
            foreach (KeyValuePair<string, string> file in ObjectFormatFiles)
            {
               entries.Add(new FormatConfigurationEntry(file.Key, file.Value));
            }
            return entries;
         }
      }
   }
}
