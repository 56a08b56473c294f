using System;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// A VMHost parameter that, when not given, takes the host in whose inventory the current
   /// provider location lies.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class VmHostContextParameterAttribute : Attribute
   {
   }

   /// <summary>
   /// Wraps names given for the parameter as the Obn transformation does, but leaves the lookup to
   /// the cmdlet (the name wrappers stay in the parameter).
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class CustomObnAttribute : ArgumentTransformationAttribute
   {
      private readonly ObnArgumentTransformationAttribute _transformation;

      public CustomObnAttribute(params Type[] types)
      {
         _transformation = new ObnArgumentTransformationAttribute(types);
      }

      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         return _transformation.Transform(engineIntrinsics, inputData);
      }
   }
}
