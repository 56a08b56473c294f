using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// A method of an esxcli element as a PowerShell method member: calling it runs the esxcli
   /// method on that element.
   /// </summary>
   internal class EsxCliExtensionMethod : ExtensionMethod
   {
      public EsxCliExtensionMethod(VIObjectCoreInterop element, MethodInfo methodInfo)
         : base(element, methodInfo)
      {
      }

      public override PSMemberInfo Copy()
      {
         return new EsxCliExtensionMethod((VIObjectCoreInterop)Target, MethodInfo);
      }
   }
}
