/*
 * Pairs a counter field name with its type name. ToString joins them with a colon, so name "x" and
 * type "y" display as "x:y".
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxTop
{
   #region CounterInfoField

   public class CounterInfoFieldImpl : CounterInfoFieldInterop
   {
      #region Private members
      private readonly string _name;
      private readonly string _type;
      #endregion Private members

      #region Constructors

      internal CounterInfoFieldImpl(string name, string type)
      {
         _name = name;
         _type = type;
      }
      #endregion Constructors
                   
      #region Public properties
      public string Name
      {
         [DebuggerStepThrough]
         get { return _name; }
      }

      public string Type
      {
         [DebuggerStepThrough]
         get { return _type; }
      }
      #endregion Public properties

      #region Overridden Object Methods

      /// <summary>
      /// Returns a string representation of this object.
      /// </summary>
      /// <returns>Name</returns>
      public override string ToString()
      {
         // A null name or type is formatted as an empty string, for example giving "x:" when the
         // type is null.
         return string.Format("{0}:{1}", _name, _type);
      }

      #endregion
   }
   #endregion CounterInfoField
}
