/*
 * Empty implementation of DynamicDataInterop that only code in this assembly can construct.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxTop;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxTop
{
   #region DynamicData

   public class DynamicDataImpl : DynamicDataInterop
   {
      #region Constructors

      internal DynamicDataImpl()
      {
      }
	  #endregion Constructors
   }
   #endregion DynamicData
}
