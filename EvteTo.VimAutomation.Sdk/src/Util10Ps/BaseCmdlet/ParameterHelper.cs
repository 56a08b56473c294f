using System.Management.Automation;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Gives code that binds a cmdlet's parameters itself (e.g. from the provider location) the
   /// cmdlet to bind.
   /// </summary>
   public class ParameterHelper
   {
      private readonly PSCmdlet _cmdlet;

      public ParameterHelper(PSCmdlet cmdlet)
      {
         _cmdlet = cmdlet;
      }

      public PSCmdlet Cmdlet
      {
         get { return _cmdlet; }
      }
   }
}
