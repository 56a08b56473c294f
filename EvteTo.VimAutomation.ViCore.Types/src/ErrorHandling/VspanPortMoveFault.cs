using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a VimException instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class VspanPortMoveFault : DvsFault
   {
       #region Private member variables

       /// <summary>
       /// The name of the source dvPortgroup
       /// </summary>
       private string _srcPortgroupName;

       /// <summary>
       /// The name of the destination dvPortgroup
       /// </summary>
       private string _destPortgroupName;

       /// <summary>
       /// The Key of the conflicting port
       /// </summary>
       private string _portKey;
       
       #endregion

       #region Constructor

       /// <summary>
       /// The three extra arguments come after the common fault arguments, in the order source,
       /// destination, port key. Swapping the two portgroup names compiles silently because both
       /// are strings.
       /// </summary>
       public VspanPortMoveFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string srcPortgroupName, string destPortgroupName, string portKey)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        // None of the three values is validated, so nulls are kept as given.
        _srcPortgroupName = srcPortgroupName;
        _destPortgroupName = destPortgroupName;
        _portKey = portKey;
      }
     #endregion

     #region Public properties
      /// <summary>
     /// The name of the source dvPortgroup.
     /// </summary>
      public string SrcPortgroupName
      {
          get { return _srcPortgroupName; }
          // This setter is public, so a handler can overwrite the reported portgroup after
          // construction; a value read later may differ from the one the constructor received.
          set { _srcPortgroupName = value; }
      }

      /// <summary>
      /// The name of the destination dvPortgroup
      /// </summary>
     public string DestPortgroupName
     {
         get { return _destPortgroupName; }
         set { _destPortgroupName = value; }
     }

     /// <summary>
     /// The Key of the conflicting port.
     /// </summary>
      public string PortKey
      {
          get { return _portKey; }
          set { _portKey = value; }
      } 

      #endregion
    }
}
