using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace EvteTo.VimAutomation.Cloud.Util10
{
    /// <summary>
    /// A helper class for parsing and correcting programmatic units used by Core API.
    /// Programmatic units are used to express the units of numerical CDO properties in strings.
    /// Example: "byte * 1024 ^ 2".
    /// </summary>
    public static class ProgrammaticUnitHelper
    {
        /// <summary>
        /// String that represents a white space.
        /// </summary>
        public const string WsRegex = @"( |\t|\n)";

        /// <summary>
        /// String that represents a non-zero number [0-9] .
        /// </summary>
        public const string NonZeroDigitRegex = @"[1-9]";

        /// <summary>
        /// String that represents a number [0-9] .
        /// </summary>
        public const string DigitRegex = @"[0-9]";

        /// <summary>
        /// String that represents an operator [*/] .
        /// </summary>
        public const string OperatorRegex = @"[*/]";

        /// <summary>
        /// String that represents a positive whole number that doesn't contain leading zeroes,
        /// usually use to represent the base.
        /// </summary>
        public static readonly string PositiveWholeNumberRegex = string.Format(
            "({0}{1}*)", NonZeroDigitRegex, DigitRegex);

        /// <summary>
        /// String that represents a positive number that doesn't contain leading zeroes.
        /// </summary>
        public static readonly string PositiveNumberRegex = string.Format(
            @"({0}|(({0}|0)\.{1}*))", PositiveWholeNumberRegex, DigitRegex);

        /// <summary>
        /// String that represents a number, usually used as modifier.
        /// </summary>
        public static readonly string NumberRegex = string.Format(
            @"([+-]?{0})", PositiveNumberRegex);

        /// <summary>
        /// String that represents the exponent of a programmatic unit
        /// </summary>
        public static readonly string ExponentRegex = string.Format(
            @"([+-]?{0})", PositiveWholeNumberRegex);

        /// <summary>
        /// String that represents the base of an exponential multiplayer
        /// </summary>
        public static readonly string BaseRegex = PositiveWholeNumberRegex;

        /// <summary>
        /// Name of the operator group
        /// </summary>
        public const string OperatorGroupName = "op";

        /// <summary>
        /// Name of the number group
        /// </summary>
        public const string NumberGroupName = "num";

        /// <summary>
        /// Name of the exponent group
        /// </summary>
        public const string ExponentGroupName = "exp";

        /// <summary>
        /// Name of the base group
        /// </summary>
        public const string BaseGroupName = "base";

        /// <summary>
        /// String of a first modifier, containing a named operator group and named modifier group.
        /// </summary>
        public static readonly string Modifier1Regex = string.Format("((?<{3}>{0}){1}?(?<{4}>{2}))",
            OperatorRegex, WsRegex, NumberRegex, OperatorGroupName, NumberGroupName);

        /// <summary>
        /// String of a second modifier, containing a named operator, named exponent and named base groups.
        /// </summary>
        public static readonly string Modifier2Regex = string.Format("(?<{4}>{0}){1}?(?<{6}>{2}){1}?\\^{1}?(?<{5}>{3})",
            OperatorRegex, WsRegex, BaseRegex, ExponentRegex, OperatorGroupName, ExponentGroupName, BaseGroupName);

        /// <summary>
        /// String of the whole programmatic unit
        /// </summary>
        public static readonly string BytesRegex = string.Format(@"^byte({0}?(?<modifier1>{1}))?({0}?(?<modifier2>{2}))?$",
            WsRegex, Modifier1Regex, Modifier2Regex);

        /// <summary>
        /// Normalizes the programmatic unit by multiplying the passed in value as appropriate.
        /// Example: if units are "byte * 1024" value is multiplied by 1024.
        /// This method should make sure that all modifiers to the programmatic are processed..
        /// </summary>
        /// <param name="units">The programmatic units in string format (e.g. "byte * 1024")</param>
        /// <param name="value">The value that should be normalized.</param>
        /// <param name="bytes">The resulting value after modification.</param>
        /// <returns>True if modification was successful, false otherwise.</returns>
        public static bool TryGetBytes(string units, decimal value, out decimal bytes)
        {
            // result starts as value, so "byte" with no modifiers returns the value unchanged.
            decimal result = value;
            // bytes is -1 on every failure path.
            bytes = -1;

            if (string.IsNullOrEmpty(units))
            {
                return false;
            }

            // The pattern is anchored and case-sensitive and allows at most one plain modifier
            // followed by one power modifier, in that order.
            var match = Regex.Match(units, BytesRegex);
            if (!match.Success)
            {
                return false;
            }

            var modifier1 = match.Groups["modifier1"];
            var modifier2 = match.Groups["modifier2"];

            // The plain modifier is applied first. For example, "byte * 2 * 1024 ^ 2" with value 3
            // gives 3 × 2 × 1048576 = 6291456.
            if (modifier1.Success)
            {
                var modifier1String = modifier1.Value;
                if (!TryApplyModifier1(modifier1String, ref result))
                {
                    return false;
                }
            }

            if (modifier2.Success)
            {
                var modifier2String = modifier2.Value;
                if (!TryApplyModifier2(modifier2String, ref result))
                {
                    return false;
                }
            }

            bytes = result;

            return true;
        }

        private static bool TryApplyModifier1(string modifierString, ref decimal result)
        {
            // The match always succeeds here because the outer regex already captured this text
            // with the same pattern.
            var match = MatchWholeString(modifierString, Modifier1Regex);
            var opGroup = match.Groups[OperatorGroupName];
            var numGroup = match.Groups[NumberGroupName];
            var numString = numGroup.Value;
            decimal number;

            // Parsing uses the invariant culture, so the period is always the decimal separator.
            if (decimal.TryParse(numString, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                var operatorString = opGroup.Value;

                // Apply the operator change to the result and return
                return TryApplyOperator(operatorString, number, ref result);
            }
                
            return false;
        }

        private static bool TryApplyModifier2(string modifierString, ref decimal result)
        {
            var match = MatchWholeString(modifierString, Modifier2Regex);
            var opGroup = match.Groups[OperatorGroupName];
            var baseGroup = match.Groups[BaseGroupName];
            var expGroup = match.Groups[ExponentGroupName];

            decimal multiplier;

            var baseString = baseGroup.Value;
            double baseValue;
            if (double.TryParse(baseString, out baseValue))
            {
                var expString = expGroup.Value;
                double expValue;
                if (double.TryParse(expString, out expValue))
                {
                    // The power is computed as a double and then cast. Negative exponents give
                    // fractions, and a result beyond the decimal range throws OverflowException
                    // rather than returning false.
                    double pow = Math.Pow(baseValue, expValue);

                    multiplier = (decimal)pow;

                    var operatorString = opGroup.Value;

                    return TryApplyOperator(operatorString, multiplier, ref result);
                }
            }

            return false;
        }

        private static bool TryApplyOperator(string operatorString, decimal modifier, ref decimal result)
        {
            switch (operatorString)
            {
                case "*":
                    result *= modifier;
                    break;
                case "/":
                    // Division by a zero number modifier throws DivideByZeroException.
                    result /= modifier;
                    break;
                default:
                    return false;
            }

            return true;
        }

        private static Match MatchWholeString(string input, string pattern)
        {
            return Regex.Match(input, string.Format("^{0}$", pattern));
        }
    }
}
