using System;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.Provider
{
   /// <summary>
   /// An object parameter that, when not given, takes the object at the current location of the
   /// inventory provider (or, with SearchUp, the nearest one above it) if it is of the parameter's
   /// type (or of AcceptableType).
   /// </summary>
   [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
   public class ProviderContextAttribute : Attribute
   {
      public bool SearchUp { get; set; }

      public Type AcceptableType { get; set; }
   }
}
