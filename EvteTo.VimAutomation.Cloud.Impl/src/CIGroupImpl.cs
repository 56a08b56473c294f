using EvteTo.VimAutomation.Cloud.Interop.V1;

namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   /// <summary>
   /// A group of users, known by id; its name and details are read from its view on first use.
   /// </summary>
   internal class CIGroupImpl : CIObjectImpl, CIGroupInterop
   {
      private static readonly ApiTypeInfo _apiTypeInfo =
         new ApiTypeInfo(typeof(CIGroupImpl), "urn:vcloud:group");

      private string _name;
      private Views.Group _extensionData;

      internal static ApiTypeInfo ApiTypeInfo { get { return _apiTypeInfo; } }

      public CIGroupImpl(string id, string name, CIClient client)
         : base(id, name, null, "CIGroup", null, null, client)
      {
         _name = name;
         IsInitialized = false;
      }

      public override string Name { get { if (_name == null) { Initialize(); } return _name; } }

      public override string Href { get { Initialize(); return base.Href; } internal set { base.Href = value; } }

      public object ExtensionData { get { Initialize(); return _extensionData; } }

      protected override void Initialize()
      {
         if (IsInitialized)
         {
            return;
         }
         IsInitialized = true;
         _extensionData = (Views.Group)CIClient.ConnectivityService.ViewClient.GetView(Id, (Views.CIViewLevel?)null);
         if (_extensionData != null)
         {
            _name = _extensionData.Name;
            Description = _extensionData.Description;
            base.Href = _extensionData.Href;
         }
      }
   }
}
