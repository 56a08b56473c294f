/*
 * Represents a failed validation of the maximum device count for a VM. It records a device string,
 * a maximum and a count, and passes the shared fault arguments to the VimFault base.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmValidateMaxDevice : VimFault
   {
      /// <summary>
      /// device, max and count are stored as given, and no relation between count and max is
      /// checked. For example, max 4 with count 5 and max 4 with count 2 are both accepted.
      /// </summary>
      public VmValidateMaxDevice(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string device, int max, int count) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _device = device;
        _max = max;
        _count = count;
      }



      #region Members

      private string _device;
      public string Device
      {
        get { return _device; }
        set { _device = value; }
      }

      /// <summary>
      /// Max and Count are separate ints with their own setters, so changing one does not adjust
      /// the other. Negative values are kept unchanged.
      /// </summary>
      private int _max;
      public int Max
      {
        get { return _max; }
        set { _max = value; }
      }

      private int _count;
      public int Count
      {
        get { return _count; }
        set { _count = value; }
      }

      #endregion

   }
}
