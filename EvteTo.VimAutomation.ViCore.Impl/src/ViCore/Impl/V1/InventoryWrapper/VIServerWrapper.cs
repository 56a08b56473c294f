/*
 * Adapts an existing server object into a VIServerImpl by passing its name, port, session id,
 * client and service instance to the base constructor. It keeps the original item so that
 * AsDefaultFormat hands that item back instead of this wrapper.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper
{
   public class VIServerWrapper : EvteTo.VimAutomation.ViCore.Impl.V1.VIServerImpl, EvteTo.VimAutomation.ViCore.Interop.V1.InventoryWrapper
   {
      private readonly VIObjectInterop _baseObject;

      public VIServerWrapper(VIServerInterop item)
         : base(item.Name,
         item.Port,
         item.SessionId,
         ((VIObjectCoreInterop)item).Client,
         (Vim.ServiceInstance)item.ExtensionData)
      {
         _baseObject = item;
      }

      public new VIServerInterop AsDefaultFormat
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return (VIServerInterop)_baseObject; }
      }

      /// <summary>
      /// Joins name and port, so a server named host1 on port 443 reads "host1@443"; the base
      /// ToString returns Name, so it shows the same text.
      /// </summary>
      public override string Name
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return string.Format("{0}@{1}", _name, _port); }
      }
   }
}
