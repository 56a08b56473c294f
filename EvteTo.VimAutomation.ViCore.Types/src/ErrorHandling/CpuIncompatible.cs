/*
 * Extends VirtualHardwareCompatibilityIssue with five values (an integer level, a register name,
 * two bit strings and a host) and is the base that CpuCompatibilityUnknown, CpuIncompatible1ECX
 * and CpuIncompatible81EDX build on. The constructor passes the twelve common arguments upward,
 * then stores the five extra ones, and each is afterwards readable and writable through a plain
 * property.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class CpuIncompatible : VirtualHardwareCompatibilityIssue
   {
      /// <summary>
      /// Backing fields for the five constructor extras; no property validates or normalizes them,
      /// so a null or empty string and any int, including a negative one, are kept as given.
      /// </summary>
      private int _level;
      private string _registerName;
      private string _registerBits;
      private string _desiredBits;
      private string _host;

      public CpuIncompatible(
         string errorId,
         VimException.ErrorCategory errorCategory,
         string message,
         VimException.VimExceptionSeverity severity,
         object targetObject,
         System.Exception innerException,
         string recommendedAction,
         string connectionId,
         string dynamicType,
         List<object> dynamicPropertyInternal,
         VimException.MethodFault faultCause,
         List<VimException.LocalizableMessage> faultMessage,
         int level,
         string registerName,
         string registerBits,
         string desiredBits,
         string host)
         :base(
         errorId,
         errorCategory,
         message,
         severity,
         targetObject,
         innerException,
         recommendedAction,
         connectionId,
         dynamicType,
         dynamicPropertyInternal,
         faultCause,
         faultMessage)
      {
         // These assignments run only after the base constructor has returned, because C# executes
         // the base initializer before the constructor body.
         this._level = level;
         this._registerName = registerName;
         this._registerBits = registerBits;
         this._desiredBits = desiredBits;
         this._host = host;
      }

      public int Level
      {
         get { return this._level; }
         set { this._level = value; }
      }

      public string RegisterName
      {
         get { return this._registerName; }
         set { this._registerName = value; }
      }

      public string RegisterBits
      {
         get { return this._registerBits; }
         set { this._registerBits = value; }
      }

      public string DesiredBits
      {
         get { return this._desiredBits; }
         set { this._desiredBits = value; }
      }

      public string Host
      {
         get { return this._host; }
         set { this._host = value; }
      }
   }
}
