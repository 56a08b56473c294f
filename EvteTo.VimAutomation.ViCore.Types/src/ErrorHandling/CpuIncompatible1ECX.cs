/*
 * Adds eight bool flags to CpuIncompatible, one for each name in its field list, ending with Other
 * and OtherOnly. The constructor forwards the seventeen CpuIncompatible arguments, then copies the
 * eight flags in declaration order; afterwards every flag is an independent get/set property, with
 * no code tying the flags to one another or to the bit strings held by the base.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class CpuIncompatible1ECX : CpuIncompatible
   {
      /// <summary>
      /// The eight flags are plain independent bools; nothing here derives them from, or checks
      /// them against, the RegisterBits and DesiredBits strings held by CpuIncompatible.
      /// </summary>
      private bool _sse3;
      private bool _pclmulqdq;
      private bool _ssse3;
      private bool _sse41;
      private bool _sse42;
      private bool _aes;
      private bool _other;
      private bool _otherOnly;

      /// <summary>
      /// Twenty-five parameters: the first seventeen match CpuIncompatible exactly and are passed
      /// on positionally, the last eight are the flags; because all eight are bool, swapping two of
      /// them at a call site still compiles.
      /// </summary>
      public CpuIncompatible1ECX(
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
         bool sse3,
         bool pclmulqdq,
         bool ssse3,
         bool sse41,
         bool sse42,
         bool aes,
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
         // Assignment order follows parameter order, which is also declaration order, and no
         // assignment depends on another.
         this._sse3 = sse3;
         this._pclmulqdq = pclmulqdq;
         this._ssse3 = ssse3;
         this._sse41 = sse41;
         this._sse42 = sse42;
         this._aes = aes;
         this._other = other;
         this._otherOnly = otherOnly;
      }

      public bool Sse3
      {
         get { return this._sse3; }
         set { this._sse3 = value; }
      }

      public bool Pclmulqdq
      {
         get { return this._pclmulqdq; }
         set { this._pclmulqdq = value; }
      }

      public bool Ssse3
      {
         get { return this._ssse3; }
         set { this._ssse3 = value; }
      }

      public bool Sse41
      {
         get { return this._sse41; }
         set { this._sse41 = value; }
      }

      public bool Sse42
      {
         get { return this._sse42; }
         set { this._sse42 = value; }
      }

      public bool Aes
      {
         get { return this._aes; }
         set { this._aes = value; }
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
