using System.Management.Automation;

namespace EvteTo.VimAutomation.License
{
   /// <summary>
   /// Start of the licence cmdlets under PowerShell 7, which loads no snap-ins: importing this assembly
   /// as a module creates VimLicense4PSSnapIn, whose BaseSnapin constructor runs its OnInitialize.
   /// </summary>
   public class LicenseModuleInitializer : IModuleAssemblyInitializer
   {
      public void OnImport()
      {
         new VimLicense4PSSnapIn();
      }
   }
}
