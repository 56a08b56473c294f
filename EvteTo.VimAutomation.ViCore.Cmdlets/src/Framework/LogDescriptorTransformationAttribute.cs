/*
 * Replaces LogDescriptor arguments with their Key before parameter binding, so a cmdlet can take
 * either descriptor objects or plain keys. Each element of a collection is converted into a new
 * object array, and a single value is converted directly. Null input and values that are not
 * descriptors are returned unchanged.
 */
using System.Collections;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public class LogDescriptorTransformationAttribute : ArgumentTransformationAttribute
   {

      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         object target = inputData;
         if (inputData != null)
         {
            if (inputData is ICollection)
            {
               ArrayList convertedItems = new ArrayList();

               foreach (object o in (ICollection)inputData)
               {
                  convertedItems.Add(TransformSingleItem(o));
               }
               // The result is always an object[], whatever the input collection type. An empty
               // collection gives an empty array.
               target = convertedItems.ToArray(typeof(object));
            }
            else
            {
               target = TransformSingleItem(inputData);
            }
         }
         return target;
      }

      private static object TransformSingleItem(object inputData)
      {
         object convertedItem = inputData;
         PSObject pSObject = inputData as PSObject;
         // PSObject wrappers added by the pipeline are removed first. Otherwise the as-cast below
         // would fail and the wrapper would pass through unconverted.
         object obj = (pSObject != null ? pSObject.BaseObject : inputData);
         LogDescriptor descriptor = obj as LogDescriptor;
         if (descriptor != null)
         {
            convertedItem = descriptor.Key;
         }
         return convertedItem;
      }
   }
}
