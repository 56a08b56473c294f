/*
 * Represents a virtual machine that already exists in a datacenter, as a kind of invalid-folder
 * failure. The target goes to the base constructor, while host, hostname and a list of VM strings
 * are kept here.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmAlreadyExistsInDatacenter : InvalidFolder
   {
      /// <summary>
      /// target is the only extra argument passed to the base. host, hostname and vm are assigned
      /// here after the base constructor has run.
      /// </summary>
      public VmAlreadyExistsInDatacenter(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string target, string host, string hostname, List<string> vm) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, target)
      {
        _host = host;
        _hostname = hostname;
        _vm = vm;
      }



      #region Members

      private string _host;
      public string Host
      {
        get { return _host; }
        set { _host = value; }
      }

      private string _hostname;
      public string Hostname
      {
        get { return _hostname; }
        set { _hostname = value; }
      }

      /// <summary>
      /// Holds the caller's list reference, not a copy. Items the caller adds or removes after
      /// construction show through Vm. A null list is stored as null, and the setter can replace
      /// the reference.
      /// </summary>
      private List<string> _vm;
      public List<string> Vm
      {
        get { return _vm; }
        set { _vm = value; }
      }

      #endregion

   }
}
