/*
 * Represents a fault-tolerance configuration issue that wraps another fault. It records an entity
 * name, an entity string and a nested MethodFault error, and passes the shared fault arguments to
 * the fault-tolerance-issue base.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmFaultToleranceConfigIssueWrapper : VmFaultToleranceIssue
   {
      /// <summary>
      /// The base gets the twelve shared arguments only. entityName, entity and error are stored
      /// here, and error is held apart from the faultCause given to the base.
      /// </summary>
      public VmFaultToleranceConfigIssueWrapper(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string entityName, string entity, VimException.MethodFault error) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
        _entityName = entityName;
        _entity = entity;
        _error = error;
      }



      #region Members

      /// <summary>
      /// EntityName and Entity are independent strings with their own setters, so nothing keeps
      /// them matched.
      /// </summary>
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

      /// <summary>
      /// Backs Error, the wrapped fault. It may be null and can be replaced after construction.
      /// </summary>
      private VimException.MethodFault _error;
      public VimException.MethodFault Error
      {
        get { return _error; }
        set { _error = value; }
      }

      #endregion

   }
}
