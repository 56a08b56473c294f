/*
 * Represents a WWN conflict in a VM configuration, as a kind of invalid-VM-config failure. It
 * records the vm, host and name strings plus an optional wwn, and passes property on to the base
 * constructor with the shared fault arguments.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmWwnConflict : InvalidVmConfig
   {
      /// <summary>
      /// property is the only extra argument the base receives. vm, host and name are strings
      /// stored in parameter order, so a swapped argument would not be caught when compiling.
      /// </summary>
      public VmWwnConflict(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string property, string vm, string host, string name, Nullable<long> wwn) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property)
      {
        _vm = vm;
        _host = host;
        _name = name;
        _wwn = wwn;
      }



      #region Members

      private string _vm;
      public string Vm
      {
        get { return _vm; }
        set { _vm = value; }
      }

      private string _host;
      public string Host
      {
        get { return _host; }
        set { _host = value; }
      }

      private string _name;
      public string Name
      {
        get { return _name; }
        set { _name = value; }
      }

      /// <summary>
      /// Nullable&lt;long&gt; lets the WWN be absent. A null wwn stays null, so readers should
      /// check HasValue before they use Value. Any long value, zero included, is stored unchanged.
      /// </summary>
      private Nullable<long> _wwn;
      public Nullable<long> Wwn
      {
        get { return _wwn; }
        set { _wwn = value; }
      }

      #endregion

   }
}
