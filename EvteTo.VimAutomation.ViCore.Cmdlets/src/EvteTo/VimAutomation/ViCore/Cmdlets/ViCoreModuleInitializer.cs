using System;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Cmdlets
{
   /// <summary>
   /// Starts the snap-in when the module is imported (PowerShell 7 loads no snap-ins): creating
   /// Vim4PSSnapIn runs its OnInitialize, which wires the services and components.
   /// </summary>
   public class ViCoreModuleInitializer : IModuleAssemblyInitializer
   {
      public void OnImport()
      {
         // The cmdlets reach the ViCore services only through interfaces; naming the Impl
         // component here makes its assembly a reference that the snap-in's component search follows.
         GC.KeepAlive(typeof(Impl.ViCoreComponentImpl));
         new Vim4PSSnapIn();
      }
   }
}
