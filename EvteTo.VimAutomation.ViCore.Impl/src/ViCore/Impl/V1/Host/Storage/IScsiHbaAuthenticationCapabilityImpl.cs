/*
 * Holds, read-only, which authentication methods an iSCSI HBA supports: four plain flags and three
 * nullable ones, all fixed by the internal constructor and returned unchanged by the properties.
 * ToString names only the four plain flags, and the explicit Uid throws NotSupportedException, so
 * the object cannot be identified through that member.
 */
using System;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class IScsiHbaAuthenticationCapabilityImpl
      : VersionedObjectImpl, IScsiHbaAuthenticationCapabilityInterop
   {
      private readonly bool _chap;
      private readonly bool _krb5;
      /// <summary>
      /// This flag and the two target flags are nullable, so unlike the others they may hold no
      /// value, and readers must check before using them.
      /// </summary>
      private readonly bool? _mutualChap;
      private readonly bool _spkm;
      private readonly bool _srp;
      private readonly bool? _targetChap;
      private readonly bool? _targetMutualChap;

      internal IScsiHbaAuthenticationCapabilityImpl(bool chap, bool krb5, bool? mutualChap, bool spkm, bool srp, bool? targetChap, bool? targetMutualChap)
      {
         _chap = chap;
         _krb5 = krb5;
         _mutualChap = mutualChap;
         _spkm = spkm;
         _srp = srp;
         _targetChap = targetChap;
         _targetMutualChap = targetMutualChap;
      }

      public bool Chap
      {
         get { return _chap; }
      }

      public bool Krb5
      {
         get { return _krb5; }
      }

      public bool? MutualChap
      {
         get { return _mutualChap; }
      }

      public bool Spkm
      {
         get { return _spkm; }
      }

      public bool Srp
      {
         get { return _srp; }
      }

      public bool? TargetChap
      {
         get { return _targetChap; }
      }

      public bool? TargetMutualChap
      {
         get { return _targetMutualChap; }
      }

      public override string ToString()
      {
         return String.Format("IScsiHbaAuthenticationCapability - Chap:{0}, Krb5:{1}, Spkm:{2}, Srp:{3}", Chap, Krb5, Spkm, Srp);
      }

      /// <summary>
      /// Reached only through the interface type, and any read throws.
      /// </summary>
      string Sdk.Types.V1.VIObjectCore.Uid
      {
         get { throw new NotSupportedException(); }
      }
   }
}
