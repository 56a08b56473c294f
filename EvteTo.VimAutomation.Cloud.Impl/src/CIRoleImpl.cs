using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// Represents a cloud role object.
   /// </summary>
   internal class CIRoleImpl : CIObjectImpl, CIRoleInterop
   {
      /// <summary>
      /// Role whose read-only flag and rights list are fixed at construction.
      /// </summary>
      private static readonly ApiTypeInfo _apiTypeInfo;
      private readonly Role _extensionData;
      private readonly bool _readOnly;
      private readonly CIRight[] _rights;

      static CIRoleImpl()
      {
       // Unlike ProviderVdcImpl, the type info here names this class itself.
       _apiTypeInfo = new ApiTypeInfo(typeof(CIRoleImpl), "urn:vcloud:role");
      }

      /// <summary>
      /// Constructor for the CIRoleImpl class.
      /// </summary>
      public CIRoleImpl(string id, string name, string description, string href, string type, CIClient client,
                        Role extensionData,  bool readOnly, CIRight[] rights)
         : base(id, name, description, "CIRole", href, type, client)
      {
         _extensionData = extensionData;
         _readOnly = readOnly;
         // The array is stored and returned as the same reference, so changes a caller makes to it
         // are visible through Rights.
         _rights = rights;
      }

      #region Data Accessor
      internal static ApiTypeInfo ApiTypeInfo { get { return _apiTypeInfo; } }

      /// <summary>
      /// Gets the 'init' the elements of type '_readOnly'.
      /// </summary>
      public bool ReadOnly { get { return _readOnly; } }

      /// <summary>
      /// Gets the 'init' the elements of type '_rights'.
      /// </summary>
      public CIRight[] Rights { get { return _rights; } }

      /// <summary>
      /// Gets the the elements of type '_extensionData'.
      /// </summary>
      public object ExtensionData { get { return _extensionData; } }
      #endregion

   }
}
