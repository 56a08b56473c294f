/*
 * Registers the license module as a PowerShell snap-in with a fixed name and a description read
 * from resources.
 */
namespace EvteTo.VimAutomation.License
{
   using System.ComponentModel;

   using EvteTo.VimAutomation.License.Utils;
   using EvteTo.VimAutomation.Sdk.Util10Ps.BaseSnapin;

   /// <summary>
   /// With RunInstaller(true), installer tools that scan the assembly pick up this class when
   /// registering the snap-in.
   /// </summary>
   [RunInstaller(true)]
   public class VimLicense4PSSnapIn : BaseSnapin
   {
      public override string Name
      {
         get { return "EvteTo.VimAutomation.License"; }
      }

      public override string Description
      {
         get
         {
            return ResourceHelper.GetString("Core_VimLicense4PSSnapIn_Description_Get");
         }
      }
   }
}
