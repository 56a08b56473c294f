/*
 * Represents a fault-tolerance configuration issue, recording a reason plus an entity name and an
 * entity string. The twelve shared fault arguments are handed to the fault-tolerance-issue base,
 * and the three extra strings are kept only in this class.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmFaultToleranceConfigIssue : VmFaultToleranceIssue
   {
      /// <summary>
      /// None of reason, entityName or entity reaches the base constructor. All three are strings
      /// assigned in parameter order, so a caller that passes them out of order gets no
      /// compile-time error.
      /// </summary>
      public VmFaultToleranceConfigIssue(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string reason, string entityName, string entity) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _reason = reason;
        _entityName = entityName;
        _entity = entity;
      }



      #region Members

      /// <summary>
      /// Reason, EntityName and Entity are stored as given, and each has its own public setter.
      /// Changing one does not update the others.
      /// </summary>
      private string _reason;
      public string Reason
      {
        get { return _reason; }
        set { _reason = value; }
      }

      private string _entityName;
      public string EntityName
      {
        get { return _entityName; }
        set { _entityName = value; }
      }

      private string _entity;
      public string Entity
      {
        get { return _entity; }
        set { _entity = value; }
      }

      #endregion

   }
}
