using System;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Cloud.Commands
{
   /// <summary>
   /// Start of the cloud cmdlets under PowerShell 7, which loads no snap-ins: importing this assembly
   /// as a module creates CISnapIn and lets it wire the cloud components.
   /// </summary>
   public class CIModuleInitializer : IModuleAssemblyInitializer
   {
      public void OnImport()
      {
         // The cloud services (EvteTo.VimAutomation.Cloud.Impl) provide "CICoreService"; naming one of their types loads that
         // assembly and makes it a reference of this one, so that OnAddSnapin loads its component.
         Type cloudService = typeof(EvteTo.VimAutomation.Cloud.Impl.V1.Service.CICoreServiceImpl);
         // Reading Cmdlets runs CISnapIn.OnInitialize once (OnAddSnapin, name wrappers).
         var cmdlets = new CISnapIn().Cmdlets;
      }
   }
}
