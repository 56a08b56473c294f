using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Saves the cmdlet's parameter values before a record is processed and puts them back after it,
   /// so that values replaced while processing (e.g. names resolved to objects) do not carry over
   /// to the next pipeline record. Properties on the skip list are left alone. The values the last
   /// record left are kept, for EndProcessing (its not-found checks) to see them.
   /// </summary>
   public class ParameterBackupHelper
   {
      private readonly Cmdlet _cmdlet;
      private readonly List<string> _skipList = new List<string>();
      private readonly Dictionary<PropertyInfo, object> _savedValues = new Dictionary<PropertyInfo, object>();
      private readonly Dictionary<PropertyInfo, object> _processedValues = new Dictionary<PropertyInfo, object>();

      public ParameterBackupHelper(Cmdlet cmdlet)
      {
         _cmdlet = cmdlet;
      }

      protected Cmdlet Cmdlet
      {
         get { return _cmdlet; }
      }

      public void SetPropertySkipList(params string[] propertyNames)
      {
         _skipList.AddRange(propertyNames);
      }

      /// <summary>
      /// Saves every parameter property not on the skip list.
      /// </summary>
      public void SaveProperties()
      {
         _savedValues.Clear();
         foreach (PropertyInfo property in _cmdlet.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
         {
            if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 &&
                !_skipList.Contains(property.Name) && property.IsDefined(typeof(ParameterAttribute), true))
            {
               SaveSingleProperty(property);
            }
         }
      }

      public virtual void SaveSingleProperty(PropertyInfo parameter)
      {
         _savedValues[parameter] = parameter.GetValue(_cmdlet, null);
      }

      /// <summary>
      /// Puts back the values saved last, where they have changed.
      /// </summary>
      public void RestoreProperties()
      {
         _processedValues.Clear();
         foreach (KeyValuePair<PropertyInfo, object> saved in _savedValues)
         {
            _processedValues[saved.Key] = saved.Key.GetValue(_cmdlet, null);
            if (!Equals(saved.Key.GetValue(_cmdlet, null), saved.Value))
            {
               saved.Key.SetValue(_cmdlet, saved.Value, null);
            }
         }
      }

      /// <summary>
      /// Puts back the values as the last record left them (before they were restored).
      /// </summary>
      public void RestoreProcessedProperties()
      {
         foreach (KeyValuePair<PropertyInfo, object> processed in _processedValues)
         {
            if (!Equals(processed.Key.GetValue(_cmdlet, null), processed.Value))
            {
               processed.Key.SetValue(_cmdlet, processed.Value, null);
            }
         }
      }
   }
}
