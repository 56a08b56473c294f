/*
 * Holds two values of independent types; both can be replaced after construction, so every holder
 * of the same pair sees the change.
 */
namespace EvteTo.VimAutomation.Sdk.Util10
{
   public class Pair<TLeft, TRight>
   {
      private TLeft _left;
      private TRight _right;

      public Pair(TLeft left, TRight right)
      {
         _left = left;
         _right = right;
      }

      public TLeft Left
      {
         get { return _left; }
         set { _left = value; }
      }

      public TRight Right
      {
         get { return _right; }
         set { _right = value; }
      }
   }
}
