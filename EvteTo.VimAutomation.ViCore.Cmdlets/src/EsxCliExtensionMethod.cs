using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps.ObjectCustomization;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// A method of an esxcli element as a PowerShell method member: calling it runs the esxcli
   /// method on that element. A result dictionary (also inside arrays and other dictionaries) comes
   /// back as an empty esxcli object with each key as a property.
   /// </summary>
   internal class EsxCliExtensionMethod : ExtensionMethod
   {
      public EsxCliExtensionMethod(VIObjectCoreInterop element, MethodInfo methodInfo)
         : base(element, methodInfo)
      {
      }

      public override object Invoke(params object[] arguments)
      {
         var dtmService = (DynamicTypeManagerServiceImpl)ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.GetClientService(
            ((ViCore.Interop.V1.VIObjectCoreInterop)Target).Client, typeof(DynamicTypeManagerService));
         Func<object, object> wrap = null;
         wrap = value => value is Dictionary<string, object> dictionary
            ? ObjectCustomizationUtil.ExtendObject(dtmService.CreateEmptyEsxCliObject(), dictionary.ToDictionary(p => p.Key, p => wrap(p.Value)))
            : value is object[] array ? Array.ConvertAll(array, item => wrap(item)) : value;
         return wrap(base.Invoke(arguments));
      }

      public override PSMemberInfo Copy()
      {
         return new EsxCliExtensionMethod((VIObjectCoreInterop)Target, MethodInfo);
      }
   }
}
