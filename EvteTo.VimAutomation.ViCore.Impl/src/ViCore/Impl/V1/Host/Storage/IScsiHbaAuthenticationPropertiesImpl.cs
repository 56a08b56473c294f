/*
 * Holds, read-only, the CHAP settings of an iSCSI HBA or target: the CHAP type, the inherit and
 * enable flags, and the two CHAP names, all fixed by the internal constructor. Only ChapType
 * appears in ToString, and the explicit Uid throws NotSupportedException.
 */
using System;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class IScsiHbaAuthenticationPropertiesImpl
      : VersionedObjectImpl, IScsiHbaAuthenticationPropertiesInterop
   {
      private readonly ChapType? _chapType;
      private readonly bool? _chapInherited;
      /// <summary>
      /// Names are stored exactly as given, so a null name stays null.
      /// </summary>
      private readonly string _chapName;
      private readonly bool? _mutualChapEnabled;
      private readonly bool? _mutualChapInherited;
      private readonly string _mutualChapName;

      internal IScsiHbaAuthenticationPropertiesImpl(ChapType? chapType, bool? chapInherited, string chapName, bool? mutualChapEnabled, bool? mutualChapInherited, string mutualChapName)
      {
         _chapType = chapType;
         _chapInherited = chapInherited;
         _chapName = chapName;
         _mutualChapEnabled = mutualChapEnabled;
         _mutualChapInherited = mutualChapInherited;
         _mutualChapName = mutualChapName;
      }

      public ChapType? ChapType
      {
         get { return _chapType; }
      }

      public bool? ChapInherited
      {
         get { return _chapInherited; }
      }

      public string ChapName
      {
         get { return _chapName; }
      }

      public bool? MutualChapEnabled
      {
         get { return _mutualChapEnabled; }
      }

      public bool? MutualChapInherited
      {
         get { return _mutualChapInherited; }
      }

      public string MutualChapName
      {
         get { return _mutualChapName; }
      }

      public override string ToString()
      {
         // A null ChapType formats as an empty string, giving "Chap:"; with a value V the text is
         // "Chap:V".
         return String.Format("Chap:{0}", ChapType);
      }

      /// <summary>
      /// Any read through the interface throws, so these objects offer no identifier there.
      /// </summary>
      string Sdk.Types.V1.VIObjectCore.Uid
      {
         get { throw new NotSupportedException(); }
      }
   }
}
