using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// Represents a cloud right object.
   /// </summary>
   internal class CIRightImpl : CIObjectImpl, CIRightInterop
   {
      /// <summary>
      /// Rights are immutable once built. The category and view object are fixed at construction.
      /// </summary>
      private readonly string _category;
      private readonly Right _extensionData;

      /// <summary>
      /// Constructor for the CIRightImpl class.
      /// </summary>
      public CIRightImpl(string id, string name, string description, string href, string type, CIClient client,
                         string category, Right extensionData)
         : base(id, name, description, "CIRight", href, type, client)
      {
         // Both values are stored as given, with no null check.
         _category = category;
         _extensionData = extensionData;
      }


      #region Data Accessor
      /// <summary>
      /// Gets the the elements of type '_extensionData'.
      /// </summary>
      public object ExtensionData { get { return _extensionData; } }

      /// <summary>
      /// Gets the the elements of type '_category'.
      /// </summary>
      public string Category { get { return _category; } }
      #endregion
   }
}
