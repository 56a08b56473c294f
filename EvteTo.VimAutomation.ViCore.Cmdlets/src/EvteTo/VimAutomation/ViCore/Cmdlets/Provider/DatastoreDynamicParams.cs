/*
 * Holds the datastore provider's dynamic parameter, which takes pipeline input under the name
 * Datastore or Location. The setter keeps only values whose underlying object is a
 * DatastoreInterop and fails binding with a localized error otherwise.
 */
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider
{
   public class DatastoreDynamicParams
   {
      #region Parameters

      [Parameter(ValueFromPipeline = true), Alias("Location")]
      public object Datastore
      {
         get
         {
            return _datastore;
         }
         set
         {
            // Values bound by PowerShell may come wrapped in a PSObject, so the type check runs on
            // the base object and the stored value is the unwrapped one.
            object tempValue = value is PSObject ? ((PSObject)value).BaseObject : value;
            if (tempValue is DatastoreInterop)
            {
               _datastore = tempValue;
            }
            else
            {
               throw new ParameterBindingException(Strings.Core_DatastoreProvider_DynamicParams_Location_Set_InvalidLocationType);
            }
         }
      } private object _datastore;

      #endregion
   }
}
