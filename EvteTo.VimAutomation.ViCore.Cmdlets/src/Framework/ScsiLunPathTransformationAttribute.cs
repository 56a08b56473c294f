using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Util10.Surrogate.DefaultValue;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public class ScsiLunPathTransformationAttribute : ArgumentTransformationAttribute
   {
      /// <summary>
      /// Turns strings into ScsiLunPath surrogates so a path can be given by name; collections
      /// become an object array with each item transformed.
      /// </summary>
      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         object returnValue = null;

         if (null == inputData)
            return null;

         var inputCollection = inputData as System.Collections.ICollection;
         if (null != inputCollection)
         {
            var resultCollection = new System.Collections.ArrayList();
            foreach (var inputItem in inputCollection)
            {
               resultCollection.Add(TransformSingleItem(inputItem));
            }
            returnValue = resultCollection.ToArray(typeof(object));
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
            // Unwraps pipeline-wrapped values before the type checks.
            inputObject = psSourceObject.BaseObject;
         }

         if (inputObject is ViCore.Types.V1.Host.Storage.Scsi.ScsiLunPath)
         {
            return inputObject;
         }

         if (inputObject is string)
         {
            // wrap the string in a scsi lun path surrogate
            return new StringWrapperScsiLunPath((string)inputObject);
         }

         // Currently always proper type is expected. Proper type is ScsiLunPath.
         return inputObject;

      }
   }
}
