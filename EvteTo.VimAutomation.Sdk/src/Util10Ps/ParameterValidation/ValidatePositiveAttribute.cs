/*
 * Rejects a negative value, and zero unless allowZero was given, by turning the unwrapped argument
 * into a decimal. A TimeSpan counts by its ticks, and any other value goes through
 * Convert.ToDecimal with the invariant culture. A value that cannot be converted throws from that
 * call rather than failing validation.
 */
using System;
using System.Globalization;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.ParameterValidation
{
   /// <summary>
   /// Accepts only positive values (numbers or time spans); with allowZero, zero too. Null passes.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
   public class ValidatePositiveAttribute : ValidateArgumentsAttribute
   {
      private readonly bool _allowZero;

      public ValidatePositiveAttribute(bool allowZero = false)
      {
         _allowZero = allowZero;
      }

      protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
      {
         object value = arguments is PSObject ? ((PSObject)arguments).BaseObject : arguments;
         if (value == null)
         {
            return;
         }
         // A TimeSpan of minus one second gives -10000000 ticks and fails. The string "5" converts
         // to 5 and passes.
         decimal number = value is TimeSpan
            ? ((TimeSpan)value).Ticks
            : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
         if (number < 0 || (number == 0 && !_allowZero))
         {
            throw new ValidationMetadataException(string.Format(CultureInfo.CurrentCulture,
               _allowZero ? "The value '{0}' is negative. Specify zero or a positive value."
                          : "The value '{0}' is not positive. Specify a value greater than zero.", value));
         }
      }
   }
}
