/*
 * Turns StatInterval arguments into numbers before parameter binding. Transform unwraps an outer
 * PSObject and handles either a single value or each item of an enumerable, where a string counts
 * as a single value. TransformItem replaces a StatInterval with what the subclass's
 * FromSamplingPeriod returns for its SamplingPeriodSecs. Any other item is returned unchanged,
 * still wrapped if it came wrapped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Types.V1.Stat;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Lets a statistics interval parameter take StatInterval objects: each becomes its sampling
   /// period (in the unit of the parameter); other values are left for PowerShell to convert.
   /// </summary>
   public abstract class StatIntervalTransformationAttribute : ArgumentTransformationAttribute
   {
      protected abstract object FromSamplingPeriod(int samplingPeriodSecs);

      public override object Transform(EngineIntrinsics engineIntrinsics, object inputData)
      {
         // A string is an IEnumerable of chars, so it is checked for separately and kept whole.
         IEnumerable items = inputData is PSObject ? ((PSObject)inputData).BaseObject as IEnumerable : inputData as IEnumerable;
         if (items == null || items is string)
         {
            return TransformItem(inputData);
         }
         List<object> result = new List<object>();
         foreach (object item in items)
         {
            result.Add(TransformItem(item));
         }
         // A collection always comes back as object[], even with one element or none.
         return result.ToArray();
      }

      private object TransformItem(object item)
      {
         object value = item is PSObject ? ((PSObject)item).BaseObject : item;
         StatInterval interval = value as StatInterval;
         return interval != null ? FromSamplingPeriod(interval.SamplingPeriodSecs) : item;
      }
   }

   public class StatIntervalMinutesTransformationAttribute : StatIntervalTransformationAttribute
   {
      protected override object FromSamplingPeriod(int samplingPeriodSecs)
      {
         // Integer division drops the remainder: 300 seconds gives 5, 90 gives 1, and 30 gives 0.
         return samplingPeriodSecs / 60;
      }
   }

   public class StatIntervalSecondsTransformationAttribute : StatIntervalTransformationAttribute
   {
      protected override object FromSamplingPeriod(int samplingPeriodSecs)
      {
         return samplingPeriodSecs;
      }
   }
}
