/*
 * Represents a VirtualHardwareCompatibilityIssue for a memory size a datastore does not support.
 * It stores the datastore as a string with the requested size and a maximum. Unlike its two
 * memory-size siblings, it has no minimum field.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MemorySizeNotSupportedByDatastore : VirtualHardwareCompatibilityIssue
   {
      /// <summary>
      /// A plain string, never looked up or checked here.
      /// </summary>
      private string _datastore;
      private int _memorySizeMB;
      private int _maxMemorySizeMB;
      
      /// <summary>
      /// Forwards the shared arguments to the base, then stores datastore, size and max. A size of
      /// 4096 with a max of 2048 is kept as is, because nothing compares the two.
      /// </summary>
      public MemorySizeNotSupportedByDatastore(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string datastore, int memorySizeMB, int maxMemorySizeMB) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _datastore = datastore;
         _memorySizeMB = memorySizeMB;
         _maxMemorySizeMB = maxMemorySizeMB;
      }
      
      public string Datastore
      {
         get => _datastore;
         set => _datastore = value;
      }

      /// <summary>
      /// Both int properties default to 0 and can be overwritten freely.
      /// </summary>
      public int MemorySizeMB
      {
         get => _memorySizeMB;
         set => _memorySizeMB = value;
      }

      public int MaxMemorySizeMB
      {
         get => _maxMemorySizeMB;
         set => _maxMemorySizeMB = value;
      }
   }
}
