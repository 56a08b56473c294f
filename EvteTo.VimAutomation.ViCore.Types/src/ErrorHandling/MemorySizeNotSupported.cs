/*
 * Represents a VirtualHardwareCompatibilityIssue for a memory size that is not supported. Its
 * three int fields match MemorySizeNotRecommended, but the two types are siblings, so catching one
 * never catches the other.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MemorySizeNotSupported : VirtualHardwareCompatibilityIssue
   {
      /// <summary>
      /// Each of the three ints is 0 unless the constructor or a setter gives it a value.
      /// </summary>
      private int _memorySizeMB;
      private int _minMemorySizeMB;
      private int _maxMemorySizeMB;

      /// <summary>
      /// Passes the twelve shared arguments to the base, then stores the size, min and max as
      /// given. With size 8, min 16 and max 4, all three are kept, since nothing compares them.
      /// </summary>
      public MemorySizeNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, int memorySizeMB, int minMemorySizeMB, int maxMemorySizeMB) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _memorySizeMB = memorySizeMB;
         _minMemorySizeMB = minMemorySizeMB;
         _maxMemorySizeMB = maxMemorySizeMB;
      }
      
      /// <summary>
      /// Public setters let any of the three values be overwritten after construction, each on its
      /// own.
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
