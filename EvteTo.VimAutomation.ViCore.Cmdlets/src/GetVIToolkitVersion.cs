using System.Reflection;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{

   /// <summary>
   /// The Get-VIToolkitVersion cmdlet is used to retrieve the current PowerCLI version.
   /// </summary> 
   [Cmdlet(VerbsCommon.Get, "PowerCLIVersion")]
   public class GetViToolkitVersion : PSCmdlet
   {
      protected override void ProcessRecord()
      {
         // The executing assembly is passed so the reported version is that of the module holding
         // this cmdlet.
         WriteObject(ViCoreServiceFactory.ViCoreService.GetViToolkitVersion(Assembly.GetExecutingAssembly()));
      }
   }
}
