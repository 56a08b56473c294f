/*
 * Describes a snap-in that lists its own cmdlets, providers and format files as small entry
 * objects, each set once by its constructor through private setters. Name and Description are the
 * only members a subclass must supply. The other getters build a new, empty collection on every
 * call, so a subclass overrides just the lists it has.
 */
using System;
using System.Collections.ObjectModel;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// A snap-in that lists its cmdlets, providers and format files itself. PowerShell 7 loads no
   /// snap-ins: the module that holds the assembly creates the snap-in class instead.
   /// </summary>
   public abstract class CustomPSSnapIn
   {
      public abstract string Name { get; }

      public virtual string Vendor
      {
         // Default vendor is the empty string, not null.
         get { return string.Empty; }
      }

      public abstract string Description { get; }

      public virtual Collection<CmdletConfigurationEntry> Cmdlets
      {
         // A new collection is built per call, so a caller that adds to it changes nothing the
         // snap-in returns next time.
         get { return new Collection<CmdletConfigurationEntry>(); }
      }

      public virtual Collection<ProviderConfigurationEntry> Providers
      {
         get { return new Collection<ProviderConfigurationEntry>(); }
      }

      public virtual Collection<FormatConfigurationEntry> Formats
      {
         get { return new Collection<FormatConfigurationEntry>(); }
      }
   }

   public class CmdletConfigurationEntry
   {
      /// <summary>
      /// Cmdlet and provider entries carry the same three values: the name PowerShell shows, the
      /// type that implements it, and the help file name.
      /// </summary>
      public CmdletConfigurationEntry(string name, Type implementingType, string helpFileName)
      {
         Name = name;
         ImplementingType = implementingType;
         HelpFileName = helpFileName;
      }

      public string Name { get; private set; }

      public Type ImplementingType { get; private set; }

      public string HelpFileName { get; private set; }
   }

   public class ProviderConfigurationEntry
   {
      public ProviderConfigurationEntry(string name, Type implementingType, string helpFileName)
      {
         Name = name;
         ImplementingType = implementingType;
         HelpFileName = helpFileName;
      }

      public string Name { get; private set; }

      public Type ImplementingType { get; private set; }

      public string HelpFileName { get; private set; }
   }

   public class FormatConfigurationEntry
   {
      /// <summary>
      /// With one argument, the file name also serves as the entry's name.
      /// </summary>
      public FormatConfigurationEntry(string fileName)
         : this(fileName, fileName)
      {
      }

      public FormatConfigurationEntry(string name, string fileName)
      {
         Name = name;
         FileName = fileName;
      }

      public string Name { get; private set; }

      public string FileName { get; private set; }
   }
}
