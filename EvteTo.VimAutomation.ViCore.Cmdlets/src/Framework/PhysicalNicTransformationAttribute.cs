using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   /// <summary>
   /// A transformation to use with PhysicalNic parameter. If given a string it wraps it in a physical nic surrogate.
   /// </summary>
   public class PhysicalNicTransformationAttribute : ArgumentTransformationAttribute
   {
      /// <summary>
      /// Collections are transformed item by item and returned as an object array; a single value
      /// is transformed on its own. Strings are ICollection-free, so a lone string takes the
      /// single-item path.
      /// </summary>
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         object returnValue = null;

         if (inputData == null) return null;

         var inputCollection = inputData as System.Collections.ICollection;
         if (inputCollection != null)
         {
            var resultCollection = new System.Collections.ArrayList();
            foreach (var inputItem in inputCollection)
            {
               resultCollection.Add(TransformSingleItem(inputItem));
            }
            returnValue = resultCollection.ToArray(typeof (object));
         }
         else
         {
            returnValue = TransformSingleItem(inputData);
         }
         return returnValue;
      }

      /// <summary>
      /// Transform single input item according to the rules.
      /// </summary>
      /// <param name="inputObject">The input object</param>
      /// <returns>The output object of proper type.</returns>
      private static object TransformSingleItem(object inputObject)
      {
         var psSourceObject = inputObject as PSObject;
         if (psSourceObject != null)
         {
            // Unwraps pipeline-wrapped values so the type checks below see the real object.
            inputObject = psSourceObject.BaseObject;
         }

         if (inputObject is ViCore.Types.V1.Host.Networking.Nic.PhysicalNic)
         {
            return inputObject;
         } 
         
         if (inputObject is string)
         {
            // wrap the string in a physical nic surrogate.
            return new StringWrapperPhysicalNic((string)inputObject);
         }

         // Currently always proper type is expected. Proper type is PhysicalNic.
         return inputObject;
      }
   }
}
