/*
 * Holds help text for one EsxCli element: display names, the element name, its help string and the
 * help for its methods. All of these are fixed at construction. ChildElement is the one mutable
 * part, and only code in this assembly can set it. That lets a tree of help nodes be linked up
 * after each node is built. ToString shows the display name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCliHelpImpl

   public class EsxCliHelpImpl : EsxCliHelpInterop
   {
      #region Private members

      private readonly string _displayName;
      private readonly string _fullDisplayName;
      private readonly string _name;
      private readonly string _help;
      /// <summary>
      /// Stays null until the internal setter assigns it, so readers must expect null for nodes
      /// whose children were never filled in.
      /// </summary>
      private List<Types.V1.EsxCli.EsxCliHelp> _childElement = null;
      /// <summary>
      /// The constructor stores the caller's list reference without copying it. Later changes to
      /// that list show through Method.
      /// </summary>
      private readonly List<Types.V1.EsxCli.EsxCliMethodHelp> _method = null;
      #endregion Private members

      #region Constructors

      internal EsxCliHelpImpl(string displayName, string fullDisplayName, string name, string help, List<Types.V1.EsxCli.EsxCliMethodHelp> method)
      {
         _displayName = displayName;
         _fullDisplayName = fullDisplayName;
         _name = name;
         _help = help;
         _method = method;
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

      public List<Types.V1.EsxCli.EsxCliHelp> ChildElement 
      {
         [DebuggerStepThrough]
         get { return _childElement; }
         [DebuggerStepThrough]
         internal set { _childElement=value; }
      }

      public List<Types.V1.EsxCli.EsxCliMethodHelp> Method
      {
         [DebuggerStepThrough]
         get { return _method; }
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
   #endregion EsxCliHelpImpl
}
