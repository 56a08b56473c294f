/*
 * Pairs a host profile input's key and type with host and host profile objects created from uids
 * given to the constructor. None of these values is reassigned after construction.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile
{
   public class VMHostProfileInputImpl : VMHostProfileInputInterop, VMHostProfileInput
   {
      #region Fields

      private readonly string _key;
      private readonly VMHostProfileInputType _type;
      private VMHost _vmHost;
      private VMHostProfile _vmHostProfile;

      #endregion

      #region Public properties
      public string Key 
      {
         get { return _key; }
      }

      public VMHostProfileInputType Type { get { return _type; } }

      public VMHost VMHost
      {
         get { return _vmHost; }
      }

      public VMHostProfile VMHostProfile
      {
         get { return _vmHostProfile; }
      }
      #endregion

      #region Constructors

      internal VMHostProfileInputImpl(string vmHostUid, string vmHostProfileUid, string key, 
         VMHostProfileInputType type)
      {
         // Only uids are available here, so both objects are created from them instead of being
         // passed in.
         _vmHost = MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(vmHostUid);
         _vmHostProfile = MoServiceImpl.CreateSmartLazyMo<VMHostProfileInterop>(vmHostProfileUid);
         _key = key;
         _type = type;
      }

      #endregion

      #region Public methods

      public override string ToString()
      {
         // Prints the type, then the key; for example, type T and key K give "T:K".
         return string.Format("{0}:{1}", Type, Key);
      }
      #endregion
   }
}
