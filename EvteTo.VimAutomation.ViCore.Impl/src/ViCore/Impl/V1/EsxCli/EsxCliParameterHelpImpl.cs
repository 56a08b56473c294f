/*
 * Holds help for one EsxCli method parameter: its display name, the full display name of its
 * method, the parameter name and help text. It also holds the allowed values, the default value
 * and any aliases. All values are fixed at construction and returned as stored, including the
 * array references. ToString shows the display name.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCliParameterHelpImpl

   public class EsxCliParameterHelpImpl : EsxCliParameterHelpInterop
   {
      #region Private members
      private readonly string _displayName;
      /// <summary>
      /// Full display name of the method that owns this parameter, which links the parameter back
      /// to its method help.
      /// </summary>
      private readonly string _methodFullDisplayName;
      private readonly string _name;
      private readonly string _help;
      /// <summary>
      /// Constraint strings as supplied, not checked or parsed here.
      /// </summary>
      private readonly string[] _constraint;
      /// <summary>
      /// Default value kept as text. It may be null when the caller supplies none.
      /// </summary>
      private readonly string _default;
      private readonly string[] _aliases;
      #endregion Private members

      #region Constructors

      internal EsxCliParameterHelpImpl(string displayName, string methodFullDisplayName, string name, string help, string[] constraint, string @default, string[] aliases)
      {
         _displayName = displayName;
         _methodFullDisplayName = methodFullDisplayName;
         _name = name;
         _help = help;
         _constraint = constraint;
         _default = @default;
         _aliases = aliases;
      }
      #endregion Constructors

      #region Public properties

      public string DisplayName
      {
         [DebuggerStepThrough]
         get { return _displayName; }
      }

      public string MethodFullDisplayName
      {
         [DebuggerStepThrough]
         get { return _methodFullDisplayName; }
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

      public string[] Constraint
      {
         [DebuggerStepThrough]
         get { return _constraint; }
      }

      public string Default
      {
         [DebuggerStepThrough]
         get { return _default; }
      }

      /// <summary>
      /// Returns the stored array itself, so changes to its entries are shared with the caller.
      /// </summary>
      public string[] Aliases
      {
         [DebuggerStepThrough]
         get { return _aliases; }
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
   #endregion EsxCliParameterHelpImpl
}
