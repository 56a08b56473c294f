using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a VimException instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class VspanPortgroupTypeChangeFault : DvsFault
   {
       #region Private member variables

       /// <summary>
       /// The name of the source dvPortgroup
       /// </summary>
       private string _portgroupName;

      #endregion

      #region Constructor

      /// <summary>
      /// The portgroup name is the only value added beyond the common fault arguments, and it is
      /// passed last.
      /// </summary>
      public VspanPortgroupTypeChangeFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string portgroupName)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
          // It is stored without a check, so a null name reaches PortgroupName unchanged.
          _portgroupName = portgroupName;
      }
      #endregion
      #region Public properties
      /// <summary>
      /// The name of the source dvPortgroup.
      /// </summary>
      public string PortgroupName
      {
          get { return _portgroupName; }
          // Being public, this setter lets the name change after construction, so readers see the
          // latest value that was set.
          set { _portgroupName = value; }
      } 

      #endregion
   }
}
