/*
 * Holds help for one EsxCli method: display names, the method name and help text. It also holds
 * the help for the return value, the help for each parameter, and a dictionary of hints.
 * Everything is fixed at construction and exposed through read-only properties. ToString shows the
 * display name.
 */
using System;
using System.Collections;
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;
using EvteTo.VimAutomation.ViCore.Types.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCliMethodHelpImpl

   public class EsxCliMethodHelpImpl : EsxCliMethodHelpInterop
   {
      #region Private members
      private readonly string _displayName;
      private readonly string _fullDisplayName;
      private readonly string _name;
      private readonly string _help;
      /// <summary>
      /// Describes the method's return value using the same parameter help type as the inputs.
      /// </summary>
      private readonly EsxCliParameterHelp _ret;
      /// <summary>
      /// One entry per method parameter, kept in the order given by the caller.
      /// </summary>
      private readonly EsxCliParameterHelp[] _param;
      /// <summary>
      /// Untyped key and value map whose contents are not interpreted here.
      /// </summary>
      private readonly IDictionary _hints;
      #endregion Private members

      #region Constructors

      /// <summary>
      /// Stores each argument as given, with no null checks or copying. The array and dictionary
      /// references are therefore shared with the caller.
      /// </summary>
      internal EsxCliMethodHelpImpl(string displayName, string fullDisplayName, string name, string help,
         EsxCliParameterHelp ret, EsxCliParameterHelp[] param, IDictionary hints)
      {
         _displayName = displayName;
         _fullDisplayName = fullDisplayName;
         _name = name;
         _help = help;
         _ret = ret;
         _param = param;
         _hints = hints;
      }
      #endregion Constructors

      #region Public properties

      public string DisplayName
      {
         [DebuggerStepThrough]
         get { return _displayName; }
      }

      public string FullDisplayName
      {
         [DebuggerStepThrough]
         get { return _fullDisplayName; }
      }

      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public string Help
      {
         [DebuggerStepThrough]
         get { return _help; }
      }

      public EsxCliParameterHelp Ret
      {
         [DebuggerStepThrough]
         get { return _ret; }
      }

      /// <summary>
      /// Returns the stored array itself, so a caller that changes its entries changes this
      /// object's view as well.
      /// </summary>
      public EsxCliParameterHelp[] Param
      {
         [DebuggerStepThrough]
         get { return _param; }
      }

      public IDictionary Hints
      {
         [DebuggerStepThrough]
         get { return _hints; }
      }
      #endregion Public properties

      #region Overridden Object Methods

      /// <summary>
      /// Returns a string representation of this object.
      /// </summary>
      /// <returns>Name</returns>
      public override string ToString()
      {
         return _displayName;
      }

      #endregion
   }
   #endregion EsxCliMethodHelpImpl
}
