/*
 * Replaces HostAccount arguments with their Id before PowerShell binds them, so a parameter can
 * take either an account object or its identifier. A collection is converted item by item into a
 * new object array, and any other single value is converted on its own. Null and values that are
 * not accounts pass through unchanged.
 */
using System.Collections;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Account;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework
{
   public class HostAccountTransformationAttribure : ArgumentTransformationAttribute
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

               // Any ICollection, lists included, becomes an object[]. An empty collection gives
               // an empty array, and mixed items are converted one by one.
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
         // The PSObject wrapper is removed first, so an account that comes wrapped from the
         // pipeline is still recognized. Without this step it would pass through unconverted.
         HostAccount hostAccount = (pSObject != null ? pSObject.BaseObject : inputData) as HostAccount;

         if (hostAccount != null)
         {
            convertedItem = hostAccount.Id;
         }

         return convertedItem;
      }
   }
}
