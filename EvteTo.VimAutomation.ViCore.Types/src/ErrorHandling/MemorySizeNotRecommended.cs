/*
 * Represents a VirtualHardwareCompatibilityIssue for a memory size that is not recommended. It
 * records the requested size with a minimum and a maximum, as three ints given to the constructor
 * and exposed through read-write properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MemorySizeNotRecommended : VirtualHardwareCompatibilityIssue
   {
      /// <summary>
      /// The three ints default to 0 when never set, and no pair of them is related by the code.
      /// </summary>
      private int _memorySizeMB;
      private int _minMemorySizeMB;
      private int _maxMemorySizeMB;

      /// <summary>
      /// Forwards the shared twelve arguments, then copies the three sizes. No ordering check is
      /// made: memorySizeMB 3 with min 4 and max 2 is stored exactly so, and a negative value is
      /// kept too.
      /// </summary>
      public MemorySizeNotRecommended(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int memorySizeMB, int minMemorySizeMB, int maxMemorySizeMB) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _memorySizeMB = memorySizeMB;
         _minMemorySizeMB = minMemorySizeMB;
         _maxMemorySizeMB = maxMemorySizeMB;
      }

      /// <summary>
      /// Setters let each bound change on its own, so min may end up above max.
      /// </summary>
      public int MemorySizeMB
      {
         get => _memorySizeMB;
         set => _memorySizeMB = value;
      }

      public int MinMemorySizeMB
      {
         get => _minMemorySizeMB;
         set => _minMemorySizeMB = value;
      }

      public int MaxMemorySizeMB
      {
         get => _maxMemorySizeMB;
         set => _maxMemorySizeMB = value;
      }
   }
}
