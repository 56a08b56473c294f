/*
 * Adds six bool flags to CpuIncompatible: Nx, Ffxsr, Rdtscp, Lm, Other and OtherOnly. Construction
 * passes the seventeen CpuIncompatible arguments to the base and then stores the flags; each flag
 * is thereafter an independent get/set property, and the class has no other behaviour.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class CpuIncompatible81EDX : CpuIncompatible
   {
      /// <summary>
      /// Like the bit strings in the base class, these flags are not computed from anything;
      /// whatever the caller passes is what the properties return until a setter replaces it.
      /// </summary>
      private bool _nx;
      private bool _ffxsr;
      private bool _rdtscp;
      private bool _lm;
      private bool _other;
      private bool _otherOnly;

      /// <summary>
      /// Twenty-three parameters, seventeen for the base and six flags at the end; since the flags
      /// are all bool and positional, their order at each call site has to match this list exactly.
      /// </summary>
      public CpuIncompatible81EDX(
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
         string host,
         bool nx,
         bool ffxsr,
         bool rdtscp,
         bool lm,
         bool other,
         bool otherOnly)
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
         faultMessage,
         level,
         registerName,
         registerBits,
         desiredBits,
         host)
      {
         this._nx = nx;
         this._ffxsr = ffxsr;
         this._rdtscp = rdtscp;
         this._lm = lm;
         this._other = other;
         this._otherOnly = otherOnly;
      }

      public bool Nx
      {
         get { return this._nx; }
         set { this._nx = value; }
      }

      public bool Ffxsr
      {
         get { return this._ffxsr; }
         set { this._ffxsr = value; }
      }

      public bool Rdtscp
      {
         get { return this._rdtscp; }
         set { this._rdtscp = value; }
      }

      public bool Lm
      {
         get { return this._lm; }
         set { this._lm = value; }
      }

      public bool Other
      {
         get { return this._other; }
         set { this._other = value; }
      }

      public bool OtherOnly
      {
         get { return this._otherOnly; }
         set { this._otherOnly = value; }
      }
   }
}
