/*
 * Empty implementation of EsxCliObjectInterop that only code in this assembly can construct.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.EsxCli;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.EsxCli
{
   #region EsxCliObjectImpl

   public class EsxCliObjectImpl
      : EsxCliObjectInterop
	 {
    #region Constructors

    internal EsxCliObjectImpl()
    {
    }
    #endregion Constructors
  }
  #endregion EsxCliObjectImpl
}
