using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Keeps the objects a cmdlet writes (OutputCache, by Uid) so that at the end it can report the
   /// values of a filter parameter that matched none of them.
   /// </summary>
   public class OutputHelper
   {
      private readonly Cmdlet _cmdlet;
      private readonly Dictionary<string, object> _outputCache = new Dictionary<string, object>();

      public OutputHelper(Cmdlet cmdlet)
      {
         _cmdlet = cmdlet;
      }

      /// <summary>
      /// The objects written so far, by Uid (objects without one by their number).
      /// </summary>
      public Dictionary<string, object> OutputCache
      {
         get { return _outputCache; }
      }

      /// <summary>
      /// Keeps an object the cmdlet writes.
      /// </summary>
      public void AddOutput(object output)
      {
         object baseObject = output is PSObject ? ((PSObject)output).BaseObject : output;
         if (baseObject == null)
         {
            return;
         }
         VIObjectCore viObject = baseObject as VIObjectCore;
         string key = viObject != null && viObject.Uid != null ? viObject.Uid : "#" + _outputCache.Count;
         _outputCache[key] = baseObject;
      }

      /// <summary>
      /// Reports each value without wildcards that matches the property (Name when null) of no
      /// object written.
      /// </summary>
      public void ReportErrorIfNotFound(IEnumerable values, PropertyInfo property = null)
      {
         ReportErrorIfNotFound(values, property, _outputCache.Values);
      }

      /// <summary>
      /// Reports each value without wildcards that matches the property (Name when null) of none of
      /// the outputs (and that no service's name filter reported already).
      /// </summary>
      public void ReportErrorIfNotFound(IEnumerable values, PropertyInfo property, IEnumerable outputs)
      {
         ReportErrorIfNotFound(values, property != null ? property.Name : "Name", output => GetValue(output, property), outputs);
      }

      /// <summary>
      /// Reports each value without wildcards that matches the text getValue gives of no object
      /// written; the error names the property as propertyName.
      /// </summary>
      public void ReportErrorIfNotFound(IEnumerable values, string propertyName, Func<object, string> getValue)
      {
         ReportErrorIfNotFound(values, propertyName, getValue, _outputCache.Values);
      }

      /// <summary>
      /// Reports that no object with the value of the property was found.
      /// </summary>
      public void WriteNotFoundError(string propertyName, object value)
      {
         CmdletAttribute cmdlet = (CmdletAttribute)Attribute.GetCustomAttribute(_cmdlet.GetType(), typeof(CmdletAttribute));
         string noun = cmdlet != null ? cmdlet.NounName : "Object";
         CoreServiceFactory.CoreService.ErrorService.ProcessError(new VimException(
            "Core_OutputHelper_WriteNotFoundError_ObjectNotFound", ErrorCategory.ObjectNotFound,
            string.Format("{0} with {1} '{2}' was not found using the specified filter(s).", noun, propertyName, value),
            VimExceptionSeverity.NonTerminating, value));
      }

      private void ReportErrorIfNotFound(IEnumerable values, string propertyName, Func<object, string> getValue, IEnumerable outputs)
      {
         if (values == null)
         {
            return;
         }
         if (values is string)
         {
            values = new[] { values };
         }
         List<string> outputValues = outputs == null ? new List<string>() : outputs.Cast<object>().Select(getValue).ToList();
         foreach (object value in values)
         {
            string pattern = value != null ? value.ToString() : null;
            if (pattern == null || WildcardPattern.ContainsWildcardCharacters(pattern))
            {
               continue;
            }
            WildcardPattern matcher = new WildcardPattern(pattern, WildcardOptions.IgnoreCase);
            // A value a service's name filter already reported is not reported twice.
            ErrorCallbackCmdletBase cmdlet = _cmdlet as ErrorCallbackCmdletBase;
            if (!outputValues.Any(outputValue => outputValue != null && matcher.IsMatch(outputValue)) &&
                (cmdlet == null || !cmdlet.MessageHelper.IsReportedNotFoundByFilter(value)))
            {
               WriteNotFoundError(propertyName, value);
            }
         }
      }

      /// <summary>
      /// The text of the property of the output; a property of a type the output is not of is
      /// taken by name.
      /// </summary>
      private static string GetValue(object output, PropertyInfo property)
      {
         output = output is PSObject ? ((PSObject)output).BaseObject : output;
         if (output == null)
         {
            return null;
         }
         if (property == null || !property.DeclaringType.IsInstanceOfType(output))
         {
            string name = property != null ? property.Name : "Name";
            property = output.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
               .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
         }
         object value = property != null ? property.GetValue(output, null) : null;
         return value != null ? value.ToString() : null;
      }
   }
}
